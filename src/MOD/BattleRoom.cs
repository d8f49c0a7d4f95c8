/*
 * Wraps one room in a map and keeps its persistent state in a RoomRecordData stored in
 * BattleHelper.Record.AllRoomRecordMap under Data.DataKey. CreateRoom loads the room asset and
 * entity and registers that record. CreateMap or GenMap then builds node, door and NPC components
 * from the room's authored data, each receiving this room. Later calls show or hide the room and
 * rescan its A* graph, switch design branches when trigger checks pass, and cache spawned NPCs so
 * GenCacheMap can recreate them. CloneToBattleRoom instead assembles a battle copy of another
 * room's roots.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.PostProcessing;

namespace MOD
{
    /// <summary>
    /// Runtime handle for one room; most members need RoomEntity and Data set by CreateRoom or
    /// CloneToBattleRoom, and UnInstall sets both back to null.
    /// </summary>
    public class BattleRoom : MOD_ES3Data
    {
        /// <summary>
        /// Rebuilt from scratch by FreshNpc, which runs on every AddNpc and RemoveNpc, so entries
        /// never outlive the scene components they were read from.
        /// </summary>
        public List<MOD_Entity_Npc> Npcs = new List<MOD_Entity_Npc>();
        /// <summary>
        /// Filled only through AddNpc and RemoveNpc; GetAll includes it, but AllUnits,
        /// HaveActiveEnemyInRoom and the tip and trigger scans use Npcs instead.
        /// </summary>
        public List<MOD_Entity_Npc> AllBranchNpcs = new List<MOD_Entity_Npc>();
        /// <summary>
        /// This class only clears Nodes and Doors; additions come from other code that holds this
        /// room, such as the components created in GenMap.
        /// </summary>
        public List<MOD_Entity_Node> Nodes = new List<MOD_Entity_Node>();
        public List<MOD_Entity_Door> Doors = new List<MOD_Entity_Door>();
        /// <summary>
        /// Set by CreateRoom and GenMap from RoomEntity.GetArtMapNode with a false argument, unlike
        /// the true argument FreshNpc passes.
        /// </summary>
        public List<MOD_Data_Npc> AllNpcDatas = new List<MOD_Data_Npc>();
        
        /// <summary>
        /// Looks up the record by Data.DataKey; with no Data or no entry it returns a new
        /// RoomRecordData that is not stored in the map, so writes through Record only persist once
        /// CreateRoom has registered the key.
        /// </summary>
        public RoomRecordData Record
        {
            get
            {
                if (Data != null && BattleHelper.Record.AllRoomRecordMap.ContainsKey(Data.DataKey))
                {
                    return BattleHelper.Record.AllRoomRecordMap[Data.DataKey];
                }

                return new RoomRecordData();
            }
        }

        /// <summary>
        /// Written by GenMap from nodes flagged IsBornNode; if several are flagged, the last one in
        /// the list wins.
        /// </summary>
        public Vector3 InitPos;
        public bool IsBornRoom;
        public BaseRoomData Data;
        public MOD_Entity_BaseRoom RoomEntity;
        private bool _isActive = false;
        /// <summary>
        /// Last state ActiveTip applied, so a repeated call with the same value does nothing.
        /// </summary>
        private bool _isTipActive = false;

        /// <summary>
        /// Reads the room GameObject's own activeSelf, not Record.IsActive; LookRoomNode and
        /// BackShowRoom toggle the object without touching the record, so the two can differ.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return RoomEntity != null && RoomEntity.gameObject.activeSelf;
            }
        }

        /// <summary>
        /// A stored "UIActiveInRuleModule" entry wins; without one, the default comes from the mesh
        /// config's InitHide, so the room shows unless InitHide is set.
        /// </summary>
        public bool UIActiveInRuleModule
        {
            get
            {
                // Any nonzero Count reads as true, though the setter only ever writes 0 or 1.
                if (Record.Records.Find(o => o.Key == "UIActiveInRuleModule") is MapRecordValue value)
                {
                    if (value.Count != 0)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    // With a mesh room but no mesh config, isInitHide stays true and the result is
                    // false; with no mesh room at all the result is also false.
                    if (RoomEntity != null && RoomEntity.MeshRoom != null)
                    {
                        bool isInitHide = true;
                        var meshConfig = RoomEntity.MeshRoom.GetMeshMapConfig();
                        if (meshConfig != null)
                        {
                            isInitHide = meshConfig.InitHide;
                        }
                        return !isInitHide;
                    }
                }
                return false;
            }
            set
            {
                // Updates an existing entry in place or appends a new one; when Record is the
                // unstored fallback, the added entry is lost.
                if (Record.Records.Find(o => o.Key == "UIActiveInRuleModule") is MapRecordValue record)
                {
                    record.Count = value ? 1 : 0;
                }
                else
                {
                    MapRecordValue newValue = new MapRecordValue();
                    newValue.Key = "UIActiveInRuleModule";
                    newValue.Count = value ? 1 : 0;
                    if (Record != null)
                    {
                        Record.Records.Add(newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true on the first Npcs entry that is an Enemey-type record, has a living
        /// BattleRole and has an active Loaction; any missing piece makes that NPC not count.
        /// </summary>
        public bool HaveActiveEnemyInRoom
        {
            get
            {
                if (Npcs != null && Npcs.Count > 0)
                {
                    for (int i= 0; i < Npcs.Count; i++)
                    {
                        var npc = Npcs[i];
                        if (npc.CurrentRecordData != null 
                            && npc.CurrentRecordData.NpcRecord != null
                            && npc.CurrentRecordData.NpcRecord.NpcType == ENpcType.Enemey
                            && npc.BattleRole != null
                            && !npc.BattleRole.IsDeath
                            && npc.CurrentRecordData != null
                            && npc.CurrentRecordData.Loaction != null
                            && npc.CurrentRecordData.Loaction.IsActive)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Both pass straight through to RoomEntity, so they require a loaded entity.
        /// </summary>
        public List<MOD_Extend_Way> Ways {get {return RoomEntity.Ways;}}
        public List<MOD_Extend_Performance> PerformaceStatusList
        {
            get
            {
                return RoomEntity.PerformaceStatus;
            }
        }
        
        /// <summary>
        /// Builds a new list on every read, Npcs first and then Nodes; it leaves out Doors and
        /// AllBranchNpcs, and adding to the result does not change the room.
        /// </summary>
        public List<MOD_Entity_BaseUnit> AllUnits
        {
            get
            {
                List<MOD_Entity_BaseUnit> allUnit = new List<MOD_Entity_BaseUnit>();
                allUnit.AddRange(Npcs);
                allUnit.AddRange(Nodes);
                return allUnit;
            }
        }

        /// <summary>
        /// Wider set than AllUnits: branch-registered NPCs, nodes and doors. NPCs present in Npcs
        /// but never passed to AddNpc are not included.
        /// </summary>
        public List<MOD_Entity_BaseUnit> GetAll()
        {
            List<MOD_Entity_BaseUnit> allUnit = new List<MOD_Entity_BaseUnit>();
            allUnit.AddRange(AllBranchNpcs);
            allUnit.AddRange(Nodes);
            allUnit.AddRange(Doors);
            return allUnit;
        }

        /// <summary>
        /// Does nothing without an entity. On activation, a pathfinder object that is still hidden
        /// is enabled and its graph is loaded from the save path for this module and room key
        /// before the rescan.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (RoomEntity == null)
            {
                return;
            }
            RoomEntity.gameObject.SetActive(isActive);
            if (isActive)
            {
                if (RoomEntity.PathFind != null && !RoomEntity.PathFind.gameObject.activeSelf)
                {
                    RoomEntity.PathFind.gameObject.SetActive(true);
                    var tmpAstar = RoomEntity.PathFind;
                    var savePath = Singleton<ModuleManager>.Instance.GetRoomSavePath(RoomEntity.Config.ModuleKey, RoomEntity.Config.RoomKey);
                    MODHelper.LoadAstarPathData(tmpAstar, savePath);
                }
                // FreshMapPath only scans when the room is active in the hierarchy, so it must run
                // after the GameObject has been enabled above.
                FreshMapPath();
            }
        }

        /// <summary>
        /// Marks the record active and then runs the entity's own open sequence, which receives the
        /// optional audio override.
        /// </summary>
        public async Task OpenRoom(AudioTrigger overrideAudio = null)
        {
            SetActive(true);
            Record.IsActive = true;
            await RoomEntity.OpenRoom(overrideAudio);
        }

        /// <summary>
        /// Hides the room and clears the saved active flag; BackRoom reverses both but skips the
        /// entity's OpenRoom sequence.
        /// </summary>
        public void CloseRoom()
        {
            SetActive(false);
            Record.IsActive = false;
        }

        public void BackRoom()
        {
            SetActive(true);
            Record.IsActive = true;
        }

        /// <summary>
        /// Requires CreateRoom to have set RoomEntity and Data. After building the map, only the
        /// room whose key matches a non-empty CurrentActiveRoomKey is opened with the entity's open
        /// sequence; every other room just restores its saved IsActive state.
        /// </summary>
        public async Task CreateMap()
        {
            if (RoomEntity == null) { return; }
            if (Data == null) { return; }
            await GenMap();
            Nodes.ForEach(o =>
            {
                o.FreshSceneItemTip();
            });
            if (Data.DataKey == BattleHelper.ModuleData.CurrentActiveRoomKey && !string.IsNullOrEmpty(BattleHelper.ModuleData.CurrentActiveRoomKey))
            {
                Record.IsActive = true;
                SetActive(true);
                await RoomEntity.OpenRoom(null);
            }
            else
            {
                SetActive(Record.IsActive);
            }
        }

        /// <summary>
        /// Scans BranchDatas in order and switches to the first branch other than the active one
        /// that qualifies. A branch with no checks qualifies only when IsJoinCheck is set;
        /// otherwise TriggerChecks must pass for the map hero. Example: active branch 0 and branch
        /// 1's checks pass, so it switches to 1, stores "RoomBranchSwitch_1", and unless
        /// CanLoopActive is set branch 1 is never chosen again.
        /// </summary>
        [Sirenix.OdinInspector.Button]
        public async Task CheckBranchSwitch()
        {
            bool isSwitch = false;
            if (RoomEntity.DesignRoot.BranchDatas != null)
            {
                for (int i = 0; i < RoomEntity.DesignRoot.BranchDatas.Count; i++)
                {
                    DesignRooBranchData data = RoomEntity.DesignRoot.BranchDatas[i];
                    if (data.Index != Record.ActiveBranchId)
                    {
                        var recordKey = "RoomBranchSwitch_" + data.Index;
                        // The "RoomBranchSwitch_" record marks a one-shot branch as used;
                        // CanLoopActive bypasses that lookup.
                        if (data.CanLoopActive || Record.Records.Find(o => o.Key == recordKey) == null)
                        {
                            bool isInSwitch = false;
                            if (data.Checks == null || data.Checks.Count <= 0)
                            {
                                if (!data.IsJoinCheck)
                                {
                                    continue;
                                }
                                isInSwitch = true;
                            }
                            // For a check-less IsJoinCheck branch, isInSwitch is already true, so
                            // this result cannot undo the switch.
                            if(BattleHelper.TriggerChecks(data.Checks,BattleHelper.MapHero))
                            {
                                isInSwitch = true;
                            }
                            if (isInSwitch)
                            {
                                isSwitch = true;
                                await SwitchBranch(data.Index);
                                Record.Records.Add(new MapRecordValue()
                                {
                                    Key = recordKey,
                                });
                                // Only one branch switches per call; TriggerBranchEvent fires once
                                // afterwards, and only if a switch happened.
                                break;
                            }
                        }
                    }
                }
            }
            if (isSwitch)
            {
                await TriggerBranchEvent();
            }
        }
        
        /// <summary>
        /// Order matters: store the id, clear tips on the old nodes, activate the branch on the
        /// entity, rescan paths for the new layout, rebuild components with GenMap, then refresh
        /// tips on the rebuilt nodes. Branch triggers are not fired here; CheckBranchSwitch does
        /// that after calling this.
        /// </summary>
        public async Task SwitchBranch(int index)
        {
            Record.ActiveBranchId = index;
            Nodes.ForEach(o =>
            {
                o.ClearFxItemTip();
            });
            RoomEntity.ActiveBranch(index);
            FreshMapPath();
            await GenMap();
            Nodes.ForEach(o =>
            {
                o.FreshSceneItemTip();
            });
            // The AVG panel is refreshed only outside exploration modules while the presenter runs
            // and the panel exists.
            if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration) && MonoSingleton<AvgPresenter>.Instance.IsRun && PrefabSingleton<UIAvgPanel>.HasInstance)
            {
                await PrefabSingleton<UIAvgPanel>.Instance.FreshPanelShow();
            }
        }

        /// <summary>
        /// Resolves the active branch root in three steps. It first uses ActiveBranchId as an index
        /// into Branchs, then looks for a BranchDatas entry with that Index and a Node, and finally
        /// falls back to Common. Example: id 3 with two Branchs goes to the BranchDatas lookup.
        /// </summary>
        public Transform GetActiveBranch()
        {
            if (RoomEntity.DesignRoot.Branchs != null && Record.ActiveBranchId < RoomEntity.DesignRoot.Branchs.Count)
            {
                return RoomEntity.DesignRoot.Branchs[Record.ActiveBranchId];
            }
            if (RoomEntity.DesignRoot.BranchDatas != null)
            {
                var branchData = RoomEntity.DesignRoot.BranchDatas.Find(o => o.Index == Record.ActiveBranchId);
                if (branchData != null && branchData.Node != null)
                {
                    return branchData.Node;
                }
            }
            return RoomEntity.DesignRoot.Common;
        }

        /// <summary>
        /// Takes one AllUnits snapshot and awaits the ActiveBranch trigger on each unit in turn;
        /// units added while triggers run are not visited.
        /// </summary>
        public async Task TriggerBranchEvent(bool closeOpenRoomTrigger = false)
        {
            List<MOD_Entity_BaseUnit> allUnit = AllUnits;
            for (int i = 0; i < allUnit.Count; i++)
            {
                await BattleHelper.OnTrigger(allUnit[i], GamePlayEvent.TriggerEvent.ETriggerType.ActiveBranch);
            }
            
            // EnterRoom triggers follow only if the hero stands in this room, and the caller can
            // suppress them.
            if (!closeOpenRoomTrigger && BattleHelper.MapHero.Room == this)
            {
                for (int i = 0; i < allUnit.Count; i++)
                {
                    await BattleHelper.OnTrigger(allUnit[i], GamePlayEvent.TriggerEvent.ETriggerType.EnterRoom);
                }
            }
        }

        /// <summary>
        /// Walks nodes from last to first, so a later node's room scenario takes precedence; nodes
        /// whose content is null are skipped.
        /// </summary>
        public TextScenarioContentViewData GetScenarioContentViewData()
        {
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                if (Nodes[i].Data.Scenario != null && Nodes[i].Data.Scenario.IsRoomScenario)
                {
                    var contentData = Nodes[i].GetScenarioContentViewData();
                    if (contentData != null)
                    {
                        return contentData;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Collects options only in Rule modules; otherwise returns an empty list, never null.
        /// </summary>
        public List<OperationViewData.OptionViewData> GetSearchOptions()
        {
            List<OperationViewData.OptionViewData> options = new List<OperationViewData.OptionViewData>();
            if (BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
                for (int i = 0; i < Nodes.Count; i++)
                {
                    var nodeOptions = Nodes[i].GetSearchOptions();
                    if (nodeOptions != null)
                    {
                        options.AddRange(nodeOptions);
                    }
                }
            }
            return options;
        }
        
        /// <summary>
        /// Sums counts over every node without the Rule-module check that GetSearchOptions applies.
        /// </summary>
        public int GetValidSearchOptionCount()
        {
            int count = 0;
            for (int i = 0; i < Nodes.Count; i++)
            {
                count += Nodes[i].GetValidSearchOptionCount();
            }
            return count;
        }

        /// <summary>
        /// Clears Nodes, Doors and AllBranchNpcs but leaves Npcs to FreshNpc at the end. Node data
        /// is created first, one awaited call at a time, then NPC data, each receiving this room.
        /// </summary>
        public async Task GenMap()
        {
            Nodes.Clear();
            Doors.Clear();
            AllBranchNpcs.Clear();
            List<MOD_Data_Node> modNodes = RoomEntity.GetArtMapNode<MOD_Data_Node>(true);
            for (int i = 0; i < modNodes.Count; i++)
            {
                if (modNodes[i].IsBornNode)
                {
                    InitPos = modNodes[i].transform.position;
                }
                await modNodes[i].CreateComponent(this);
            }

            AllNpcDatas = RoomEntity.GetArtMapNode<MOD_Data_Npc>(false);
            for (int i = 0; i < AllNpcDatas.Count; i++)
            {
                await AllNpcDatas[i].CreateComponent(this);
            }
            FreshNpc();
        }
        
        /// <summary>
        /// Recreates NPCs saved in CacheNpcs that no NPC in the map content already represents by
        /// RoleKey. An entry needs a RoleKey plus a config id, an override model name or a model
        /// resource key. Each one gets a new GameObject with a MOD_Data_Npc holding the cached
        /// fields, the same fields ChangeCacheNpc stores.
        /// </summary>
        public async Task GenCacheMap()
        {          
            // The snapshot of existing NPCs is taken once, before any are created.
            List<MOD_Entity_Npc> allNpcs =  BattleHelper.MapContent.GetAllNpc(true);
            bool isAdd = false;
            for (int i = 0; i < Record.CacheNpcs.Count; i++)
            {
                var cacheNpc = Record.CacheNpcs[i];
                var roleKey = cacheNpc.RoleKey;
                if (!string.IsNullOrEmpty(roleKey) && (cacheNpc.RoleConfigId != 0 || !string.IsNullOrEmpty(cacheNpc.OverrideModelName) || !string.IsNullOrEmpty(cacheNpc.ModelRes.Key)))
                {
                    if (allNpcs.Find(o =>o.GetNpcUnitData().RoleKey == roleKey) == null)
                    {
                        GameObject npcObj = new GameObject();
                        npcObj.name = "Npc_" + roleKey;
                        var tmpNpc = npcObj.AddComponent<MOD_Data_Npc>();
                                
                        tmpNpc.Relation = cacheNpc.Relation;
                        tmpNpc.OverrideFight = cacheNpc.OverrideFight;
                        tmpNpc.ModelRes = cacheNpc.ModelRes;
                        tmpNpc.OverrideModelName = cacheNpc.OverrideModelName;
                        tmpNpc.RoleConfigId = cacheNpc.RoleConfigId;
                        tmpNpc.RoleKey = cacheNpc.RoleKey;
                        tmpNpc.Type = cacheNpc.Type;
                        
                        await tmpNpc.CreateComponent(this);
                        isAdd = true;
                    }
                }
            }
            // Npcs is rebuilt only when at least one NPC was created.
            if (isAdd)
            {
                FreshNpc();
            }
        }

        /// <summary>
        /// Resets NPCs only: clears both NPC lists, lets each NPC data component rebuild itself
        /// against this room, then rebuilds Npcs. Nodes and Doors are untouched.
        /// </summary>
        public async Task RestMap()
        {
            Npcs.Clear();
            AllBranchNpcs.Clear();
            var ModNode = RoomEntity.GetArtMapNode<MOD_Data_Npc>(false);
            for (int i = 0; i < ModNode.Count; i++)
            {
                await ModNode[i].RestComponent(this);
            }
            FreshNpc();
        }

        /// <summary>
        /// Keeps only data components whose GameObject also carries an MOD_Entity_Npc, in the order
        /// GetArtMapNode returns them.
        /// </summary>
        public void FreshNpc()
        {
            Npcs.Clear();
            var datas = RoomEntity.GetArtMapNode<MOD_Data_Npc>(true);
            for (int i = 0; i < datas.Count; i++)
            {
                var npc = datas[i].GetComponent<MOD_Entity_Npc>();
                if (npc != null)
                {
                    Npcs.Add(npc);
                }
            }
        }

        /// <summary>
        /// A null argument leaves everything unchanged. Any previous entity is recycled first. If
        /// the room asset fails to load, it returns with Data set but RoomEntity null, so later
        /// calls that use RoomEntity need a loaded room.
        /// </summary>
        public async Task CreateRoom(BaseRoomData data, int activeBranch = 0)
        {
            if (data == null) { return; }
            _isActive = true;
            Data = data;
            if (RoomEntity != null)
            {
                GameHelper.Recycle(RoomEntity.transform, false);
                RoomEntity = null;
            }

            MOD_Data_Room tmpRoom = await MODHelper.LoadRoom(Data.ModuleKey, Data.DataKey);
            if (tmpRoom != null)
            {
                // RoomEntity is assigned inside the CreateEntity callback; the code after this
                // await relies on it being set by then.
                await tmpRoom.Config.CreateEntity(tmpRoom.gameObject, o =>
                {
                    RoomEntity = o;
                });
            }
            else
            {
                return;
            }
            
            
            // An existing record is kept as is, so saved progress wins over both arguments. A
            // passed activeBranch of 0 means use Data.ActiveBranchId; for example, activeBranch 0
            // with data branch 2 stores 2.
            if (!BattleHelper.Record.AllRoomRecordMap.ContainsKey(Data.DataKey))
            {
                RoomRecordData tmpData = new RoomRecordData();
                if (activeBranch != 0)
                {
                    tmpData.ActiveBranchId = activeBranch;
                }
                else
                {
                    tmpData.ActiveBranchId = Data.ActiveBranchId;
                }
                BattleHelper.Record.AllRoomRecordMap.Add(Data.DataKey, tmpData);
            }
            // Promotes the transfer record from None to Active once when the config asks for it;
            // any other state is left alone.
            if (Record.ActiveMapTransferRecord == MOD.ERecord.None && tmpRoom.Config.IsActiveTransferMap)
            {
                Record.ActiveMapTransferRecord = MOD.ERecord.Active;
            }
            RoomEntity.ActiveBranch(Record.ActiveBranchId);
            AllNpcDatas = RoomEntity.GetArtMapNode<MOD_Data_Npc>(false);
        }

        /// <summary>
        /// Units with a Role are uninstalled only when unInstallRole is set; all other units always
        /// are. Afterwards Data is null, so Record returns the unstored fallback.
        /// </summary>
        public async Task UnInstall(bool unInstallRole = false)
        {
            _isActive = false;

            var unit = AllUnits;
            for (int i = 0; i < unit.Count; i++)
            {
                MOD_Entity_BaseUnit node = unit[i];
                if (node.Role != null)
                {
                    if (unInstallRole)
                    {
                        await node.UnInstall();
                    }
                }
                else
                {
                    await node.UnInstall();
                }
            }
            
            if (RoomEntity != null)
            {
                RoomEntity.transform.gameObject.SetActive(false);
                await RoomEntity.UnInstall();
            }
            Npcs.Clear();
            Nodes.Clear();
            Doors.Clear();
            RoomEntity = null;
            Data = null;
        }

        /// <summary>
        /// Builds a new room GameObject whose key gets a "_CloneBattleSceneKey" suffix, so record
        /// lookups use a key separate from the source room. No record is registered for that key
        /// here. Requires copyRoom to have Data and a RoomEntity.
        /// </summary>
        public async Task CloneToBattleRoom(BattleRoom copyRoom, int startBranchIndex)
        {
            //地图数据
            Data = new LevelRoomData();
            Data.ModuleKey = copyRoom.Data.ModuleKey;
            Data.DataKey = copyRoom.Data.DataKey + "_CloneBattleSceneKey";
            if (RoomEntity != null)
            {
                GameHelper.Recycle(RoomEntity.transform, false);
                RoomEntity = null;
            }

            GameObject roomObj = new GameObject(Data.DataKey);
            // 克隆静态地图
            GameObject artRoot = GameObject.Instantiate(copyRoom.RoomEntity.ArtRoot);
            artRoot.transform.name = "ArtRoot";
            GameHelper.RestTransform(artRoot.transform, roomObj.transform);
            
            // 克隆设计地图
            Component designRoot = GameObject.Instantiate(copyRoom.RoomEntity.DesignRoot);
            designRoot.transform.name = "DesignRoot_Orgin";
            GameHelper.RestTransform(designRoot.transform, roomObj.transform);
            // The copied roles are renamed with "_CloneRole" and deactivated, so none of the
            // source's role objects are visible in the copied design layer.
            MOD_Entity_Role[] roles = designRoot.transform.GetComponentsInChildren<MOD_Entity_Role>(true);
            for (int i = 0; i < roles.Length; i++)
            {
                string roleName = roles[i].gameObject.name;
                roles[i].gameObject.name = roleName + "_CloneRole";
                roles[i].gameObject.SetActive(false);
            }

            //克隆灯光地图
            MapRoomLightRoot lightRoot = GameObject.Instantiate(copyRoom.RoomEntity.LightRoot);
            lightRoot.transform.name = "LightRoot_Orgin";
            GameHelper.RestTransform(lightRoot.transform, roomObj.transform);
            // GetComponentsInChildren is called without includeInactive, so only active adjusters
            // are found, and Load runs only when a volume is assigned.
            PostProcessAutoAdjust[] postProcessAutoAdjusts =  lightRoot.transform.GetComponentsInChildren<PostProcessAutoAdjust>();
            foreach (var postProcessAutoAdjust in postProcessAutoAdjusts)
            {
                if (postProcessAutoAdjust != null && postProcessAutoAdjust.PostProcessVolume != null)
                {
                    postProcessAutoAdjust.Load();
                }
            }
            
            //克隆BattleRoot
            Component battleRoot = GameObject.Instantiate(copyRoom.RoomEntity.gameObject.transform.Find("BattleRoot"));
            battleRoot.transform.name = "DesignRoot";
            GameHelper.RestTransform(battleRoot.transform, roomObj.transform);
            battleRoot.gameObject.SetActive(true);

            //相机同样重新创建一份
            Transform cameraTemp = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleCamera");
            GameHelper.RestTransform(cameraTemp, roomObj.transform);
            cameraTemp.gameObject.name = "Camera";

            // 创建好局内地图数据层: 创建Config
            MOD_Data_Room tmpRoom = roomObj.AddComponent<MOD_Data_Room>();
            // The battle config takes its keys from the explore config and its audio, noise,
            // camera and scene values from that config's BattleConfig section; other config types
            // leave tmpRoom.Config unset here.
            if (copyRoom.RoomEntity.Config is ExploreRoomConfig roomConfig)
            {
                tmpRoom.Config = new BattleRoomConfig()
                {
                    ModuleKey = roomConfig.ModuleKey,
                    RoomKey = roomConfig.RoomKey,
                    Auido = roomConfig.BattleConfig.Auido,
                    IsNoise = roomConfig.BattleConfig.IsNoise,
                    CameraSize = roomConfig.BattleConfig.CameraSize,
                    CameraOffset = roomConfig.BattleConfig.CameraOffset,
                    SceneType = roomConfig.BattleConfig.SceneType
                };
            }
            MOD_Data_Room dataRoom = roomObj.GetComponent<MOD_Data_Room>();
            await dataRoom.Config.CreateEntity(dataRoom.gameObject, o =>
            {
                RoomEntity = o;
            });
            // The clone starts on the branch given by startBranchIndex, without writing any
            // record.
            RoomEntity.ActiveBranch(startBranchIndex);
        }

        /// <summary>
        /// RoleKey is the new GameObject's hash code, optionally followed by the override key; for
        /// example, hash 12345 with "Boss" gives "12345_Boss". The callback receives the BattleRole
        /// from the MOD_Entity_Npc on the same object after creation.
        /// </summary>
        public async Task AddBattleNpc(int id, UnityAction<Game.BattleNpcRole> callback, string overKey = "", bool isPartner = false)
        {
            GameObject npcObj = new GameObject();
            var tmpNpc = npcObj.AddComponent<MOD_Data_Npc>();
            tmpNpc.RoleConfigId = id;
            tmpNpc.IsPartner = isPartner;
            if (!string.IsNullOrEmpty(overKey))
            {
                tmpNpc.RoleKey = npcObj.GetHashCode() + "_" + overKey;
            }
            else
            {
                tmpNpc.RoleKey = npcObj.GetHashCode().ToString();
            }
            npcObj.name = "Npc_" + id;
            await tmpNpc.CreateComponent(this);
            if (callback != null)
            {
                var entityNpc = tmpNpc.GetComponent<MOD_Entity_Npc>();
                var npc = entityNpc.BattleRole;
                callback.Invoke(npc);
            }
        }
        
        /// <summary>
        /// Key doubles as RoleKey and LibraryRoleKey. IsHeroNpc makes ChangeCacheNpc skip this NPC.
        /// The partner flag is applied to the role only when a callback is given.
        /// </summary>
        public async Task AddHeroNpc(string key, UnityAction<Game.BattleNpcRole> callback, bool partner = false)
        {
            GameObject npcObj = new GameObject();
            var tmpNpc = npcObj.AddComponent<MOD_Data_Npc>();
            tmpNpc.RoleKey = key;
            tmpNpc.IsHeroNpc = true;
            tmpNpc.LibraryRoleKey = key;
            npcObj.name = "Npc_" + key;
            await tmpNpc.CreateComponent(this);
            if (callback != null)
            {
                var entityNpc = tmpNpc.GetComponent<MOD_Entity_Npc>();
                var npc = entityNpc.BattleRole;
                npc.IsPartner = partner;
                callback.Invoke(entityNpc.BattleRole);
            }
        }

        /// <summary>
        /// Npcs is rebuilt before the branch list and the cache change; RemoveNpc follows the same
        /// order.
        /// </summary>
        public void AddNpc(MOD_Entity_Npc npc)
        {
            FreshNpc();
            AllBranchNpcs.Add(npc);
            ChangeCacheNpc(true,npc);
        }

        public void RemoveNpc(MOD_Entity_Npc npc)
        {
            FreshNpc();
            AllBranchNpcs.Remove(npc);
            ChangeCacheNpc(false,npc);
        }

        /// <summary>
        /// Hero NPCs and NPCs with an empty RoleKey are never cached. Adding stores at most one
        /// entry per RoleKey. Removing deletes every matching entry, looping backwards so RemoveAt
        /// does not skip the next item.
        /// </summary>
        public void ChangeCacheNpc(bool isAdd, MOD_Entity_Npc npc)
        {
            if (Record.CacheNpcs != null)
            {
                var npcData = npc.GetNpcUnitData();
                if (npcData.IsHeroNpc)
                {
                    return;
                }
                if (!string.IsNullOrEmpty(npcData.RoleKey))
                {
                    if (isAdd)
                    {
                        if (Record.CacheNpcs.Find(o => o.RoleKey == npcData.RoleKey) == null)
                        {
                            RoomRecordData.CacheNpcData tmpData = new RoomRecordData.CacheNpcData();
                            tmpData.Relation = npcData.Relation;
                            tmpData.OverrideFight = npcData.OverrideFight;
                            tmpData.ModelRes = npcData.ModelRes;
                            tmpData.OverrideModelName = npcData.OverrideModelName;
                            tmpData.RoleConfigId = npcData.RoleConfigId;
                            tmpData.RoleKey = npcData.RoleKey;
                            tmpData.Type = npcData.Type;
                            Record.CacheNpcs.Add(tmpData);
                        }
                    }
                    else
                    {
                        for (int i = Record.CacheNpcs.Count - 1; i >= 0; i--)
                        {
                            if (Record.CacheNpcs[i].RoleKey == npcData.RoleKey)
                            {
                                Record.CacheNpcs.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the global AstarPath.active to this room's pathfinder before scanning, so later
        /// static path requests use whichever room scanned last. Scan errors are logged with the
        /// room key and not rethrown. Requires RoomEntity to be set.
        /// </summary>
        public void FreshMapPath()
        {
            if (RoomEntity.gameObject.activeInHierarchy && RoomEntity.PathFind != null)
            {
                try
                {
                    AstarPath.active = RoomEntity.PathFind;
                    Debug.Log("执行扫描");
                    RoomEntity.PathFind.Scan();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message + "\n" + e.StackTrace);
                    Debug.LogError("当前:" + RoomEntity.Config.RoomKey);
                }
            }
        }
        
        /// <summary>
        /// Reused by ConstructNodes, and _cacheModels by ConstructModels; callbacks get the same
        /// list instance, which the next call clears.
        /// </summary>
        private List<MOD_Entity_BaseUnit> _cacheUnits = new List<MOD_Entity_BaseUnit>();
        
        private List<MOD_Entity_BaseUnit> _cacheModels = new List<MOD_Entity_BaseUnit>();
        
        /// <summary>
        /// Goes through the static AstarPath, so it searches the graph FreshMapPath last made
        /// active, not necessarily this room's; the callback runs after the path completes.
        /// </summary>
        public async Task ABFind(Vector3 start, Vector3 end, Action<Path> callback = null)
        {
            ABPath path = ABPath.Construct(start, end, null);
            AstarPath.StartPath(path);
            path.BlockUntilCalculated();
            await path.WaitForPath();
            callback?.Invoke(path);
        }

        /// <summary>
        /// Paths to each node are computed one after another; a node is kept only if its path
        /// length is strictly below dis, so with dis 5 a length of exactly 5 is excluded.
        /// </summary>
        public async Task ConstructNodes(Vector3 start ,float dis,Action<List<MOD_Entity_BaseUnit>> callback = null)
        {
            _cacheUnits.Clear();
            for (int i = 0; i < Nodes.Count; i++)
            {
                var tmpElement = Nodes[i];
                await ABFind(start, tmpElement.transform.position, o =>
                {
                    if (o.GetTotalLength() < dis )
                    {
                        _cacheUnits.Add(tmpElement);
                    }
                });
            }
            callback?.Invoke(_cacheUnits);
        }
        
        /// <summary>
        /// Same distance rule as ConstructNodes, applied to a single target NPC.
        /// </summary>
        public async Task ConstructModels(Vector3 start ,float dis,MOD_Entity_Npc tarNpc, Action<List<MOD_Entity_BaseUnit>> callback = null)
        {
            _cacheModels.Clear();
            await ABFind(start, tarNpc.transform.position, o =>
            {
                if (o.GetTotalLength() < dis)
                {
                    _cacheModels.Add(tarNpc);
                }
            });
            callback?.Invoke(_cacheModels);
        }

        public async Task GenRoomPath(Vector3 targetPos)
        {
            Path CachePath = null;
            await ABFind(BattleHelper.MapHero.transform.position, targetPos, o =>
            {
                CachePath = o;
            });
        }
		
        /// <summary>
        /// If another room is current, it is hidden and this one shown behind the switch panel,
        /// using SetActive only, so CurrentActiveRoom and the records stay unchanged. The camera
        /// then follows the element.
        /// </summary>
        public async Task LookRoomNode(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.WorldContent.CurrentActiveRoom != this)
            {
                await PrefabSingleton<UISwitchPanel>.Instance.Open();
                BattleHelper.WorldContent.CurrentActiveRoom.SetActive(false);
                SetActive(true);
                PrefabSingleton<UISwitchPanel>.Instance.Close(true);
            }
            await RoomEntity.SetFollowCamera(element.transform);
        }

        /// <summary>
        /// Reverses LookRoomNode: hides this room, reshows the current room, and points the camera
        /// back at the hero's centre.
        /// </summary>
        public async Task BackShowRoom()
        {
            if (BattleHelper.WorldContent.CurrentActiveRoom != this)
            {
                await PrefabSingleton<UISwitchPanel>.Instance.Open();
                SetActive(false);
                BattleHelper.WorldContent.CurrentActiveRoom.SetActive(true);
                PrefabSingleton<UISwitchPanel>.Instance.Close(true);
            }
            await RoomEntity.SetFollowCamera(BattleHelper.MapHero.Model.Trans_Center);
        }
		
        /// <summary>
        /// Any click on an active room hides the unit HUD tips.
        /// </summary>
        public async Task OnMouseClick(KeyCode key)
        {
            if (!IsActive)
            {
                return;
            }
            ActiveTip(false);
        }

        /// <summary>
        /// Returns early when the state is unchanged, the room is hidden, or the hero is missing or
        /// cannot be controlled; _isTipActive is updated only after these guards pass. HUDs are
        /// created or cleared for Npcs and Nodes only.
        /// </summary>
        public void ActiveTip(bool active)
        {
            if (_isTipActive == active || !IsActive || BattleHelper.MapHero == null || !BattleHelper.MapHero.IsEnableControl)
            {
                return;
            }
            _isTipActive = active;
            
            if (active)
            {
                // In exploration modules, the "Exploration Tip" action key is saved while the
                // PlayerPrefs flag is not 1.
                if (PlayerPrefs.GetInt("COMMON_Exploration Tip") != 1 && BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                {
                    UIHelper.SaveActionTipKey(new List<string>(){"Exploration Tip"});
                }
                for (int i = 0; i < AllUnits.Count; i++)
                {
                    AllUnits[i].CreateHUD(false, ERelationState.Normal, ERelationState.Normal);
                }
            }
            else
            {
                for (int i = 0; i < AllUnits.Count; i++)
                {
                    AllUnits[i].ClearHUD();
                }
            }
        }

        /// <summary>
        /// A trigger matches if any filter that is not None equals the trigger's corresponding
        /// type; None filters are ignored. It counts only when its Checks list is non-null and
        /// every check IsReach for the unit, so a null list never counts but an empty list does.
        /// Example: EnterRoom with both other filters None finds any EnterRoom trigger whose checks
        /// all pass.
        /// </summary>
        public bool HaveCanTriggerEvent(GamePlayEvent.TriggerEvent.ETriggerType triggerType,GamePlayEvent.TriggerEvent.ENpcTriggerType npcTriggerType, EGameEvent_BattleTrigger battleTriggerType)
        {
            if (AllUnits != null)
            {
                for (int i = 0; i < AllUnits.Count; i++)
                {
                    MOD_Entity_BaseUnit unit = AllUnits[i];
                    if (unit.Data != null && unit.Data.EventData != null && unit.Data.EventData.Triggers != null)
                    {
                        for (int j = 0; j < unit.Data.EventData.Triggers.Count; j++)
                        {
                            GamePlayEvent.TriggerEvent trigger = unit.Data.EventData.Triggers[j];
                            if ((triggerType != GamePlayEvent.TriggerEvent.ETriggerType.None && triggerType == trigger.Type) ||
                                (npcTriggerType != GamePlayEvent.TriggerEvent.ENpcTriggerType.None && npcTriggerType == trigger.NpcTriggerType) || 
                                (battleTriggerType != EGameEvent_BattleTrigger.None && battleTriggerType == trigger.BattleTriggerType)
                                )
                            {
                                if (trigger.Checks != null)
                                {
                                    if (trigger.Checks.Find(o => !o.IsReach(unit)) == null)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only checks that the "VisitCount" entry exists, not its count.
        /// </summary>
        public bool HaveEnterRoomRecord()
        {
            return Record.Records.Find(o => o.Key == "VisitCount") != null;
        }
        
        /// <summary>
        /// Increments the existing count or creates the entry at 1.
        /// </summary>
        public void AddEnterRoomRecord()
        {
            var record = Record.Records.Find(o => o.Key == "VisitCount");
            if (record != null)
            {
                record.Count++;
            }
            else
            {
                Record.Records.Add(new MapRecordValue()
                {
                    Key = "VisitCount",
                    Count = 1
                });
            }
        }
        
        /// <summary>
        /// Deletes the entry entirely, so the next AddEnterRoomRecord starts again at 1.
        /// </summary>
        public void RemoveEnterRoomRecord()
        {
            var record = Record.Records.Find(o => o.Key == "VisitCount");
            if (record != null)
            {
                Record.Records.Remove(record);
            }
        }

        /// <summary>
        /// Returns null when there is no entity, no mesh room or no mesh config.
        /// </summary>
        public MeshRoomConfig GetMeshRoomConfig()
        {
            if (RoomEntity != null && RoomEntity.MeshRoom != null)
            {
                var meshConfig = RoomEntity.MeshRoom.GetMeshMapConfig();
                if (meshConfig != null)
                {
                    return meshConfig;
                }
            }
            return null;
        }

    }
}
