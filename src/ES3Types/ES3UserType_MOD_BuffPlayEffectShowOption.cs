/*
 * Converts MOD.Buff_PlayEffectShowOption to and from Easy Save 3 data as five named values: an
 * enum, two nested objects, a bool and a string. WriteObject writes them; on load, the
 * one-argument ReadObject creates an object and the two-argument ReadObject fills the fields whose
 * names it recognises. The two nested objects go through the Instance fields of their own
 * converters, and the array converter reads this class's Instance, so each of those converters has
 * to be constructed before it is used.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"TargetType", "TargetAddData", "EffectShow", "IsUnBlock", "SourceKey"})]
    public class ES3UserType_MOD_Buff_PlayEffectShowOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_PlayEffectShowOption() : base(typeof(global::MOD.Buff_PlayEffectShowOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_PlayEffectShowOption)obj;
            
            // The enum goes through the generic enum converter; on read, the target enum type is
            // supplied by the type argument of Read.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            // The nested target data and effect data are each handed to their own converter's
            // static Instance, so their layout is defined there and not here.
            writer.WriteProperty("TargetAddData", instance.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("EffectShow", instance.EffectShow, ES3UserType_MOD_EffectShowData.Instance);
            writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_PlayEffectShowOption)obj;
            // Walks the saved names in stored order. Fields whose names are absent keep their
            // existing values, and a repeated name means the last value wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TargetType":
                        instance.TargetType = reader.Read<global::MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        instance.TargetAddData = reader.Read<global::MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "EffectShow":
                        instance.EffectShow = reader.Read<global::MOD.EffectShowData>(ES3UserType_MOD_EffectShowData.Instance);
                        break;
                    case "IsUnBlock":
                        instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unknown names have their values skipped so that the next name is read
                    // correctly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The object comes from its parameterless constructor, so whatever that sets is what
            // remains for any name missing from the data.
            var instance = new global::MOD.Buff_PlayEffectShowOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_PlayEffectShowOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the element converter having already stored itself in its Instance; otherwise
        /// null is passed.
        /// </summary>
        public ES3UserType_MOD_Buff_PlayEffectShowOptionArray() : base(typeof(global::MOD.Buff_PlayEffectShowOption[]), ES3UserType_MOD_Buff_PlayEffectShowOption.Instance)
        {
            Instance = this;
        }
    }
}
