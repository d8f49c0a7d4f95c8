/*
 * Condition that passes when the role's career has an unlocked special skill slot on record, and
 * that slot holds a non-explore battle skill whose id equals SkillId. Not inverts the outcome.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("检查职业特殊技能解锁情况")]
    public class CareerSpecialSkillUnlockCheck : BattleSkillBaseCheck
    {
        [LabelText("技能id")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int SkillId;

        [LabelText("取反")]
        public bool Not;


        /// <summary>
        /// Returns false, even with Not set, when the role, its data, career or unlock record is
        /// missing or SkillId is zero or negative; Not applies only once those are all present.
        /// </summary>
        public override bool IsReach(Game.BattleRole source)
        {
            if (source != null
                && source.Data != null
                && source.Data.Career != null
                && source.Data.CareerUnlockRecord != null
                && SkillId > 0)
            {
                bool isUnlock = false;
                // A missing battle skill record, an IsUnlock of false or an UnlockIndex of zero or
                // less leaves isUnlock false, which Not turns into true.
                if (source.Data.CareerUnlockRecord.BattleSkillUnlockRecord != null
                    && source.Data.CareerUnlockRecord.BattleSkillUnlockRecord.IsUnlock
                    && source.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex > 0)
                {
                    // UnlockIndex selects one of three career slots. For example, index 2 passes
                    // only if slot 2 is not an explore skill and its BattleSkillId equals SkillId;
                    // an index above 3 falls to default and fails.
                    switch (source.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex)
                    {
                        case 1:
                            isUnlock = !source.Data.Career.UnlockSpecialSkillData1.IsExploreSkill
                                && source.Data.Career.UnlockSpecialSkillData1.BattleSkillId == SkillId;
                            break;
                        case 2:
                            isUnlock = !source.Data.Career.UnlockSpecialSkillData2.IsExploreSkill
                                && source.Data.Career.UnlockSpecialSkillData2.BattleSkillId == SkillId;
                            break;
                        case 3:
                            isUnlock = !source.Data.Career.UnlockSpecialSkillData3.IsExploreSkill
                                && source.Data.Career.UnlockSpecialSkillData3.BattleSkillId == SkillId;
                            break;
                        default:
                            break;
                    }
                }
                if (Not)
                {
                    return !isUnlock;
                }
                return isUnlock;
            }
            return false;
        }

    }

}
