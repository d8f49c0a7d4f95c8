/*
 * Runs a bribe attempt on an NPC: the player picks a skill and a checking role, and the check is
 * rolled with a fixed result tied to this relation. On success, the override node's success
 * options or a default narration play, then the NPC is set to Trust unless the node disables the
 * default effect. On failure, a remedy may rerun the whole attempt; otherwise failure options or
 * narration play.
 */
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 贿赂
/// </summary>
public class BribeRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 7;
        base.Install(role);
    }

    /// <summary>
    /// Offered only while the override record is Active and the NPC is alive, able to act, not yet
    /// bribed and not already in Trust.
    /// </summary>
    public override bool ActiveCheck()
    {
        var state = MOD.ERecord.None;
        if (OverrideRelation != null)
        {
            state = OverrideRelation.State;
        }

        if (state != MOD.ERecord.Active)
        {
            return false;
        }

        if (Role.BattleRole.IsDeath)
        {
            return false;
        }

        if (Role.BattleRole.IsUnableAct || Role.CurrentRecordData.RelationState.IsBribed)
        {
            return false;
        }

        if (Role.CurrentRecordData.RelationState.State == ERelationState.Trust)
        {
            return false;
        }

        return true;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        BaseSelectData useSkillSelect  = null;
        Game.BattleRole  selectRole = null;
        await CheckSelectData.Run((o, r) =>
        {
            useSkillSelect = o;
            selectRole     = r;
        }, Role.Model.MapModel, true, true, RelationData.Name);

        EDiceResult result = EDiceResult.None;
        // Both values come from the selection callback; if either stays null, nothing is rolled or
        // recorded.
        if (useSkillSelect == null || selectRole == null)
        {
            return;
        }

        EDiceResult fixedResult = GetRelationIdFixedResult(selectRole);
        // The skill is flagged as an explore NPC interaction before GetResult, which takes the
        // relation-derived fixed result and reports the outcome through its callback.
        useSkillSelect.IsExploreNpcInteract = true;

        await useSkillSelect.GetResult(o => { result = o; }, selectRole, true, fixedResult);

        await TriggerResult(result, unit);
    }

    public override async Task TriggerResult(EDiceResult result, MOD_Entity_BaseUnit unit)
    {
        // Set before the outcome is checked, so a failed bribe also removes the relation from
        // ActiveCheck.
        Role.CurrentRecordData.RelationState.IsBribed = true;
        var overrideNode = GetSkillOverrideNode(unit);
        if (result == EDiceResult.Success)
        {
            // tips 收买技能替代
            if (overrideNode != null
                && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success))
            {
                await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Success], (unit));
            }
            else
            {
                await PrefabSingleton<UINarratorPanel>.Instance
                       .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("收买成功提示"),
                                           Role.GetRoleData().Name,
                                           Role.GetRoleData().Name));

                AvgPresenterHelper.AddTextParamPlotSave("收买成功提示",
                                                        Role.GetRoleData().NameKeyData,
                                                        Role.GetRoleData().NameKeyData);
            }


            // An override node can keep its own success options while suppressing the Trust change
            // through IsUnableDefaultEffect.
            if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
            {
                await Role.SetRelationState(ERelationState.Trust, Role);
            }
        }
        else
        {
            // 多轮补救
            if (RelationData.CanRemedy && Role.CurrentRecordData.RelationState.RemedyCheck(
                                                                                           Role.BattleRole
                                                                                              .Data.NameKeyData,
                                                                                           RelationId))
            {
                // Reached for any result other than Success when the relation allows remedy and
                // RemedyCheck passes for this NPC and relation id. After AddInvalid and a prompt
                // naming the skill, Trigger starts a fresh selection and roll.
                AddInvalid();
                await PrefabSingleton<UINarratorPanel>.Instance
                       .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能补救提示"),
                                           RelationData.Name.GetValue()));

                await Trigger(unit);
            }
            else
            {
                // With no remedy, the override node's Fail options, when present, take the place
                // of the default failure narration and plot text.
                if (overrideNode != null
                    && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Fail], (unit));
                }
                else
                {
                    await PrefabSingleton<UINarratorPanel>.Instance
                           .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("收买失败"),
                                               Role.GetRoleData().Name));

                    AvgPresenterHelper.AddTextParamPlotSave("收买失败", Role.GetRoleData().NameKeyData);
                }
            }
        }
    }
}
