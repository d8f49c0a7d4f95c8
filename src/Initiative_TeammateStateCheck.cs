/*
 * Passes when any hero-team role's current HP differs from its maximum, whichever role is passed
 * in.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("队友受伤状态检测")]
public class Initiative_TeammateStateCheck : BaseInitiativeSkillCheck
{
    [HideInInspector]
    public int Id;

    public override bool IsReach(Game.BattleRole role)
    {
        var teammateList = BattleHelper.GetHeroTeamRoleList();
        for (int i = 0; i < teammateList.Count; i++)
        {
            var target = teammateList[i];
            // The test is !=, so HP above the maximum also counts.
            if (target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) != target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
            {
                return true;
            }
        }
        return false;
    }
}
