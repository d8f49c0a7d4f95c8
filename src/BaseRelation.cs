/*
 * Defines one interaction option that an NPC offers and runs it. Install binds the option to an
 * NPC and loads its config by RelationId. GetOption adds a button whose callback calls Enter.
 * Enter holds a plot key on the world while it runs either the unit's common node or the
 * subclass's Trigger, then fires end-of-action buffs. Override data in the NPC's record state
 * takes precedence over the loaded config for target selection and action cost.
 */
using Game;
using MOD;
using System;
using System.Threading.Tasks;
using GamePlayEvent;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Events;

public class BaseRelation
{
    // 以ID为基础属性的键值
    public int RelationId = 0;

    /// <summary>
    /// Install replaces this default with data built from RelationData.
    /// </summary>
    public OptionSkillData SkillData = new OptionSkillData();

    public MOD_Entity_Npc Role;
    public RelationSkillData RelationData;

    public BaseRelation()
    {

    }

    [UnityEngine.HideInInspector]
    public string _baseKey;
    public string BaseKey
    {
        get
        {
            return GetKey();
        }
    }

    // Key的具体算法，用于区分同一个接口的不同按钮
    public virtual string GetKey()
    {
        // The first call caches the instance hash code as text, so an instance keeps the same key
        // for its whole lifetime.
        if (string.IsNullOrEmpty(_baseKey))
            _baseKey = GetHashCode().ToString();
        return _baseKey;
    }

    /// <summary>
    /// 此技能的归您订制属性（覆盖）
    /// </summary>
    public OverrideRelationData OverrideRelation
    {
        // Reads the NPC's record on every access, so Role must already be set by Install. It is
        // null when the NPC has no override for this id.
        get { return Role.CurrentRecordData.RelationState.GetRelation(RelationId); }
    }

    public CheckSelectOperationData CheckSelectData
    {
        get
        {
            CheckSelectOperationData _skillOperationData = RelationData.CheckSelectOperation;
            // An override selection replaces the configured one only when both the override and
            // its OverrideSelect exist.
            if (OverrideRelation != null && OverrideRelation.OverrideSelect != null)
            {
                _skillOperationData = OverrideRelation.OverrideSelect;
            }
            return _skillOperationData;
        }
    }

    /// <summary>
    /// 获取某个角色的自定义流程 (某个角色将本技能做自定义)
    /// </summary>
    public RoleSkillOverrideNode GetSkillOverrideNode(MOD_Entity_BaseUnit unit)
    {
        //算是硬编码了
        RoleSkillOverrideNode node = null;
        // Returns null when the unit carries no relation event data, so callers must null-check
        // the result.
        if (unit != null && unit.Data.EventData != null && unit.Data.EventData.RelationEvent != null)
        {
            // Unlike Enter, which asks for the common node, this asks for the per-skill node.
            // Subclasses use it for override flags and result operations.
            node = unit.Data.EventData.RelationEvent.GetSkillNode(this.RelationId);
        }
        return node;
    }


    /// <summary>
    /// 获取技能行动点修改模块
    /// </summary>
    public MOD.ActionCostLimitData RuleModuleActionCost
    {
        get
        {
            // Once an override exists, its action cost is returned even if it is null. The
            // fallback to RelationData applies only when there is no override.
            if (OverrideRelation!=null)
                return OverrideRelation.OverrideRuleModuleActionCostLimit;
            else if (RelationData!=null)
                return RelationData.RuleModuleActionCostLimit;
            return null;
        }
    }

