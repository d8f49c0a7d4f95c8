/*
 * Puts the hero into mobile stealth: it sets the scene hero's hide state, then plays the Hide
 * animation on the role through a temporary animation option's Enter.
 */
using System;
using System.Threading.Tasks;
using Game;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("角色进入隐匿状态")]
public class RoleModelHideInitiativeOption : BaseInitiativeSkillOption
{
    [LabelText("隐匿回合数")]
    public int Round;

    [HideInInspector]
    public int Id;

    public override async Task Run(Game.BattleRole role)
    {
        PlayRoleAnimtorInitiativeOption playRoleAnimtorOption = new PlayRoleAnimtorInitiativeOption();
        playRoleAnimtorOption.AnimName = "Hide";
        playRoleAnimtorOption.Target_Role = new GamePlayEvent.TargetData();
        playRoleAnimtorOption.Target_Role.IsHero = true;
        // The hide state is set before Enter, so it stays set even if the animation call throws,
        // since Enter only logs the error.
        BattleHelper.SceneHeroData.HideState = ERoleHideState.MobileStealth;
        await playRoleAnimtorOption.Enter(role);
    }
}
