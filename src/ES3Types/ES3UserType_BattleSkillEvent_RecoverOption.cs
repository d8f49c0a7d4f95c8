
/*
 * Saves and loads RecoverOption through Easy Save as two named properties: the target type enum
 * and the RecoverValue string. Reading matches each stored name to its field and skips unknown
 * ones. The array type covers arrays of the option through this type's Instance.
 */
namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the type through Unity's code stripping; the properties attribute lists both
    /// members.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("TargetType", "RecoverValue")]
    public class ES3UserType_BattleSkillEvent_RecoverOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_RecoverOption() : base(typeof(BattleSkillEvent.RecoverOption))
        {
            // Instance is overwritten on each construction and read by the array type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEvent.RecoverOption)obj;

            // The target type uses the generic enum type, and RecoverValue uses the string type.
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("RecoverValue", instance.RecoverValue, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEvent.RecoverOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        // Read as BattleSkillEvent.ETargetType through the same enum type used for
                        // writing.
                        instance.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "RecoverValue":
                        instance.RecoverValue = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        // An unknown name is skipped; a key renamed on one side leaves
                        // RecoverValue at its default, which the recover event treats as nothing
                        // to do when it is null.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new option is filled through the overload above; fields absent from the data keep
            // their defaults.
            var instance = new BattleSkillEvent.RecoverOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_BattleSkillEvent_RecoverOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance at construction, so that type must exist first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_RecoverOptionArray() : base(typeof(BattleSkillEvent.RecoverOption[]),
            ES3UserType_BattleSkillEvent_RecoverOption.Instance)
        {
            Instance = this;
        }
    }
}
