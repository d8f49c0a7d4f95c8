/*
 * Branch condition that reads one number from a hero and compares it with CheckValue using
 * CompareType. CheckType picks the source: a base attribute, an extra attribute or an explore
 * skill. The hero is the one passed in, or else the controller's interlude role. The editor hook
 * OnChangeCheckType resets CheckType to None when its integer value falls outside 1 to 3.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent {
    //"人物属性检测"
    [LabelText("人物属性检测")]

    public class AttrCheck : BaseCheck {
        //检定模式
        [LabelText("检测模式")]
        public MOD.ECompareType CompareType;

        //检定类型
        [LabelText("检测类型")]
        [OnValueChanged("OnChangeCheckType")]
        public MOD.ERoleDataChangeType CheckType;

        /// <summary>
        /// Each of these three fields is shown in the inspector only while CheckType names its
        /// kind, and IsReach reads only the matching one.
        /// </summary>
        [LabelText("技能"), ShowIf("@CheckType == ERoleDataChangeType.Skill")]
        public GamePlayEvent.EExploreSkill SkillType;

        [LabelText("额外属性"), ShowIf("@CheckType == ERoleDataChangeType.Extra")]
        public ERoleExtraAttribute Extra;

        [LabelText("属性"), ShowIf("@CheckType == ERoleDataChangeType.Attr")]
        public EHeroAttribute HeroAttr;

        [LabelText("目标值")]
        public int CheckValue;

        //是否触发
        public override bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null) {
            // A passed-in role takes precedence; without one the controller must be non-null,
            // since its InterludeRole is read.
            HeroRoleData realRoleData;
            if (roleData != null) {
                realRoleData = roleData;
            } else {
                realRoleData = ctrl.InterludeRole;
            }

            int curValue = 0;
            switch (CheckType) {
                case MOD.ERoleDataChangeType.Attr:
                    curValue = BattleHelper.GetAttrVaule(HeroAttr, realRoleData);
                    break;
                case MOD.ERoleDataChangeType.Extra:
                    curValue = BattleHelper.GetExtraVaule(Extra, realRoleData);
                    break;
                case MOD.ERoleDataChangeType.Skill:
                    curValue = BattleHelper.GetSkillVaule(SkillType, realRoleData);
                    break;
                // None and any other CheckType return false at once, so CompareType is never
                // consulted for them.
                default:
                    return false;
            }

            // The current value is the left operand: with Less, a value of 4 against CheckValue 5
            // passes, while 5 against 5 fails and would pass only with LessEqual.
            switch (CompareType) {
                case MOD.ECompareType.Less:
                    if (curValue < CheckValue) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.LessEqual:
                    if (curValue <= CheckValue) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.Equal:
                    if (curValue == CheckValue) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.Greater:
                    if (curValue > CheckValue) {
                        return true;
                    }

                    break;
                case MOD.ECompareType.GreaterEqual:
                    if (curValue >= CheckValue) {
                        return true;
                    }

                    break;
                default:
                    break;
            }

            // Reached when the chosen comparison fails or CompareType matches no case.
            return false;
        }
        //粗略状态切换显示
        public void OnChangeCheckType()
        {
            // Works on the raw enum integer: values below 1 or above 3 become None, which IsReach
            // treats as never reached.
            var value = (int)CheckType;
            if (value < 1 || value > 3)
            {
                CheckType = MOD.ERoleDataChangeType.None;
            }
        }
    }
}
