using System;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_DamageOption : BattleRandomEventBaseOption
    {
        public DamageData Damage;
        
        /// <summary>
        /// 直接伤害无视所有减伤或护盾
        /// </summary>
        public bool IsDirectDamage;
    }
}
    
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Damage", "IsDirectDamage", "TargetType")]
    public class ES3UserType_MOD_BattleRandomEvent_DamageOption : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_DamageOption() : base(typeof(BattleRandomEvent_DamageOption)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRandomEvent_DamageOption)obj;
            writer.WriteProperty("Damage", instance.Damage, ES3UserType_MOD_DamageData.Instance);
            writer.WriteProperty("IsDirectDamage", instance.IsDirectDamage, ES3Type_bool.Instance);
            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRandomEvent_DamageOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Damage":
                        instance.Damage = reader.Read<MOD.DamageData>(ES3UserType_MOD_DamageData.Instance);
                        break;
                    case "IsDirectDamage":
                        instance.IsDirectDamage = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TargetType":
                        instance.TargetType = reader.Read<BattleRandomEventBaseOption.ETargetType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new BattleRandomEvent_DamageOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRandomEvent_DamageOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_DamageOptionArray() : base(typeof(BattleRandomEvent_DamageOption[]), ES3UserType_MOD_BattleRandomEvent_DamageOption.Instance)
        {
            Instance = this;
        }
    }
}
#endif
