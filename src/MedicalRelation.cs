/*
 * Runs the medical interaction on an NPC that is dead or severely wounded. Trigger lets the player
 * pick who acts, then rolls an unopposed check for that role unless it already passes relations,
 * and passes the result to TriggerResult. A remediable Fail or GreatFail restarts Trigger.
 * Otherwise each result runs its default effect, then override actions or a narrator popup with a
 * plot record. Both success grades heal the NPC and set its relation to Normal, a great failure
 * hits and deactivates it, and a plain failure only shows its message or actions.
 */
using System;
using System.Diagnostics.Tracing;
using Game;
using UnityEngine;
using UnityEngine.UI;

public class MedicalRelation: BaseRelation
{    
    public override void Install(MOD_Entity_Npc role)
    {
        // Relation id 2 also identifies this skill to RemedyCheck and to the concept trait trigger
        // at the end of TriggerResult.
        RelationId = 2;
        base.Install(role);
    }
    
    /// <summary>
    /// Requires an Active override record. Beyond that, only the battle role's death or SevereWound
    /// state matters; relation config and state are not checked.
    /// </summary>
    public override bool ActiveCheck()
    {
        if (OverrideRelation == null || OverrideRelation.State != MOD.ERecord.Active)
        {
            return false;
        }
        if (Role.BattleRole.IsDeath || Role.BattleRole.Data.LifeState == ELifeState.SevereWound)
        {
            return true;
        }
        return false;
    }

