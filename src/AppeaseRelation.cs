/*
 * Runs the appease interaction on an NPC whose relation state is neither Normal nor Trust. Trigger
 * lets the player pick who acts, then rolls an opposed POW check unless the picked role already
 * passes relations, and passes the result to TriggerResult. TriggerResult runs the override
 * actions or a narrator popup with a plot record. It then sets the NPC to Normal on success or
 * starts its negative action on failure. A remediable failure calls AddInvalid and restarts
 * Trigger instead.
 */
using System;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class AppeaseRelation: BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        // The id is set before base.Install runs, so the base already sees 3.
        RelationId = 3;
        base.Install(role);
    }
    
    /// <summary>
    /// When OverrideRelation is null, tmpState stays None and the check fails. The check also fails
    /// if the NPC lacks a relation config or pool, is already Normal or Trust, or cannot act.
    /// </summary>
    public override bool ActiveCheck()
    {
        MOD.ERecord tmpState = MOD.ERecord.None;
        if (OverrideRelation != null)
        {
            tmpState = OverrideRelation.State;
        }
        if (tmpState != MOD.ERecord.Active) return false;
        //无为不动
        if (Role.RelationConfig == null || Role.RelationConfig.RelationPool == null || Role.CurrentRecordData.RelationState.State == ERelationState.Normal || Role.CurrentRecordData.RelationState.State == ERelationState.Trust || Role.BattleRole.IsUnableAct)
        {
            return false;
        }
        return true;
    }

    public override async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {
        BaseSelectData selectData = null;
        BattleRole selectRole = null;
        // The callback fills both locals. If nothing is picked they stay null and the method
        // returns without a check.
        await CheckSelectData.Run(
            (o, r) =>
            {
                selectData = o;
                selectRole = r;
            }, Role.Model.MapModel, true, true, RelationData.Name);

        if (selectData == null || selectRole == null)
        {
            return;
        }
        // The actor's POW is opposed by the selected role. The raw fixed result for this relation
        // id goes to the comparison, while GetCompareCheckFixedResult converts it for the dice
        // data.
        CheckDiceData checkData = new CheckDiceData(Role.BattleRole.Data, EHeroAttribute.POW, true);
        EDiceResult serchFixedResult = GetRelationIdFixedResult(selectRole);
        checkData.FixedResult = GetCompareCheckFixedResult(serchFixedResult);
        EDiceResult result = EDiceResult.None;
        selectData.IsExploreNpcInteract = true;
        // A role already marked as passing relations skips the roll and counts as a plain Success.
        if (selectRole.IsRelationPass == false)
        {
            await selectData.GetResultByCompare((o) => result = o, selectRole, checkData, serchFixedResult);
        }
        else
        {
            result = EDiceResult.Success;
        }
        await TriggerResult(result, unit);
    }

    public override async System.Threading.Tasks.Task TriggerResult(EDiceResult result, MOD_Entity_BaseUnit unit)
    {
        if (result == EDiceResult.None)
        {
            Debug.LogError("检定出错,未产生结果");
            return;
        }
        RoleSkillOverrideNode overrideNode = GetSkillOverrideNode(unit);
        // Success and any better result are handled as a success here. Lower results fall to the
        // failure branch.
        if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
        {
            if (overrideNode != null && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success))
            {
                await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Success], unit);
            }
            else // 弹窗和增加剧情记录
            {
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("安抚成功"), Role.GetRoleData().Name), null, "");
                AvgPresenterHelper.AddTextParamPlotSave("安抚成功", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData });
            }
            // IsUnableDefaultEffect lets an override node keep the relation state unchanged while
            // still running its own actions.
            if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
            {
                await Role.SetRelationState(ERelationState.Normal, Role);
            }
        }
        else
        {
            //可补救
            if (RelationData.CanRemedy && Role.CurrentRecordData.RelationState.RemedyCheck(Role.BattleRole.Data.NameKeyData, RelationId))
            {
                // The retry reruns selection and the roll. Returning here skips this attempt's
                // failure effects and trait trigger.
                AddInvalid();
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能补救提示"), RelationData.Name.GetValue()), null, "");
                await Trigger(unit);
                return;
            }
            // Every result below Success, GreatFail included, looks up only the Fail entry.
            if (overrideNode != null && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail))
            {
                await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Fail], unit);
            }
            else // 弹窗和增加剧情记录
            {
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("安抚失败"), Role.GetRoleData().Name), null, "");
                AvgPresenterHelper.AddTextParamPlotSave("安抚失败", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData });
            }
            if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
            {
                await Role.EnterNegativeAction(unit);
            }
        }
        
        // Reached only when the result is Success or better, since lower results take the failure path.
        // The argument 3 marks this relation.
        if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
        {
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, MOD.EConceptTraitTrigger.UseSkillSuccessInExplore, 3);
        }
    }
    
}
