using Battle;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_TmpFixedDiceResultOption : BattleRandomEventBaseOption
    {
        public EDiceResult DiceResult;
    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("DiceResult")]
    public class ES3UserType_MOD_BattleRandomEvent_TmpFixedDiceResultOption : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_TmpFixedDiceResultOption() : base(typeof(BattleRandomEvent_TmpFixedDiceResultOption)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRandomEvent_TmpFixedDiceResultOption)obj;
            writer.WriteProperty("DiceResult", instance.DiceResult, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRandomEvent_TmpFixedDiceResultOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "DiceResult":
                        instance.DiceResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleRandomEvent_TmpFixedDiceResultOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRandomEvent_TmpFixedDiceResultOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_TmpFixedDiceResultOptionArray() : base(typeof(BattleRandomEvent_TmpFixedDiceResultOption[]), ES3UserType_MOD_BattleRandomEvent_TmpFixedDiceResultOption.Instance)
        {
            Instance = this;
        }
    }
}
#endif
