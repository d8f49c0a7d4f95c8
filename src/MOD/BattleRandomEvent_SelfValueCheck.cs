/*
 * Random-event condition that passes only when every entry in ValueCheckList holds for the source
 * role. Each entry compares the role's base attribute, skill or extra attribute with a configured
 * value, or tests whether a buff is present. An empty list passes, while a null source or a null
 * list fails.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("自身数据检查")]
    public class BattleRandomEvent_SelfValueCheck: BattleRandomEventBaseCheck
    {
        [LabelText("自身数据检查列表")]
        public List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData> ValueCheckList = new List<BattleSkillEvent.SelfValueCheck.SelfValueCheckData>();

        public override bool IsReach(BattleRole source)
        {
            if (source == null)
            {
                return false;
            }

            if (ValueCheckList == null)
            {
                return false;
            }
            // Stops at the first failing entry, so later entries are not evaluated; every entry
            // must pass for the check to pass.
            for (int i = 0; i < ValueCheckList.Count; i++)
            { 
                if (!_CheckValueSatisfy(ValueCheckList[i], source))
                {
                    return false;
                }
            }
            return true;
        }
        
        private bool _CheckValueSatisfy(BattleSkillEvent.SelfValueCheck.SelfValueCheckData checkData, BattleRole source)
        {
            //不使用 BattleEvent通用方法的原因：似乎没必要把这一处检查放到通用方法里
            if (checkData == null || source == null)
            {
                return false;
            }

            if (checkData.CheckType == BattleSkillEvent.SelfValueCheck.ECheckType.AttrCheck)
            {
                int value = source.Data.GetAttributeValue(checkData.Attribute);
                // CheckCompareResult receives the compare type, then the configured value, then
                // the role's current value; the skill and extra-attribute checks below use the
                // same order.
                return BattleHelper.CheckCompareResult(checkData.CompareType, checkData.CompareValue, value);
            }

            if (checkData.CheckType == BattleSkillEvent.SelfValueCheck.ECheckType.SkillCheck)
            {
                int value = source.Data.GetSkillValue(checkData.Skill);
                return BattleHelper.CheckCompareResult(checkData.CompareType, checkData.CompareValue, value);
            }
            
            if (checkData.CheckType == BattleSkillEvent.SelfValueCheck.ECheckType.ExtraAttrCheck)
            {
                int value = source.Data.GetRoleExtraAttrValue(checkData.ExtraAttr);
                return BattleHelper.CheckCompareResult(checkData.CompareType, checkData.CompareValue, value);
            }

            if (checkData.CheckType == BattleSkillEvent.SelfValueCheck.ECheckType.BuffCheck)
            {
                // Any state other than Have is treated as requiring the buff to be absent.
                if (checkData.StateType == BattleSkillEvent.SelfValueCheck.ECheckStateType.Have)
                {
                    return BuffHelper.HaveBuff(source, checkData.BuffId);
                }
                else
                {
                    return !BuffHelper.HaveBuff(source, checkData.BuffId);
                }
            }

            // An unrecognised check type fails, and that makes the whole IsReach check fail.
            return false;
        }
    }
}
