using System;
using System.Collections.Generic;
using MOD;

namespace MOD
{
    public class BattleSkillEffectData
    {
        public EBattleSkillTrigger Trigger;
        public List<BattleSkillEvent.BattleSkillBaseCheck> EffectChecks =
            new List<BattleSkillEvent.BattleSkillBaseCheck>();

        public List<BattleSkillEvent.BattleSkillBaseOption> EffectOption = new List<BattleSkillEvent.BattleSkillBaseOption>();

        public bool AnyCheckReach;
    }
}
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Trigger", "EffectChecks", "EffectOption", "AnyCheckReach")]
    public class ES3UserType_MOD_BattleSkillEffectData : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSkillEffectData() : base(typeof(BattleSkillEffectData)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleSkillEffectData)obj;
            writer.WriteProperty("Trigger", instance.Trigger, ES3Type_enum.Instance);
            writer.WriteProperty("EffectChecks", instance.EffectChecks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseCheck>)));
            writer.WriteProperty("EffectOption", instance.EffectOption, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<BattleSkillEvent.BattleSkillBaseOption>)));
            writer.WriteProperty("AnyCheckReach", instance.AnyCheckReach, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleSkillEffectData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Trigger":
                        instance.Trigger = reader.Read<MOD.EBattleSkillTrigger>(ES3Type_enum.Instance);
                        break;
                    case "EffectChecks":
                        instance.EffectChecks = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>>();
                        break;
                    case "EffectOption":
                        instance.EffectOption = reader.Read<System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>>();
                        break;
                    case "AnyCheckReach":
                        instance.AnyCheckReach = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleSkillEffectData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleSkillEffectDataArray : ES3ArrayType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleSkillEffectDataArray() : base(typeof(BattleSkillEffectData[]), ES3UserType_MOD_BattleSkillEffectData.Instance) { Instance = this; }
    }
}
#endif
