/*
 * Caches the lookup data an editor inspector draws from for one module. It loads the module's room
 * configs into Rooms, then derives flat key lists from Rooms and SignConfig: rooms, maps, nodes,
 * NPCs, ways, doors, records, clues and task chains. ManualFresh and ManualFreshRoom rebuild all
 * of it for ModuleKey, and FreshKeys has to fill Rooms before FreshInfoKey reads them. SlowFresh
 * only merges the rooms in the open scene and re-derives the lists. FreshEditorRoom tracks the
 * room and unit above the current hierarchy selection, and the task-chain helpers query
 * SignConfig's chains by key.
 */
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTCommon;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;
using Sirenix.OdinInspector;
using Random = UnityEngine.Random;
using MOD;
using System;

public class GlobalEditorConfigureData
{
    /// <summary>
    /// Refreshed only by ManualFresh; ManualFreshRoom leaves it as it is.
    /// </summary>
    public EditorSheetConfig CacheSheetConfig = new EditorSheetConfig();

    /// <summary>
    /// Replaced by FreshKeys from the module's record sign data; FreshInfoKey and the task-chain
    /// helpers read from it.
    /// </summary>
    public RecordSignConfig SignConfig = new RecordSignConfig();
    /// <summary>
    /// Loaded room configs, kept unique by RoomKey through FreshRoomNodeKeys; cleared only when a
    /// manual refresh runs with a non-empty ModuleKey.
    /// </summary>
    public List<BaseRoomConfig> Rooms = new List<BaseRoomConfig>();

    public List<RoleModelData> RoleModels = new List<RoleModelData>();

    /// <summary>
    /// Derived lists rebuilt by FreshInfoKey from Rooms, so edits made to them by hand last only
    /// until the next refresh.
    /// </summary>
    public List<string> RoomList = new List<string>();
    public List<string> MapRoomList = new List<string>();
    public List<string> MapList = new List<string>();
    public List<string> NodeList = new List<string>();
    public List<string> NpcList = new List<string>();
    public List<string> PerformaceStatusList = new List<string>();
    public List<string> WayList = new List<string>();
    public List<string> DoorList = new List<string>();

    /// <summary>
    /// Rebuilt by FreshInfoKey from SignConfig; left empty when SignConfig is null.
    /// </summary>
    public List<string> ChaptRecords = new List<string>();
    public List<string> ClueRecords = new List<string>();
    public List<string> ModuleEndingKeys = new List<string>();
    public List<string> RuleModuleStageKeys = new List<string>();
    public List<string> RuleModuleClueKeys = new List<string>();

    public List<string> StageNodes = new List<string>();
    public List<string> MapKeys = new List<string>();
    public List<string> ShopKeys = new List<string>();
    /// <summary>
    /// Set by the manual refreshes to the battle-scene keys plus one trailing empty string.
    /// </summary>
    public List<string> BattleScenes = new List<string>();
    /// <summary>
    /// The module the manual refreshes load; with it empty they skip the room and battle-scene
    /// reload but still refresh the other caches.
    /// </summary>
    [ValueDropdown("@MODHelper.Modules")]
    public string ModuleKey;
    public EModuleType ModuleType;

    /// <summary>
    /// Filled lazily by ModuleKeys and replaced on each manual refresh.
    /// </summary>
    [LabelText("模组Key缓存数据")] 
    public List<string> AllModuleKeys = new List<string>();
    
    /// <summary>
    /// Each read runs FreshEditorRoom first, so the value follows the current hierarchy selection.
    /// </summary>
    [ShowInInspector]
    public MOD_Data_Room CurEditorRoom
    {
        get
        {
            FreshEditorRoom();
            return _curEditorRoom;
        }
    }
    [ShowInInspector]
    public System.Type RoomType
    {
        get
        {
            FreshEditorRoom();
            return _roomType;
        }
    }
    
    /// <summary>
    /// Per-module room-key cache filled by GetModuleRoomKeys and emptied by both manual refreshes.
    /// </summary>
    [LabelText("模组房间缓存数据")] 
    public Dictionary<string, List<string>> allModuleRooms = new Dictionary<string, List<string>>();
    
    #region 任务机关系配置
    
    /// <summary>
    /// Rebuilt by FreshInfoKey; null until the first refresh runs.
    /// </summary>
    public List<string> TaskChainKeys;
    
