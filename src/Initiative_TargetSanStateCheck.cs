/*
 * Passes when the role's sanity state equals State, or when it differs and Not is set; role and
 * its data must not be null.
 */
using Game;

using UnityEngine;
using Sirenix.OdinInspector;


[LabelText("目标精神状态检查")]
public class Initiative_TargetSanStateCheck : BaseInitiativeSkillCheck
{
    [LabelText("精神状态")]
    public ESanState State;

    [LabelText("取反")]
    public bool Not;

    public override bool IsReach(Game.BattleRole role)
    {
        var result = false;

        if (role.Data.SanState == State)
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
