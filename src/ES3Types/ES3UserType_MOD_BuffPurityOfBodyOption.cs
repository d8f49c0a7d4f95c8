/*
 * Saves and loads MOD.Buff_PurityOfBodyOption through Easy Save 3 as two named strings.
 * WriteObject writes both; the one-argument ReadObject creates a fresh object and fills it through
 * the two-argument ReadObject. Both constructors publish themselves through static Instance
 * fields, and the array converter reads this class's Instance as it stands when the array
 * converter is built.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"SaveKey", "SourceKey"})]
    public class ES3UserType_MOD_Buff_PurityOfBodyOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_PurityOfBodyOption() : base(typeof(global::MOD.Buff_PurityOfBodyOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_PurityOfBodyOption)obj;
            
            // Both values are written with the string converter, and the names used here must
            // match the case labels below, or the values are skipped on load.
            writer.WriteProperty("SaveKey", instance.SaveKey, ES3Type_string.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_PurityOfBodyOption)obj;
            // Matches each stored name. Unmatched ones are skipped, absent ones leave fields
            // untouched, and duplicates overwrite.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SaveKey":
                        instance.SaveKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skipping keeps the reader positioned on the next name after an unknown one.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The parameterless constructor supplies the starting values, which the read then
            // partly replaces.
            var instance = new global::MOD.Buff_PurityOfBodyOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_PurityOfBodyOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes null if the element converter has not been constructed yet.
        /// </summary>
        public ES3UserType_MOD_Buff_PurityOfBodyOptionArray() : base(typeof(global::MOD.Buff_PurityOfBodyOption[]), ES3UserType_MOD_Buff_PurityOfBodyOption.Instance)
        {
            Instance = this;
        }
    }
}
