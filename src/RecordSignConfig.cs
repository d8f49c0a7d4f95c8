/*
 * Serializable data types for a module editor, laid out in the inspector through Odin attributes:
 * clues, global variables, task chains, endings, the module introduction, character dialogs and
 * shop items. RecordSignConfig gathers a module's lists and saves them under a folder derived from
 * its ModuleKey. RecordSignEditorConfig loads one RecordSignConfig and switches which of its lists
 * is shown and searched. Call order matters: RecordSignConfig.EditorInit (through Fresh) publishes
 * the config as CreatorHelper.ModuleEditorInfo.SignConfig, and the dropdowns of TaskNodeConfig
 * read their chain and node keys from that shared object.
 */
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// One ending of a module: a key plus a localized name and a detail text; the End view of
/// RecordSignEditorConfig searches the name, the key and then every entry of the detail text.
/// </summary>
[LabelText("模组结局数据"), Serializable]
public class ModuleEndingConfig : MOD_ES3Data
{
    [LabelText("标识")]
    public string Key;
    /// <summary>
    /// 名字
    /// </summary>
    [LabelText("名称")]
    public LocalizationKeyData Name = new LocalizationKeyData();

    /// <summary>
    /// 详情介绍
    /// </summary>
    [LabelText("详情介绍")]
    public ClearTextData ClearText = new ClearTextData();
}
/// <summary>
/// Clue entry for rule-type modules; the OnStateUpdate expression keeps the entry unfolded in the
/// inspector whenever its state is refreshed.
/// </summary>
[Serializable, OnStateUpdate("@$property.State.Expanded = true")]
[LabelText("玩法模组线索数据")]
public class RuleModuleClueConfig : MOD_ES3Data
{
    /// <summary>
    /// Offered values come from CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys, so the dropdown
    /// reflects whatever stage keys the editor info holds at the time.
    /// </summary>
    [LabelText("线索分类名"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
    public string StageKey;
    /// <summary>
    /// Key
    /// </summary>
    [LabelText("线索标识")]
    public string Key;
    /// <summary>
    /// 是否可继承
    /// </summary>
    [LabelText("是否可继承")]
    public bool CanInherit;
    /// <summary>
    /// 是否是危急的线索
    /// </summary>
    [LabelText("是否危急")]
    public bool IsUrgent;
    /// <summary>
    /// Name
    /// </summary>
    [LabelText("线索名称")]
    public LocalizationKeyData Name = new LocalizationKeyData();
    /// <summary>
    /// Desc
    /// </summary>
    [LabelText("线索描述")]
    public LocalizationKeyData Desc = new LocalizationKeyData();
    /// <summary>
    /// 继承时的样子
    /// </summary>
    [LabelText("继承时的样子"), ShowIf("CanInherit", true)]
    public MOD.EModuleProgressEventState InheritState = MOD.EModuleProgressEventState.On;
}
/// <summary>
/// Per-character record entry: a name and the event record keys kept for that character.
/// </summary>
[Serializable, OnStateUpdate("@$property.State.Expanded = true")]
[LabelText("角色记录配置")]
public class MapNPCRecordConfig : MOD_ES3Data
{
    /// <summary>
    /// Plain string, with no dropdown or label attribute, so any value can be typed in.
    /// </summary>
    public string Name;
    public List<string> EventRecords = new List<string>();
}
/// <summary>
/// 任务提示
/// </summary>
[LabelText("任务提示")]
public class TaskRoomTipData : MOD_ES3Data
{
    /// <summary>
    /// Room choices come from CreatorHelper.ModuleEditorInfo.MapRoomList.
    /// </summary>
    [LabelText("房间"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.MapRoomList")]
    public string RoomKey;
    /// <summary>
    /// Conditions the tip's display depends on; an empty list places no condition here.
    /// </summary>
    [LabelText("激活显示条件")]
    public List<BaseBranchCheck> DisplayChecks = new List<BaseBranchCheck>();
    [LabelText("提示文本")]
    public LocalizationModuleKeyData Localization_Tip = new LocalizationModuleKeyData();
}
/// <summary>
/// 任务节点
/// </summary>
[LabelText("任务节点配置")]
public class TaskNodeConfig : MOD_ES3Data
{
    [LabelText("任务节点标识")]
    public string NodeKey;
    [LabelText("所属任务链"),
        ValueDropdown("GetTaskChainList")]
    public string ChainKey;
    [LabelText("多语言-任务节点名")]
    public LocalizationKeyData NodeName = new LocalizationKeyData();
    [LabelText("多语言-任务描述")]
    public LocalizationKeyData Description = new LocalizationKeyData(); 
    [LabelText("任务链终点")]
    public bool IsEndpoint = false;
    [LabelText("任务提示列表")]
    public List<TaskRoomTipData> GuideRooms = new List<TaskRoomTipData>();

    /// <summary>
    /// Hidden once IsEndpoint is set; the options are built by GetTaskNodeList from the chain named
    /// by ChainKey, so ChainKey must match an existing chain before any targets can be picked.
    /// </summary>
    [LabelText("目标任务节点"),
        ShowIf("@IsEndpoint!=true"),
        ValueDropdown("GetTaskNodeList")]
    public List<string> TargetNodeKeys = new List<string>();

    /// <summary>
    /// Returns every chain key from the shared SignConfig, or an empty list when that config has no
    /// chain list, so the dropdown never gets null.
    /// </summary>
    public List<string> GetTaskChainList()
    {
        if (CreatorHelper.ModuleEditorInfo.SignConfig.TaskChainConfigs == null)
        {
            return new List<string>();
        }
        return CreatorHelper.ModuleEditorInfo.SignConfig.TaskChainConfigs.Select((o) => o.ChainKey).ToList();
    }

    /// <summary>
    /// Looks up the chain whose key equals this node's ChainKey and returns that chain's node keys,
    /// minus this node's own key and with an empty string appended as a choice. Example: chain
    /// nodes A, B, C and this node is B gives A, C, "". With no chain list or no matching chain the
    /// result is empty.
    /// </summary>
    public List<string> GetTaskNodeList()
    {
        if (CreatorHelper.ModuleEditorInfo.SignConfig.TaskChainConfigs == null)
        {
            return new List<string>();
        }
        var chainData = CreatorHelper.ModuleEditorInfo.SignConfig.TaskChainConfigs.Find((o) => o.ChainKey == ChainKey);
        if(chainData == null)
        {
            return new List<string>();
        }
        var keys = chainData.Nodes.Select((o) => o.NodeKey).ToList();
        //移除自己
        keys.Remove(NodeKey);
        keys.Add("");
        return keys;
    }
}
/// <summary>
/// 任务链
/// </summary>
[LabelText("任务链配置")]
public class TaskChainConfig : MOD_ES3Data
{
    /// <summary>
    /// Changing the key in the inspector runs OnChainKeyChanged, which pushes the new key into
    /// every node.
    /// </summary>
    [LabelText("任务链标识"),
        OnValueChanged("OnChainKeyChanged")]
    public string ChainKey;
    /// <summary>
    /// 任务名
    /// </summary>
    [LabelText("任务链名")]
    public LocalizationKeyData ChainName = new LocalizationKeyData();
    /// <summary>
    /// 节点
    /// </summary>
    [LabelText("任务链的任务节点配置"),
        OnValueChanged("OnNodesChanged")]
    public List<TaskNodeConfig> Nodes = new List<TaskNodeConfig>();

    /// <summary>
    /// Manual button doing the same copy as the change handlers, for nodes whose ChainKey was set
    /// apart from this chain.
    /// </summary>
    [ButtonAttribute("刷新节点中的ChainKey")]
    public void FreshChainKey()
    {
        foreach (var item in Nodes)
        {
            if (item == null) continue;
            item.ChainKey = ChainKey;
        }
    }
    /// <summary>
    /// Writing ChainKey into each non-null node keeps TaskNodeConfig.GetTaskNodeList able to find
    /// this chain; a node with a stale key shows no target options.
    /// </summary>
    public void OnChainKeyChanged()
    {
        foreach (var item in Nodes)
        {
            if (item == null) continue;
            item.ChainKey = ChainKey;
        }
    }

    /// <summary>
    /// Runs when nodes are added or edited, so new nodes take this chain's key at once; null
    /// entries, which the inspector can create, are skipped.
    /// </summary>
    public void OnNodesChanged()
    {
        if (Nodes == null||Nodes.Count == 0)
        {
            return;
        }
        foreach (var item in Nodes)
        {
            if (item == null) continue;
            item.ChainKey = ChainKey;
        }
    }
}

/// <summary>
/// Editor front end that owns one loaded RecordSignConfig and swaps ShowObj between its lists;
/// currentType records which list is shown and steers OnFilter and RemoveDuplicate.
/// </summary>
public class RecordSignEditorConfig : MOD_ES3Data
{
    public enum EType
    {
        Record,
        Clue,
        Task,
        End,
    }
    RecordSignConfig RecordSign = new RecordSignConfig();
    /// <summary>
    /// Starts as Record, the first enum value, until one of the Open methods sets it.
    /// </summary>
    EType currentType;
    /// <summary>
    /// Loads the record config from the save path for the key and the current CreatorMode, then
    /// EditorInit stores the key and publishes the config as the shared SignConfig. When a
    /// CreatorProjectManager instance exists the whole config goes into RTEShowRecord and the list
    /// views are skipped; otherwise the global variable list is opened.
    /// </summary>
    public void Install(string key)
    {
        RecordSign = MODHelper.GetRecordSignConfig(MODHelper.GetModuleSavePathByMode(key, CreatorHelper.CreatorMode));        
        RecordSign.EditorInit(key);
        if (CheckShowRTERecord())
        { 
            RTEShowRecord = RecordSign;
            return;
        }
        OpenRecord();
    }

    [PropertyOrder(1), Button("保存")]
    public void Save()
    {
        // Uses the same CreatorProjectManager check as Install, so it saves the object that
        // Install put on display.
        if (CheckShowRTERecord())
        {
            RTEShowRecord.Save();
            return;
        }
        RecordSign.Save();
    }
    [PropertyOrder(2), Button("删除重复记录")]
    public void RemoveDuplicate()
    {
        var recordList = RecordSign.ChaptRecordConfigs;
        List<string> recordKeys = new List<string>();
        for (int i = recordList.Count - 1; i >= 0; i--)
        {
            var r = recordList[i].RecordKey;
            if (!recordKeys.Contains(r))
            {
                recordKeys.Add(r);
            }
            else
            {
                recordList.RemoveAt(i);
            }
        }
        // The displayed list is rebuilt only in the Record view; with an empty filter every entry
        // is kept, otherwise only non-null entries whose key contains the filter.
        if (currentType == EType.Record)
        {
            ShowObj = RecordSign.ChaptRecordConfigs.Where((o) => string.IsNullOrEmpty(Filter) ? true : o != null ? o.RecordKey.Contains(Filter) : false).ToList();
        }
    }
    [PropertyOrder(3), LabelText("搜索标识"), ShowInInspector]
    public string Filter;
    /// <summary>
    /// Each case narrows its list in steps: keys first, and only when nothing matches, names and
    /// then descriptions, so a key hit hides matches found only in text.
    /// </summary>
    public void OnFilter()
    {
        switch (currentType)
        {
            case EType.Record:
                ShowObj = RecordSign.ChaptRecordConfigs.Where((o) => o.RecordKey.Contains(Filter)).ToList();
                break;
            case EType.Clue:
                if (RecordSign.GetModuleType() != EModuleType.Rule)
                {
                    ShowObj = RecordSign.ChaptClueConfigs.Where((o) => o.ClueKey.Contains(Filter)).ToList();
                    if (((System.Collections.IList)ShowObj).Count == 0)
                    {
                        ShowObj = RecordSign.ChaptClueConfigs.Where((o) => o.Localization_Name.InputText.Contains(Filter)).ToList();
                    }
                    if (((System.Collections.IList)ShowObj).Count == 0)
                    {
                        ShowObj = RecordSign.ChaptClueConfigs.Where((o) => o.Localization_Des.InputText.Contains(Filter)).ToList();
                    }
                }
                else
                {
                    ShowObj = RecordSign.RuleModuleClueConfigs.Where((o) => o.Key.Contains(Filter)).ToList();
                    if (((System.Collections.IList)ShowObj).Count == 0)
                    {
                        ShowObj = RecordSign.RuleModuleClueConfigs.Where((o) => o.Name.InputText.Contains(Filter)).ToList();
                    }
                    if (((System.Collections.IList)ShowObj).Count == 0)
                    {
                        ShowObj = RecordSign.RuleModuleClueConfigs.Where((o) => o.Desc.InputText.Contains(Filter)).ToList();
                    }
                }
                break;
            case EType.Task:
                ShowObj = RecordSign.TaskChainConfigs.Where((o) => o.ChainKey.Contains(Filter)).ToList();
                if (((System.Collections.IList)ShowObj).Count == 0)
                {
                    ShowObj = RecordSign.TaskChainConfigs.Where((o) => o.ChainName.InputText.Contains(Filter)).ToList();
                }
                if (((System.Collections.IList)ShowObj).Count == 0)
                {
                    // Last fallback for tasks: one entry per chain, holding the first node whose
                    // chain key, name or description contains the filter, or null for a chain with
                    // no such node.
                    ShowObj = RecordSign.TaskChainConfigs.Select((o) => o.Nodes.Find((a) => a.ChainKey.Contains(Filter)
                    || a.NodeName.InputText.Contains(Filter)
                    || a.Description.InputText.Contains(Filter))).ToList();
                }
                break;
            case EType.End:
                ShowObj = RecordSign.EndingConfig.Where((o) => o.Name.InputText.Contains(Filter) || o.Key.Contains(Filter)).ToList();
                if (((System.Collections.IList)ShowObj).Count == 0)
                {
                    // Matches an ending when any localized entry of its detail text contains the
                    // filter.
                    ShowObj = RecordSign.EndingConfig.Where((o) => o.ClearText.Datas.Find((r) => r.InputText.Contains(Filter)) != null).ToList();
                }
                break;
        }
    }

    [PropertyOrder(0), Button("查看全局变量")]
    public void OpenRecord()
    {
        // Shows the live list itself, so edits made in the inspector change RecordSign directly.
        ShowObj = RecordSign.ChaptRecordConfigs;
        currentType = EType.Record;
    }
    [PropertyOrder(0), Button("查看线索")]
    public void OpenClue()
    {
        // Shows the whole config rather than one list, because RecordSignConfig picks the standard
        // or rule clue list through its own ShowIf on the module type.
        ShowObj = RecordSign;
        currentType = EType.Clue;
    }
    [PropertyOrder(0), Button("查看任务链")]
    public void OpenTask()
    {
        ShowObj = RecordSign.TaskChainConfigs;
        currentType = EType.Task;
    }
    [PropertyOrder(0), Button("查看模组结局")]
    public void OpenEnd()
    {
        ShowObj = RecordSign.EndingConfig;
        currentType = EType.End;
    }
    /// <summary>
    /// Visibility is decided by CheckShowEditrRecord, which returns false.
    /// </summary>
    [PropertyOrder(4), ShowIf("CheckShowEditrRecord")]
    [LabelText("显示数据"), OnStateUpdate("@$property.State.Expanded = true")]
    public object ShowObj;
    /// <summary>
    /// Shown only while a CreatorProjectManager instance exists, matching the branch taken in
    /// Install and Save.
    /// </summary>
    [ShowIf("CheckShowRTERecord"), LabelText("显示数据")]
    public RecordSignConfig RTEShowRecord;
    public bool CheckShowRTERecord()
    {
        //RTE编辑器
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            return true;
        }
        return false;
    }

    public bool CheckShowEditrRecord()
    {
        return false;
    }
}
/// <summary>
/// 标识记录配置
/// </summary>
[LabelText("记录标识")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RecordSignConfig : BaseSheetData
{
    /// <summary>
    /// 全局变量
    /// </summary>
    [LabelText("全局变量列表"), ShowIf("CheckShowRTERecord")]
    public List<MapRecordConfig> ChaptRecordConfigs = new List<MapRecordConfig>();
    /// <summary>
    /// 线索分类
    /// </summary>
    [LabelText("线索分类"), TabGroup("模组线索"), OnValueChanged("Fresh")]
    public List<MOD.RuleModuleClueClassify> ChaptClueClassifies = new List<MOD.RuleModuleClueClassify>
    {
        new MOD.RuleModuleClueClassify{ClassifyKey = "委托信息",Name = new LocalizationKeyData{ InputText = "委托信息"} },
        new MOD.RuleModuleClueClassify{ClassifyKey = "资料记录",Name = new LocalizationKeyData{ InputText = "资料记录"}},
        new MOD.RuleModuleClueClassify{ClassifyKey = "探索见闻",Name = new LocalizationKeyData{ InputText = "探索见闻"}},
        new MOD.RuleModuleClueClassify{ClassifyKey = "遭遇敌人",Name = new LocalizationKeyData{ InputText = "遭遇敌人"}},
    };
    /// <summary>
    /// 线索列表
    /// </summary>
    [LabelText("线索列表"), TabGroup("模组线索"), ShowIf("@GetModuleType()!= EModuleType.Rule")]
    public List<TrackClueConfig> ChaptClueConfigs = new List<TrackClueConfig>();

    /// <summary>
    /// 线索列表——规则模组
    /// </summary>
    [LabelText("线索列表-规则模组"), TabGroup("模组线索"), ShowIf("@GetModuleType()== EModuleType.Rule")]
    public List<RuleModuleClueConfig> RuleModuleClueConfigs = new List<RuleModuleClueConfig>();
    /// <summary>
    /// 任务链配置
    /// </summary>
    [LabelText("任务链配置"), ShowIf("CheckShowRTERecord")]
    public List<TaskChainConfig> TaskChainConfigs = new List<TaskChainConfig>();
    /// <summary>
    /// Shown under the same CreatorProjectManager check as the other lists in this class.
    /// </summary>
    [LabelText("结局配置"), ShowIf("CheckShowRTERecord")]
    public List<ModuleEndingConfig> EndingConfig = new List<ModuleEndingConfig>();

    /// <summary>
    /// 模组标识
    /// </summary>
    [ShowIf("@false")]
    public string ModuleKey;
    /// <summary>
    /// Module config last loaded by GetModuleType, compared with ModuleKey to decide whether to
    /// load again.
    /// </summary>
    ModuleConfig cacheConfig;
    public override string GetES3DataKey()
    {
        // Fixed data key, so every module stores its records under the same key inside its own
        // folder.
        return "ModuleRecord";
    }

    public override string GetConfigName()
    {
        return "ModuleForm";
    }

    public override string GetFolderName()
    {
        // Folder built from the pinyin form of ModuleKey, so ModuleKey must be set (EditorInit
        // does this) before saving.
        return $"GameModules/{GameHelper.ToPinYin(ModuleKey)}";
    }

    /// <summary>
    /// Makes this instance the shared SignConfig that the dropdowns of TaskNodeConfig and the
    /// editor info read from; also runs whenever the classify list changes.
    /// </summary>
    public void Fresh()
    {
        CreatorHelper.ModuleEditorInfo.SignConfig = this;
    }

    /// <summary>
    /// 规则模组的线索分类
    /// </summary>
    public List<MOD.RuleModuleClueClassify> RuleModuleClueClassifies
    {
        get 
        { 
            return ChaptClueClassifies;
        }
        // Null or empty lists are ignored, so the classify list always keeps at least its current
        // entries, such as the four defaults.
        set 
        {
            if (value != null && value.Count > 0)
            {
                ChaptClueClassifies = value;
            }
        }
    }
    [ShowIf("ED_CanGenLocalization", true)]
    [Button("生成多语言")]
    public override void GenLocalization()
    {
        base.GenLocalization();
    }
    [ShowIf("ED_CanGenLocalization", true)]
    [Button("同步多语言")]
    public override void SyncLocalization()
    {
        base.SyncLocalization();
    }
    [Button("保存")]
    public async override void Save()
    {
        // The save is awaited first, so the tip and ManualFresh run only after it completes.
        await Save(GetFolderName());
        //更新预览配置
        CreatorHelper.ShowTip("保存成功");
        CreatorHelper.ModuleEditorInfo.ManualFresh();
    }

    /// <summary>
    /// Must run before GetFolderName, GetModuleType or the task dropdowns are used, since they
    /// depend on ModuleKey and the shared SignConfig.
    /// </summary>
    public void EditorInit(string moduleKey)
    {
        ModuleKey = moduleKey;      
        Fresh();
    }

    /// <summary>
    /// Picks an icon by the clue's position in the list matching the module type, wrapping with
    /// modulo over ClueTipIcons. Example: index 5 with 4 icons gives icon 1. An unknown key returns
    /// null.
    /// </summary>
    public Sprite GetClueIcon(string key,bool isRuleModule)
    {
        int index = -1;
        if (isRuleModule)
        {
            var c=RuleModuleClueConfigs.Find((o) => o.Key == key);
            if (c != null)
            {
                index=RuleModuleClueConfigs.IndexOf(c);
            }
        }
        else
        {
            var c = ChaptClueConfigs.Find((o) => o.ClueKey == key);
            if (c != null)
            {
                index = ChaptClueConfigs.IndexOf(c);
            }
        }
        if (index >= 0)
        {
            int mod = index % ConfigureFactory.Instance.ClueTipIcons.Count;
            return ConfigureFactory.Instance.ClueTipIcons[mod];
        }
        return null;
    }
    /// <summary>
    /// Reloads the module only when no config is cached or the cached one belongs to another key; a
    /// failed load falls back to Exploration, so the inspector shows the standard clue list.
    /// </summary>
    public EModuleType GetModuleType()
    {
        if (cacheConfig == null || cacheConfig.ModuleKey != ModuleKey)
        {
            cacheConfig = MODHelper.LoadModule(ModuleKey);
        }
        if (cacheConfig == null)
        {
            return EModuleType.Exploration;
        }
        return cacheConfig.Type;
    }

    public bool CheckShowRTERecord()
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Module introduction shown before play: era, freedom, duration, cover, music, recommendations,
/// items, the pre-start story and a rules summary.
/// </summary>
[LabelText("模组介绍")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class ModuleIntroduceConfig : MOD_ES3Data
{
    //属性
    #region 属性
    /// <summary>
    /// 贴图
    /// </summary>
    [LabelText("模组封面"), ResourcePath(typeof(Sprite)), ShowIf("@false")]
    public string ModuleCover;
    /// <summary>
    /// 年代
    /// </summary>
    [LabelText("模组年代")]
    public EModuleYear Year;
    /// <summary>
    /// 自由状态
    /// </summary>
    [LabelText("模组自由度")]
    public EModuleLimit Freedom;
    /// <summary>
    /// 时长
    /// </summary>
    [LabelText("模组时长")]
    public EModuleDuration Duration;
    /// <summary>
    /// Plain integer id with no dropdown, so it is not checked against any role list here.
    /// </summary>
    [LabelText("预制角色id")]
    public int PrefabRoleId;
    #endregion
    #region 界面信息
    //界面信息
    /// <summary>
    /// 多语言-名字
    /// </summary>
    [LabelText("模组名")]
    public LocalizationKeyData Localization_Name = new LocalizationKeyData();

    /// <summary>
    /// 多语言-描述
    /// </summary>
    [LabelText("模组描述")]
    public LocalizationKeyData Localization_Des = new LocalizationKeyData();
    /// <summary>
    /// 贴图
    /// </summary>
    [LabelText("模组封面")]
    public TextureResourceReference ModuleCoverReference = new TextureResourceReference() { ReferenceType = ETextureReferenceType.ModuleCover };
    /// <summary>
    /// 背景音乐
    /// </summary>
    [LabelText("背景音乐")]
    public AudioClipData Audio = new AudioClipData() { AudioReference = new AudioResourceReference() { ReferenceType = EAudioReferenceType.Bgm } };
  
    /// <summary>
    /// 推荐车卡
    /// </summary>
    [LabelText("车卡推荐")]
    public List<EModuleRecommend> Recommends = new List<EModuleRecommend>();
    /// <summary>
    /// Name-to-id list preset to the item sheet type.
    /// </summary>
    [LabelText("模组物品")]
    public MOD.NameToIdList ItemList = new MOD.NameToIdList() { Type = MOD.ESheetType.Item };
    /// <summary>
    /// Configuration of the story played before the module starts.
    /// </summary>
    [LabelText("开团剧情")]
    public BeforeModuleStartConfig BeforeStartConfig = new BeforeModuleStartConfig();
    [LabelText("特殊规则简介")]
    public LocalizationKeyData RuleDes = new LocalizationKeyData();
    #endregion
}
/// <summary>
/// Container that packs every character's dialog data into one serializable object.
/// </summary>
[Serializable]
public class MOD_Pack_PersonDialog : MOD_ES3Data
{
    public List<PersonDialogData> PersonDialogs = new List<PersonDialogData>();
}
/// <summary>
/// Dialog setup for one character: grouped and single dialogue options, plus event lists for
/// opening, closing and clicking the character.
/// </summary>
[Serializable]
public class PersonDialogData : MOD_ES3Data
{
    public string NameKey;
    /// <summary>
    /// The two dialogue lists sit on separate inspector tabs.
    /// </summary>
    [TabGroup("选项组")]
    public List<GroupDialogData> ModuleDialogueConfigDatas = new List<GroupDialogData>();
    [TabGroup("单独选项")]
    public List<DialogueData> DialogueConfigDatas = new List<DialogueData>();

    /// <summary>
    /// Options run when the dialog opens; an empty list adds no effects.
    /// </summary>
    [LabelText("打开事件")]
    public List<GamePlayEvent.BaseOption> OpenOpt = new List<GamePlayEvent.BaseOption>();
    [LabelText("关闭事件")]
    public List<GamePlayEvent.BaseOption> CloseOpt = new List<GamePlayEvent.BaseOption>();
    [LabelText("点击角色事件")]
    public List<GamePlayEvent.BaseOption> ClickRoleOpt = new List<GamePlayEvent.BaseOption>();
}

/// <summary>
/// One shop stock line: item id, count and unit price, all starting at zero.
/// </summary>
[LabelText("购买的道具数据"), Serializable]
public class BuyItemData : MOD_ES3Data
{
    [LabelText("售卖的道具Id")]
    public int itemId = 0;
    [LabelText("售卖的道具数量")]
    public int itemNum = 0;
    [LabelText("道具价格-单价")]
    public float Price = 0;
}
/// <summary>
/// Item with a set price, used for discounted goods.
/// </summary>
[LabelText("打折的道具数据"), Serializable]
public class SetPriceItem : MOD_ES3Data
{
    [LabelText("售卖的道具Id")]
    public int itemId = 0;
    [LabelText("道具价格")]
    public float Price = 0;
}

/// <summary>
/// Stores the offer value recorded for one item id in a shop.
/// </summary>
[LabelText("商店出价记录"), Serializable]
public class ShopPersuadeRecord : MOD_ES3Data
{
    [LabelText("售卖的道具Id")]
    public int itemId = 0;
    [LabelText("出价记录")]
    public float PersuadeValue = 0;

}

/// <summary>
/// Pairs a list of conditions with a list of effect options for a shop.
/// </summary>
public class ShopCheckOptonData : MOD_ES3Data
{
    [LabelText("条件列表")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    [LabelText("效果列表")]
    public List<GamePlayEvent.BaseOption> options = new List<GamePlayEvent.BaseOption>();
}