    public override async System.Threading.Tasks.Task Trigger(MOD_Entity_BaseUnit unit)
    {
        BaseSelectData selectData = null;
        BattleRole selectRole = null;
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
        //检定固定结果
        EDiceResult fixedResult = GetRelationIdFixedResult(selectRole);
        EDiceResult result = EDiceResult.None;
        selectData.IsExploreNpcInteract = true;
        if (selectRole.IsRelationPass == false)
        {
            // An unopposed check by the selected role, with the fixed result passed straight
            // through.
            await selectData.GetResult((o) => result = o, selectRole, true, fixedResult);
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
            // Logging does not stop the method. A None result matches neither the remedy condition
            // nor any switch case.
            Debug.LogError("检定出错,未产生结果");
        }
        //可补救
        if ((result == EDiceResult.Fail || result == EDiceResult.GreatFail) && RelationData.CanRemedy && (Role.CurrentRecordData.RelationState.RemedyCheck(Role.BattleRole.Data.NameKeyData, RelationId)))
        {
            // Only Fail and GreatFail can be remedied. The return skips every result effect and
            // the trait trigger for the failed attempt.
            AddInvalid();
            await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能补救提示"), RelationData.Name.GetValue()), null, "");
            await Trigger(unit);
            return;
        }

        // The node can replace the popup with its own actions, and IsUnableDefaultEffect
        // suppresses the heal or damage defaults.
        RoleSkillOverrideNode overrideNode = GetSkillOverrideNode(unit);
        switch (result)
        {
            case EDiceResult.GreatSuccess:
                if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
                {
                    // A great success heals 12, three times the 4 of a plain success. It then
                    // clears the abnormal state and performance status and returns the model to
                    // idle.
                    await Role.BattleRole.RecoverSelf(12, false, BattleHelper.SceneHeroInfo);
                    //救治者解除隐身,解除战斗姿态
                    await Role.BattleRole.SetAbnormalState(EAbnormalState.None);
                    await Role.CancelPerformanceStatus();
                    Role.Model.PlayIdle();
                }
                // Either key enters this branch. A non-empty GreatSuccess list wins, and a
                // non-empty Success list is the fallback. If both are null or empty, only a log
                // line is written.
                if (overrideNode != null && (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.GreatSuccess) || overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success)))
                {
                    if (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.GreatSuccess) && overrideNode.N_ResultFuncs[EDiceResult.GreatSuccess] != null && overrideNode.N_ResultFuncs[EDiceResult.GreatSuccess].Count > 0)
                    {
                        await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.GreatSuccess], unit);
                    }
                    else if (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success) && overrideNode.N_ResultFuncs[EDiceResult.Success] != null && overrideNode.N_ResultFuncs[EDiceResult.Success].Count > 0)
                    {
                        await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Success], unit);
                    }
                    else
                    {
                        Debug.Log("救治未配置大成功与成功的事件交互");
                    }
                    // The relation becomes Normal in both branches regardless of
                    // IsUnableDefaultEffect, so an override cannot keep the NPC's earlier state
                    // here.
                    await Role.SetRelationState(ERelationState.Normal, Role);
                }
                else // 弹窗和增加剧情记录
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("救治大成功"), Role.GetRoleData().Name), null, "");
                    await Role.SetRelationState(ERelationState.Normal, Role);
                    AvgPresenterHelper.AddTextParamPlotSave("救治大成功", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData });
                }
                break;
            case EDiceResult.Success:
                if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
                {
                    // Same default as the great success, but healing only 4.
                    await Role.BattleRole.RecoverSelf(4, false, BattleHelper.SceneHeroInfo);
                    //救治者解除隐身,解除战斗姿态
                    await Role.BattleRole.SetAbnormalState(EAbnormalState.None);
                    await Role.CancelPerformanceStatus();
                    Role.Model.PlayIdle();
                }
                // Only the Success key is checked, so a GreatSuccess entry is never used for a
                // plain success.
                if (overrideNode != null && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Success))
                {
                    await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Success], unit);
                    await Role.SetRelationState(ERelationState.Normal, Role);
                }
                else // 弹窗和增加剧情记录
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("救治成功"), Role.GetRoleData().Name), null, "");
                    await Role.SetRelationState(ERelationState.Normal, Role);
                    AvgPresenterHelper.AddTextParamPlotSave("救治成功", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData }); 
                }
                break;
            case EDiceResult.GreatFail:
                if (overrideNode == null || !overrideNode.IsUnableDefaultEffect)
                {
                    // The scene hero's base weapon damage data drives the hit: Play runs the
                    // presentation and its callback applies OnHit for 4 to the NPC.
                    MOD.DamageData damageData = BattleHelper.SceneHeroData.BaseWeapon.WeaponDamageData;
                    await damageData.Play(BattleHelper.SceneHeroInfo, Role.BattleRole, async () => { await Role.BattleRole.OnHit(BattleHelper.SceneHeroInfo, 4, damageData, null, null, null, null); }, true, false);
                    // The fade animation gets one second before the NPC is deactivated.
                    Role.Model.Anim.Play("FadeOut");
                    await new WaitForSeconds(1); 
                    await Role.SetActive(false);
                }
                // Mirrors the great-success lookup, with GreatFail first and Fail as the fallback.
                // No relation state change follows a failure.
                if (overrideNode != null && (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.GreatFail) || overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail)))
                {
                    if (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.GreatFail) && overrideNode.N_ResultFuncs[EDiceResult.GreatFail] != null && overrideNode.N_ResultFuncs[EDiceResult.GreatFail].Count > 0)
                    {
                        await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.GreatFail], unit);
                    }
                    else if (overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail) && overrideNode.N_ResultFuncs[EDiceResult.Fail] != null && overrideNode.N_ResultFuncs[EDiceResult.Fail].Count > 0)
                    {
                        await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Fail], unit);
                    }
                    else
                    {
                        Debug.Log("救治未配置失败相关事件交互");
                    }
                }
                else // 弹窗和增加剧情记录
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("救治大失败"), Role.GetRoleData().Name), null, "");
                    AvgPresenterHelper.AddTextParamPlotSave("救治大失败", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData});
                }
                break;
            case EDiceResult.Fail:
                // A plain failure has no default effect and leaves the relation state as it was.
                if (overrideNode != null && overrideNode.N_ResultFuncs.ContainsKey(EDiceResult.Fail))
                {
                    await BattleHelper.TriggerOpts(overrideNode.N_ResultFuncs[EDiceResult.Fail], unit);
                }
                else // 弹窗和增加剧情记录
                {
                    await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("救治失败"), Role.GetRoleData().Name), null, "");
                    AvgPresenterHelper.AddTextParamPlotSave("救治失败", new LocalizationKeyData[] { Role.GetRoleData().NameKeyData });
                }
                break;
        }

        // The value 2 matches RelationId, and only results of Success level or better fire the
        // trait.
        if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
        {
            await TraitHelper.TriggerConceptTrait(BattleHelper.SceneHeroInfo, MOD.EConceptTraitTrigger.UseSkillSuccessInExplore, 2);
        }
    }
}
