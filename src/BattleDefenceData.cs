/*
 * Runs this role's defence reaction for a battle action. DefenceType picks a reaction and is reset
 * to None on install, uninstall and clear, so a reaction only plays while a value is set between
 * those calls. Run turns that value into a dodge animation, a half-second wait and the
 * AttackDodgeSuccess buff trigger.
 */
using System;
using GamePlayEvent;
using Game;
using UnityEngine;
using Object = UnityEngine.Object;

public class BattleDefenceData : BattleActionData
{
    public EBattleDefenceType DefenceType;

    public override async System.Threading.Tasks.Task Install(BattleRole role)
    {
        await base.Install(role);
        // Reset after base.Install, so the base setup does not leave a defence type over from an
        // earlier use.
        this.DefenceType = EBattleDefenceType.None;
    }

    public override async System.Threading.Tasks.Task UnInstall()
    {
        this.DefenceType = EBattleDefenceType.None;
        await base.UnInstall();
    }

    public async override System.Threading.Tasks.Task Run()
    {
        // With no defence type set, Run does nothing; any value not named in the switch below also
        // does nothing.
        if (DefenceType == EBattleDefenceType.None)
        {
            return;
        }
            
        switch (DefenceType)
        {
            case EBattleDefenceType.DodgeAndStrickBack:
            {
                if (this.Self.Model != null)
                {
                    this.Self.Model.PlayModelAnim("Dodge");
                    await new WaitForSeconds(0.5f);
                    // Buffs are triggered only after the half-second wait, so their effects follow
                    // the start of the dodge animation.
                    await this.Self.TriggerBuffs(EBuffTriggerType.AttackDodgeSuccess);
                }
            }
                break;
            case EBattleDefenceType.Custom:
            {
                // The custom case dodges only when the current roll checked an extra attribute
                // with id 118; any other check or a missing RollDice skips the reaction.
                if (this.Self.Model != null && RollDice != null && RollDice.CheckType == EDiceValueType.ExtraAttr &&
                    RollDice.CheckId == 118)
                {
                    this.Self.Model.PlayModelAnim("Dodge");
                    await new WaitForSeconds(0.5f);
                    await this.Self.TriggerBuffs(EBuffTriggerType.AttackDodgeSuccess);
                }
            }
                break;
            case EBattleDefenceType.DodgeOnly:
            {
                if (this.Self.Model != null)
                {
                    this.Self.Model.PlayModelAnim("Dodge");
                    await new WaitForSeconds(0.5f);
                    await this.Self.TriggerBuffs(EBuffTriggerType.AttackDodgeSuccess);
                }
            }
                break;
        }
    }

    public async override System.Threading.Tasks.Task Clear()
    {
        await base.Clear();
        // Reset after base.Clear, matching Install, so a cleared action is back to no defence.
        this.DefenceType = EBattleDefenceType.None;
    }
}