    /// <summary>
    /// Never returns null: a missing SignConfig or chain list gives a fresh empty list, so the
    /// lookups below can call Find directly; anything added to that fresh list is not stored.
    /// </summary>
    public List<TaskChainConfig> TaskChainConfigs => SignConfig == null
        ? new List<TaskChainConfig>()
        : SignConfig.TaskChainConfigs == null
            ? new List<TaskChainConfig>()
            : SignConfig.TaskChainConfigs;

    /// <summary>
    /// Projects the node keys of the first chain whose ChainKey matches into a new list; an unknown
    /// chain gives an empty list.
    /// </summary>
    public List<string> TaskNodeKeys(string ChainKey)
    {
        var target = TaskChainConfigs.Find(o => o.ChainKey == ChainKey);
        if (target == null)
        {
            return new List<string>();
        }

        return target.Nodes.Select(o => o.NodeKey).ToList();
    }

    /// <summary>
    /// Returns the matching node's own TargetNodeKeys list, not a copy, so changing the result
    /// changes the config; an unknown chain or node gives a new empty list.
    /// </summary>
    public List<string> TaskSubNodeKeys(string ChainKey, string NodeKey)
    {
        var target = TaskChainConfigs.Find(o => o.ChainKey == ChainKey);
        if (target == null)
        {
            return new List<string>();
        }

        var nodeData = target.Nodes.Find(o => o.NodeKey == NodeKey);
        if (nodeData == null)
        {
            return new List<string>();
        }
        
        return nodeData.TargetNodeKeys;
    }

    /// <summary>
    /// Returns null when either the chain key or the node key is not found.
    /// </summary>
    public TaskNodeConfig TaskNode(string ChainKey, string NodeKey)
    {
        var target = TaskChainConfigs.Find(o => o.ChainKey == ChainKey);
        if (target == null)
        {
            return null;
        }

        return target.Nodes.Find(o => o.NodeKey == NodeKey);
    }

    /// <summary>
    /// True only for a node that exists and is not an endpoint.
    /// </summary>
    public bool IsShowTargetNodes(string ChainKey, string NodeKey)
    {
        var target = TaskNode(ChainKey, NodeKey);
        if (target == null)
        {
            return false;
        }
        return !target.IsEndpoint;
    }
    #endregion
    
    #region 局内编辑器数据
    /// <summary>
    /// Selection cache written by FreshEditorRoom: the room and its config type, the first selected
    /// transform and the unit found on the way up.
    /// </summary>
    private MOD_Data_Room _curEditorRoom;
    private Transform _curSelectTrans;
    private Type _roomType;
    private MOD_Data_BaseUnit _curEditorUnit;
    #endregion

    /// <summary>
    /// Projects ModelName on each read; because FreshRoleModelNames fills RoleModels
    /// asynchronously, a read right after a refresh may see it empty or partly filled.
    /// </summary>
    public List<string> RoleModelNames
    {
        get
        {
            if (RoleModels == null)
            {
                return new List<string>();
            }

            return RoleModels.Select(o => o.ModelName).ToList();
        }
    }


    /// <summary>
    /// Lighter refresh that reads the rooms in the open scene without reloading files or clearing
    /// Rooms.
    /// </summary>
    public void SlowFresh()
    {
        FreshByExitNewUnitKey();
    }
    /// <summary>
    /// Queries MODHelper only when the cached list is null or empty, so a module added later
    /// appears only after a manual refresh replaces AllModuleKeys.
    /// </summary>
    public List<string> ModuleKeys
    {
        get
        {
            if (AllModuleKeys == null || AllModuleKeys.Count <= 0)
            {
                AllModuleKeys = MODHelper.GetAllModuleKeys();
            }

            return AllModuleKeys;
        }
    }
    /// <summary>
    /// Same steps as ManualFresh, except that CacheSheetConfig is not refreshed.
    /// </summary>
    [Button("刷新房间数据")]
    public void ManualFreshRoom()
    {
        if (!string.IsNullOrEmpty(ModuleKey))
        {
            if (Rooms == null) Rooms = new List<BaseRoomConfig>();
            Rooms.Clear();
            FreshKeys(ModuleKey);
            BattleScenes = MODHelper.GetBattleSceneKeys();
            BattleScenes.Add("");
        }

        AllModuleKeys = MODHelper.GetAllModuleKeys();
        FreshRoleModelNames();

        if (allModuleRooms == null)
        {
            allModuleRooms = new Dictionary<string, List<string>>();
        }
    
        allModuleRooms.Clear();
        FreshInfoKey();
        Debug.Log("刷新编辑器房间配置成功:" + ModuleKey);
    }


