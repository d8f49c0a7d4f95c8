/*
 * Persists MOD.Buff_RandomOption through Easy Save 3 as a list of MOD.BaseBuffOption values and a
 * string. Writing looks up the list converter at run time through ES3TypeMgr. Reading calls Read
 * without a converter, so the reader works out the type itself. The one-argument ReadObject
 * creates an object and fills it through the two-argument ReadObject, and the array converter uses
 * this class's Instance, so this converter must exist first.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"Opts", "SourceKey"})]
    public class ES3UserType_MOD_Buff_RandomOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RandomOption() : base(typeof(global::MOD.Buff_RandomOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RandomOption)obj;
            
            // The list converter has no static Instance here, so it is looked up by type each time
            // an object is written.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.BaseBuffOption>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RandomOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Opts":
                        // No converter is passed, unlike the other reads, so the reader resolves
                        // the list type itself.
                        instance.Opts = reader.Read<System.Collections.Generic.List<global::MOD.BaseBuffOption>>();
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips the value of any other name so that the next name reads cleanly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields not found in the data keep the values the parameterless constructor gave
            // them.
            var instance = new global::MOD.Buff_RandomOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RandomOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RandomOptionArray() : base(typeof(global::MOD.Buff_RandomOption[]), ES3UserType_MOD_Buff_RandomOption.Instance)
        {
            Instance = this;
        }
    }
}
