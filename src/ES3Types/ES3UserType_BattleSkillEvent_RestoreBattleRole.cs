
/*
 * Saves and loads RestoreBattleRole through Easy Save as one integer property, Id. Reading assigns
 * Id when its name is found and skips anything else. The array type reuses this type's Instance
 * for arrays.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute names Id.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id")]
    public class ES3UserType_BattleSkillEvent_RestoreBattleRole : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_RestoreBattleRole() : base(typeof(BattleSkillEvent.RestoreBattleRole))
        {
            // Instance is replaced on each construction and read by the array type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.RestoreBattleRole)obj;

            // Written with the shared int type that is also used when reading.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.RestoreBattleRole)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Unknown names are skipped and Id is left unchanged.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new instance is filled through the overload above; Id stays 0 if it is not stored.
            var instance = new BattleSkillEvent.RestoreBattleRole();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_RestoreBattleRoleArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance when constructed, so that type must already exist.
        /// </summary>
        public ES3UserType_BattleSkillEvent_RestoreBattleRoleArray() : base(typeof(BattleSkillEvent.RestoreBattleRole[]),
            ES3UserType_BattleSkillEvent_RestoreBattleRole.Instance)
        {
            Instance = this;
        }
    }
}