    /// <summary>
    /// FreshKeys must fill Rooms and SignConfig before FreshInfoKey derives the lists from them;
    /// clearing Rooms first drops the rooms of a previously selected module.
    /// </summary>
    [Button("刷新所有数据")]
    public void ManualFresh()
    {
        if (!string.IsNullOrEmpty(ModuleKey))
        {
            if (Rooms == null) Rooms = new List<BaseRoomConfig>();
            Rooms.Clear();
            FreshKeys(ModuleKey);
            BattleScenes = MODHelper.GetBattleSceneKeys();
            BattleScenes.Add("");
        }

        AllModuleKeys = MODHelper.GetAllModuleKeys();
        FreshRoleModelNames();

        if (allModuleRooms == null)
        {
            allModuleRooms = new Dictionary<string, List<string>>();
        }
        
        allModuleRooms.Clear();
        CacheSheetConfig.Refresh();
        FreshInfoKey();
        Debug.Log("刷新编辑器全局配置成功:" + ModuleKey);
    }

    /// <summary>
    /// Scene rooms go into Rooms first and replace loaded configs that share their RoomKey, so the
    /// derived lists reflect unsaved scene edits.
    /// </summary>
    public void FreshByExitNewUnitKey()
    {
        FreshCurrentSceneNode();
        FreshInfoKey();
    }
    
    /// <summary>
    /// Builds each derived list as a new instance, so lists handed out earlier keep their old
    /// contents.
    /// </summary>
    void FreshInfoKey()
    {
        RoomList = new List<string>();
        MapList = new List<string>();
        MapRoomList = new List<string>();
        // These lists start with one empty-string entry and keep duplicates: rooms with NodeKeys
        // [a] and [a, b] give NodeList ["", a, a, b].
        NodeList = new List<string> { "" };
        NpcList = new List<string> { "" };
        PerformaceStatusList = new List<string> { "" };
        WayList = new List<string> { "" };
        DoorList = new List<string> { "" };
        Rooms.ForEach((o) =>
        {
            RoomList.Add(o.RoomKey);
            // MapList takes rooms by config type, while MapRoomList below takes any room whose
            // IsActiveTransferMap flag is set.
            if (o is MapRoomConfig || o is TransferMapConfig)
            {
                MapList.Add(o.RoomKey);
            }
            NodeList.AddRange(o.NodeKeys);
            NpcList.AddRange(o.NpcKeys);
            PerformaceStatusList.AddRange(o.PerformaceStatusKeys);
            WayList.AddRange(o.WayKeys);
            DoorList.AddRange(o.DoorKeys);
            
            if (o.IsActiveTransferMap)
            {
                MapRoomList.Add(o.RoomKey);
            }
        });

        ChaptRecords = new List<string>();
        ClueRecords = new List<string>();
        ModuleEndingKeys = new List<string>();
        RuleModuleStageKeys = new List<string>();
        RuleModuleClueKeys = new List<string>();
        TaskChainKeys = new List<string>();
        
        // With SignConfig null, every record list stays empty from the resets above.
        if (SignConfig != null)
        {
            ChaptRecords = SignConfig.ChaptRecordConfigs.Select(o => o.RecordKey).ToList();
            ModuleEndingKeys = SignConfig.EndingConfig.Select(o => o.Key).ToList();
            RuleModuleStageKeys = SignConfig.RuleModuleClueClassifies.Select(o => o.ClassifyKey).ToList();
            RuleModuleClueKeys = SignConfig.RuleModuleClueConfigs.Select(o => o.Key).ToList();
            TaskChainKeys = TaskChainConfigs.Select(o => o.ChainKey).ToList();
            // ClueRecords merges chapter clue keys and then rule-module clue keys, skipping null
            // items and empty keys.
            if (SignConfig.ChaptClueConfigs != null && SignConfig.ChaptClueConfigs.Count > 0)
            {
                for (int i = 0; i < SignConfig.ChaptClueConfigs.Count; i++)
                {
                    var item = SignConfig.ChaptClueConfigs[i];
                    if (item == null || string.IsNullOrEmpty(item.ClueKey))
                    {
                        continue;
                    }
                    ClueRecords.Add(item.ClueKey);
                }
            }
            if (SignConfig.RuleModuleClueConfigs != null && SignConfig.RuleModuleClueConfigs.Count > 0)
            {
                for (int i = 0; i < SignConfig.RuleModuleClueConfigs.Count; i++)
                {
                    var item = SignConfig.RuleModuleClueConfigs[i];
                    if (item == null || string.IsNullOrEmpty(item.Key))
                    {
                        continue;
                    }

                    ClueRecords.Add(item.Key);
                }
            }
        }
    }
    
