/*
 * Saves and loads MOD.Buff_RestoreBattleRoleOption through Easy Save 3, storing only a string
 * under the name SourceKey. The one-argument ReadObject creates the object and fills it through
 * the two-argument ReadObject. The array converter is wired to this class's static Instance at
 * construction.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"SourceKey"})]
    public class ES3UserType_MOD_Buff_RestoreBattleRoleOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RestoreBattleRoleOption() : base(typeof(global::MOD.Buff_RestoreBattleRoleOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RestoreBattleRoleOption)obj;
            
            // The sole stored value; nothing else on the object is written.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RestoreBattleRoleOption)obj;
            // Without a SourceKey entry, the field keeps the value it had at construction; with
            // duplicate entries, the last one wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Other names have their values skipped so that reading continues correctly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Creates the object with its parameterless constructor before filling it.
            var instance = new global::MOD.Buff_RestoreBattleRoleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RestoreBattleRoleOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RestoreBattleRoleOptionArray() : base(typeof(global::MOD.Buff_RestoreBattleRoleOption[]), ES3UserType_MOD_Buff_RestoreBattleRoleOption.Instance)
        {
            Instance = this;
        }
    }
}
