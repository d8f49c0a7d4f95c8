/*
 * Checks whether the special skill the role's career has unlocked for battle is the configured
 * explore initiative skill. The unlock record's index, from 1 to 3, selects which of the career's
 * three special-skill slots is tested, and Not inverts the answer.
 */
using Game;
using GamePlayEvent;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("检查职业特殊技能解锁情况")]
public class Initiative_CareerSpecialSkillUnlockCheck : BaseInitiativeSkillCheck
{
    [ValueDropdown("@MODHelper.EditorExploreInitiativeSkillList"), LabelText("主动技能id")]
    public int SkillId;

    [LabelText("取反")]
    public bool Not;

    public override bool IsReach(Game.BattleRole role)
    {
        // Missing data, or a SkillId of 0 or less, returns false even when Not is set, because the
        // inversion is never reached.
        if (role != null && role.Data != null
            && role.Data.Career != null && role.Data.CareerUnlockRecord != null
            && SkillId > 0
            )
        {
            var result = false;

            if (role.Data.CareerUnlockRecord.BattleSkillUnlockRecord != null
                && role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.IsUnlock
                && role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex > 0)
            {
                // An index above 3 leaves result false, which Not turns into true.
                switch (role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex)
                {
                    case 1:
                        // A slot holding a non-explore skill never matches, whatever its id.
                        result = role.Data.Career.UnlockSpecialSkillData1.IsExploreSkill && role.Data.Career.UnlockSpecialSkillData1.ExploreSkillId == SkillId;
                        break;
                    case 2:
                        result = role.Data.Career.UnlockSpecialSkillData2.IsExploreSkill && role.Data.Career.UnlockSpecialSkillData2.ExploreSkillId == SkillId;
                        break;
                    case 3:
                        result = role.Data.Career.UnlockSpecialSkillData3.IsExploreSkill && role.Data.Career.UnlockSpecialSkillData3.ExploreSkillId == SkillId;
                        break;
                }
            }

            if (Not)
            {
                return !result;
            }

            return result;
        }

        return false;
    }
}
