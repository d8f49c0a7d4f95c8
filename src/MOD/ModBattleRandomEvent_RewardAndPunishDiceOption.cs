using System;
using Battle;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_RewardAndPunishDiceOption : BattleRandomEventBaseOption
    {
        public enum EDiceType
        {
            Common,
            Critical,
            Random,
        }
        public EDiceType DiceType;
        public bool IsPassiveAction;
        public int DiceCount;
    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("DiceType", "IsPassiveAction", "DiceCount")]
    public class ES3UserType_MOD_BattleRandomEvent_RewardAndPunishDiceOption : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_RewardAndPunishDiceOption() : base(typeof(BattleRandomEvent_RewardAndPunishDiceOption)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRandomEvent_RewardAndPunishDiceOption)obj;
            writer.WriteProperty("DiceType", instance.DiceType, ES3Type_enum.Instance);
            writer.WriteProperty("IsPassiveAction", instance.IsPassiveAction, ES3Type_bool.Instance);
            writer.WriteProperty("DiceCount", instance.DiceCount, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRandomEvent_RewardAndPunishDiceOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "DiceType":
                        instance.DiceType = reader.Read<BattleRandomEvent_RewardAndPunishDiceOption.EDiceType>(ES3Type_enum.Instance);
                        break;
                    case "IsPassiveAction":
                        instance.IsPassiveAction = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "DiceCount":
                        instance.DiceCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleRandomEvent_RewardAndPunishDiceOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRandomEvent_RewardAndPunishDiceOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_RewardAndPunishDiceOptionArray() : base(typeof(BattleRandomEvent_RewardAndPunishDiceOption[]), ES3UserType_MOD_BattleRandomEvent_RewardAndPunishDiceOption.Instance)
        {
            Instance = this;
        }
    }
}
#endif
