/*
 * Serializes BattleSkillEvent.SkillTargetTypeCheck with ES3 as two named properties, TargetType as
 * an enum and Not as a bool. Reading matches each name, skips unknown ones, and fills either an
 * existing object or a freshly created one.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("TargetType", "Not")]
    public class ES3UserType_BattleSkillEvent_SkillTargetTypeCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SkillTargetTypeCheck() : base(typeof(BattleSkillEvent.SkillTargetTypeCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var check = (BattleSkillEvent.SkillTargetTypeCheck)obj;
            // TargetType defaults to ETargetSelect.None in the class, and that default is saved
            // like any other value.
            writer.WriteProperty("TargetType", check.TargetType, ES3Type_enum.Instance);
            writer.WriteProperty("Not", check.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var check = (BattleSkillEvent.SkillTargetTypeCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        check.TargetType = reader.Read<ETargetSelect>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        check.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        // Skipping unrecognized names lets the loop continue through the remaining
                        // properties.
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A save missing either name leaves TargetType None and Not false.
            var check = new BattleSkillEvent.SkillTargetTypeCheck();
            ReadObject<T>(reader, check);
            return check;
        }
    }

    public class ES3UserType_BattleSkillEvent_SkillTargetTypeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Needs the element serializer's Instance to be set before this constructor runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SkillTargetTypeCheckArray() : base(typeof(BattleSkillEvent.SkillTargetTypeCheck[]), ES3UserType_BattleSkillEvent_SkillTargetTypeCheck.Instance)
        {
            Instance = this;
        }
    }
}