    public virtual async Task Enter(MOD_Entity_BaseUnit unit)
    {
        // Returns without adding the plot key, so nothing needs cleaning up.
        if (unit == null || BattleHelper.World == null)
        {
            return;
        }

        // The key is added before the try block, so both the normal path and the catch path remove
        // it again.
        await BattleHelper.World.AddPlotKey(BaseKey);

        try
        {
            if (AvgPresenterHelper.IsAvgMode && !AvgPresenterHelper.IsAvgRoomBreak)
            {
                MonoSingleton<AvgPresenter>.Instance.ClearAvgAllElement();
            }

            if (unit.Data != null && unit.Data.EventData != null && unit.Data.EventData.RelationEvent != null)
            {
                // A common node defined on the unit replaces Trigger entirely. The subclass's own
                // flow then does not run.
                var node = unit.Data.EventData.RelationEvent.GetCommonSkillNode(this.RelationId);
                if (node != null)
                {
                    await BattleHelper.TriggerOpts(node.Opts, unit);
                }
                else
                {
                    await Trigger(unit);
                }
            }
            else
            {
                await Trigger(unit);
            }

            AvgPresenterHelper.EnterWaitList = false;

            // End-of-action buffs fire only on the normal path. An exception skips them.
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ExploreActionEnd, this.RelationId);

            await BattleHelper.World.RemovePlotKey(BaseKey);
        }
        catch (Exception e)
        {
            // The catch path logs the exception, resets the wait flag and removes the plot key, so
            // a failed action does not leave the key held on the world.
            UnityEngine.Debug.LogException(e);
            AvgPresenterHelper.EnterWaitList = false;
            await BattleHelper.World.RemovePlotKey(BaseKey);
        }
    }

    /// <summary>
    /// 附加属性加工
    /// </summary>
    public virtual void Install(MOD_Entity_Npc role)
    {
        // The order matters: RelationData is looked up from RelationId, and SkillData is then
        // built from that lookup.
        this.Role = role;
        RelationData = Singleton<ResManager>.Instance.RelationFactory.Find(RelationId);
        SkillData = new OptionSkillData(RelationData);
    }

    public virtual bool ShowCheck()
    {
        return true;
    }

    // 讲道理isactive和check可以都不需要，这些应该由技能本身的配置来生成，使用技能的角色配置应该只用来配置变化量
    public virtual bool ActiveCheck()
    {
        return true;
    }

    public virtual async Task Trigger(MOD_Entity_BaseUnit element)
    {

    }

    public virtual async Task TriggerResult(EDiceResult result, MOD_Entity_BaseUnit unit)
    {

    }

    /// <summary>
    /// 获取按钮数据 添加一个Operation
    /// </summary>
    public void GetOption(OperationViewData optionData, MOD_Entity_BaseUnit actionUnit)
    {
        // Both checks must pass before the button is added. The base implementations always pass.
        if (ShowCheck() && ActiveCheck())
        {
            var option = new OperationViewData.OptionViewData(this.SkillData);
            option.ActionCost = RuleModuleActionCost;
            // The callback captures actionUnit. It turns the map hero toward the NPC before
            // running Enter.
            option.Callback += async () =>
            {
                BattleHelper.MapHero.LookAtTarget(Role.transform);
                await this.Enter(actionUnit);
            };
            optionData.Options.Add(option);
        }
    }

    public void AddInvalid()
    {
        // Records an invalid use against this NPC's name key, this relation id and the relation
        // panel's current selection.
        Role.CurrentRecordData.RelationState.AddInvalidRecord(Role.BattleRole.Data.NameKeyData, RelationId, PrefabSingleton<UIRelationSelectPanel>.Instance.CurSelect);
    }

    // 获取技能的固定结果（计算上技能本身初始化配置和角色技能配置）
    public EDiceResult GetRelationIdFixedResult(Game.BattleRole role)
    {
        if (role != null)
        {
            return role.GetExploreSkillFixedResult(this.RelationId);
        }

        return EDiceResult.None;
    }

    // 获取比较检定的固定结果（内部有转换关系）
    public EDiceResult GetCompareCheckFixedResult(EDiceResult atkFixedResult)
    {
        // Inverts the attacker's fixed result for the defender. For example, attacker Success (or
        // any result at or above its level) gives defender Fail, and any lower level gives
        // defender Success. None stays None, so no result is fixed.
        if (atkFixedResult != EDiceResult.None)
        {
            if( BattleHelper.GetLevel(atkFixedResult)>= BattleHelper.GetLevel(EDiceResult.Success))
            {
                return EDiceResult.Fail;
            }
            return EDiceResult.Success;
        }
        return EDiceResult.None;
    }
}
