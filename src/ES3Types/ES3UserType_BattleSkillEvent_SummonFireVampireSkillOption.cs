/*
 * Serializes BattleSkillEvent.SummonFireVampireSkillOption with ES3. Its two nested options are
 * written and read through their own user-type serializers,
 * ES3UserType_BattleSkillEvent_BattleSkillBaseOption and
 * ES3UserType_BattleSkillEvent_AddSummonRoleOption. MagicSkillId is stored as an int. Reading
 * matches names in any order, and the array type reuses this serializer.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Opt", "SummonOpt", "MagicSkillId")]
    public class ES3UserType_BattleSkillEvent_SummonFireVampireSkillOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SummonFireVampireSkillOption() : base(typeof(BattleSkillEvent.SummonFireVampireSkillOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.SummonFireVampireSkillOption)obj;
            // Uses the nested serializers' static Instance fields, which are set only once their
            // constructors have run.
            writer.WriteProperty("Opt", option.Opt, ES3UserType_BattleSkillEvent_BattleSkillBaseOption.Instance);
            writer.WriteProperty("SummonOpt", option.SummonOpt, ES3UserType_BattleSkillEvent_AddSummonRoleOption.Instance);
            writer.WriteProperty("MagicSkillId", option.MagicSkillId, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.SummonFireVampireSkillOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Opt":
                        // The nested object that is read back replaces Opt; SummonOpt below is
                        // replaced the same way.
                        option.Opt = reader.Read<BattleSkillEvent.BattleSkillBaseOption>(ES3UserType_BattleSkillEvent_BattleSkillBaseOption.Instance);
                        break;
                    case "SummonOpt":
                        option.SummonOpt = reader.Read<BattleSkillEvent.AddSummonRoleOption>(ES3UserType_BattleSkillEvent_AddSummonRoleOption.Instance);
                        break;
                    case "MagicSkillId":
                        option.MagicSkillId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A missing Opt or SummonOpt stays null, and a missing MagicSkillId stays 0.
            var option = new BattleSkillEvent.SummonFireVampireSkillOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_SummonFireVampireSkillOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance at construction.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SummonFireVampireSkillOptionArray() : base(typeof(BattleSkillEvent.SummonFireVampireSkillOption[]), ES3UserType_BattleSkillEvent_SummonFireVampireSkillOption.Instance)
        {
            Instance = this;
        }
    }
}
