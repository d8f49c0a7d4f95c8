/*
 * Serializes BattleSkillEvent.SelfValueCheck through ES3 as three named properties: CheckTargets,
 * AnyReach and ValueCheckList. Each is written in a fixed order and read back by name. Names the
 * reader does not recognize are skipped. The array type reuses this serializer for each element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("CheckTargets", "AnyReach", "ValueCheckList")]
    public class ES3UserType_BattleSkillEvent_SelfValueCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_BattleSkillEvent_SelfValueCheck() : base(typeof(BattleSkillEvent.SelfValueCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var valueCheck = (BattleSkillEvent.SelfValueCheck)obj;
            writer.WriteProperty("CheckTargets", valueCheck.CheckTargets, ES3Type_bool.Instance);
            writer.WriteProperty("AnyReach", valueCheck.AnyReach, ES3Type_bool.Instance);
            // The list's ES3 type is resolved from List<SelfValueCheckData> when the object is
            // written, and that element type has its own serializer below.
            writer.WriteProperty("ValueCheckList", valueCheck.ValueCheckList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var valueCheck = (BattleSkillEvent.SelfValueCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CheckTargets":
                        valueCheck.CheckTargets = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "AnyReach":
                        valueCheck.AnyReach = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ValueCheckList":
                        // Read without an explicit ES3Type, which leaves ES3 to resolve the list
                        // type; the loaded list replaces any list the object held.
                        valueCheck.ValueCheckList = reader.Read<System.Collections.Generic.List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new SelfValueCheck has a null ValueCheckList, so a save missing that property
            // loads with a null list.
            var valueCheck = new BattleSkillEvent.SelfValueCheck();
            ReadObject<T>(reader, valueCheck);
            return valueCheck;
        }
    }

    public class ES3UserType_BattleSkillEvent_SelfValueCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires ES3UserType_BattleSkillEvent_SelfValueCheck.Instance to be set before this
        /// constructor runs.
        /// </summary>
        public ES3UserType_BattleSkillEvent_SelfValueCheckArray() : base(typeof(BattleSkillEvent.SelfValueCheck[]), ES3UserType_BattleSkillEvent_SelfValueCheck.Instance)
        {
            Instance = this;
        }
    }
}
