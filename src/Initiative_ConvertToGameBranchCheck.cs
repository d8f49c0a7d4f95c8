/*
 * Runs a branch check against the role's map model, giving false when the check, the role, its
 * model or its map model is null.
 */
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("转化为探索中的配置check")]
public class Initiative_ConvertToGameBranchCheck : BaseInitiativeSkillCheck
{
    public BaseBranchCheck Check;

    public override bool IsReach(Game.BattleRole role)
    {
        return Check != null && role != null && role.Model != null && role.Model.MapModel != null && Check.IsReach(role.Model.MapModel);
    }
}
