/*
 * Defines the serializable data objects for module content and save records, edited through Odin
 * inspector attributes and stored through ES3. Shop data holds the item listing and event options;
 * its refresh button passes the listing to each item option, which then resolves an item name and
 * whether the item is on sale. Transfer map data groups nodes under maps looked up by string key.
 * Before a save, unit records pack selected fields into one string and keep the originals in an
 * unsaved backup to restore afterwards; on load they unpack that string. ModuleRecordData runs
 * these pack, restore and unpack steps across every role record it holds, and older records
 * upgrade by wrapping a copy in a versioned container.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using MOD;

#region 商店数据

//商店数据
public class MOD_Pack_Shop : MOD_ES3Data
{
    [LabelText("商店标识")]
    public string ShopKey;
    
    /// <summary>
    /// The dropdown lists character configs from MODHelper, so only a configured character id can
    /// be chosen in the inspector.
    /// </summary>
    [LabelText("商店老板配置ID"),ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    public int ShopRoleId;

    //商店角色图片路径
    [ShowIf("@false"),ResourcePath(typeof(Sprite))]
    public string RoleImgPath;
    
    //角色图片资源引用
    [ShowIf("@IsUseSceneRole==false"),LabelText("商店角色立绘")]
    public TextureResourceReference RoleImgReference = new TextureResourceReference()
    {
        ReferenceType = ETextureReferenceType.ShopRoleTexture,
    };

    //使用镜头
    [LabelText("使用场景镜头")]
    public bool IsUseSceneRole;
    
    //是否能售卖
    [ShowIf("@false"),LabelText("是否能够出售道具")]
    public bool CanSell = false;

    //商店资金
    [LabelText("商店资金")]
    public float ShopMoney = 0;

    /// <summary>
    /// Switches the inspector visibility of PriceSucOpt and PriceFailOpt. Both objects are created
    /// non-null whether or not this flag is set.
    /// </summary>
    [LabelText("重载议价配置")] 
    public bool OverridePriceConfig;
    
    //道具数据
    [LabelText("道具数据")]
    public List<ItemShopData> ShopItemData = new List<ItemShopData>();
    
    /// <summary>
    /// 刷新道具数据
    /// </summary>
    [Button("刷新道具数据")]
    public void RefeshShopData()
    {
        // Both lists must exist, or nothing is refreshed. An empty list just makes the loop run
        // zero times.
        if (ItemOptDatas == null || ShopItemData == null)
          return;
        for (int i = 0; i < ItemOptDatas.Count; i++)
        {
            // Every option gets the same shop listing. RefeshItemData is async void, so this loop
            // does not wait for it. ItemName and ShopItem may still be unset when this method
            // returns and are filled in once each config load completes.
            ItemOptDatas[i].RefeshItemData(ShopItemData);
        }
    }

    /// <summary>
    /// 打开商店事件
    /// </summary>
    [LabelText("打开商店事件")]
    public List<GamePlayEvent.BaseOption> OpenOpt = new List<GamePlayEvent.BaseOption>();

    /// <summary>
    /// 关闭商店事件
    /// </summary>
    [LabelText("关闭商店事件")]
    public List<GamePlayEvent.BaseOption> CloseOpt = new List<GamePlayEvent.BaseOption>();

    //点击人物判断
    [LabelText("点击人物检测")]
    public List<BaseBranchCheck> TouchRoleCheck = new List<BaseBranchCheck>();

    //点击人物事件
    [LabelText("点击人物事件")]
    public List<GamePlayEvent.BaseOption> TouchRoleOpt = new List<GamePlayEvent.BaseOption>();
    
    /// <summary>
    /// 道具事件
    /// </summary>
    [LabelText("道具事件")]
    public List<ItemOptionData> ItemOptDatas = new List<ItemOptionData>();

    /// <summary>
    /// Shown only while OverridePriceConfig is true. The instance exists either way, so the code
    /// can read it without a null check.
    /// </summary>
    [LabelText("议价成功配置"),ShowIf("@OverridePriceConfig == true")]
    public ShopCheckOptonData PriceSucOpt = new ShopCheckOptonData();

    [LabelText("议价失败配置"), ShowIf("@OverridePriceConfig == true")]
    public ShopCheckOptonData PriceFailOpt = new ShopCheckOptonData();
}

/// <summary>
/// 商店道具数据
/// </summary>
[LabelText("商店道具数据")]
public class ItemShopData:MOD_ES3Data
{
    /// <summary>
    /// 道具类型
    /// </summary>
    [LabelText("道具"),ValueDropdown("@MODHelper.EditorConfigItemList")]
    public int ItemId;
    
    /// <summary>
    /// 售卖价格
    /// </summary>
    [LabelText("售卖价格")]
    public int Price;
    
    /// <summary>
    /// 数量
    /// </summary>
    [LabelText("数量")]
    public int Count;
}

/// <summary>
/// 道具执行选项
/// </summary>
public class ItemOptionData:MOD_ES3Data
{
    /// <summary>
    /// 道具触发类型
    /// </summary>
    public enum EItemTriType
    {
        /// <summary>
        /// None comes first, so a freshly created option (default value 0) has no trigger mode
        /// until one is picked.
        /// </summary>
        None,
        [LabelText("点击道具")]Touch,
        [LabelText("购买道具")]Shoping,
        [LabelText("售出道具")]Sell
    }
    
    /// <summary>
    /// 道具ID
    /// </summary>
    [LabelText("道具ID"),ValueDropdown("@MODHelper.EditorConfigItemList"),ShowIf("@!AnyItme")]
    public int TarItemId;

    /// <summary>
    /// 任意道具
    /// </summary>
    [LabelText("任意道具")]
    public bool AnyItme;
    
    /// <summary>
    /// 触发类型
    /// </summary>
    [LabelText("触发模式")]
    public EItemTriType TriType;
    
    /// <summary>
    /// 条件列表
    /// </summary>
    [LabelText("条件列表")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    
    /// <summary>
    /// 效果列表
    /// </summary>
    [LabelText("效果列表")]
    public List<GamePlayEvent.BaseOption> options = new List<GamePlayEvent.BaseOption>();

    /// <summary>
    /// Runtime-only value filled by RefeshItemData. It is excluded from the ES3 save and hidden in
    /// the inspector.
    /// </summary>
    [ES3NonSerializable,HideInInspector]
    //道具名
    public string ItemName;

    /// <summary>
    /// Becomes true when the shop listing passed to RefeshItemData has an entry whose ItemId equals
    /// TarItemId. It is also runtime-only.
    /// </summary>
    [ES3NonSerializable, HideInInspector]
    public bool ShopItem;
    /// <summary>
    /// 读取道具数据
    /// </summary>
    public async void RefeshItemData(List<ItemShopData> shopDatas)
    {
        // An option with no item id and AnyItme off has nothing to look up. With AnyItme on, the
        // method still runs even for id 0, and both lookups below compare against that id as it
        // stands.
        if (TarItemId <= 0 && !AnyItme)
        {
            return;
        }
        
        // Both results are reset before the await so values from an earlier refresh do not survive
        // when this run finds no match.
        ShopItem = false;
        
        ItemName = string.Empty;
        
        List<ItemData> allItemData = new List<ItemData>();

        //相对路径获取道具数据
        await MODHelper.GetConfigDatas<ItemData>("Game/Item", (o) =>
        {
            // The callback replaces the empty list. If it never runs, both loops below see zero
            // entries and the reset values stay.
            allItemData = o;
        }, "Data");

        // Uses the first config entry whose unique id matches. Later duplicates are never read.
        for (int i = 0; i < allItemData.Count; i++)
        {
            ItemData data = allItemData[i];
            if (data.GetUniqueId() == TarItemId)
            {
                ItemName = data.ItemName.InputText;
                break;
            }
        }

        // Example: with TarItemId 1001 and a listing of ItemId 1002 then 1001, the second entry
        // matches and ShopItem becomes true. Price and Count play no part in the check.
        for (int i = 0; i < shopDatas.Count; i++)
        {
            if (shopDatas[i].ItemId == TarItemId)
            {
                ShopItem = true;
                break;
            }
        }
    }
}
#endregion


/// <summary>
/// 基础房间数据
/// </summary>
public class BaseRoomData : MOD_ES3Data
{
    /// <summary>
    /// 所属模块标识
    /// </summary>
    [LabelText("所属模组")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleKeys")]
    public string ModuleKey;
    
    /// <summary>
    /// 房间标识
    /// </summary>
    [LabelText("绑定房间标识")]
    [ValueDropdown("@GetModuleRooms()")]
    public string DataKey;

    /// <summary>
    /// 激活的分支ID
    /// </summary>
    [LabelText("激活的分支"),ShowIf("@CreatorHelper.CreatorMode!= ECreatorMode.External")]
    public int ActiveBranchId;
    
    /// <summary>
    /// Feeds the DataKey dropdown, so the rooms offered depend on the ModuleKey currently set on
    /// this object.
    /// </summary>
    public List<string> GetModuleRooms()
    {
        //根据模块标识获取房间数据
       var list = CreatorHelper.ModuleEditorInfo.GetModuleRoomKeys(ModuleKey);
       // A null result becomes an empty list so the dropdown still gets a value, and an error is
       // logged with the module key to show which lookup failed.
       if (list == null)
       {
           list = new List<string>();
           Debug.LogError($"未获取到指定的模组房间数据，模组Key: {ModuleKey}");
       }
       return list;
    }
}

/// <summary>
/// 关卡房间数据
/// </summary>
public class LevelRoomData : BaseRoomData
{
    //出生房间
    [LabelText("出生房间")]
    public bool IsBornRoom;
}

#region 阶段数据
//模块阶段
[LabelText("模组阶段"), OnStateUpdate("@$property.State.Expanded = true")]
public class MOD_Pack_Stage:MOD_ES3Data
{
    //阶段key
    [LabelText("阶段Key")]
    public string Name;
    
    //房间列表
    [LabelText("房间列表"),OnStateUpdate("@$property.State.Expanded = true")]
    public List<LevelRoomData> Rooms = new List<LevelRoomData>();
}

#endregion



//地图节点
public class TransferMapNodeData:MOD_ES3Data
{
    //节点Key
    public string NodeKey;
    
    //节点名字
    public LocalizationKeyData Name;
    
    //进入房间选项
    public GamePlayEvent.Transfer.EnterRoomOption EnterRoomOpt;
    
    //关联区域
    public string BindArea;
    
    //位置
    public Vector3 Pos = Vector3.zero;

    //保存的房间标识
    [ES3NonSerializable]
    public string RoomKey
    {
        // Derived on each read rather than stored, and marked ES3NonSerializable. It returns an
        // empty string whenever no enter-room option is set.
        get
        {
            if (EnterRoomOpt != null)
                return EnterRoomOpt.RoomKey;
            else
            {
                return "";
            }
        }
    }

    public List<TransferMapDesData> ExtraDesList = new List<TransferMapDesData>();

    /// <summary>
    /// Starts as an empty reference and is replaced by the icon reference passed to Install.
    /// </summary>
    public TextureResourceReference NodeReference = new TextureResourceReference();
    
    /// <summary>
    /// Overwrites all seven fields with the given objects. desList is stored as the same list
    /// instance, so later changes the caller makes to that list show up in this node.
    /// </summary>
    public void Install(string nodeKey, LocalizationKeyData name,string bingArea, GamePlayEvent.Transfer.EnterRoomOption enterRoomOpt,List<TransferMapDesData> desList, Vector3 pos, TextureResourceReference iconReference)
    {
        NodeKey = nodeKey;
        Name = name;
        BindArea = bingArea;
        EnterRoomOpt = enterRoomOpt;
        ExtraDesList = desList;
        Pos = pos;
        NodeReference = iconReference;
    }
}

//基础地图数据
public class BaseMapNodeData : MOD_ES3Data
{
    //地图标识
    public string MapDataKey;
    
    //地图名字
    public LocalizationKeyData Name;
    
    //上级地图标识
    public string ParentMapKey;

    //是否是根节点
    public bool IsRoot;

    /// <summary>
    /// AddNode keeps NodeKey unique in this list.
    /// </summary>
    public List<TransferMapNodeData> NodeList = new List<TransferMapNodeData>();

    /// <summary>
    /// Resets the identifying fields only. NodeList is left alone, so nodes added before a
    /// re-install stay attached.
    /// </summary>
    public void Install(string key,LocalizationKeyData name,string parentKey, bool isRoot)
    {
        MapDataKey = key;
        Name = name;
        ParentMapKey = parentKey;

        IsRoot = isRoot;
    }
    
    /// <summary>
    /// Replaces any node with the same key. The old entry is removed and the new one appended, so a
    /// replaced node moves to the end: with nodes A, B, C, adding a new B gives A, C, B.
    /// </summary>
    public void AddNode(TransferMapNodeData node)
    {
        var find = NodeList.Find(o => o.NodeKey == node.NodeKey);
        if (find != null)
        {
            NodeList.Remove(find);
        }
        
        NodeList.Add(node);
    }
}

//传送地图数据
public class MOD_Pack_TransferMap : MOD_ES3Data
{
    public List<BaseMapNodeData> List = new List<BaseMapNodeData>();

    /// <summary>
    /// Returns the first map with a matching key, or null if there is none. A later entry with the
    /// same key is never returned.
    /// </summary>
    public BaseMapNodeData GetMap(string key)
    {
        return List.Find(o => o.MapDataKey == key);
    }
}
#region 公共数据

/// <summary>
/// 基础存档数据
/// </summary>
public class BaseModuleRecordData : MOD_ES3Data
{
    /// <summary>
    /// 获取版本号
    /// </summary>
    /// <returns></returns>
    public virtual int GetVer()
    {
        // The base record reports version 0. Subclasses override this to mark newer layouts.
        return 0;
    }

    /// <summary>
    /// 升级版本
    /// </summary>
    /// <returns></returns>
    public virtual BaseModuleRecordData Upgrade()
    {
        // The base version has no newer form, so it returns itself unchanged.
        return this;
    }
}

/// <summary>
/// 单位存档数据
/// </summary>
public class UnitRecordData : MOD_ES3Data
{
    //所处层级
    [LabelText("所处层级")]
    public ESeekerType SeekerLayer;
    
    /// <summary>
    /// This and CacheCheckDisTime are not used by any logic here. BaseSaveRecordData.CompatibleData
    /// copies both into the newer record type.
    /// </summary>
    public float CacheActionTime;

    public float CacheCheckDisTime;
    
    //经紧缩序列化的数据
    public string UnitRecordSaveStr;

    #region 压缩成字符串数据

    /// <summary>
    /// 角色信息
    /// </summary>
    public Game.BattleNpcRole RoleInfo;
    
    /// <summary>
    /// 位置信息
    /// </summary>
    public LocationRecordData Loaction = new LocationRecordData();

    /// <summary>
    /// 上一次存储的位置信息
    /// </summary>
    public LocationRecordData LastLoaction = new LocationRecordData();
    
    /// <summary>
    /// 关系属性
    /// </summary>
    public RoleRelationRecordData RelationState = new RoleRelationRecordData();

    /// <summary>
    /// 表现属性
    /// </summary>
    public RolePerformanceRecordData PerformanceState = new RolePerformanceRecordData();

    /// <summary>
    /// 门关系数据
    /// </summary>
    public DoorRelationRecordData DoorRelation = new DoorRelationRecordData();
    
    //Npc
    public NpcRecordData NpcRecord = new NpcRecordData();
    
    //剧本记录列表
    public List<ScenarioConfig.ScenarioRecord> ScenarioRecords = new List<ScenarioConfig.ScenarioRecord>();
    
    /// <summary>
    /// 搜索记录
    /// </summary>
    public SearchConfig.SearchRecord SearchRecord = new SearchConfig.SearchRecord();

    //特效记录
    public List<FXRecordData> FxRecords = new List<FXRecordData>();
    
    /// <summary>
    /// 是否激活小地图传送
    /// </summary>
    public bool IsActiveTransferMap = true;

    //判定事件
    public List<string> IsTriggerEvents = new List<string>();

    //记录索引
    public List<MapRecordValue> Records = new List<MapRecordValue>();
    
    //激活节点存档（初始节点状态）
    public Dictionary<int, bool> UnitNodeActiveDict = new Dictionary<int, bool>();
    
    //场景物品激活（判定最终物品状态）
    public List<SceneItemRecordData> SceneItemActive = new List<SceneItemRecordData>();

    //动态数据
    public Dictionary<string, string> DynamicDataMap = new Dictionary<string, string>();

    //寻路线路（实时数据）
    public List<Vector3> FindWayPath = new List<Vector3>();

    //寻路路线缓存
    public List<Vector3> CacheFindWayPath = new List<Vector3>();
    
    //循环移动的相关房间列表
    public List<string> CacheMoveRoom = new List<string>();

    //保存储藏的物品
    public List<ItemStorageSaveData> StorageData = new List<ItemStorageSaveData>();

    #endregion
    
    public bool IsReachTarget = false;
    
    public bool IsLoopMove = false;

    [System.NonSerialized]
    public bool IsFindWay = false;
    
    public bool IsPlotMove = false;

    public NodeMapPowerData MapPowerData;

    /// <summary>
    /// Not written to the save, so it exists only between RecordDataToSaveStr and BackupToData
    /// within one session. After a load it is null and BackupToData does nothing.
    /// </summary>
    [ES3NonSerializable]
    public UnitRecordBackupData RecodBackup;
    
    //序列化
    public void RecordDataToSaveStr()
    {
        // A fresh backup on each call means a restore only brings back what this call moved out.
        RecodBackup = new UnitRecordBackupData();
        
        // Cleared so the string holds only the parts packed by this call.
        UnitRecordSaveStr = string.Empty;
        // Example: if both parts can be saved, the result is "LastLoaction", ClassDataSymbol, the
        // location text, ClassDataSprlitSymbol, "RelationState", ClassDataSymbol, the relation
        // text. If neither can, the string stays empty.
        if (SaveGameDataTool.CheckLocationRecordDataCanSave(LastLoaction))
        {
            var saveData = SaveGameDataTool.GetLastLoactionSaveStr(LastLoaction);
            UnitRecordSaveStr = "LastLoaction" + SaveGameDataTool.ClassDataSymbol + saveData;
            RecodBackup.LastLoactionBackup = LastLoaction;
            // Nulled so the object is not also written alongside its string form. BackupToData has
            // to run after the save to put it back for live use.
            LastLoaction = null;
        }
        if (SaveGameDataTool.CheckRoleRelationRecordDataCanSave(RelationState))
        {
            var saveData = SaveGameDataTool.GetRelationStateSaveStr(RelationState);
            // The separator goes in only when something was already packed, so a lone
            // RelationState part has no leading separator.
            if (!string.IsNullOrEmpty(UnitRecordSaveStr))
                UnitRecordSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            UnitRecordSaveStr = UnitRecordSaveStr + "RelationState" + SaveGameDataTool.ClassDataSymbol + saveData;
            RecodBackup.RelationStateBackup = RelationState;
            RelationState = null;
        }
    }

    //还原备份数据
    public void BackupToData()
    {
        // A null backup means nothing was packed in this session, for example on a record that was
        // just loaded.
        if (RecodBackup == null) return;
        // Only parts that were moved out are restored. A part that was not packed was never
        // nulled, so it keeps its current value.
        if (RecodBackup.LastLoactionBackup != null)
        {
            LastLoaction = RecodBackup.LastLoactionBackup;
        }
        if (RecodBackup.RelationStateBackup != null)
        {
            RelationState = RecodBackup.RelationStateBackup;
        }
    }
    
    //反序列化
    public void SaveStrToData()
    {
        // An empty string means nothing was packed, and the fields keep whatever the loader
        // assigned.
        if (string.IsNullOrEmpty(UnitRecordSaveStr))
            return;
        var arr = UnitRecordSaveStr.Split(SaveGameDataTool.ClassDataSprlitSymbol);
        foreach (var clsData in arr)
        {
            var sprl = clsData.Split(SaveGameDataTool.ClassDataSymbol);
            // Each chunk must split into exactly a name and a value. A value that itself contains
            // ClassDataSymbol splits into more pieces, so the chunk is logged and skipped.
            if (sprl.Length != 2)
            {
                Debug.LogError("解析失败  :"+clsData);
                continue;
            }
            var clsName = sprl[0];
            var clsValue = sprl[1];
            // Names other than the two packed by RecordDataToSaveStr are ignored without a
            // message.
            switch (clsName)
            {
                case "LastLoaction":
                    LastLoaction = SaveGameDataTool.StrToLocationRecordData(clsValue);
                    break;
                case "RelationState":
                    RelationState = SaveGameDataTool.StrToRoleRelationRecordData(clsValue);
                    break;
            }
        }
    }
}

/// <summary>
/// 关卡存档数据
/// </summary>
public class ModuleRecordData:BaseModuleRecordData
{
    //存档标识
    public string SaveKey;
    
    //关卡对应的标识
    public string ModuleKey;
    
    //是否退出存档
    public bool IsExitRecord;

    //系统随机数
    [ES3NonSerializable]
    public System.Random Random;
    /// <summary>
    /// The seed is what gets saved. Random is marked ES3NonSerializable and is rebuilt from this
    /// key by InitRandom.
    /// </summary>
    public int RandomKey;

    //场景效果
    public EVolumeEffectType VolumeEffectType;
    //游戏时间
    public float GameTime;
    
    //封面图片
    public TextureResourceReference CoverReference = new TextureResourceReference();
    
    //bgm
    public AudioResourceReference BGMReference = new AudioResourceReference()
    {
        ReferenceType = EAudioReferenceType.Bgm,
    };
    
    //阶段
    public string StageKey;

    //激活房间
    public string CurrentActiveRoomKey;
    
    //地图数据
    public MapRecordData MapSaveRecord = new MapRecordData();

    //已经解锁的房间
    public Dictionary<string,RoomRecordData> AllRoomRecordMap = new Dictionary<string, RoomRecordData>();

    //所有已存在房间数据
    public Dictionary<string, UnitRecordData> AllUnitRecordMap = new Dictionary<string, UnitRecordData>();

    /// <summary>
    /// 所有对方角色常见数据集合
    /// 包含 （门，节点，NPC）
    /// RoleKey:BaseSaveRecordData
    /// </summary>
    public Dictionary<string, BaseSaveRecordData> AllUnitSaveRecordMap = new Dictionary<string, BaseSaveRecordData>();

    //音乐 
    public string BGM;

    //商店游览记录
    public List<ShopViewRecord> ShopViewRecords = new List<ShopViewRecord>();

    //玩家
    public Game.BattlePlayerRole HeroRole;
    
    //战斗过程存储的数据
    public GameRecord.PlayerGameWorldRecordData ModuleBehaviorDataRecord;

    [LabelText("地图数据")]
    public ChaptMapSaveRecord MapRecord = new ChaptMapSaveRecord();
   
    //小队成员
    public List<MOD.EnterModuleTeammateData> Teammates = new List<EnterModuleTeammateData>();
    
    //故事模式数据（规则模式共用数据）
    public StoryModuleData ModuleData = new StoryModuleData();

    //进入模块携带的角色信息（故事模式共用数据）
    public List<Game.BattleNpcRole> EnterModuleRoles = new List<Game.BattleNpcRole>();

    //规则模式阶段
    public string RuleModuleStageKey;

    //规则模式轮次
    public int RuleModuleRounds = 1;

    //规则模式阶段记录
    public List<string> RuleModuleStageKeyRecords = new List<string>();

    //当前行动点数
    public int CurActionPoint;

    //总行动点数
    public int TotalActionPoint;

    //累计行动消耗
    public int AccumulateActionCost;

    //行动消耗触发数据
    public List<MOD.ActionCostTriggerData> ActionCostTriggerDatas = new List<MOD.ActionCostTriggerData>();

    //规则模式已触发的时间线事件
    public List<string> RuleModuleTriggerredTimelineEvent = new List<string>();

    //行动消耗记录
    public List<MapRecordValue> ActionCostRecords = new List<MapRecordValue>();

    public string CurTextRoomNameKey;

    public LocalizationKeyData CurTextRoomNameKeyData;

    public float CoverYOffest;

    public int RestartBattleCount;

    //文本记录
    public List<BasePlotViewData> TextRecordDatas = new List<BasePlotViewData>();
    
    //刷新UnitRecord所有Item的引用
    public void FreshUnitRecordMap()
    {
        var allTeamRoleKeys = BattleHelper.GetAllTeamRoleKey();
        // Keys are collected first and removed after the loop, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException.
        List<string> removeKeys = new List<string>();
        foreach (var unitRecord in AllUnitSaveRecordMap)
        {
            var find = allTeamRoleKeys.Find(o => unitRecord.Key.Contains(o));
            if (string.IsNullOrEmpty(unitRecord.Key) && !unitRecord.Key.Contains("Hero"))
            {
                // An entry reaching this check is dropped when BattleHelper.GetUnit finds no unit
                // for its key.
                var unit = BattleHelper.GetUnit(unitRecord.Key);
                if (unit == null)
                {
                    removeKeys.Add(unitRecord.Key);
                }
            }
        }

        for (int i = 0; i < removeKeys.Count; i++)
        {
            var removeKey = removeKeys[i];
            AllUnitSaveRecordMap.Remove(removeKey);
        }
    }

    //存储Unit序列化数据
    public void UnitRecordRoleDataToSaveStr()
    {
        // Only entries that are TextContentPlotViewData with key data are touched. Other plot view
        // records pass through unchanged.
        for (int i = 0; i < TextRecordDatas.Count; i++)
        {
            TextContentPlotViewData content = TextRecordDatas[i] as TextContentPlotViewData;
            if (content != null && content.KeyData != null)
            {
                // Empties the resolved text so the saved record keeps the key data without its
                // text.
                content.KeyData.InputText = string.Empty;
            }
        }
        // The pack step of the save cycle. Each role record and its role data turn their fields
        // into save strings before writing, and UnitRecrdBackupToData restores them afterwards.
        foreach (var recordPair in AllUnitSaveRecordMap)
        {
            if (recordPair.Value is RoleSaveRecordData roleRecord)
            {
                roleRecord.RecordDataToSaveStr();
                var roleInfo = roleRecord.RoleInfo;
                // Hero NPC role data is left unpacked here. The same test appears in the restore
                // and unpack passes, so all three steps handle the same set of roles.
                if (roleInfo != null && roleInfo.Data != null && !roleInfo.IsHeroNpc)
                {
                    roleInfo.Data.RoleDataToSaveStr();
                }
            }
        }
    }

    //备份数据到Data
    public void UnitRecrdBackupToData()
    {
        // Restore pass. It walks the same role records as the pack pass and puts back the objects
        // they moved into their backups.
        foreach (var recordPair in AllUnitSaveRecordMap)
        {
            if (recordPair.Value is RoleSaveRecordData roleRecord)
            {
                roleRecord.BackupToData();
                var roleInfo = roleRecord.RoleInfo;
                if (roleInfo != null && roleInfo.Data != null && !roleInfo.IsHeroNpc)
                {
                    roleInfo.Data.BackupToData();
                }
            }
        }
    }
    
    //存储数据序列化数据反序列化到Data中
    public void UnitRecrdSaveStrToData()
    {
        // Load pass. Each role record and its non-hero role data rebuild their fields from the
        // strings read from the save.
        foreach (var recordPair in AllUnitSaveRecordMap)
        {
            if (recordPair.Value is RoleSaveRecordData roleRecord)
            {
                roleRecord.SaveStrToData();
                var roleInfo = roleRecord.RoleInfo;
                if (roleInfo != null && roleInfo.Data != null && !roleInfo.IsHeroNpc)
                {
                    roleInfo.Data.SaveStrToData();
                }
            }
        }
    }

    /// <summary>
    /// 重载随机数
    /// </summary>
    public void ReloadRandom()
    {
        // Casting Ticks to int keeps only the low 32 bits, so the seed can be any int, including a
        // negative one.
        RandomKey = (int) System.DateTime.Now.Ticks;
        Random = new System.Random(RandomKey);
    }
    
    /// <summary>
    /// 初始化随机数
    /// </summary>
    public void InitRandom()
    {
        // A key of zero is taken as never seeded, so one is generated and stored.
        if (RandomKey == 0)
        {
            ReloadRandom();
        }
        // The generator is always rebuilt from the stored key, so after a load the sequence starts
        // again from its beginning for that same seed.
        Random = new System.Random(RandomKey);
    }
    
    /// <summary>
    /// Wraps a copy made by GameHelper.Clone, not this instance, into the version 1 container,
    /// which reports version 1 instead of the base 0.
    /// </summary>
    public override BaseModuleRecordData Upgrade()
    {
        var clone = GameHelper.Clone(this);
        return new HallModuleRecordData_01()
        {
            Data = clone,
        };
    }

    /// <summary>
    /// 重载道具数据
    /// </summary>
    public void ReloadUnitRecordItem()
    {
        // A null or empty map has nothing to reload.
        if (AllUnitSaveRecordMap == null || AllUnitSaveRecordMap.Count <= 0)
        {
            return;
        }
        var unitRecordEnum = AllUnitSaveRecordMap.GetEnumerator();
        while (unitRecordEnum.MoveNext())
        {
            // Only node records carry storage here. Other record types are passed over.
            if (unitRecordEnum.Current.Value is NodeSaveRecordData nodeRecord)
            {
                if (nodeRecord != null && nodeRecord.StorageData != null && nodeRecord.StorageData.Count > 0)
                {
                    var storage = nodeRecord.StorageData;
                    for (int i = 0; i < storage.Count; i++)
                    {
                        var items = storage[i].StorageItems;
                        if (items != null && items.Count > 0)
                        {
                            items.ForEach(o =>
                            {
                                if (o != null)
                                {
                                    // Every non-null stored item is reloaded with a null argument.
                                    // Null entries in the list are skipped.
                                    o.Reload(null);
                                }
                            });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 重载规则模式行动消耗触发数据
    /// </summary>
    public void ReloadRuleModuleActionCostTriggerData(ModuleConfig config)
    {
        // Outside rule modules, and when there is no config or mesh map, all existing trigger data
        // is dropped.
        if (config == null || config.MeshMap == null || config.Type != EModuleType.Rule)
        {
            ActionCostTriggerDatas.Clear();
            return;
        }
        var triggerEvents = config.MeshMap.ActionCostTriggerEvents;
        for (int i = 0; i < triggerEvents.Count; i++)
        {
            var triggerData = triggerEvents[i];
            // Residue triggers never get a data entry from this method.
            if (triggerData.TriggerType == EActionCostTriggerType.Residue)
                continue;
            // Entries are matched by BaseKey: a known key reloads its existing entry and an
            // unknown key adds a new one. Entries whose key no longer appears in the config are
            // kept.
            var find = ActionCostTriggerDatas.Find(o => o.Key == triggerData.BaseKey);
            if (find == null)
            {
                var newData = new MOD.ActionCostTriggerData();
                newData.Install(triggerData.BaseKey);
                ActionCostTriggerDatas.Add(newData);
            }
            else
            {
                find.Reload();
            }
        }
    }
}

/// <summary>
/// 大厅关卡存档数据_001
/// </summary>
public class HallModuleRecordData_01 : BaseModuleRecordData
{
    /// <summary>
    /// Version number this container reports through GetVer, one above the base record's 0.
    /// </summary>
    public const int Ver = 1;

    /// <summary>
    /// Holds the wrapped record. Upgrade sets it to a cloned copy.
    /// </summary>
    public ModuleRecordData Data = new ModuleRecordData();

    public override int GetVer()
    {
        return Ver;
    }
}


/// <summary>
/// 场景物体
/// </summary>
public class SceneItemRecordData : MOD_ES3Data
{
    //下标
    public int Index;
    //激活
    public bool IsActive;
}

public class FXRecordData : MOD_ES3Data
{ 
    public string Path; 
    //特效资源
    public PrefabResoureReference FxReference; 
    //特效名称
    public string EffectName;
    //特效动画名称
    public string EffectAnimName;
    public ERolePointType Type;

}

public class ItemRecordData: MOD_ES3Data
{
    //存储的数据索引,
    public List<MapRecordValue> Records = new List<MapRecordValue>();
}

/// <summary>
/// A plain string-to-string map. ModuleRecordData keeps one as MapSaveRecord.
/// </summary>
public class MapRecordData : MOD_ES3Data
{
    public Dictionary<string, string> ParamDict = new Dictionary<string, string>();
}
/// <summary>
/// Per-room saved state. ModuleRecordData keeps these in AllRoomRecordMap under the room's key.
/// </summary>
public class RoomRecordData : MOD_ES3Data
{
    //激活的分支Id
    public int ActiveBranchId;
    public bool IsActive;
    //已经激活的传送位置
    public ERecord ActiveMapTransferRecord = ERecord.None;
    
    //记录索引
    public List<MapRecordValue> Records = new List<MapRecordValue>();

    /// <summary>
    /// 缓存的Npc信息
    /// （这个缓存信息是可以丢弃的）
    /// </summary>
    public class CacheNpcData : MOD_ES3Data
    {
        //Npc标识
        public string RoleKey;

        //Npc配置Id
        public int RoleConfigId;

        public ENpcType Type;

        //Npc关系表
        public RoleRelationData Relation;

        //模型资源
        public PrefabResoureReference ModelRes = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.RoleModel,
        };

        /// <summary>
        /// Stored as a plain string next to ModelRes, which starts as a role model reference.
        /// </summary>
        public string OverrideModelName;
        
        //覆盖的战斗数据
        public GamePlayEvent.NPC.EnterFightOption OverrideFight = new GamePlayEvent.NPC.EnterFightOption();
    }
    
    //缓存的Npc角色
    public List<CacheNpcData> CacheNpcs = new List<CacheNpcData>();
}

/// <summary>
/// 节点寻路数据
/// </summary>
public class NodeMapPowerData : MOD_ES3Data
{
    /// <summary>
    /// Used with IsRepeatConsume below. UnitRecordData keeps this object in its MapPowerData field.
    /// </summary>
    [LabelText("消耗行动点数")]
    public int Consume;

    [LabelText("是否重复消耗")]
    public bool IsRepeatConsume;
}

/// <summary>
/// 基础存档数据（替代UnitRecordData）,理论上不能缓存数据，只能缓存表现数据
/// </summary>
public class BaseSaveRecordData : MOD_ES3Data
{
    /// <summary>
    /// UnitRecordData兼容性转换
    /// </summary>
    /// <param name="oldData"></param>
    public virtual void CompatibleData(UnitRecordData oldData)
    {
        // The old record is unpacked first so that its packed fields, and its non-hero role data,
        // are filled in before anything is copied.
        if (oldData != null)
        {
            oldData.SaveStrToData();
            if (oldData.RoleInfo != null && oldData.RoleInfo.Data != null && !oldData.RoleInfo.IsHeroNpc)
            {
                oldData.RoleInfo.Data.SaveStrToData();
            }
        }
        else
        {
            // With no old record, this record keeps its own field values.
            return;
        }
   
        //位置信息
        Loaction = oldData.Loaction;
        //特效记录
        FxRecords = oldData.FxRecords;
        //所属层级
        SeekerLayer = oldData.SeekerLayer;
        // These fields are assigned by reference, so the new record and the old one share the same
        // lists and dictionaries. UnitNodeActiveDict and SceneItemActive are not copied and keep
        // their own fresh instances.
        CacheActionTime = oldData.CacheActionTime;
        CacheCheckDisTime = oldData.CacheCheckDisTime;
        //判定事件
        IsTriggerEvents = oldData.IsTriggerEvents;

        //记录索引
        Records = oldData.Records;
        
        //动态数据
        DynamicDataMap = oldData.DynamicDataMap;
        
        //剧本记录
        ScenarioRecords = oldData.ScenarioRecords;
    }
    
    //所处层级
    [LabelText("所处层级")]
    public ESeekerType SeekerLayer;
    
    public float CacheActionTime;

    public float CacheCheckDisTime;

    //位置信息
    public LocationRecordData Loaction = new LocationRecordData();

    //特效记录
    public List<FXRecordData> FxRecords = new List<FXRecordData>();

    //激活节点存档（初始节点状态）
    public Dictionary<int, bool> UnitNodeActiveDict = new Dictionary<int, bool>();
    
    //场景物品激活（判定最终物品状态）
    public List<SceneItemRecordData> SceneItemActive = new List<SceneItemRecordData>();

    //判定事件
    public List<string> IsTriggerEvents = new List<string>();
    
    //记录索引
    public List<MapRecordValue> Records = new List<MapRecordValue>();
    
    //动态数据
    public Dictionary<string, string> DynamicDataMap = new Dictionary<string, string>();

    //剧本记录
    public List<ScenarioConfig.ScenarioRecord> ScenarioRecords = new List<ScenarioConfig.ScenarioRecord>();
}


/// <summary>
/// Holds NPC display flags. UnitRecordData keeps one as NpcRecord, created non-null.
/// </summary>
public class NpcRecordData : MOD_ES3Data
{
    /// <summary>
    /// 是否没有样式
    /// </summary>
    public bool IsNoVisibleName;
    
    /// <summary>
    /// 是否在规则模式不可见
    /// </summary>
    public bool IsNoVisibleInRuleModule;

    /// <summary>
    /// Defaults to the plain Npc type until another type is assigned.
    /// </summary>
    public ENpcType NpcType = ENpcType.Npc;
}
#endregion
