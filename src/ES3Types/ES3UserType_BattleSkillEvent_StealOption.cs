/*
 * Saves and loads BattleSkillEvent.StealOption with ES3 using a single named property, Id. No
 * other field of the class is written or read here, so a loaded option takes every other field
 * from its initializers.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Id")]
    public class ES3UserType_BattleSkillEvent_StealOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_StealOption() : base(typeof(BattleSkillEvent.StealOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var option = (BattleSkillEvent.StealOption)obj;
            // Only Id is written; Percent, Formula and the flags are not part of the saved data.
            writer.WriteProperty("Id", option.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var option = (BattleSkillEvent.StealOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        option.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Example: loading a save with Id 3 gives Id 3, Percent 0, IsUseAttr false, IsPositive
            // true, IsRefreshCurrent true, IsChangeMax false and StealPowerType Percent.
            var option = new BattleSkillEvent.StealOption();
            ReadObject<T>(reader, option);
            return option;
        }
    }

    public class ES3UserType_BattleSkillEvent_StealOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance, which must already exist.
        /// </summary>
        public ES3UserType_BattleSkillEvent_StealOptionArray() : base(typeof(BattleSkillEvent.StealOption[]), ES3UserType_BattleSkillEvent_StealOption.Instance)
        {
            Instance = this;
        }
    }
}
