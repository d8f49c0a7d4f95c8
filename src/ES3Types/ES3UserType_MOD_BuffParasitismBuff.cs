/*
 * Persists MOD.Buff_ParasitismBuff with Easy Save 3 as three named values: an int, a nested
 * AudioClipData and a string. WriteObject writes them; the one-argument ReadObject makes a new
 * object and lets the two-argument ReadObject assign each value it recognises by name. The nested
 * value is handled by ES3UserType_AudioClipData.Instance, and the array converter uses this
 * class's Instance, so both of those must exist before they are used here.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"DeathLayer", "Audio", "SourceKey"})]
    public class ES3UserType_MOD_Buff_ParasitismBuff : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ParasitismBuff() : base(typeof(global::MOD.Buff_ParasitismBuff))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_ParasitismBuff)obj;
            
            writer.WriteProperty("DeathLayer", instance.DeathLayer, ES3Type_int.Instance);
            // The nested audio data is delegated to its own converter via that converter's static
            // Instance rather than written inline.
            writer.WriteProperty("Audio", instance.Audio, ES3UserType_AudioClipData.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_ParasitismBuff)obj;
            // Each name found in the data is matched against the three names written above. A name
            // that does not appear leaves that field as it was, and a name that appears twice is
            // assigned twice.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "DeathLayer":
                        instance.DeathLayer = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Audio":
                        instance.Audio = reader.Read<global::AudioClipData>(ES3UserType_AudioClipData.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Moves past the value of an unmatched name so that the loop stays aligned
                    // with the data.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Builds the object with its parameterless constructor and then fills it in place, so
            // defaults survive for absent names.
            var instance = new global::MOD.Buff_ParasitismBuff();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_ParasitismBuffArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Receives the element converter's Instance as it is now; it is null if that constructor
        /// has not run yet.
        /// </summary>
        public ES3UserType_MOD_Buff_ParasitismBuffArray() : base(typeof(global::MOD.Buff_ParasitismBuff[]), ES3UserType_MOD_Buff_ParasitismBuff.Instance)
        {
            Instance = this;
        }
    }
}