    /// <summary>
    /// Refreshes the selection cache, then casts the unit; a unit of another type, or no unit,
    /// gives null.
    /// </summary>
    public T GetCurrentEditorUnit<T>() where T : MOD_Data_BaseUnit
    {
        FreshEditorRoom();
        return _curEditorUnit as T;
    }

    /// <summary>
    /// Only External creator mode reads a selection; in the other modes, or with no selected items,
    /// the cached room, unit and type stay unchanged.
    /// </summary>
    public void FreshEditorRoom()
    {
        Transform[] selectTrans = null;
        switch (CreatorHelper.CreatorMode)
        {
            case ECreatorMode.External:
                if (MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItems == null)
                {
                    return;
                }
                selectTrans = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItems
                    .Select(o => o.transform).ToArray();
                break;
            case ECreatorMode.None:
            case ECreatorMode.BuiltIn:
                break;
        }
        
        if (selectTrans == null)
        {
            return;
        }

        // Does nothing when the first selected transform is the one already handled, so repeated
        // getter reads cost little.
        if (selectTrans.Length == 0 || _curSelectTrans == selectTrans[0])
        {
            return;
        }

        var firstSelectTrans = selectTrans[0];
        // Stored before the walk, so a selection with no room above it is not searched again.
        _curSelectTrans = selectTrans[0];
        _curEditorUnit = null;
        // Walks from the first selected transform up through its parents until a MOD_Data_Room is
        // found or the root is passed.
        while (firstSelectTrans != null)
        {
            var getRoom = firstSelectTrans.GetComponent<MOD_Data_Room>();
            // Keeps the nearest unit: the first transform on the path that has one, the room's own
            // object included.
            if (_curEditorUnit == null)
            {
                _curEditorUnit = firstSelectTrans.GetComponent<MOD_Data_BaseUnit>();
            }
            if (getRoom == null)
            {
                firstSelectTrans = firstSelectTrans.parent;
                continue;
            }

            _curEditorRoom = getRoom;
            // The room is set only once found; when no ancestor has a room, the room stays as
            // before but the unit is still updated.
            _curSelectTrans = selectTrans[0];
            _roomType = getRoom.Config.GetType();
            break;
        }
    }

    /// <summary>
    /// Being async void, it returns to the caller at the first await that yields, before any rows
    /// are added, and nothing waits for it; clearing first keeps rows from an earlier load out.
    /// </summary>
    public async void FreshRoleModelNames()
    {
        if (RoleModels == null)
        {
            RoleModels = new List<RoleModelData>();
        }
        
        RoleModels.Clear();
        // Rows arrive through the callback; a null or empty result leaves RoleModels empty.
        await MODHelper.GetConfigDatas<RoleModelData>("Game/RoleModel", (o) =>
        {
            if (o != null && o.Count > 0)
            {
                for (int i = 0; i < o.Count; i++)
                {
                    RoleModels.Add(o[i]);
                }
            }
        },"Data");
    }

