/*
 * Serializes SelfValueCheck.SelfValueCheckData with ES3 and writes all eleven fields as named
 * properties, including those the inspector hides for the current CheckType. Enums go through
 * ES3Type_enum, while the ints, bools and the one float go through their matching built-in types.
 * Reading assigns each recognized name onto the object and skips the rest. The parameterless
 * ReadObject builds a fresh instance first, so names missing from the save keep their field
 * initializers.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("CheckType", "Attribute", "Skill", "ExtraAttr", "BuffId", "CheckBuffLayer", "CompareType", "CompareValue", "StateType", "CompareWithMaxValue", "MaxValueRatio")]
    public class ES3UserType_BattleSkillEvent_SelfValueCheckData : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Sets the static Instance that the array serializer below hands to its base.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SelfValueCheckData() : base(typeof(BattleSkillEvent.SelfValueCheck.SelfValueCheckData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var checkData = (BattleSkillEvent.SelfValueCheck.SelfValueCheckData)obj;
            // Every field is written whatever the CheckType, so an entry set to BuffLayer still
            // saves its Attribute, Skill and ExtraAttr values.
            writer.WriteProperty("CheckType", checkData.CheckType, ES3Type_enum.Instance);
            writer.WriteProperty("Attribute", checkData.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", checkData.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", checkData.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("BuffId", checkData.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("CheckBuffLayer", checkData.CheckBuffLayer, ES3Type_bool.Instance);
            writer.WriteProperty("CompareType", checkData.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", checkData.CompareValue, ES3Type_int.Instance);
            writer.WriteProperty("StateType", checkData.StateType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareWithMaxValue", checkData.CompareWithMaxValue, ES3Type_bool.Instance);
            // MaxValueRatio is the only float field and goes through ES3Type_float.
            writer.WriteProperty("MaxValueRatio", checkData.MaxValueRatio, ES3Type_float.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var checkData = (BattleSkillEvent.SelfValueCheck.SelfValueCheckData)obj;
            // Names are handled one at a time in the order the save lists them.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CheckType":
                        checkData.CheckType = reader.Read<BattleSkillEvent.SelfValueCheck.ECheckType>(ES3Type_enum.Instance);
                        break;
                    case "Attribute":
                        checkData.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        checkData.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttr":
                        checkData.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "BuffId":
                        checkData.BuffId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "CheckBuffLayer":
                        checkData.CheckBuffLayer = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        checkData.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        checkData.CompareValue = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "StateType":
                        checkData.StateType = reader.Read<BattleSkillEvent.SelfValueCheck.ECheckStateType>(ES3Type_enum.Instance);
                        break;
                    case "CompareWithMaxValue":
                        checkData.CompareWithMaxValue = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "MaxValueRatio":
                        checkData.MaxValueRatio = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    default:
                        // Skipping an unknown property keeps the reader in step for the names that
                        // follow.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Example: a save holding only CheckType and CompareValue loads with BuffId -1,
            // StateType Max and MaxValueRatio 1 from the initializers.
            var checkData = new BattleSkillEvent.SelfValueCheck.SelfValueCheckData();
            ReadObject<T>(reader, checkData);
            return checkData;
        }
    }

    public class ES3UserType_BattleSkillEvent_SelfValueCheckDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance, so that serializer has to be constructed first.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SelfValueCheckDataArray() : base(typeof(BattleSkillEvent.SelfValueCheck.SelfValueCheckData[]), ES3UserType_BattleSkillEvent_SelfValueCheckData.Instance)
        {
            Instance = this;
        }
    }
}
