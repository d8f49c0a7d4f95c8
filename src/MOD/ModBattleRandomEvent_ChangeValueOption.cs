using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEvent_ChangeValueOption : BattleRandomEventBaseOption
    {
        public bool ChangeByValue;
        public bool ChangeByPercent;
        
        public List<ChangeAttrData> Datas = new List<ChangeAttrData>();
        /// <summary>
        /// 英雄属性
        /// </summary>
        public EHeroAttribute Attribute;
        /// <summary>
        /// 额外属性
        /// </summary>
        public ERoleExtraAttribute ExtraAttribute;
        /// <summary>
        /// 技能属性
        /// </summary>
        public GamePlayEvent.EExploreSkill Skill;
        
        public float Percent;
    }
}
    
    
    
#if MOD_OP
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ChangeByValue", "ChangeByPercent", "Datas", "Attribute", "ExtraAttribute", "Skill", "Percent", "TargetType")]
    public class ES3UserType_MOD_BattleRandomEvent_ChangeValueOption : ES3ObjectType
    {
        public static ES3Type Instance;
        public ES3UserType_MOD_BattleRandomEvent_ChangeValueOption() : base(typeof(BattleRandomEvent_ChangeValueOption)) { Instance = this; priority=1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (BattleRandomEvent_ChangeValueOption)obj;
            
            writer.WriteProperty("ChangeByValue", instance.ChangeByValue, ES3Type_bool.Instance);
            writer.WriteProperty("ChangeByPercent", instance.ChangeByPercent, ES3Type_bool.Instance);
            
            writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ChangeAttrData>)));
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttribute", instance.ExtraAttribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("Percent", instance.Percent, ES3Type_float.Instance);

            writer.WriteProperty("TargetType", instance.TargetType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (BattleRandomEvent_ChangeValueOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "ChangeByValue":
                        instance.ChangeByValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ChangeByPercent":
                        instance.ChangeByPercent = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    
                    case "Datas":
                        instance.Datas = reader.Read<System.Collections.Generic.List<ChangeAttrData>>();
                        break;
                    case "Attribute":
                        instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttribute":
                        instance.ExtraAttribute = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "Percent":
                        instance.Percent = reader.Read<System.Single>(ES3Type_float.Instance);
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
            var instance = new BattleRandomEvent_ChangeValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_BattleRandomEvent_ChangeValueOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_BattleRandomEvent_ChangeValueOptionArray() : base(typeof(BattleRandomEvent_ChangeValueOption[]), ES3UserType_MOD_BattleRandomEvent_ChangeValueOption.Instance)
        {
            Instance = this;
        }
    }
}
#endif