    /// <summary>
    /// Loads SignConfig, MapKeys and the module's room configs into Rooms, taking the rooms from
    /// stage room files, transfer-map room files or, for one fixed key, a folder of room files.
    /// </summary>
    public void FreshKeys(string moduleKey)
    {
        if (string.IsNullOrEmpty(moduleKey))
        {
            return;
        }
        // Default type, overwritten only in the default branch when module data is found.
        ModuleType = EModuleType.Exploration;
        SignConfig = MODHelper.GetRecordSign(moduleKey, CreatorHelper.CreatorMode);
        MapKeys = MODHelper.GetAllMapKey(moduleKey, CreatorHelper.CreatorMode);

        var stages = new List<MOD_Pack_Stage>();
        // Two fixed module keys have their own room sources; every other key goes through its
        // module config.
        switch (moduleKey)
        {
            case "主神空间":
            {
                var mainStage = MODHelper.GetMainHallModule();
                if (mainStage == null)
                {
                    break;
                }

                stages = mainStage.Stages;
                FreshStage(stages, SignConfig);
                break;
            }
            case "战斗场景":
            {
                // Every .txt file under this folder, subfolders included, is loaded as a room
                // config.
                var path = GameHelper.GetSteamingAssetsPath() +
                           "/GameModules/ZHANDOUCHANGJING/Room";
                if (!Directory.Exists(path))
                {
                    break;
                }

                var files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories).Where(o => o.EndsWith(".txt")).ToList();
                for (int i = 0; i < files.Count; i++)
                {
                    var item = files[i];
                    var name = Path.GetFileName(item);
                    var data = GameHelper.ESLoad<BaseRoomConfig>("Room", item);
                    FreshRoomNodeKeys(data);
                }
                
                break;
            }
            default:
            {
                ModuleConfig mapData = null;
                mapData = MODHelper.GetModuleDataByMode(moduleKey, CreatorHelper.CreatorMode);
                if (mapData == null)
                {
                    break;
                }

                // ShopKeys is rebuilt only here, so for the two fixed keys it keeps the previous
                // module's shops.
                stages = mapData.Stages;
                ShopKeys = new List<string>();
                if (mapData.Shop != null)
                {
                    for (int i = 0; i < mapData.Shop.Count; i++)
                    {
                        ShopKeys.Add(mapData.Shop[i].ShopKey);
                    }
                }

                ModuleType = mapData.Type;
                FreshStage(stages, SignConfig);
                FreshMap(mapData);
                break;
            }
        }
    }

    /// <summary>
    /// Loads the room file saved for each transfer-map entry under the current creator mode's asset
    /// path.
    /// </summary>
    private void FreshMap(ModuleConfig mapData)
    {
        for (int i = 0; i < mapData.TransferMap.List.Count; i++)
        {
            var curItem = mapData.TransferMap.List[i];
            var roomPath =
                MODHelper.GetRoomSavePath(MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode), mapData.ModuleKey,
                    curItem.MapDataKey);
            FreshRoom(roomPath);
        }
    }

    /// <summary>
    /// StageNodes takes the stage names in order, then each stage room is loaded by its own
    /// ModuleKey and DataKey, so a stage can pull rooms saved under another module.
    /// </summary>
    private void FreshStage(List<MOD_Pack_Stage> stages, RecordSignConfig recordSign)
    {
        StageNodes = stages.Select(o => o.Name).ToList();
        for (var i = 0; i < stages.Count; i++)
        {
            var curStageConfig = stages[i];
            for (var j = 0; j < stages[i].Rooms.Count; j++)
            {
                var curItem = curStageConfig.Rooms[j];
                var roomPath = MODHelper.GetRoomSavePath(MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode),
                    curItem.ModuleKey, curItem.DataKey);
                FreshRoom(roomPath);
            }
        }
    }

    /// <summary>
    /// A missing file, or an ES3 load that throws (the exception is logged), adds nothing, and the
    /// other rooms still load.
    /// </summary>
    private void FreshRoom(string roomPath)
    {
        if (!File.Exists(roomPath))
        {
            return;
        }

        BaseRoomConfig roomData = null;
        try
        {
            roomData = ES3.Load<BaseRoomConfig>("Room", roomPath);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        if (roomData == null)
        {
            return;
        }

        FreshRoomNodeKeys(roomData);
    }

    /// <summary>
    /// Each scene room first refreshes its own key lists, then its Config is merged into Rooms.
    /// </summary>
    private void FreshCurrentSceneNode()
    {
        var rooms = UnityEngine.Object.FindObjectsOfType<MOD_Data_Room>();
        foreach (var room in rooms)
        {
            room.FreshRoomNodeKeys();
            FreshRoomNodeKeys(room.Config);
        }
    }
    
    /// <summary>
    /// Keeps RoomKey unique: a config whose key is already present replaces the old entry and moves
    /// to the end of the list, so the last load wins.
    /// </summary>
    private void FreshRoomNodeKeys(BaseRoomConfig roomData)
    {
        if (roomData == null) return;
        var sameRoom = Rooms.Find(o => o.RoomKey == roomData.RoomKey);
        if (sameRoom != null)
        {
            Rooms.Remove(sameRoom);
        }
        Rooms.Add(roomData);
    }

    /// <summary>
    /// On a hit it returns the cached list itself, so changing the result changes the cache until a
    /// manual refresh clears it; an empty key gives a new, uncached empty list.
    /// </summary>
    public List<string> GetModuleRoomKeys(string moduleKey)
    {
        var result = new List<string>();
        if (string.IsNullOrEmpty(moduleKey))
        {
            return result;
        }

        if (allModuleRooms.ContainsKey(moduleKey))
        {
            return allModuleRooms[moduleKey];
        }
        result = MODHelper.GetModuleRoomKeys(moduleKey, CreatorHelper.CreatorMode);
        allModuleRooms.Add(moduleKey, result);
        return result;
    }
}
