/*
 * Drives a map role's movement, facing, poses and proximity triggers on top of the base unit,
 * using the A* Pathfinding AIPath, Seeker and RVOController taken from its own GameObject in
 * Install. Position, facing, pose key, seeker layer and route progress are written into the role's
 * save record as they change, and UseLocationRecord replays them on Reload. Scripted moves
 * (AutoMoveToPos, MoveTarget, MoveWayPath, MoveNextRoom) set a destination, target or waypoint
 * list and then await frame by frame. Meanwhile LateUpdate feeds those goals to AIPath, advances
 * waypoints, switches between Idle and Move and derives facing from accumulated motion.
 * FreshTriggerUnit scans nearby colliders to pick the nearest interactable unit and to fire
 * NodeTrigger once for each unit that enters the role's triangle area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pathfinding;
using Pathfinding.RVO;
using Sirenix.OdinInspector;
using UnityEngine;
using Coroutine = UnityEngine.Coroutine;
using Random = UnityEngine.Random;
using MOD;

/// <summary>
/// Several branches change behaviour when the instance is a MOD_Entity_Hero (trigger filtering,
/// AIPath enabled only during auto moves, loading screen on pose room change) or a MOD_Entity_Npc
/// (patrol restart point).
/// </summary>
public class MOD_Entity_Role : MOD_Entity_BaseUnit
{
    [HideInInspector] public MOD_Entity_Role.EState CurrentState;
    [TabGroup("动态数据")]
    public EMapRoleState State;
    public Seeker Seek;
    [TabGroup("动态数据")]
    public RoleModel Model;
    [TabGroup("动态数据")]
    public AIPath PathFind;
    [TabGroup("动态数据")]
    public RVOController RVO;
    [TabGroup("动态数据")]
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    public Transform Target;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    public MOD_Entity_BaseUnit CurrentNestElement;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    public MOD_Entity_BaseUnit CurrentTriggerElement;
    [TabGroup("动态数据")]
    public bool IsAutoMove;
    [TabGroup("动态数据")]
    public RoleMoveStateData CurrentMoveData;
    /// <summary>
    /// Seconds between the checks in AutoMoveToPos that re-aim at the nearest walkable node when
    /// AIPath has no path.
    /// </summary>
    private const float _delayPathTime = 0.6f;

    public RoleSaveRecordData CurrentRecordData
    {
        // Builds a new empty record whenever GetSaveRecord returns null, so callers never receive
        // null.
        get { return GetSaveRecord<RoleSaveRecordData>() ?? new RoleSaveRecordData(); }
    }

    /// <summary>
    /// Alias of CurrentRecordData, used throughout for reading and writing persisted location,
    /// route and layer state.
    /// </summary>
    public RoleSaveRecordData SaveRecord {
        get
        {
            if (CurrentRecordData == null) return new RoleSaveRecordData();
            return CurrentRecordData;
        }
    }
    
    [HideInInspector]
    public bool LateSetDir = true;
    public ERoleDir Dir;

    [TabGroup("动态数据")]
    public ETriggerAuthority TriggerAuthority = ETriggerAuthority.MoveTrigger;
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    public List<MOD_Entity_BaseUnit> CacheAreaElements = new List<MOD_Entity_BaseUnit>();
    [TabGroup("动态数据")]
    [ES3NonSerializable]
    public List<MOD_Entity_BaseUnit> AreaElements = new List<MOD_Entity_BaseUnit>();

    /// <summary>
    /// Scratch list of same-layer room NPCs and nodes that may become CurrentNestElement.
    /// </summary>
    private List<MOD_Entity_BaseUnit> _cacheUnitElements = new List<MOD_Entity_BaseUnit>();
    private List<MOD_Entity_BaseUnit> _cacheAreaElements = new List<MOD_Entity_BaseUnit>();
    /// <summary>
    /// Position sampled at the last LateUpdate movement step. It is reset when the role enters
    /// Move.
    /// </summary>
    private Vector3 _lastPos;
    
    public override async Task Install(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        await base.Install(unitData, room);
        // Components are looked up after base.Install completes. Most movement methods dereference
        // PathFind and Seek without a null check, so Install must have run first.
        PathFind = gameObject.GetComponent<AIPath>();
        Seek = gameObject.GetComponent<Seeker>();
        RVO = gameObject.GetComponent<RVOController>();
    }

    public override async Task UnInstall()
    {
        // Prefers unloading through Model.Role and falls back to the model itself.
        if (Model != null)
        {
            if (Model.Role != null)
            Model.Role.UnInstall();
            else
            {
                Model.UnInstall();
            }
        }
        // Fields are reset directly rather than through EnterState, so no idle animation plays and
        // the path is not cleared here.
        CurrentState = EState.None;
        State = EMapRoleState.Idle;
        TriggerAuthority = ETriggerAuthority.MoveTrigger;
    }

    public override async Task Reload()
    {
        // EnterRoom buffs fire before the base reload, and the saved location is replayed
        // afterwards with isReload true.
        if (Role != null&& Role.Model!=null && Role.Model.Role!=null)
        {
            await Role.Model.Role.TriggerBuffs(EBuffTriggerType.EnterRoom);
        }
        await base.Reload();
        await UseLocationRecord(SaveRecord.Loaction, true);
    }
    
    public virtual  void SetMoveStateData(ERoleMoveType type = ERoleMoveType.Walk)
    {
        // Asking again for the current type skips the lookup, so the speed is not recomputed and
        // the entry is not cloned again.
        if (CurrentMoveData!=null && CurrentMoveData.MoveType == type) return;
        CurrentMoveData = Model.MoveStates.Find(o => o.MoveType == type);
        // No entry for the type falls back to a silent Walk. For example, with MoveShowSpeed 2 and
        // ActionSpeed 1.5, maxSpeed becomes 3.
        if (CurrentMoveData == null)
        {
            CurrentMoveData = new RoleMoveStateData();
            CurrentMoveData.MoveType = ERoleMoveType.Walk;
            CurrentMoveData.MoveSound = null;
            PathFind.maxSpeed = BattleConfig.Instance.MoveShowSpeed *GetRoleData().ActionSpeed;
        }
        else
        {
            // The code works on the copy returned by GameHelper.Clone rather than on the entry
            // stored in Model.MoveStates.
            CurrentMoveData = GameHelper.Clone(CurrentMoveData);
            // Walk uses the base speed, and Run multiplies it by HeroRunSpeed (2 × 1.5 × 2 = 6 in
            // the example above). Other move types leave maxSpeed unchanged.
            switch (CurrentMoveData.MoveType)
            {
                case ERoleMoveType.Walk:
                    PathFind.maxSpeed = BattleConfig.Instance.MoveShowSpeed * GetRoleData().ActionSpeed;
                    break;
                case ERoleMoveType.Run:
                    PathFind.maxSpeed = BattleConfig.Instance.MoveShowSpeed *GetRoleData().ActionSpeed * BattleConfig.Instance.HeroRunSpeed;
                    break;
            }
        }
    }


    /// <summary>
    /// Reports Walk when no move data has been set yet.
    /// </summary>
    public ERoleMoveType GetCurrentStateData()
    {
        if (CurrentMoveData != null)
        {
            return CurrentMoveData.MoveType;
        }

        return ERoleMoveType.Walk;
    }

    /// <summary>
    /// graphMask is a bit mask, so 1 selects graph 0 and 2 selects graph 1, matching GetPathGraph.
    /// The high layer also raises the sprite and shadow sorting orders so the role draws above
    /// base-layer sprites. Any other value changes nothing, including the saved layer.
    /// </summary>
    public void SetSeekerLayer(ESeekerType type)
    {
        switch (type)
        {
            case ESeekerType.Base:
                SaveRecord.SeekerLayer = type;
                Seek.graphMask = 1;
                Model.SpriteRender.sortingOrder = 0;
                Model.ShadowSprite.sortingOrder = -1;
                break;
            case ESeekerType.Hight:
                SaveRecord.SeekerLayer = type;
                Seek.graphMask = 2;
                Model.SpriteRender.sortingOrder = 4;
                Model.ShadowSprite.sortingOrder = 2;
                break;
        }
        
    }

    /// <summary>
    /// Returns the graph that matches the saved seeker layer. Any layer other than Hight falls back
    /// to graph 0.
    /// </summary>
    public NavGraph GetPathGraph()
    {
        switch (SaveRecord.SeekerLayer)
        {
            case ESeekerType.Base:
                return Room.RoomEntity.ExploreRoom.PathFind.graphs[0];
            case ESeekerType.Hight:
                return Room.RoomEntity.ExploreRoom.PathFind.graphs[1];
        }
        return Room.RoomEntity.ExploreRoom.PathFind.graphs[0];
    }

    /// <summary>
    /// A role without an Npc reads the hero data, taking the battle copy while BattleHelper reports
    /// a battle and the scene copy otherwise.
    /// </summary>
    public RoleData GetRoleData()
    {
        if (Npc == null)
        {
            if (BattleHelper.IsInBattle)
            {
                return BattleHelper.BattleHeroData;
            }

            return BattleHelper.SceneHeroData;
        }

        return Npc.NpcData;
    }

    /// <summary>
    /// Only the x difference matters. A target at the same x but a different height gives Xdir 0,
    /// which is not above 0, so the role faces Left.
    /// </summary>
    public void LookAtTarget(Transform target)
    {
        if (this.transform.position != target.position)
        {
            var Xdir = target.position.x - this.transform.position.x;

            FreshDir(Xdir > 0 ? ERoleDir.Right : ERoleDir.Left);
        }
    }

    /// <summary>
    /// Reapplying the already saved key is skipped unless isForce is set, which UseLocationRecord
    /// uses on restore. If no room holds the key, only an error is logged.
    /// </summary>
    public async Task UsePerformanceStatus(string key, bool isForce = false)
    {
        if (SaveRecord.Loaction.PerformanceKey == key && !isForce)
        {
            return;
        }

        // Rooms are scanned in list order and the first matching pose wins. If that pose is in
        // another room, the role is moved there first, with the loading display only for heroes.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            if (BattleHelper.WorldContent.Rooms[i].PerformaceStatusList != null)
            {
                MOD_Extend_Performance status = BattleHelper.WorldContent.Rooms[i].PerformaceStatusList
                    .Find(o => o.Key == key);
                if (status != null)
                {
                    if (Room != BattleHelper.WorldContent.Rooms[i])
                    {
                        await  EnterRoom(BattleHelper.WorldContent.Rooms[i], status.transform.position,this is MOD_Entity_Hero);
                    }
                    await status.Use(this);
                    return;
                }
            }
        }

        Debug.LogError(gameObject.name + "没有找到表演节点:" + key);
    }

    /// <summary>
    /// Cancels the current pose in every room that has it. Rooms without a PerformaceStatusList are
    /// skipped, as in UsePerformanceStatus.
    /// </summary>
    public async Task CancelPerformanceStatus()
    {
        // An empty key means no pose is held.
        if (string.IsNullOrEmpty(SaveRecord.Loaction.PerformanceKey))
        {
            return;
        }

        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            if (BattleHelper.WorldContent.Rooms[i].PerformaceStatusList == null) continue;
            MOD_Extend_Performance status = BattleHelper.WorldContent.Rooms[i].PerformaceStatusList
                .Find(o => o.Key == SaveRecord.Loaction.PerformanceKey);
            if (status != null)
            {
                // Cancel is awaited for every room holding the key, whereas UsePerformanceStatus
                // stops at the first match.
                await status.Cancel(this);
            }
        }
    }

    /// <summary>
    /// Reused buffer, so each scan does not allocate a new list.
    /// </summary>
    private List<Collider> _hits = new List<Collider>();
    
    /// <summary>
    /// Picks the closest unit that is both touched by a MapTouchRange sphere around the role and in
    /// the current room's candidate list. Units touched by physics but outside that list are
    /// ignored.
    /// </summary>
    void _GetNestUnit()
    {
        _hits.Clear();
        Collider[] collider =
            UnityEngine.Physics.OverlapSphere(this.transform.position, BattleConfig.Instance.MapTouchRange);
        // Colliders that carry a RoleModel are excluded, so other roles' bodies are never
        // candidates.
        _hits.AddRange(collider.Where(o => o.GetComponent<RoleModel>() == false));
        
        _cacheUnitElements.Clear();
        if (Room != null)
        {
            // Candidates are NPCs that have a BattleRole with an empty RoleLibraryKey and are not
            // enemies, plus all room nodes, each only on the role's own seeker layer.
            _cacheUnitElements.AddRange(Room.Npcs.Where(o=>o.BattleRole!=null && string.IsNullOrEmpty(o.BattleRole.RoleLibraryKey) && o.NpcType != ENpcType.Enemey&& o.CurrentRecordData.SeekerLayer ==SaveRecord.SeekerLayer));
            _cacheUnitElements.AddRange(Room.Nodes.Where(o=>o.CurrentRecordData.SeekerLayer ==SaveRecord.SeekerLayer));
        }

        // Removes NPCs whose binding unit is also listed, so only the binding unit can be chosen.
        FilterValidUnit(_cacheUnitElements);
        _cacheAreaElements.Clear();
        for (int i = 0; i < _hits.Count; i++)
        {
            MOD_Entity_BaseUnit unit = null;
            // A collider is resolved to a unit through its Link's LinkElement if present.
            // Otherwise it uses a unit on the collider itself, then one on its direct parent.
            var link = _hits[i].GetComponent<MOD_Extend_Link>();
            if (link != null && link.LinkElement != null)
            {
                unit = link.LinkElement.GetComponent<MOD_Entity_BaseUnit>();
            }
            else
            {
                unit = _hits[i].GetComponent<MOD_Entity_BaseUnit>();
                if (unit == null && _hits[i].transform.parent != null)
                {
                    unit = _hits[i].transform.parent.GetComponent<MOD_Entity_BaseUnit>();
                }
            }
            if (unit != null && unit != this)
            {
                // Heroes accept units flagged IsExitTrigger, and other roles accept units flagged
                // IsExitAreaCollisionTrigger.
                if (this is MOD_Entity_Hero)
                {
                    if(unit.IsExitTrigger)
                    _cacheAreaElements.Add(unit);
                }
                else
                {
                    if(unit.IsExitAreaCollisionTrigger)  
                    _cacheAreaElements.Add(unit);
                }
            }
        }

        //寻找最近的
        MOD_Entity_BaseUnit currentTriggerElement = null;
        float minDis = float.MaxValue;
        for (int i = 0; i < _cacheAreaElements.Count; i++)
        {
            var triggerUnit = _cacheAreaElements[i];
            // For example, candidates at 1.2 and 0.8 units away give the 0.8 one. Ties keep the
            // earlier hit because only a strictly smaller distance replaces it.
            if (_cacheUnitElements.Contains(triggerUnit))
            {
                //寻找最近的
                float dis = Vector3.Distance(this.transform.position, triggerUnit.transform.position);
                if (dis < minDis)
                {
                    minDis = dis;
                    currentTriggerElement = triggerUnit;
                }
            }
        }

        CurrentNestElement = currentTriggerElement;
    }

    /// <summary>
    /// For each entry bound to a different NPC, that NPC is removed from the list. For example,
    /// [node bound to npc B, B] leaves only the node. The walk runs from the end because entries
    /// are removed during it.
    /// </summary>
    public void FilterValidUnit(List<MOD_Entity_BaseUnit> checkList)
    {
        for (int i = checkList.Count - 1; i >= 0; i--)
        {
            var npc = checkList[i].BindNpc;
            if (npc != null && npc != checkList[i])
            {
                var exInfo = checkList.Find(o => o == npc);

                if (exInfo != null)
                {
                    checkList.Remove(exInfo);
                }
            }
        }
    }

    /// <summary>
    /// Samples three tiny spheres at the corners of a triangle around the role. A collider counts
    /// as inside the area only if it covers all three corners. With MapAreaRange 2 and zero offset,
    /// the corners sit at (-1, -0.72), (1, -0.72) and (0, 0.7) relative to the role.
    /// </summary>
    void _GetAreaUnit()
    {
        var posA = transform.position +
                   new Vector3(-BattleConfig.Instance.MapAreaRange / 2f, -0.36f * BattleConfig.Instance.MapAreaRange, 0f) +
                   BattleConfig.Instance.MapAreaOffset;
        var posB = transform.position +
                   new Vector3(BattleConfig.Instance.MapAreaRange / 2f, -0.36f * BattleConfig.Instance.MapAreaRange, 0f) +
                   BattleConfig.Instance.MapAreaOffset;
        var posC = transform.position +
                   new Vector3(0f, 0.35f * BattleConfig.Instance.MapAreaRange, 0f) + BattleConfig.Instance.MapAreaOffset;

        var hitsA = UnityEngine.Physics.OverlapSphere(posA, 0.01f);
        var hitsB = UnityEngine.Physics.OverlapSphere(posB, 0.01f);
        var hitsC = UnityEngine.Physics.OverlapSphere(posC, 0.01f);

        // Draws the triangle in the editor scene view for debugging only.
        Debug.DrawLine(posA, posB, Color.red);
        Debug.DrawLine(posB, posC, Color.red);
        Debug.DrawLine(posC, posA, Color.red);
        // Intersect compares Collider references, keeping colliders hit at every corner.
        var result = hitsA.Intersect(hitsB).Intersect(hitsC).ToArray();

        AreaElements.Clear();
        for (int i = 0; i < result.Length; i++)
        {
            MOD_Entity_BaseUnit unit = null;
            var link = result[i].GetComponent<MOD_Extend_Link>();
            if (link != null && link.LinkElement != null)
            {
                unit = link.LinkElement.GetComponent<MOD_Entity_BaseUnit>();
            }
            else
            {
                unit = result[i].GetComponent<MOD_Entity_BaseUnit>();
                if (unit == null && result[i].transform.parent != null)
                {
                    unit = result[i].transform.parent.GetComponent<MOD_Entity_BaseUnit>();
                }
            }

            if (unit != null && unit != this)
            {
                if (this is MOD_Entity_Hero)
                {
                    if(unit.IsExitTrigger)
                    AreaElements.Add(unit);
                }
                else
                {
                    if(unit.IsExitAreaCollisionTrigger)
                    AreaElements.Add(unit);
                }
            }
        }

        // Units that have left the area are forgotten, so they fire NodeTrigger again if they come
        // back.
        for (int i = CacheAreaElements.Count-1; i>=0; i--)
        {
            if (!AreaElements.Contains(CacheAreaElements[i]))
            {
                CacheAreaElements.RemoveAt(i);
            }
        }
        // NodeTrigger fires once per entry, on the first scan where the unit appears, and the unit
        // is then remembered.
        for (int i = 0; i < AreaElements.Count; i++)
        {
            if (!CacheAreaElements.Contains(AreaElements[i]))
            {
                AreaElements[i].NodeTrigger(this is MOD_Entity_Hero,this);
                CacheAreaElements.Add(AreaElements[i]);
            }
        }
    }

    /// <summary>
    /// Runs both independent scans. The nest scan updates CurrentNestElement, and the area scan
    /// fires entry triggers.
    /// </summary>
    public void FreshTriggerUnit()
    {
        _GetNestUnit();
        _GetAreaUnit();
    }

    /// <summary>
    /// Here it only fires the role's EnterRoom buffs. The room and position arguments are not read
    /// in this class.
    /// </summary>
    public virtual async Task EnterRoom(BattleRoom room, Vector3 pos,bool isShowLoad = false)
    {
        if (Role != null && Role.Model != null &&Role.Model.Role!=null)
        {
            await Role.Model.Role.TriggerBuffs(EBuffTriggerType.EnterRoom);
        }
    }

    /// <summary>
    /// Besides hiding the model, it records the flag for save restore and disables AIPath and RVO,
    /// so a hidden role neither paths nor pushes others.
    /// </summary>
    public override void SetHide(bool isHide)
    {
        Model.gameObject.SetActive(!isHide);
        SaveRecord.Loaction.IsHide = isHide;
        if(PathFind!=null)   PathFind.enabled = !isHide;
        if(RVO!=null)    RVO.enabled = !isHide;
    }

    /// <summary>
    /// Activation unhides the role before the base runs. Deactivation first drops the saved pose
    /// key and returns to Idle.
    /// </summary>
    public override async Task SetActive(bool active)
    {
        if (active)
        {
            SetHide(false);
        }

        if (!active && CurrentRecordData != null)
        {
            SaveRecord.Loaction.PerformanceKey = "";
            EnterState(EMapRoleState.Idle);
        }

        await base.SetActive(active);
    }

    /// <summary>
    /// Works like SetActive but without unhiding or the Idle transition. It still goes through
    /// base.SetActive.
    /// </summary>
    public override async Task ReloadActive(bool active)
    {
        if (!active && CurrentRecordData != null)
        {
            SaveRecord.Loaction.PerformanceKey = "";
        }

        await base.SetActive(active);
    }

    /// <summary>
    /// Snapshots the current location so UseLastLocationRecord can return here, except during a
    /// battle restart, then cancels any pose.
    /// </summary>
    public virtual async Task EnterBattleRoom(BattleRoom room,Transform pos)
    {
        if (Singleton<GameWorld>.HasInstance &&  !Singleton<GameWorld>.Instance.IsRestartBattle)
        {
            SaveLastLocationRecord();
        }
        await CancelPerformanceStatus();
    }

    /// <summary>
    /// Restores a copy of the snapshot. A role that was active is rechecked with
    /// Model.CheckDeathActive, while an inactive one stays inactive.
    /// </summary>
    public virtual async Task UseLastLocationRecord()
    {
        SaveRecord.Loaction = GameHelper.Clone(SaveRecord.LastLoaction);
        if (SaveRecord.Loaction.IsActive)
        {
            SaveRecord.Loaction.IsActive = Model.CheckDeathActive();
        }
        await UseLocationRecord(SaveRecord.Loaction);
    }  

    /// <summary>
    /// Order matters: the animation plays first, then the pose is re-forced only for a visible and
    /// active role, then the facing is set, and finally the base applies the rest of the record.
    /// </summary>
    public override async Task UseLocationRecord(LocationRecordData data, bool isReload = false)
    {
        if (!string.IsNullOrEmpty(data.SpriteAnim))
        {
            Model.PlaySpriteAnim(data.SpriteAnim);
        }
        if (!data.IsHide && data.IsActive)
        {
            if (!string.IsNullOrEmpty(data.PerformanceKey))
            {
                await UsePerformanceStatus(data.PerformanceKey, true);
            }
        }
        FreshDir(data.Dir);

        await base.UseLocationRecord(data, isReload);
    }

    /// <summary>
    /// Stores a copy, so later changes to Loaction do not alter the snapshot.
    /// </summary>
    public void SaveLastLocationRecord()
    {
        SaveRecord.LastLoaction = GameHelper.Clone(SaveRecord.Loaction);
    }

    //对其他单位的探测检查
    public bool CheckDetectionTarget(MOD_Entity_Role role)
    {
        if (role.GetRoleData().HideState.HasFlag(ERoleHideState.Stealth))
        {
            return false;
        }
        if (role.GetRoleData().HideState.HasFlag(ERoleHideState.MobileStealth))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Declared async void, so callers cannot await it. Because a repeated state returns at once,
    /// the per-frame Move calls from AutoMoveToPos and LateUpdate cost little.
    /// </summary>
    public virtual async void EnterState(EMapRoleState state, bool isAnim = true)
    {
        if (State == state)
        {
            return;
        }

        State = state;
        switch (state)
        {
            case EMapRoleState.Idle:
                // Clearing the accumulated motion keeps stale movement from deciding the facing at
                // the start of the next move.
                _cacheDirLenth = Vector3.zero;
                if (PathFind != null)
                {
                    // The destination is pointed at the role itself and the path is dropped, so
                    // AIPath stops at once.
                    PathFind.destination = transform.position;
                    PathFind.canMove = false;
                    PathFind.canSearch = false;
                    PathFind.SetPath(null);
                }

                if (CurrentMoveData != null)
                {
                    if (CurrentMoveData.MoveSound != null)
                    {
                        CurrentMoveData.MoveSound.Rest();
                    }
                }

                if (isAnim && Model != null)
                {
                    Model.PlayIdle();
                }

                break;
            case EMapRoleState.Move:
                // Not awaited, so cancelling the pose runs alongside the start of the move.
                CancelPerformanceStatus();
                transform.localEulerAngles = Vector3.zero;
                // This is the baseline for the sound and facing samples in LateUpdate.
                _lastPos = transform.position;
                if (PathFind != null)
                {
                    PathFind.canMove = true;
                    PathFind.canSearch = true;
                }

                if (isAnim && Model != null)
                {
                    Model.PlayMove(CurrentMoveData);
                }

                break;
        }
    }

    /// <summary>
    /// Also writes the position into the save record.
    /// </summary>
    public virtual async void FreshPos(Vector3 pos)
    {
        transform.position = pos;
        SaveRecord.Loaction.Pos = transform.position;
    }

    /// <summary>
    /// Right keeps a y rotation of 0, and any other direction except Fixed mirrors to 180. Fixed
    /// leaves the rotation as it is but is still saved.
    /// </summary>
    public void FreshDir(ERoleDir dir)
    {
        if (Model == null) return;
        if (dir != ERoleDir.Fixed)
        {
            Model.Scale.transform.localEulerAngles = Vector3.zero;
            Model.transform.localEulerAngles = new Vector3(0, dir == ERoleDir.Right ? 0 : 180, 0);
        }

        SaveRecord.Loaction.Dir = dir;
    }

    /// <summary>
    /// The list is stored as given. Clearing the visited cache and the path makes LateUpdate start
    /// from the first unvisited point on its next frame.
    /// </summary>
    public void SetFindWay(List<Vector3> posList, bool isLoop)
    {
        SaveRecord.IsLoopMove = isLoop;
        SaveRecord.FindWayPath = posList;
        SaveRecord.IsFindWay = true;
        SaveRecord.CacheFindWayPath.Clear();
        PathFind.SetPath(null);
    }

    public void ClearFindWay()
    {
        SaveRecord.FindWayPath.Clear();
        SaveRecord.IsFindWay = false;
        SaveRecord.CacheFindWayPath.Clear();
        PathFind.SetPath(null);
    }

    /// <summary>
    /// Does nothing when the patrol key is unknown. Otherwise it walks the nodes in their stored
    /// order.
    /// </summary>
    public void SetFindWay(string patroWay, bool isLoolMove)
    {
        MOD_Extend_Way way = BattleHelper.MapContent.GetPatrolWay(patroWay);
        if (way == null)
        {
            return;
        }
        var ordList = way.Nodes.Select(o => o.transform.position).ToList();
            SetFindWay(way.Nodes.Select(o => o.transform.position).ToList(),isLoolMove);
    }

    /// <summary>
    /// Also clears the reached flag and the path, so LateUpdate re-plans toward the new target and
    /// sets IsReachTarget again on arrival.
    /// </summary>
    public void SetMoveTaget(Transform target)
    {
        Target = target;
        SaveRecord.IsReachTarget = false;
        PathFind.SetPath(null);
    }

    /// <summary>
    /// Awaits until AIPath reaches the end, the role stalls, or a skip condition teleports it.
    /// Returns at once if another auto move is running. A setEndReachedDistance of -1 means the
    /// current endReachedDistance is kept.
    /// </summary>
    public async Task AutoMoveToPos(Vector3 targetPos,ETriggerAuthority authority = ETriggerAuthority.OnlyMove ,float setEndReachedDistance = -1)
    {
        if (IsAutoMove)
        {
            return;
        }

        //距离小于终点距离，直接返回
        bool ifMove = true;
        float distance = setEndReachedDistance == -1 ? PathFind.endReachedDistance : setEndReachedDistance;
        // For example, with endReachedDistance 0.2 and a target 0.15 away, nothing moves and no
        // state changes.
        if (Vector3.Distance(transform.position, targetPos) < distance)
        {
            ifMove = false;
        }

        if (ifMove)
        {
            // The previous radius and authority are saved so they can be restored after the loop.
            var old = PathFind.endReachedDistance;
            var oldAuthority = TriggerAuthority;
            TriggerAuthority = authority;
            IsAutoMove = true;
            // A hero's AIPath is enabled only for the duration of the walk.
            if (this is MOD_Entity_Hero)
            {
                PathFind.enabled = true;
            }

            PathFind.SetPath(null);
            // Used only for the nearest-node fallback, which limits it to walkable nodes.
            NNConstraint nn = NNConstraint.None;
            nn.constrainWalkability = true;
            nn.walkable = true;
            PathFind.destination = targetPos;
            if (setEndReachedDistance != -1)
            {
                PathFind.endReachedDistance = setEndReachedDistance;
            }

            float cacheTime = 0;
            float cacheDis = 0;
            float findTime = 0;
            Vector3 lastFind = transform.position;
            // Stall check: every TimeFindPath seconds, the distance moved since the last check
            // is measured. If it is below ContrastDistance, the walk is abandoned with an error.
            while (!PathFind.reachedEndOfPath)
            {
                findTime += Time.deltaTime;
                if (findTime > BattleConfig.Instance.TimeFindPath)
                {
                    float dis = Vector3.Distance(lastFind, transform.position);
                    cacheDis += dis;
                    lastFind = transform.position;
                    // For example, with TimeFindPath 2 and ContrastDistance 0.5, moving 0.3 in 2
                    // seconds ends the walk.
                    if (cacheDis < BattleConfig.Instance.ContrastDistance)
                    {
                        Debug.LogError(gameObject.name + "超过" + BattleConfig.Instance.TimeFindPath.ToString() + "未发生移动");
                        break;
                    }
                    findTime = 0;
                    cacheDis = 0;
                }

                cacheTime += Time.deltaTime;
                // Every 0.6 seconds without a path, the target is replaced by the nearest walkable
                // node on the role's own graph.
                if (cacheTime > _delayPathTime)
                {
                    cacheTime = 0;
                    if (!PathFind.hasPath)
                    {
                        var repeat = GetPathGraph().GetNearest(targetPos, nn).node;
                        if (repeat != null)
                        {
                            var nPos = (Vector3)repeat.position;
                            targetPos = nPos;
                            
                        }
                        else
                        {
                            Debug.Log(gameObject.name + "找不到周围最近节点");
                        }
                    }
                }

                // Destination and Move state are set again every frame.
                PathFind.destination = targetPos;
                EnterState(EMapRoleState.Move);
                // During plot speed-up, when the room entity reports no map, or when the object is
                // inactive, the role jumps to the target instead of walking.
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp || !Room.RoomEntity.IsExitMap() || !gameObject.activeInHierarchy)
                {
                    FreshPos(targetPos);
                    break;
                }

                // A missing world content ends the loop, and the cleanup below still runs.
                if (BattleHelper.WorldContent != null)
                    await new WaitForEndOfFrame();
                else
                {
                    break;
                }
            }

            if (this is MOD_Entity_Hero)
            {
                PathFind.enabled = false;
            }

            // Restores the saved radius and authority, idles, and only then clears IsAutoMove, so
            // LateUpdate resumes steering afterwards.
            PathFind.endReachedDistance = old;
            TriggerAuthority = oldAuthority;
            EnterState(EMapRoleState.Idle);
            IsAutoMove = false;
            nn = null;
        }
    }

    /// <summary>
    /// Walks only the first key found in the current room's Ways. The remaining keys are ignored.
    /// </summary>
    public async Task MoveWayPath(List<string> selfPatrolWays, bool isLoopMove)
    {
        if (selfPatrolWays != null&& selfPatrolWays.Count>0)
        {
            for (int i = 0; i < selfPatrolWays.Count; i++)
            {
                if (Room.Ways.Find(o=>o.Key == selfPatrolWays[i]) !=null)
                {
                    await MoveWayPath(selfPatrolWays[i], isLoopMove);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Chooses a waypoint order, then waits while LateUpdate walks it. Every branch orders all
    /// nodes by distance from a start point, not by their stored sequence.
    /// </summary>
    public async Task MoveWayPath(string patroWay, bool isLoolMove,bool IsTargetNoBreak = false)
    {
        var way = BattleHelper.MapContent.GetPatrolWay(patroWay);
        if (way != null)
        {
            if (this is MOD_Entity_Npc npc)
            {
                // RestUpPos makes the route start near UpTarPos, compared in 2D. The flag and
                // point are cleared so this happens only once.
                if (npc.RestUpPos)
                {

                    Transform nextTrs = null;
                    float Range = float.MaxValue;
                    for (int i = 0; i < way.Nodes.Count; i++)
                    {
                        var t = way.Nodes[i];
                        var dis = Vector2.Distance(t.position,npc.UpTarPos);
                        if ( dis  < Range)
                        {
                            nextTrs = t;
                            Range = dis;
                        }
                    }

                    npc.RestUpPos = false;
                    npc.UpTarPos = Vector3.zero;
                    
                    if (nextTrs != null)
                    {
                        // For example, nodes at x = 0, 5 and 10 with the nearest node at 10 give
                        // the order 10, 5, 0.
                        var ordList = way.Nodes.Select(o => o.transform.position).OrderBy(o=>Vector3.Distance(nextTrs.position,o)).ToList();
                        SetFindWay(ordList,isLoolMove);
                    }
                    else
                    {
                        var ordList = way.Nodes.Select(o => o.transform.position).OrderBy(o=>Vector3.Distance(transform.position,o)).ToList();
                        SetFindWay(ordList,isLoolMove);
                    }
                }
                else
                {
                    var ordList = way.Nodes.Select(o => o.transform.position).OrderBy(o=>Vector3.Distance(transform.position,o)).ToList();    
                    SetFindWay(ordList,isLoolMove);
                }
            }
            else
            {
                var ordList = way.Nodes.Select(o => o.transform.position).OrderBy(o=>Vector3.Distance(transform.position,o)).ToList();
                SetFindWay(ordList,isLoolMove);
            }
            // A 0.05 radius makes each waypoint count as reached only when the role is very close.
            // The old radius is restored after the wait.
            float oldDis = PathFind.endReachedDistance;
            PathFind.endReachedDistance = 0.05f;
            
            // Keeps waiting while the object is active, no target overrides the route (unless
            // IsTargetNoBreak is set), and no auto move has started. A non-looping route ends when
            // LateUpdate clears IsFindWay.
            while (gameObject.activeSelf &&
                   (Target == null || IsTargetNoBreak) && !IsAutoMove)
            {
                
                await new WaitForEndOfFrame();
                if(BattleHelper.WorldContent ==null || !SaveRecord.IsFindWay){break;}
            }

            ClearFindWay();
            PathFind.endReachedDistance = oldDis;
        }
    }

    /// <summary>
    /// Does nothing when the room is inactive. Otherwise LateUpdate steers toward the target while
    /// this loop waits for arrival or a skip condition.
    /// </summary>
    public async Task MoveTarget(Transform target,bool isTimePass = false,bool setReachedDistance = false)
    {
        if (Room.IsActive)
        {
            SetMoveTaget(target);
            var cache = PathFind.endReachedDistance;
            if(setReachedDistance)
                PathFind.endReachedDistance = 0.05f;
            while (!PathFind.reachedEndOfPath)
            {
                if (BattleHelper.WorldContent == null)  break;

                // Skip conditions jump to the target through FreshPos, so the saved location is
                // updated too.
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp || !Room.RoomEntity.IsExitMap())
                {
                    FreshPos(target.position);
                    SetMoveTaget(null);
                    break;
                }

                // A room deactivated mid-walk sets the transform directly, which does not write
                // the saved location.
                if (!Room.IsActive)
                {
                    transform.position = target.position;
                    SetMoveTaget(null);
                    break;
                }

                // IsPlotMove lets LateUpdate steer even while the map hero's control is disabled.
                if (isTimePass)
                {
                    SaveRecord.IsPlotMove = true;
                }

                await new WaitForEndOfFrame();
                if (Room == null ) break;
                // Set by LateUpdate when AIPath reaches the target.
                if (SaveRecord.IsReachTarget) break;
            }

            if (isTimePass)
            {
                SaveRecord.IsPlotMove = false;
            }

            PathFind.endReachedDistance = cache;
            SetMoveTaget(null);
        }
    }

    /// <summary>
    /// Leaves through the first usable door toward one of moveRooms. CacheMoveRoom records the
    /// rooms already visited on this circuit.
    /// </summary>
    public async Task MoveNextRoom(List<string> moveRooms, bool isRandomMoveRoom, bool isRestInEnd,bool isNoPatrol =false)
    {
        if (moveRooms == null  || moveRooms.Count == 0)
        {
            return;
        }

        string fromRoomKey = Room.Data.DataKey;
        // isNoPatrol forgets the visited rooms, so all of them become eligible again.
        if (isNoPatrol )
        {
            SaveRecord.CacheMoveRoom.Clear();
        }

        List<string> usableMoveRooms = new List<string>();
        if (isRandomMoveRoom)
        {
            // Random mode drops visited rooms and the current room, then shuffles. Each index from
            // the end is swapped with a random index anywhere in the list.
            usableMoveRooms = moveRooms.Where(o => (!SaveRecord.CacheMoveRoom.Contains(o )) && o != Room.Data.DataKey)
                .ToList();
            for (int i = usableMoveRooms.Count - 1; i >= 0; i--)
            {
                int r = Random.Range(0, usableMoveRooms.Count);
                var tmp = usableMoveRooms[i];
                usableMoveRooms[i] = usableMoveRooms[r];
                usableMoveRooms[r] = tmp;
            }
        }
        else
        {
            // Ordered mode treats the visited list as a prefix of moveRooms. For [A,B,C] with
            // visited [A,B], only C remains. With visited [B] the prefix does not match, so the
            // cache is cleared and A, B and C are all tried.
            int startPoint = SaveRecord.CacheMoveRoom.Count;
            for (int i = 0; i < SaveRecord.CacheMoveRoom.Count; i++)
            {
                if (i >= moveRooms.Count || SaveRecord.CacheMoveRoom[i] != moveRooms[i])
                {
                    startPoint = 0;
                    SaveRecord.CacheMoveRoom.Clear();
                    break;
                }
            }

            for (int i = startPoint; i < moveRooms.Count; i++)
            {
                usableMoveRooms.Add(moveRooms[i]);
            }
        }

        // The first room reachable by a door from the starting room is recorded and entered,
        // walking to the door only if the room is active. Rooms without a door are skipped.
        for (int i = 0; i < usableMoveRooms.Count; i++)
        {
            var door = BattleHelper.MapContent.GetDoor(fromRoomKey, usableMoveRooms[i]);
            if (door != null)
            {
                // Units without an Npc ignore NoNpc shielding.
                if (Npc == null || door.GetDoorData().ShieldType != EDoorShieldType.NoNpc)
                {
                    SaveRecord.CacheMoveRoom.Add(usableMoveRooms[i]);
                    if (Room.IsActive)
                    {
                        await MoveTarget(door.transform, true);
                        await door.EnterRoom(this,true);
                    }
                    else
                    {
                        await  door.EnterRoom(this,true);
                    }

                    return;
                }
            }
        }

        // When no room is left, isRestInEnd clears the cache and retries once with isNoPatrol
        // false. If no door is found after the reset, it stops.
        if(isRestInEnd){
            SaveRecord.CacheMoveRoom.Clear();
            await MoveNextRoom(moveRooms,  isRandomMoveRoom,false,false);}
    }

    /// <summary>
    /// Lets the room look at the role, walks to the door, pauses 0.3 seconds, then enters. Does
    /// nothing if no door links the two rooms.
    /// </summary>
    public async Task MoveRoomAndShow(string roomKey, bool IsPassTime = false)
    {
        string fromRoomKey = Room.Data.DataKey;
        var door = BattleHelper.MapContent.GetDoor(fromRoomKey, roomKey);
        if (door != null)
        {
            await Room.LookRoomNode(this);
            await MoveTarget(door.transform, IsPassTime);
            await new WaitForSeconds(0.3f);
            await door.EnterRoom(this, true);
        }
    }

    /// <summary>
    /// Forwards the trigger type to the NPC's configured event triggers. Non-NPC roles and NPCs
    /// without event data are ignored.
    /// </summary>
    public void OnTriggerEvent(GamePlayEvent.TriggerEvent.ENpcTriggerType type)
    {
        var npc = Npc;
        if (npc == null || npc.GetNpcUnitData().EventData == null)
        {
            return;
        }
        GamePlayEvent.MapEventHelper.OnTriggerEvent(npc.GetNpcUnitData().EventData.Triggers, type, this);
    }

    /// <summary>
    /// Net displacement accumulated since the last facing decision.
    /// </summary>
    private Vector3 _cacheDirLenth;
    /// <summary>
    /// Number of Move frames sampled into _cacheDirLenth.
    /// </summary>
    private int _cacheCount = 0;



    /// <summary>
    /// Steers only when no auto move runs and either a plot move is active or the map hero is
    /// controllable. Otherwise a moving role is stopped. The sound, facing and position sampling
    /// below runs whenever the state is Move.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (Model == null || Model.Role == null || CurrentRecordData == null || !SaveRecord.Loaction.IsActive)
        {
            return;
        }

        if (PathFind != null && !IsAutoMove)
        {
            if (SaveRecord.IsPlotMove || (BattleHelper.MapHero != null && BattleHelper.MapHero.IsEnableControl))
            {
                if (Target != null)
                {
                    // An inactive target keeps the role in place but still in the Move state.
                    if (Target.gameObject.activeSelf)
                    {
                        PathFind.destination = Target.position;
                    }
                    else
                    {
                        PathFind.destination = transform.position;
                    }

                    EnterState(EMapRoleState.Move);
                }else if (SaveRecord.IsFindWay)
                {
                    // The first waypoint not yet in the visited cache becomes the destination.
                    // Points are matched by exact Vector3 equality.
                    for (int i = 0; i < SaveRecord.FindWayPath.Count; i++)
                    {
                        if (!SaveRecord.CacheFindWayPath.Contains(SaveRecord.FindWayPath[i]))
                        {
                            PathFind.destination = SaveRecord.FindWayPath[i];
                            EnterState(EMapRoleState.Move);
                            break;
                        }
                    }
                }

                if (PathFind.reachedEndOfPath)
                {
                    if (Target != null)
                    {
                        SaveRecord.IsReachTarget = true;
                    }
                    else if (SaveRecord.IsFindWay)
                    {
                        for (int i = 0; i < SaveRecord.FindWayPath.Count; i++)
                        {
                            // A point is marked visited only if it is exactly the current
                            // destination.
                            if (!SaveRecord.CacheFindWayPath.Contains(SaveRecord.FindWayPath[i]) && PathFind.destination ==
                                SaveRecord.FindWayPath[i])
                            {
                                SaveRecord.CacheFindWayPath.Add(SaveRecord.FindWayPath[i]);
                            }
                        }

                        // For example, with 3 points all visited, a non-looping route is cleared
                        // and fires ReachTarget. A looping route clears only the cache and
                        // restarts from the first point.
                        if (SaveRecord.CacheFindWayPath.Count == SaveRecord.FindWayPath.Count)
                        {
                            if (!SaveRecord.IsLoopMove)
                            {
                                SaveRecord.FindWayPath.Clear();
                                SaveRecord.IsFindWay = false;
                                OnTriggerEvent(GamePlayEvent.TriggerEvent.ENpcTriggerType.ReachTarget);
                            }
                            SaveRecord.CacheFindWayPath.Clear();
                        }
                    }

                    // The role idles on each arrival. Next frame the following waypoint puts it
                    // back into Move.
                    EnterState(EMapRoleState.Idle);
                }
            }
            else
            {
                if (State == EMapRoleState.Move)
                {
                    EnterState(EMapRoleState.Idle);
                }
            }
        }

        if (State == EMapRoleState.Move)
        {
            // Footstep sound runs only on frames where the position changed.
            if (transform.position != _lastPos)
            {
                if (CurrentMoveData.MoveSound != null)
                {
                    CurrentMoveData.MoveSound.Run();
                }
            }
            if (SaveRecord.Loaction.Dir != ERoleDir.Fixed)
            {
                // Once more than RotCacheMaxValue frames have been sampled, the animation follows
                // whether any net motion occurred. The facing flips only when the net x exceeds
                // RotMinDistance. For example, with limits 5 and 0.1, six frames with a total x of
                // -0.3 make the role face Left and reset the sums. Below that threshold the sums
                // keep growing and the check repeats every frame.
                _cacheCount++;
                _cacheDirLenth += this.transform.position - _lastPos;
                if (_cacheCount > BattleConfig.Instance.RotCacheMaxValue)
                {
                    if (_cacheDirLenth.x == 0 && _cacheDirLenth.y == 0)
                    {
                        Model.PlayIdle();
                        if (CurrentMoveData.MoveSound != null)
                        {
                            CurrentMoveData.MoveSound.Rest();
                        }
                    }
                    else
                    {
                        Model.PlayMove(CurrentMoveData);
                    }

                    if (Mathf.Abs(_cacheDirLenth.x) > BattleConfig.Instance.RotMinDistance)
                    {
                        if(LateSetDir)
                        SaveRecord.Loaction.Dir = _cacheDirLenth.x > 0 ? ERoleDir.Right : ERoleDir.Left;
                        _cacheCount = 0;
                        _cacheDirLenth.x = 0;
                        _cacheDirLenth.y = 0;
                    }
                }

                if (LateSetDir)
                {
                    FreshDir(SaveRecord.Loaction.Dir);
                }
                // When Dir is Fixed, this is skipped and _lastPos keeps the value recorded on
                // entering Move.
                _lastPos = this.transform.position;
            }
            // Keeps the saved position current on every Move frame.
            FreshPos(transform.position);
        }
    }

    public enum EState
    {
        None,
        Wait,
        Alert,
    }
}
