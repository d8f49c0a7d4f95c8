/*
 * Stores and restores MOD.Buff_PlaySoundOption with Easy Save 3 as six named values: nested audio
 * data, two bools, two strings and a float. WriteObject writes them by name. The one-argument
 * ReadObject creates an object, and the two-argument ReadObject assigns only the names it matches,
 * skipping the rest. The audio data is serialised by ES3UserType_AudioClipData.Instance, and the
 * array converter takes this class's Instance at construction, so build order matters for both.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"Data", "IsLoop", "RecordKey", "BreakTime", "IsNoBlock", "SourceKey"})]
    public class ES3UserType_MOD_Buff_PlaySoundOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_PlaySoundOption() : base(typeof(global::MOD.Buff_PlaySoundOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_PlaySoundOption)obj;
            
            // The nested audio value is written by its own converter, found through that
            // converter's static Instance.
            writer.WriteProperty("Data", instance.Data, ES3UserType_AudioClipData.Instance);
            writer.WriteProperty("IsLoop", instance.IsLoop, ES3Type_bool.Instance);
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            // Written as a float and read back as System.Single, so both sides agree on the same
            // type.
            writer.WriteProperty("BreakTime", instance.BreakTime, ES3Type_float.Instance);
            writer.WriteProperty("IsNoBlock", instance.IsNoBlock, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_PlaySoundOption)obj;
            // Reads names in the order they were stored. A missing name leaves the field
            // unchanged, and a duplicate overwrites the earlier value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Data":
                        instance.Data = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
                        break;
                    case "IsLoop":
                        instance.IsLoop = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "BreakTime":
                        instance.BreakTime = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "IsNoBlock":
                        instance.IsNoBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Consumes the value of any unrecognised name so that the following name is
                    // parsed from the right position.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The fields start from the parameterless constructor's values, and the read replaces
            // only those that are present.
            var instance = new global::MOD.Buff_PlaySoundOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_PlaySoundOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Null is passed here if the element converter has not yet been constructed.
        /// </summary>
        public ES3UserType_MOD_Buff_PlaySoundOptionArray() : base(typeof(global::MOD.Buff_PlaySoundOption[]), ES3UserType_MOD_Buff_PlaySoundOption.Instance)
        {
            Instance = this;
        }
    }
}
