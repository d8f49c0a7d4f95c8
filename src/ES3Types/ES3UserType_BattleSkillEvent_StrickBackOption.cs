/*
 * Serializes BattleSkillEvent.StrickBackOption with ES3 as two enum properties, SourceType and
 * TargetType, both of type BattleSkillEvent.ETargetType. Writing emits them by name, and reading
 * assigns each by name and skips anything else. The array type wraps this serializer.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("SourceType", "TargetType")]
    public class ES3UserType_BattleSkillEvent_StrickBackOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_StrickBackOption() : base(typeof(BattleSkillEvent.StrickBackOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.StrickBackOption)obj;
            // Both enums are saved even when they still hold their CUSTOM_HANDLE defaults.
            writer.WriteProperty("SourceType", option.SourceType, ES3Type_enum.Instance);
            writer.WriteProperty("TargetType", option.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.StrickBackOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SourceType":
                        // Both cases read the same enum type, so the property name alone decides
                        // which field receives a value.
                        option.SourceType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetType":
                        option.TargetType = reader.Read<BattleSkillEvent.ETargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields absent from the save keep CUSTOM_HANDLE from the initializers rather than the
            // enum's zero value.
            var option = new BattleSkillEvent.StrickBackOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_StrickBackOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must be constructed before this one.
        /// </summary>
        public ES3UserType_BattleSkillEvent_StrickBackOptionArray() : base(typeof(BattleSkillEvent.StrickBackOption[]), ES3UserType_BattleSkillEvent_StrickBackOption.Instance)
        {
            Instance = this;
        }
    }
}
