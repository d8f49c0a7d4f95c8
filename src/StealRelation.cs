/*
 * Steal interaction, identified by relation id 1. It is offered only while the NPC's override
 * record is Active. Trigger first checks for stealable items and a living NPC, then lets the
 * player pick a role. It then runs a compare check against the NPC's Scout check, whose fixed
 * result is inverted from the attacker's. TriggerResult opens the item storage on success. On
 * failure it may offer one remedy retry through Trigger, or else deactivates the option.
 */
using Game;
using MOD;
using System.Threading.Tasks;
using System.Collections.Generic;
using GamePlayEvent;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class StealRelation : BaseRelation
{
    public override void Install(MOD_Entity_Npc role)
    {
        // The id has to be set before base.Install, which looks up the config by it.
        RelationId = 1;
        base.Install(role);
    }

    // 讲道理isactive和check可以都不需要，这些应该由技能本身的配置来生成，使用技能的角色配置应该只用来配置变化量
    public override bool ActiveCheck()
    {
        // Without an override record, the steal option is never active.
        if (OverrideRelation != null && OverrideRelation.State == ERecord.Active)
        {
            return true;
        }
        return false;
    }

    public override async Task Trigger(MOD_Entity_BaseUnit unit)
    {
        bool defaultEffect = true;
        var node = GetSkillOverrideNode(unit);
        // A per-unit node can switch off the empty-bag check below.
        if(node!=null && node.IsUnableDefaultEffect)
        { 
            defaultEffect = false;
        }
        if (defaultEffect)
        {
            // Only items not flagged as unstealable count. An empty result shows a message and
            // saves the plot text without any check or buffs.
            if (Role.BattleRole.Data.BagItems.FindAll(o => { return !o.IsCannotBeStolen; }).Count == 0)
            {
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("偷窃_空无一物"), Role.GetRoleData().Name));
                AvgPresenterHelper.AddTextParamPlotSave("偷窃_空无一物", Role.GetRoleData().NameKeyData);
                return;
            }
        }

        //先检测死了没
        if (Role.BattleRole.IsDeath || Role.BattleRole.IsUnableAct)
        {
            var roleList = new List<BattleRole>();
            roleList.Add(Role.BattleRole);
            await PrefabSingleton<UIBattleOverPanel>.Instance.OpenInScene(roleList,Role);
            return;
        }

        BaseSelectData selectData = null;
        BattleRole selectRole = null;
        // The callback fills both locals. If it never runs, they stay null.
        await this.CheckSelectData.Run(delegate (BaseSelectData o, BattleRole r) { selectData = o; selectRole = r; }, Role.Model.MapModel, true, true, RelationData.Name);

        if (selectData == null || selectRole == null)
        {
            // When a role was chosen without select data, AfterSteal buffs still fire for that
            // role.
            if (selectRole != null)
            {
                await selectRole.TriggerBuffs(EBuffTriggerType.AfterSteal);
            }
            return;
        }

        CheckDiceData defendData = new CheckDiceData(Role.GetRoleData(), EExploreSkill.Scout, true);
        EDiceResult atkFixedResult = GetRelationIdFixedResult(selectRole);
        defendData.FixedResult = GetCompareCheckFixedResult(atkFixedResult);

        EDiceResult result = EDiceResult.None;

        selectData.IsExploreNpcInteract = true;
        //走的过关流程
        if (!selectRole.IsRelationPass)
        {
            await selectData.GetResultByCompare(delegate (EDiceResult o) { result = o; }, selectRole, defendData, atkFixedResult);
        }
        else
        {
            result = EDiceResult.Success;
        }

        // The result is handled before the selected role's AfterSteal buffs fire.
        await this.TriggerResult(result, unit);
        await selectRole.TriggerBuffs(EBuffTriggerType.AfterSteal);
    }

    public override async Task TriggerResult(EDiceResult result, MOD_Entity_BaseUnit unit)
    {
        if (result == EDiceResult.None)
        {
            Debug.LogError("检定出错,未产生结果");
            return;
        }

        var node = GetSkillOverrideNode(unit);

        // 成功
        if (result == EDiceResult.Success)
        {
            // Computed up front but used only by the default success branch.
            var itmeList = Role.BattleRole.Data.BagItems.FindAll(o => { return !o.IsCannotBeStolen; });
            // Success operations on the node replace the default message and storage panel.
            if(node!=null && node.N_ResultFuncs.ContainsKey(EDiceResult.Success))
            { 
                await BattleHelper.TriggerOpts(node.N_ResultFuncs[EDiceResult.Success], unit);
            }
            else 
            { 
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("偷窃成功"), Role.GetRoleData().Name));
                await PrefabSingleton<UIItemStoragePanel>.Instance.Open(Role,itmeList);
                AvgPresenterHelper.AddTextParamPlotSave("偷窃成功", Role.GetRoleData().NameKeyData);
            }
        }
        else
        {
            // 补救措施
            if (RelationData.CanRemedy && Role.CurrentRecordData.RelationState.RemedyCheck(Role.BattleRole.Data.NameKeyData, RelationId))
            {
                AddInvalid();
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能补救提示"), RelationData.Name.GetValue()));
                await Trigger(unit);
                return; // 一定要写
            }

            if (OverrideRelation != null)
            {
                // Deactivating the override makes ActiveCheck fail, so GetOption stops offering
                // the steal.
                OverrideRelation.State = ERecord.UnActive;
            }

            // Every non-success result reaches this branch, but only operations stored under Fail
            // replace the default failure message.
            if (node != null && node.N_ResultFuncs.ContainsKey(EDiceResult.Fail))
            {
                await BattleHelper.TriggerOpts(node.N_ResultFuncs[EDiceResult.Fail], unit);
            }
            else 
            { 
                await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("偷窃大失败"), Role.GetRoleData().Name));
                AvgPresenterHelper.AddTextParamPlotSave("偷窃大失败", Role.GetRoleData().NameKeyData);
            }
        }
    }
}
