/*
 * Persists MOD.Buff_RemoveSummonRoleInBattleOption with Easy Save 3 as three bools, a list of ints
 * and a string, each under its own name. WriteObject writes all five, fetching the list converter
 * at run time from ES3TypeMgr. On load, the one-argument ReadObject creates an object, and the
 * two-argument ReadObject assigns each matched name, reading the list without naming a converter.
 * The array converter takes this class's Instance when it is constructed, so this converter must
 * already exist.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"IsRemoveAll", "IsRemoveAlly", "IsRemoveEnemy", "CharacterIds", "SourceKey"})]
    public class ES3UserType_MOD_Buff_RemoveSummonRoleInBattleOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RemoveSummonRoleInBattleOption() : base(typeof(global::MOD.Buff_RemoveSummonRoleInBattleOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RemoveSummonRoleInBattleOption)obj;
            
            writer.WriteProperty("IsRemoveAll", instance.IsRemoveAll, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemoveAlly", instance.IsRemoveAlly, ES3Type_bool.Instance);
            writer.WriteProperty("IsRemoveEnemy", instance.IsRemoveEnemy, ES3Type_bool.Instance);
            // The int list has no static converter here, so it is looked up by type through
            // ES3TypeMgr on every write.
            writer.WriteProperty("CharacterIds", instance.CharacterIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RemoveSummonRoleInBattleOption)obj;
            // Handles names in stored order. Any of the five that is missing keeps its prior
            // value, and a repeated name takes the last value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsRemoveAll":
                        instance.IsRemoveAll = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsRemoveAlly":
                        instance.IsRemoveAlly = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsRemoveEnemy":
                        instance.IsRemoveEnemy = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CharacterIds":
                        // Reads without an explicit converter, so the reader determines how to
                        // read the list.
                        instance.CharacterIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips the values of unknown names so that the following name is parsed
                    // correctly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields start from the parameterless constructor's values before the stored ones are
            // applied.
            var instance = new global::MOD.Buff_RemoveSummonRoleInBattleOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RemoveSummonRoleInBattleOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Receives null if the element converter has not yet been constructed.
        /// </summary>
        public ES3UserType_MOD_Buff_RemoveSummonRoleInBattleOptionArray() : base(typeof(global::MOD.Buff_RemoveSummonRoleInBattleOption[]), ES3UserType_MOD_Buff_RemoveSummonRoleInBattleOption.Instance)
        {
            Instance = this;
        }
    }
}
