/*
 * Runs a please attempt: the player picks a skill and a role, which is compared against the NPC's
 * POW roll unless the role already passes relations. A missing result is logged and leaves the NPC
 * untouched. Otherwise the NPC is marked pleased; success may set Trust, and failure may allow a
 * remedy that reruns Trigger. Any result ranked at or above Success also fires the scene hero's
 * explore skill-success concept trait.
 */
using System.Threading.Tasks;
using GamePlayEvent.TimeLine;
using UnityEngine;

/// <summary>
/// 取悦
/// </summary>
public class PleaseRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        RelationId = 8;
        base.Install(role);
    }

    /// <summary>
    /// Offered only while the override record is Active and the NPC can act, has not been pleased
    /// yet, and is in none of the Fear, Hatred or Trust states.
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

        if (Role.CurrentRecordData.RelationState.State == ERelationState.Fear
            || Role.CurrentRecordData.RelationState.State == ERelationState.Hatred
            || Role.BattleRole.IsUnableAct
            || Role.CurrentRecordData.RelationState.IsPleased)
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
        }, Role.Model.MapModel, true, true, RelationData.Name, false, true, true);

        // The NPC's side is a POW check whose fixed result is derived from the chosen role's
        // relation-fixed result.
        var checkData = new CheckDiceData(Role.BattleRole.Data, EHeroAttribute.POW, true);
        if (useSkillSelect == null || selectRole == null)
        {
            return;
        }

        EDiceResult fixedResult = GetRelationIdFixedResult(selectRole);
        checkData.FixedResult = GetCompareCheckFixedResult(fixedResult);

        EDiceResult result = EDiceResult.None;
        useSkillSelect.IsExploreNpcInteract = true;

        // A role with IsRelationPass skips the dice and succeeds outright.
        if (!selectRole.IsRelationPass)
        {
            await useSkillSelect.GetResultByCompare(o => { result = o; }, selectRole, checkData, fixedResult);
        }
        else
        {
            result = EDiceResult.Success;
        }

        await TriggerResult(result, unit);
    }


    public override async Task TriggerResult(EDiceResult result, MOD_Entity_BaseUnit unit)
    {
        // None means the compare never reported a result; returning before IsPleased is set keeps
        // the relation available for another try.
        if (result == EDiceResult.None)
        {
            Debug.LogError("检定出错,未产生结果");
            return;
        }

        // Marked before branching, so any completed outcome, failure included, stops ActiveCheck
        // from offering this relation again.
        Role.CurrentRecordData.RelationState.IsPleased = true;
        var overrideNode = GetSkillOverrideNode(unit);
        if (result == EDiceResult.Success)
        {
            // tips 取悦技能替代
            if (overrideNode != null
                && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success))
            {
                await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Success], (unit));
            }
            else
            {
                await PrefabSingleton<UINarratorPanel>.Instance
                       .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("取悦成功"),
                                           Role.GetRoleData().Name,
                                           Role.GetRoleData().Name));

                AvgPresenterHelper.AddTextParamPlotSave("取悦成功",
                                                        Role.GetRoleData().NameKeyData,
                                                        Role.GetRoleData().NameKeyData);
            }


            // Trust is the default success effect, skipped when an override node sets
            // IsUnableDefaultEffect.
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
                // Remedy path: for a non-Success result, when the relation allows remedy and
                // RemedyCheck passes, AddInvalid runs, a prompt names the skill and Trigger reruns
                // selection and roll.
                AddInvalid();
                await PrefabSingleton<UINarratorPanel>.Instance
                       .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能补救提示"),
                                           RelationData.Name.GetValue()));

                await Trigger(unit);
            }
            else
            {
                // Without a remedy, the override node's Fail options, when present, replace the
                // default failure narration and plot text.
                if (overrideNode != null
                    && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Fail], (unit));
                }
                else
                {
                    await PrefabSingleton<UINarratorPanel>.Instance
                           .Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("取悦失败"),
                                               Role.GetRoleData().Name));

                    AvgPresenterHelper.AddTextParamPlotSave("取悦失败", Role.GetRoleData().NameKeyData);
                }
            }
        }

        // Results are compared by level, so any result ranked at Success or higher counts. After a
        // remedy, the rerun's own TriggerResult handles its trait; this outer call still holds the
        // failed result and skips it.
        if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
        {
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo,
                                                  MOD.EConceptTraitTrigger
                                                     .UseSkillSuccessInExplore,
                                                  8);
        }
    }
}
