/*
 * Record entries that each build one line of display text: a dice check, a sanity check and an
 * attribute change. GameTextShowRecordData bundles one field of each kind with an interlude
 * segment.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace GameRecord
{
    public class DiceRecordData: MOD_ES3Data
    {
        public EHeroAttribute HeroAttr;

        public GamePlayEvent.EExploreSkill SkillType;
        
        public EDiceResult Result;
        
        public int RollValue;
            
        /// <summary>
        /// A set hero attribute takes priority over the skill type. With both None, the name is an
        /// empty string.
        /// </summary>
        public string GetName()
        {
            if (HeroAttr != EHeroAttribute.None)
            {
                return BattleHelper.GetLocalizationKeyData(HeroAttr, false).GetValue();
            }

            if (SkillType != GamePlayEvent.EExploreSkill.None)
            {
                return BattleHelper.GetLocalizationKeyData(SkillType).GetValue();
            }

            return "";
        }

        /// <summary>
        /// Only Fail and GreatFail produce the failure word, and every other result produces the
        /// success word. With RollValue 42, the text is the formatted check text, a colon, 42, a
        /// space and the word, all inside square brackets.
        /// </summary>
        public string GetDes()
        {
            string des = "";
            string attrText = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定提示"),GetName());
            if (Result == EDiceResult.Fail || Result == EDiceResult.GreatFail)
            {
                des = "[" + attrText + ":" + RollValue + " " + Singleton<LocalizationHandler>.Instance.GetGlobalValue("失败") + "]";
            }
            else
            {
                des = "[" + attrText + ":" + RollValue + " " + Singleton<LocalizationHandler>.Instance.GetGlobalValue("成功") + "]";
            }

            return des;
        }
    }
    
    public class SanRecordData: MOD_ES3Data
    {
        public string SuccessValue;
        
        public string FailValue;    
        public string GetDes()
        {
            // For example, SuccessValue "1" and FailValue "5" give "[San Check] 1/5".
            return  "[San Check] " + SuccessValue + "/" + FailValue;
        }
    }

    public class RoleAttrRecordData : MOD_ES3Data
    {
        public MOD.ChangeAttrData ArrtData;
        
        public string BeforeValue;
        
        public string AfterValue;
        public string GetDes()
        {
            // Produces the attribute name, a colon, the before value, an arrow, then the after
            // value.
            return ArrtData.GetArrtName().GetValue() + ":" + BeforeValue  + "->"  + AfterValue + "";
        }
    }

    public class GameTextShowRecordData
    {
        public DiceRecordData DiceRecord;
        public SanRecordData SanRecord;
        public RoleAttrRecordData AttrRecord;
        public MOD.InterludeSegmentData SegmentData;
    }
}
