/*
 * Describes a door unit: its own key and target key, button icon and texts, a default-closed flag,
 * and the condition and option lists of its interaction tab. Those lists are serialized as the
 * Config* fields. The ObsoleteRead properties Checks, FailOpts, AfterOpts and BeforeOpts convert
 * them into interface lists through private caches when read, and merge assigned values back into
 * them when written. CreateComponent turns this data into a MOD_Entity_Door, registers it in the
 * room's Nodes and Doors lists, then installs and initializes it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Groups the door's interaction requirements: an item list restricted to the Item sheet, a skill
/// selection check, and a skill list that the inspector shows only once it has entries.
/// </summary>
public class DoorRelationData
{
    [LabelText("可使用的道具")] 
    public NameToIdList Items = new NameToIdList(){Type = ESheetType.Item};
    public SkillSelectChechData SkillSelect = new SkillSelectChechData();

    [ShowIf("@Skills!=null&&Skills.Count>0")]
    [LabelText("技艺开门")]
    public List<SkillCheckData> Skills = new List<SkillCheckData>();
}

[System.Serializable]
public class MOD_Data_Door : MOD_Data_Node
{
    #region 基础
    /// <summary>
    /// GetKey falls back to this value when Key is empty. Editing it refreshes the module editor
    /// the same way Key does.
    /// </summary>
    [LabelText("自身索引")]
    [OnValueChanged("ED_ExitNewUnitKey")]
    [TabGroup("基础",false)]
    public string SelfKey;

    /// <summary>
    /// Options come from CreatorHelper.ModuleEditorInfo.DoorList.
    /// </summary>
    [LabelText("目标索引")]
    [TabGroup("基础",false)]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.DoorList")]
    public string TargetKey;

    [LabelText("提示图标")]
    [TabGroup("基础",false)]
    public TextureResourceReference Button_IconTip = new TextureResourceReference() {ReferenceType = ETextureReferenceType.OptionTipIcon};

    [LabelText("重载名称")]
    [TabGroup("基础",false)]
    public LocalizationKeyData Localization_ButtonName = new LocalizationKeyData();
    [LabelText("提示描述")]
    [TabGroup("基础",false)]
    public LocalizationKeyData Localization_ButtonDes = new LocalizationKeyData();

    [LabelText("默认关闭状态")]
    [TabGroup("基础",false)]
    public bool IsDefaultClose;
    /// <summary>
    /// Shown only in mesh rooms. Unlike the neighbouring fields, it has no initializer, so it stays
    /// null until assigned.
    /// </summary>
    [LabelText("行动力消耗")]
    [TabGroup("基础",false)]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType==typeof(MeshRoomConfig)")]
    public ActionCostLimitData ActionCostLimit;
    #endregion
    #region 门交互触发
    [LabelText("前置条件"),TabGroup("门交互触发",false)]
    public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();
    /// <summary>
    /// The getter refills _cachChecks from ConfigChecks through GameHelper.BranchCheckToList and
    /// returns the cache field. The setter stores GameHelper.BranchCheckAddList(ConfigChecks,
    /// value) back into ConfigChecks.
    /// </summary>
    [ObsoleteRead]
    public List<IBranchCheck> Checks
    {
        get
        {
            GameHelper.BranchCheckToList(ref _cachChecks,ConfigChecks);
            return _cachChecks;
        }
        set
        {
            ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
        }
    }
    [LabelText("条件失败"),TabGroup("门交互触发",false)]
    public List<BaseOption> ConfigFailOpts = new List<BaseOption>();
    /// <summary>
    /// Same pattern as Checks, applied to ConfigFailOpts with _cachFailOpts as the converted list.
    /// </summary>
    [ObsoleteRead]
    public List<IOptionFunction> FailOpts
    {
        get
        {
            GameHelper.BaseOptionToList(ref _cachFailOpts,ConfigFailOpts);
            return _cachFailOpts;
        }
        set
        {
           ConfigFailOpts = GameHelper.BaseOptionAddList(ConfigFailOpts, value);
        }
    }
    [LabelText("拦截事件检测"),TabGroup("门交互触发",false)]
    public CheckTriggerContent InsertOpt = new CheckTriggerContent();
    [LabelText("进门前"),TabGroup("门交互触发",false)]
    public List<BaseOption> ConfigAfterOpts = new List<BaseOption>();
    
    /// <summary>
    /// Reads and writes ConfigAfterOpts through _cachAfterOpts in the same way as FailOpts.
    /// </summary>
    [ObsoleteRead]
    public List<IOptionFunction> AfterOpts
    {
        get
        {
            GameHelper.BaseOptionToList(ref _cachAfterOpts,ConfigAfterOpts);
            return _cachAfterOpts;
        }
        set
        {
            ConfigAfterOpts = GameHelper.BaseOptionAddList(ConfigAfterOpts, value);
        }
    }
    [LabelText("进门后"),TabGroup("门交互触发",false)]
    public List<BaseOption> ConfigBeforeOpts = new List<BaseOption>();
    /// <summary>
    /// Reads and writes ConfigBeforeOpts through _cachBeforeOpts in the same way as FailOpts.
    /// </summary>
    [ObsoleteRead]
    public List<IOptionFunction> BeforeOpts
    {
        get
        {
            GameHelper.BaseOptionToList(ref _cachBeforeOpts,ConfigBeforeOpts);
            return _cachBeforeOpts;
        }
        set
        {
            ConfigBeforeOpts = GameHelper.BaseOptionAddList(ConfigBeforeOpts, value);
        }
    }
    [LabelText("交互配置"),TabGroup("门交互触发",false)]
    public DoorRelationData Relation = new DoorRelationData();
    
    [LabelText("屏蔽类型"),TabGroup("门交互触发",false)]
    public EDoorShieldType ShieldType;
    #endregion
    /// <summary>
    /// Marked ES3NonSerializable so only the Config lists are saved; each getter call rebuilds
    /// these caches from them.
    /// </summary>
    [ES3NonSerializable]
    private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
    [ES3NonSerializable]
    private List<IOptionFunction> _cachFailOpts = new List<IOptionFunction>();
    [ES3NonSerializable]
    private List<IOptionFunction> _cachAfterOpts = new List<IOptionFunction>();
    [ES3NonSerializable]
    private List<IOptionFunction> _cachBeforeOpts = new List<IOptionFunction>();
    /// <summary>
    /// Unlike the base version, there is no hierarchy-path fallback. If both Key and SelfKey are
    /// empty, this returns SelfKey's empty or null value.
    /// </summary>
    public override string GetKey()
    {
        if ( string.IsNullOrEmpty(Key) )
        {
            return SelfKey;
        }
        return Key;
    }

    public override async Task CreateComponent(BattleRoom room)
    {
        var node = gameObject.GetComponent<MOD_Entity_Door>();
        // If the object already carries a MOD_Entity_Door, it is only added to room.Nodes and
        // room.Doors again, without Install or the Init trigger.
        if ( node != null )
        {
            room.Nodes.Add(node);
            room.Doors.Add(node);
            return;
        }

        node = gameObject.AddComponent<MOD_Entity_Door>();
        
        // A new entity joins both room lists before Install runs. Install(this, room) is awaited
        // before the Init trigger fires, so Init always sees an installed door.
        room.Nodes.Add(node);
        room.Doors.Add(node);

        await node.Install(this,room);
        await node.OnTriggerEvent(TriggerEvent.ETriggerType.Init);
    }
}
