/*
 * Configures rule-module maps as two lists of triggers, each built from branch checks plus options
 * to run. ActionCostBaseTriggerData passes IsReach only when every check passes, and its
 * TriggerOptions awaits its options one after another. RuleModuleStageTriggerData first tries to
 * switch the world to its stage, refusing a stage that is current or already recorded, then runs
 * the same options. ShowElement lets a subclass hide trigger fields in the inspector.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

[LabelText("规则模组地图")]
public class MOD_Pack_MeshMap : MOD_ES3Data
{
    [LabelText("行动力相关的事件触发效果")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<ActionCostBaseTriggerData> ActionCostTriggerEvents = new List<ActionCostBaseTriggerData>();

    [LabelText("阶段相关配置")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<RuleModuleStageTriggerData> RuleModuleStageTriggers = new List<RuleModuleStageTriggerData>();
}

public class ActionCostBaseTriggerData : MOD_ES3Data
{
    //通用数据
    public string _baseKey;
    /// <summary>
    /// Fills _baseKey with this object's hash code as text only when it is null or empty. A key
    /// already set is kept, and a missing one is created once and then reused.
    /// </summary>
    public virtual string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            _baseKey = GetHashCode().ToString();
        }
        return _baseKey;
    }

    [ShowInInspector]
    public string BaseKey
    {
        get { return GetKey(); }
    }
    //触发事件
    [LabelText("触发类型"), TabGroup("基础配置")] public EActionCostTriggerType TriggerType;

    [LabelText("触发条件"), ShowIf("@ShowElement == true")] public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    [LabelText("触发效果"), ]
    public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();

    [LabelText("触发所需行动数"), TabGroup("基础配置"), ShowIf("@ShowElement == true")]
    public int TriggerActionCost;
    [LabelText("触发事件多语言"), TabGroup("基础配置"), ShowIf("@TriggerType == EActionCostTriggerType.Residue && ShowElement == true")]
    public LocalizationKeyData TriggerLoc = new LocalizationKeyData();

    //累积模式
    [LabelText("能否清理累积行动数"), TabGroup("基础配置"), ShowIf("@TriggerType == EActionCostTriggerType.Accumulate")]
    public bool CanClear;

    [LabelText("重复触发限制"), TabGroup("基础配置"), ShowIf("@TriggerType == EActionCostTriggerType.Accumulate")]
    public int TriggerLimitCount = 1;

    /// <summary>
    /// Runs each option in list order, awaiting one before starting the next, and passes true as
    /// Enter's second argument; a null list runs nothing.
    /// </summary>
    public virtual async Task TriggerOptions(MOD_Entity_BaseUnit element)
    {
        if (Opts != null)
        {
            for (int i = 0; i < Opts.Count; i++)
            { 
                await Opts[i].Enter(element, true);
            }
        }
    }

    /// <summary>
    /// Feeds the ShowIf on Checks, TriggerActionCost and TriggerLoc; subclasses override it to hide
    /// those fields.
    /// </summary>
    public virtual bool CheckShowElement()
    {
        return true;
    }
    public bool ShowElement
    {
        get { return CheckShowElement(); }
    }

    /// <summary>
    /// A null or empty list passes; otherwise the first failing check stops evaluation and fails
    /// the trigger.
    /// </summary>
    public bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (Checks == null || Checks.Count == 0)
        {
            return true;
        }
        for (int i = 0; i < Checks.Count; i++)
        {
            if (!Checks[i].IsReach(element))
            { 
                return false;
            }
        }
        return true;
    }
}

public class RuleModuleStageTriggerData : ActionCostBaseTriggerData
{
    /// <summary>
    /// Stage triggers always start as the Residue trigger type.
    /// </summary>
    public RuleModuleStageTriggerData()
    {
        TriggerType = EActionCostTriggerType.Residue;;
    }
    [LabelText("默认阶段"),TabGroup("阶段配置")]
    public bool IsDefaultStage;
    [LabelText("阶段key"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys"), TabGroup("阶段配置")]
    public string StageKey;

    /// <summary>
    /// Hides the checks, action cost and trigger text for the default stage.
    /// </summary>
    public override bool CheckShowElement()
    {
        return IsDefaultStage == false;
    }

    /// <summary>
    /// The stage switch happens before the base options run. If StageKey is the current stage or
    /// already in RuleModuleStageKeyRecords, an error is logged and no options run at all. If World
    /// or Record is null, the switch is skipped but the options still run.
    /// </summary>
    public override async Task TriggerOptions(MOD_Entity_BaseUnit element)
    {
        if (!string.IsNullOrEmpty(StageKey))
        {
            if (BattleHelper.Record != null && StageKey == BattleHelper.Record.RuleModuleStageKey)
            {
                Debug.LogError("现在正处于该阶段，无法切换：" + StageKey);
                return;
            }
            if (BattleHelper.Record != null && BattleHelper.Record.RuleModuleStageKeyRecords.Contains(StageKey))
            {
                Debug.LogError("已经经历过该阶段，无法切换：" + StageKey);
                return;
            }
            if (BattleHelper.World != null && BattleHelper.Record != null)
            {
                await BattleHelper.World.SetRuleModuleStage(StageKey, BattleHelper.Record);
            }
        }
        await base.TriggerOptions(element);
    }
}
