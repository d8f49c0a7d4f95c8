/*
 * Defines the save-record types for roles, heroes, NPCs, nodes and doors, along with the
 * inspector-annotated sheet and config data classes used by the editor. RoleSaveRecordData packs
 * LastLoaction and RelationState into one keyed string before saving. It parks the live objects in
 * a non-serialized backup so BackupToData can restore them, and SaveStrToData rebuilds them from
 * the string after loading. Each CompatibleData override calls its base first and then takes its
 * own fields from an old UnitRecordData, so one call on a subclass migrates the whole chain.
 * BaseSheetData supplies virtual name hooks that Save and Delete pass to MODHelper, and each
 * BaseChooseRoleCheck subclass answers IsReach for a BattleRole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using Game;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Serialization;


#region Record
public partial class RoleSaveRecordData : BaseSaveRecordData
{
    #region BaseData]

    /// <summary>
    /// 上一个位置
    /// </summary>
    public LocationRecordData LastLoaction = new();

    /// <summary>
    /// 角色间关系状态
    /// </summary>
    public RoleRelationRecordData RelationState = new();

    /// <summary>
    /// 角色演出状态
    /// </summary>
    public RolePerformanceRecordData PerformanceState = new RolePerformanceRecordData();

    public BattleNpcRole RoleInfo;

    /// <summary>
    /// 移动状态
    /// </summary>
    public bool IsReachTarget;

    /// <summary>
    /// 循环移动
    /// </summary>
    public bool IsLoopMove;

    /// <summary>
    /// 寻路移动
    /// </summary>
    public bool IsFindWay;
    
    /// <summary>
    /// 剧情移动
    /// </summary>
    public bool IsPlotMove;

    /// <summary>
    /// 行走路径
    /// </summary>
    public List<Vector3> FindWayPath = new List<Vector3>();

    /// <summary>
    /// 缓存的行走路径
    /// </summary>
    public List<Vector3> CacheFindWayPath = new List<Vector3>();

    /// <summary>
    /// 记录角色当前寻路停留在的那个房间,可用于房间导航以及判断已走过的房间
    /// </summary>
    public List<string> CacheMoveRoom = new List<string>();
    
    
    /// <summary>
    /// Packed form of LastLoaction and RelationState: entries are joined by ClassDataSprlitSymbol,
    /// and each entry is a key and a value joined by ClassDataSymbol. It is empty when neither
    /// field passed its save check.
    /// </summary>
    public string UnitRecordSaveStr;
    
    /// <summary>
    /// Kept out of ES3 serialization, so it only exists in memory between RecordDataToSaveStr and
    /// BackupToData.
    /// </summary>
    [ES3NonSerializable]
    public UnitRecordBackupData RecodBackup;

    /// <summary>
    /// Call this before the record is written. It rebuilds the string from scratch and moves each
    /// field that passes its check into the backup. It then nulls that field, so the field no
    /// longer carries the object when the record is serialized. Call BackupToData afterwards to put
    /// the live objects back.
    /// </summary>
    public void RecordDataToSaveStr()
    {
        // A new backup on every call means any backup from an earlier call that was not yet
        // restored is replaced.
        RecodBackup = new UnitRecordBackupData();
        UnitRecordSaveStr = string.Empty;
        if (SaveGameDataTool.CheckLocationRecordDataCanSave(LastLoaction))
        {
            var saveStr = SaveGameDataTool.GetLastLoactionSaveStr(LastLoaction);
            // Produces "LastLoaction", then ClassDataSymbol, then the location's own save string.
            UnitRecordSaveStr = "LastLoaction" + SaveGameDataTool.ClassDataSymbol + saveStr;
            RecodBackup.LastLoactionBackup = LastLoaction;
            LastLoaction = null;
        }
        
        if (SaveGameDataTool.CheckRoleRelationRecordDataCanSave(RelationState))
        {            
            var saveStr = SaveGameDataTool.GetRelationStateSaveStr(RelationState);
            // The separator is added only when an entry is already present, so the string never
            // starts with one. With both fields savable the result is key, symbol, value, split
            // symbol, key, symbol, value; with only RelationState savable it is a single entry.
            if (!string.IsNullOrEmpty(UnitRecordSaveStr))
            {
                UnitRecordSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }
            UnitRecordSaveStr += "RelationState" + SaveGameDataTool.ClassDataSymbol + saveStr;
            RecodBackup.RelationStateBackup = RelationState;
            RelationState = null;
        }
    }

    /// <summary>
    /// Restores only the fields that were moved into the backup. Fields the save check rejected
    /// were never nulled, so they are left alone. Calling this with no prior packing does nothing,
    /// because the backup is null.
    /// </summary>
    public void BackupToData()
    {
        if (RecodBackup == null)
        {
            return;
        }
        if (RecodBackup.LastLoactionBackup != null)
        {
            LastLoaction = RecodBackup.LastLoactionBackup;
        }
        if (RecodBackup.RelationStateBackup != null)
        {
            RelationState = RecodBackup.RelationStateBackup;
        }
    }

    /// <summary>
    /// Reverse of RecordDataToSaveStr, run after loading. Each entry is split on ClassDataSymbol
    /// and must yield exactly a key and a value.
    /// </summary>
    public void SaveStrToData()
    {
        if (string.IsNullOrEmpty(UnitRecordSaveStr))
        {
            return;
        }

        foreach (var saveStrInfo in UnitRecordSaveStr.Split(SaveGameDataTool.ClassDataSprlitSymbol))
        {
            var saveStrInfos = saveStrInfo.Split(SaveGameDataTool.ClassDataSymbol);
            // An entry with no symbol, or with the symbol also inside its value, splits into some
            // count other than two. It is logged and skipped, and that field keeps whatever value
            // it was loaded with.
            if (saveStrInfos.Length != 2)
            {
                Debug.LogError("解析失败  :" + saveStrInfo);
                continue;
            }
            var saveStrKey = saveStrInfos[0];
            var saveStrValue = saveStrInfos[1];
            // Keys other than the two known ones are ignored without a log.
            switch (saveStrKey)
            {
                case "LastLoaction":
                    LastLoaction = SaveGameDataTool.StrToLocationRecordData(saveStrValue);
                    break;
                case "RelationState":
                    RelationState = SaveGameDataTool.StrToRoleRelationRecordData(saveStrValue);
                    break;
            }
        }
    }

    
    /// <summary>
    /// Migrates an old UnitRecordData by assigning references, so the new record shares its lists
    /// and objects with oldData rather than holding copies.
    /// </summary>
    public override void CompatibleData(UnitRecordData oldData)
    {
        base.CompatibleData(oldData);
        LastLoaction = oldData.LastLoaction;
        RelationState = oldData.RelationState;
        PerformanceState = oldData.PerformanceState;
        RoleInfo = oldData.RoleInfo;
        IsReachTarget = oldData.IsReachTarget;
        IsLoopMove = oldData.IsLoopMove;
        IsFindWay = oldData.IsFindWay;
        IsPlotMove = oldData.IsPlotMove;
        FindWayPath = oldData.FindWayPath;
        CacheFindWayPath = oldData.CacheFindWayPath;
        CacheMoveRoom = oldData.CacheMoveRoom;
        
        // The packed string is carried over as well, so SaveStrToData can still unpack it on the
        // migrated record.
        UnitRecordSaveStr = oldData.UnitRecordSaveStr;
    }

    #endregion
}


/// <summary>
/// 可控制角色的实体数据
/// </summary>
public partial class HeroSaveRecordData : RoleSaveRecordData
{
    #region BaseData]

    /// <summary>
    /// 移动模式
    /// </summary>
    public ERoleMoveType MoveType;
    
    public bool IsActiveTransferMap = true;

    public override void CompatibleData(UnitRecordData oldData)
    {
        base.CompatibleData(oldData);
        IsActiveTransferMap = oldData.IsActiveTransferMap;
    }

    #endregion
}

public partial class NpcSaveRecordData : RoleSaveRecordData
{
    public NpcRecordData NpcRecord = new NpcRecordData();

    public override void CompatibleData(UnitRecordData oldData)
    {
        base.CompatibleData(oldData);
        NpcRecord = oldData.NpcRecord;
    }
}


public partial class NodeSaveRecordData : BaseSaveRecordData
{
    #region BaseData
    public SearchConfig.SearchRecord SearchRecord = new SearchConfig.SearchRecord();
    
    public NodeMapPowerData MapPowerData;
    
    public List<ItemStorageSaveData> StorageData = new List<ItemStorageSaveData>();

    /// <summary>
    /// Besides its own fields, this also carries over UnitNodeActiveDict and SceneItemActive from
    /// the old data.
    /// </summary>
    public override void CompatibleData(UnitRecordData oldData)
    {
        base.CompatibleData(oldData);
        SearchRecord = oldData.SearchRecord;
        UnitNodeActiveDict = oldData.UnitNodeActiveDict;
        SceneItemActive = oldData.SceneItemActive;
        MapPowerData = oldData.MapPowerData;
        StorageData = oldData.StorageData;
    }

    #endregion
}

public partial class DoorSaveRecordData : NodeSaveRecordData
{
    public DoorRelationRecordData DoorRelation = new DoorRelationRecordData();

    public override void CompatibleData(UnitRecordData oldData)
    {
        base.CompatibleData(oldData);
        DoorRelation = oldData.DoorRelation;
    }
}


[LabelText("通用交互配置")]
public partial class OverrideRelationData : MOD_ES3Data
{
    /// <summary>
    /// GetRelation, SetRelation and IsExitBribed all match override entries by this Id.
    /// </summary>
    [LabelText("配置Id")]
    [ValueDropdown("@MODHelper.EditorConfigRelationList")]
    public int Id;

    [LabelText("交互状态")]
    public ERecord State;

    [LabelText("重载的行动")]
    public CheckSelectOperationData OverrideSelect;

    [LabelText("重载的规则模组行动力消耗配置")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType== typeof(MeshRoomConfig)")]
    public ActionCostLimitData OverrideRuleModuleActionCostLimit;
}

public partial class RoleRelationRecordData : MOD_ES3Data
{
    /// <summary>
    /// Keeps this nested object expanded in the inspector whenever its state updates.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class RelationData : MOD_ES3Data
    {
        [LabelText("妙手")]
        [HideInInspector]
        public ERecord Steal;

        [LabelText("交易")]
        [HideInInspector]
        public ERecord Trade;

        [LabelText("合作组队")]
        [HideInInspector]
        public ERecord Team;

        [LabelText("抢救")]
        [HideInInspector]
        public ERecord Rescue;

        [LabelText("主动攻击")]
        [HideInInspector]
        public ERecord Attack;

        [LabelText("安抚")]
        [HideInInspector]
        public ERecord Appease;

        [LabelText("收买")]
        [HideInInspector]
        public ERecord Bribe;

        [LabelText("取悦")]
        [HideInInspector]
        public ERecord Please;

        [LabelText("求助")]
        [HideInInspector]
        public ERecord SeekHelp;

        [LabelText("法术使用")]
        [HideInInspector]
        public ERecord Magic;

        /// <summary>
        /// Per-Id overrides. SetRelation keeps at most one entry per Id for entries added through
        /// it.
        /// </summary>
        [LabelText("通用交互列表")]
        public List<OverrideRelationData> Relations = new List<OverrideRelationData>();

        
        /// <summary>
        /// Shown only while IsExitBribed is true; AddBribedCoin compares the accumulated coins
        /// against this value.
        /// </summary>
        [LabelText("收买金额")]
        [ShowIf("@IsExitBribed()")]
        public int BribedPrice;

        /// <summary>
        /// Visible only while TrustSkills is empty, and the list below stays visible while this
        /// flag is off or the list has items.
        /// </summary>
        [ShowIf("@TrustSkills.Count==0")]
        [LabelText("不触发信赖时技能")]
        public bool IsNotTriggerTrustSkill;
        
        [ShowIf("@!IsNotTriggerTrustSkill||TrustSkills.Count>0")]
        [LabelText("信赖时触发技能")]
        public List<ERoleTrustSkill> TrustSkills = new List<ERoleTrustSkill>();

        /// <summary>
        /// Both this field and SkillGrowUp appear only when TrustSkills contains Teach.
        /// </summary>
        [LabelText("传授时升级技能")]
        [ShowIf("@TrustSkills.Contains( ERoleTrustSkill.Teach)")]
        public GamePlayEvent.EExploreSkill TarSkill = GamePlayEvent.EExploreSkill.None;

        [LabelText("技能成长值")]
        [ShowIf("@TrustSkills.Contains( ERoleTrustSkill.Teach)")]
        public int SkillGrowUp;


        /// <summary>
        /// True only when an entry with Id 7 exists and its State is Active. A missing entry, or
        /// any other state, gives false.
        /// </summary>
        public bool IsExitBribed()
        {
            var relation = Relations.Find(o => o.Id == 7);
            return relation is { State: ERecord.Active };
        }
        
        

        /// <summary>
        /// Updates the entry in place if one exists, otherwise appends it. For example, calling
        /// SetRelation(3, Active) and then SetRelation(3, Inactive) leaves a single entry whose
        /// State is Inactive.
        /// </summary>
        public void SetRelation(int id, ERecord state)
        {
            // Recreates the list when it is null, for example after loading data that lacked it.
            Relations ??= new List<OverrideRelationData>();
            var overrideRelationData = Relations.Find(o => o.Id == id);
            if (overrideRelationData != null)
            {
                overrideRelationData.State = state;
                return;
            }
            var newRelationData = new OverrideRelationData();
            newRelationData.Id = id;
            newRelationData.State = state;
            Relations.Add(newRelationData);
        }

    }

    public RelationData RecordData = new RelationData();
    
    public bool IsRepaired;
    public bool IsPleased;
    public bool IsBribed;

    public int HoldingCoin;

    public ERelationState State;
    
    #region 无效的选择列表数据
    
    /// <summary>
    /// Selections marked invalid, each keyed by a localization text together with a relation id and
    /// a select data object.
    /// </summary>
    public List<InvalidSelect> Invalids = new List<InvalidSelect>();
    
    /// <summary>
    /// Returns null both when the list is null and when no entry has this Id.
    /// </summary>
    public OverrideRelationData GetRelation(int id)
    {
        if (RecordData.Relations == null) return null;
        return RecordData.Relations.Find(o => o.Id == id);
    }
    
    /// <summary>
    /// Sets a new target price and clears progress, so the next AddBribedCoin counts up from zero.
    /// </summary>
    public void RestBribedState(int value)
    {
        RecordData.BribedPrice = value;
        IsBribed = false;
        HoldingCoin = 0;
    }

    /// <summary>
    /// Accumulates coins and reports whether the target has been reached. With a price of 100,
    /// adding 60 returns false and then adding 50 gives 110, which returns true. With a price of 0,
    /// any call returns true, even one that adds 0.
    /// </summary>
    public bool AddBribedCoin(int value)
    {
        HoldingCoin += value;
        return HoldingCoin >= RecordData.BribedPrice;
    }

    public void AddInvalidRecord(LocalizationKeyData nameKeyData, int relationId, BaseSelectData selectData)
    {
        Invalids ??= new List<InvalidSelect>();
        // Skips an entry that InvalidCheck already finds, meaning the same name text and the same
        // select key. This keeps that pair unique in the list.
        if (InvalidCheck(nameKeyData, selectData)) return;
        
        InvalidSelect record = new InvalidSelect();
        record.NameKey = nameKeyData.InputText;
        record.RelationId = relationId;
        record.SelectData = selectData;
        Invalids.Add(record);
    }

    /// <summary>
    /// Returns false when any entry matches both the name text and the relationId, and true when
    /// none does or the list is null. It matches by relation id, whereas InvalidCheck matches by
    /// select key.
    /// </summary>
    public bool RemedyCheck(LocalizationKeyData nameKeyData,int relationId)
    {
        if (Invalids == null) return true;
        for (int i = 0; i < Invalids.Count ; i++)
        {
            var invalidSelect = Invalids[i];
            if (invalidSelect.NameKey == nameKeyData.InputText && invalidSelect.RelationId == relationId)
            {
                return false;
            }
        }
        return true;
    }
    
    public bool InvalidCheck(LocalizationKeyData nameKey, BaseSelectData data)
    {
        if (Invalids == null) return false;
        for (int i = 0; i < Invalids.Count ; i++)
        {
            var invalidSelect = Invalids[i];
            // Matching compares GetKey results, so two different select objects that return the
            // same key count as the same entry.
            if (invalidSelect.NameKey == nameKey.InputText && invalidSelect.SelectData.GetKey() == data.GetKey())
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}

[LabelText("角色演出状态数据")]
public partial class RolePerformanceRecordData : MOD_ES3Data
{
    [LabelText("对话时不看向玩家")]
    public ERecord DialogNoLookHero;
}

/// <summary>
/// 机关数据
/// </summary>
public partial class DoorRelationRecordData : MOD_ES3Data
{
    #region BaseData

    /// <summary>
    /// 开关记录
    /// </summary>
    [LabelText("开关记录")]
    public ERecord Open;

    #endregion
}

public partial class LocationRecordData : MOD_ES3Data
{
    /// <summary>
    /// Path of the parent transform relative to MapRoot. The Parent property converts between this
    /// path and a live Transform.
    /// </summary>
    public string ParentPath;

    /// <summary>
    /// Not serialized. The getter searches under MapRoot on every access and returns null for an
    /// empty or unresolved path. The setter stores an empty path for null.
    /// </summary>
    [ES3NonSerializable]
    public Transform Parent
    {
        get
        {
            if (string.IsNullOrEmpty(ParentPath)) return null;
            return BattleHelper.WorldContent.MapRoot.transform.Find(ParentPath);
        }
        set
        {
            if (value == null)
            {
                ParentPath = "";
                return;
            }
            ParentPath = GameHelper.GetRootPath(value, BattleHelper.WorldContent.MapRoot.transform);
        }
    }
    public Vector3 Pos;
    public bool IsActive;
    public bool IsHide;
    public string PerformanceKey; //roleperformance
    public string RoomKey;

    public ERoleDir Dir = ERoleDir.Fixed;
    
    
    public string SpriteAnim;
}

public partial class SceneItemTipData : MOD_ES3Data
{
    /// <summary>
    /// Names from Bind upward, ending at the first ancestor named TimeLine and including it, joined
    /// root-first with "/".
    /// </summary>
    public string Path;

    [OnValueChanged("FreshPath")]
    public Transform Bind;

    public Vector3 Offset = new Vector3(0, 0.125f,0);

    /// <summary>
    /// Runs when Bind changes in the inspector. For example, Bind "Icon" under "Anchor" under
    /// "TimeLine" gives "TimeLine/Anchor/Icon". Without a TimeLine ancestor, the walk goes up to
    /// the hierarchy root. A null Bind returns early and leaves the old Path in place.
    /// </summary>
    public void FreshPath()
    {
        if (Bind == null) return;
        List<string> paths = new List<string>();
        var itor = Bind;
        while (true)
        {
            if (itor == null) break;
            paths.Add(itor.name);
            if (itor.name == "TimeLine") break;
            itor = itor.parent;
        }

        // The names are collected leaf-first, so this loop runs backwards to write the path
        // root-first, with no leading slash.
        Path = "";
        for (int i = paths.Count - 1; i >= 0; i--)
        {
            if (i == paths.Count - 1)
            {
                Path += paths[i];
            }
            else
            {
                Path += "/" + paths[i];
            }
        }
    }

    /// <summary>
    /// Prefers the live Bind. Otherwise Path is resolved under the room entity, so the path's first
    /// name must be a direct child of RoomEntity.
    /// </summary>
    public Transform GetBind(BattleRoom room)
    {
        if (Bind != null) return Bind;
        if (string.IsNullOrEmpty(Path)) return null;
        var bind = room.RoomEntity.transform.Find(Path);
        return bind;
    }
}

public partial class ItemStorageSaveData : MOD_ES3Data
{
    public string SaveNodeKey;
    public List<MOD_Dynamic_Item> StorageItems = new List<MOD_Dynamic_Item>();
    
}
#endregion

#region BaseData

/// <summary>
/// 导表数据模型基类
/// </summary>
public partial class BaseSheetData : MOD_ES3Data
{
    #region 编辑器显示

    /// <summary>
    /// ShowIf with a constant false keeps the field permanently hidden in the inspector.
    /// </summary>
    [ShowIf("@false")]
    public string EditorSheetKey;
    #endregion

    #region 数据

    [ES3NonSerializable]
    [ShowIf("@false")]
    [LabelText("来源名称")]
    public string SourceName;

    #endregion

    #region 接口

    /// <summary>
    /// The base returns an empty string; subclasses override this, and the folder name is what Save
    /// and Delete pass on.
    /// </summary>
    public virtual string GetConfigName()
    {
        return "";
    }

    public virtual string GetFolderName()
    {
        return "";
    }

    public virtual string GetES3DataKey()
    {
        return "Data";
    }
    
    public virtual int GetUniqueId()
    {
        return 0;
    }

    #endregion
    
    
    [Button("生成多语言")]
    public virtual void GenLocalization()
    {
        EditorBuildTool.GenLocalizationByClass(this);
    }

    [Button("同步多语言")]
    public virtual void SyncLocalization()
    {
        EditorBuildTool.SyncLocalizationByClass(this);
    }

    /// <summary>
    /// 标记本类型是否可以生成多语言,如果原始类则不可以
    /// </summary>
    public bool ED_CanGenLocalization()
    {
        // Whenever a CreatorProjectManager instance exists, generation is refused for every type.
        if (CreatorProjectManager.HasInstance) return false;
        return this is not RecordSignConfig && this is not RoleModelData;
    }
    
    [Button("保存")]
    [ShowIf("EditorShowSaveBtn")]
    public virtual async void Save()
    {
        // IsSaveState is set for the duration of the awaited save and cleared after the tip is
        // shown.
        if (CreatorProjectManager.HasInstance)
            CreatorProjectManager.Instance.IsSaveState = true;
        await Save(GetFolderName());
        CreatorHelper.ShowTip("保存成功");
        if (CreatorProjectManager.HasInstance)
            CreatorProjectManager.Instance.IsSaveState = false;
    }

    /// <summary>
    /// Writes this object under the given folder, then refreshes the module editor's cached sheet
    /// config so the editor sees the change.
    /// </summary>
    public async Task Save(string overrideFolderName)
    {
        await MODHelper.SaveTable(overrideFolderName, this);
        CreatorHelper.ModuleEditorInfo.CacheSheetConfig.Refresh();
    }

    public virtual async void Delete()
    {
        await Delete(GetFolderName());
        CreatorHelper.ShowTip("删除成功");
    }

    public async Task Delete(string overrideFolderName)
    {
        await MODHelper.DeleteTable(overrideFolderName, this);
    }

    /// <summary>
    /// Hides the save button only for SceneTemplateData.
    /// </summary>
    public bool EditorShowSaveBtn()
    {
        if (this is SceneTemplateData)
        {
            return false;
        }
        return true;
    }
}

#endregion

/// <summary>
/// 角色创建数据
/// </summary>
public partial class CharacterCreationData : BaseSheetData
{

    [LabelText("配置索引")] public int Index;
    
    [HideInInspector]
    [LabelText("模型数据是否来自创意工坊")]
    public bool FormUGC;
    
    public const string FolderName = "Game/CharacterCreation";
    
    public string Name;

    [LabelText("人物模型名称")]
    [ValueDropdown("@MODHelper.EditorRoleModelNames")]
    public string RoleModelName;

    [ShowIf("@false")]
    public string HeadIcon;
}
    
public partial class CharacterCreationData
{
    /// <summary>
    /// With FormUGC the HeadIcon string is the name; otherwise Index is, so an Index of 12 gives
    /// "12".
    /// </summary>
    public override string GetConfigName()
    {
        if (FormUGC)
        {
            return HeadIcon;
        }
        return this.Index.ToString();
    }

    public override string GetFolderName()
    {
        return FolderName;
    }
    
    /// <summary>
    /// The model reference field is shown only outside play mode.
    /// </summary>
    public bool CheckIsShowModelReference()
    {
        if (Application.isPlaying) return false;
        return true;
    }

    [LabelText("模型")][ShowIf("CheckIsShowModelReference")]
    public PrefabResoureReference RoleModelReference = new()
    {
        ReferenceType = EPrefabReferenceType.RoleModel
    };
    
    
    [LabelText("头像")]
    public TextureResourceReference HeadIconReferenece = new()
    {
        ReferenceType = ETextureReferenceType.HeadIcon
    };
}

public class MOD_Pack_MainHall : BaseSheetData
{
    [TabGroup("阶段配置")]
    public List<MOD_Pack_Stage> Stages = new List<MOD_Pack_Stage>();

    [TabGroup("角色对话配置")]
    public MOD_Pack_PersonDialog PersonDialog = new MOD_Pack_PersonDialog();

    /// <summary>
    /// All three hooks return fixed values, so only one main-hall table exists at this location.
    /// </summary>
    public override string GetConfigName()
    {
        return "ModuleForm";
    }

    public override string GetFolderName()
    {
        // The folder is "GameModules/" followed by the pinyin form of the Chinese name.
        return "GameModules/" + GameHelper.ToPinYin("主神空间");
    }

    public override string GetES3DataKey()
    {
        return "Module";
    }
}



/// <summary>
/// 模组结局记录
/// </summary>
public partial class CommonModuleEndingData : MOD_ES3Data
{
    /// <summary>
    /// 模组id
    /// </summary>
    public string ModuleKey;

    /// <summary>
    /// 结局id
    /// </summary>
    public string EndingKey;
}


/// <summary>
/// 通用神话配置数据(神话投影数据)
/// </summary>

[LabelText("通用神话配置数据")]
public partial class CommonMythicalGradeData : MOD_ES3Data
{
    /// <summary>
    /// 解锁次数
    /// </summary>
    [LabelText("解锁栏位")]
    public EMythicalItemPriceGrade Grade;

    /// <summary>
    /// 神话投影物品
    /// </summary>
    [LabelText("神话物品ID")]
    public int Index;
}



/// <summary>
/// 伙伴数据
/// </summary>

[LabelText("伙伴数据")]
public partial class PartnerData : CharacterData
{
    public const string FolderName = "Game/PartnerData";
    
    /// <summary>
    /// 伙伴Id
    /// </summary>
    [LabelText("伙伴Id")]
    public int PartnerId;
    
    /// <summary>
    /// 默认解锁
    /// </summary>
    [LabelText("默认解锁")]
    public bool DefaultUnLock;
    
    /// <summary>
    /// 所属模组
    /// </summary>
    [ValueDropdown("@MODHelper.Modules")]
    [LabelText("所属模组")]
    [ShowIf("@DefaultUnLock == false")]
    public string ModuleKey;
    
    /// <summary>
    /// 伙伴头像
    /// </summary>
    [LabelText("伙伴头像")]
    public TextureResourceReference HeadCoverIcon = new TextureResourceReference();

    /// <summary>
    /// 神话投影物品
    /// </summary>
    [LabelText("神话投影配置")]
    public List<CommonMythicalGradeData> MythicalItemList = new();

    /// <summary>
    /// 法术解锁配置
    /// </summary>
    [LabelText("法术解锁配置")]
    public List<MagicUnlockData> MagicUnlockList = new();

    [LabelText("模组结局记录")]
    public List<CommonModuleEndingData> EndingKeys = new List<CommonModuleEndingData>();
    
    [LabelText("额外道具")]
    public List<int> ExItems = new();
}



/// <summary>
/// 伙伴数据
/// </summary>
public partial class PartnerData
{
    /// <summary>
    /// 表名
    /// </summary>
    public override string GetFolderName()
    {
        return FolderName;
    }

    /// <summary>
    /// The numeric PartnerId, written as a string, names the table; for example, 5 gives "5".
    /// </summary>
    public override string GetConfigName()
    {
        return PartnerId.ToString();
    }

}
#region BaseData

/// <summary>
/// 场景滤镜数据
/// </summary>
public partial class SceneFilterData
{
    /// <summary>
    /// 滤镜名称
    /// </summary>
    public string FilterName;


    /// <summary>
    /// 滤镜贴图
    /// </summary>
    public TextureResourceReference SceneSprtie;
}



/// <summary>
/// 选角色对象基类
/// </summary>
public partial class BaseChooseRoleCheck : MOD_ES3Data
{
    #region 编辑器属性

    /// <summary>
    /// Filled on first use from this instance's hash code. Later calls return that cached string
    /// even if the hash code changes.
    /// </summary>
    private string _baseKey;
    
    public string Key => GetKey();

    public string GetKey()
    {
        if (string.IsNullOrEmpty(_baseKey))
        {
            _baseKey = this.GetHashCode ().ToString ();
        }

        return _baseKey;
    }

    #endregion

    #region 方法接口
    /// <summary>
    /// The base check never matches; subclasses override it.
    /// </summary>
    public virtual bool IsReach(BattleRole role)
    {
        return false;
    }
    #endregion

}

    /// <summary>
    /// 队友选择检测
    /// </summary>

    [LabelText("是否受伤检测")]
public partial class ChooseRole_TeammateStateCheck : BaseChooseRoleCheck
{

#region 数据

[HideInInspector]
    public int Id;

    #endregion

    /// <summary>
    /// True only when current HP is below its maximum. Full HP, a null role or null data all give
    /// false.
    /// </summary>
    public override bool IsReach(BattleRole role)
    {
        if (role == null || role.Data == null)
        {
            return false;
        }
        if (role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) <
            role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
        {
            return true;
        }
        return false;
    }
}


    [LabelText("Buff 检测")]
public partial class ChooseRole_BuffCheck : BaseChooseRoleCheck
{

    /// <summary>
    /// 目前检查的buff是否存在
    /// </summary>

    [LabelText("是否存在")]
public bool IsExist = true;

    /// <summary>
    /// 检查类型是否为buff 的 数据类型(用于显示类型)
    /// </summary>

    [LabelText("检测buff类型")]
public bool CheckBuffType;

    /// <summary>
    /// buff 类型(用于显示类型)
    /// </summary>

    [LabelText("buff 类型")]
    [ShowIf("@CheckBuffType == true")]
public EBuffType BuffType;

    /// <summary>
    /// buff 类型(用于显示类型)
    /// </summary>

    [LabelText("buff 效果类型")]
    [ShowIf("@CheckBuffType == true")]
public EBuffEffectType BuffEffectType;

    /// <summary>
    /// 目标BuffId 【】
    /// </summary>
    [LabelText("目标buff")]
    [ValueDropdown("@MODHelper.EditorConfigBuffList")]
    [ShowIf("@CheckBuffType == false")]
public int BuffId;

    /// <summary>
    /// First finds whether a matching buff exists, either by type fields or by BuffId. IsExist then
    /// picks the outcome: true means "matches when found" and false means "matches when absent". A
    /// null role returns false regardless of IsExist.
    /// </summary>
    public override bool IsReach(BattleRole role)
    {
        if (role == null)
        {
            return false;
        }
        bool isFind = false;
        
        if (CheckBuffType)
        {
            isFind = _HaveSpecificTypeBuffs(role);
        }
        else
        {
            isFind = BuffHelper.GetBuff(role,BuffId) != null;
        }
        
        if (!IsExist)
        {
            if (!isFind)
            {
                return true;
            }
        }
        else
        {
            if (isFind)
            { 
                return true;
            }
        }
        
        return false;
    }

    
    //是否有指定类型的buff
    private bool _HaveSpecificTypeBuffs(BattleRole role)
    {
        // Only buffs that have a Config with IsShowUI set are considered, and a null BuffList
        // returns false.
        if (role == null || role.Data == null || role.Data.BuffList == null)
        {
            return false;
        }
        BuffData buff = null;
        //buff类型的数据
        if (BuffType != EBuffType.None && BuffEffectType == EBuffEffectType.None)
        {
            buff = role.Data.BuffList.Find((o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType));
        }
        //buff效果类型的数据
        else if (BuffEffectType != EBuffEffectType.None && BuffType == EBuffType.None)
        {
            buff = role.Data.BuffList.Find((o => o.Config != null && o.Config.IsShowUI && o.Config.BuffEffectType == BuffEffectType));
        }
        else
        {
            buff = role.Data.BuffList.Find((o => o.Config != null && o.Config.IsShowUI && o.Config.BuffType == BuffType
                                                                                        && o.Config.BuffEffectType == BuffEffectType));
        }

        if (buff != null)
        {
            return true;
        }

        return false;
    }
}
#endregion
