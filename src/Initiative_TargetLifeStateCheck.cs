/*
 * Passes when the role's life state equals State, or when it differs and Not is set; role and its
 * data must not be null.
 */
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("目标生命状态检查")]
public class Initiative_TargetLifeStateCheck: BaseInitiativeSkillCheck
{
    [LabelText("生命状态")]
    public ELifeState State;

    [LabelText("取反")]
    public bool Not;

    public override bool IsReach(Game.BattleRole role)
    {
        var result = false;

        if (role.Data.LifeState == State)
        {
            result = true;
        }

        if (Not)
        {
            return !result;
        }

        return result;
    }
}
