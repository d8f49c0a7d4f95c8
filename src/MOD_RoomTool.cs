/*
 * Loads a module's rooms one by one so each can be looked at in play mode, and offers a keyboard
 * walk test inside a chosen room. Awake fills the room-key dropdown. CheckModuleRoomIsHide loads
 * every room in turn, optionally builds a battle-layout copy, then destroys both. CheckRoomMove
 * spawns a role once, loads the selected room, scans its pathfinding graph and turns on Update.
 * Update passes the input axes to HeroMove, which moves in NodeSize grid steps, picks a target
 * node through the check helpers and writes the role transform through FreshPos and FreshDir. Both
 * flows share _cloneRoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Pathfinding;
using Pathfinding.RVO;
using Sirenix.OdinInspector;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MOD_RoomTool : MonoBehaviour
{
    /// <summary>
    /// An empty key makes Awake, CheckModuleRoomIsHide and CheckRoomMove return before doing
    /// anything.
    /// </summary>
    [LabelText("模组Key")]
    [ValueDropdown("@MODHelper.GetAllModuleKeys()")]
    public string ModuleKey;

    /// <summary>
    /// Seconds awaited after each room load, and once more after each battle copy, so with
    /// CheckBattleRoom on a module of 10 rooms the loop waits about 20 seconds in total.
    /// </summary>
    [LabelText("检查间隔时间")]
    public float RoomCheckTime = 1f;

    [LabelText("检查战斗场景")]
    public bool CheckBattleRoom = false;
    /// <summary>
    /// Picked from _curModuleRoomKeys and read by CheckRoomMove; the check loop also overwrites it
    /// with each room key in turn, so after the loop it holds the last key.
    /// </summary>
    [ValueDropdown("@_curModuleRoomKeys")]
    public string CurCheckRoom;
    
    /// <summary>
    /// Filled only in Awake, so the dropdown stays empty until the component has woken with a valid
    /// ModuleKey.
    /// </summary>
    private List<string> _curModuleRoomKeys = new List<string>();
    /// <summary>
    /// Holds the last root built by CloneBattleRoom or loaded by CheckRoomMove; CheckRoomMove
    /// destroys whatever is held here before it loads another room.
    /// </summary>
    private GameObject _cloneRoom = null;

    /// <summary>
    /// Collects distinct, non-empty room DataKeys in first-seen order across all stages. For
    /// example, stages with rooms [A, B] and [B, C] give [A, B, C]. Null stages and stages without
    /// rooms are skipped.
    /// </summary>
    private void Awake()
    {
        if (String.IsNullOrEmpty(ModuleKey))
        {
            return;
        }
        // The selection is cleared even when the config lookup below fails and the key list is
        // left as it was.
        CurCheckRoom = null;
        var moduleCfg = MODHelper.GetModuleDataByMode(ModuleKey, ECreatorMode.BuiltIn);
        if (moduleCfg == null)
        {
            return;
        }
        List<string> keys = new List<string>();
        for (int i = 0; i < moduleCfg.Stages.Count; i++)
        {
            var stage = moduleCfg.Stages[i];
            if (stage == null || stage.Rooms == null || stage.Rooms.Count <= 0)
            {
                continue;
            }
            for (int j = 0; j < stage.Rooms.Count; j++)
            {
                var key = stage.Rooms[j].DataKey;
                if (!string.IsNullOrEmpty(key) && !keys.Contains(key))
                {
                    keys.Add(key);
                }
            }
        }

        // Replaced only when a config was found; an early return keeps the previous list.
        _curModuleRoomKeys = keys;
    }

    [Button("检查模组房间是否丢失")]
    public async void CheckModuleRoomIsHide()
    {
        if (String.IsNullOrEmpty(ModuleKey))
        {
            return;
        }
        CurCheckRoom = null;
        var moduleCfg = MODHelper.GetModuleDataByMode(ModuleKey, ECreatorMode.BuiltIn);
        if (moduleCfg == null)
        {
            return;
        }
        List<string> keys = new List<string>();
        for (int i = 0; i < moduleCfg.Stages.Count; i++)
        {
            var stage = moduleCfg.Stages[i];
            if (stage == null || stage.Rooms == null || stage.Rooms.Count <= 0)
            {
                continue;
            }
            for (int j = 0; j < stage.Rooms.Count; j++)
            {
                var key = stage.Rooms[j].DataKey;
                if (!string.IsNullOrEmpty(key) && !keys.Contains(key))
                {
                    keys.Add(key);
                }
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            var roomKey = keys[i];
            CurCheckRoom = roomKey;
            // Each room is read from its save path under the streaming assets folder for this
            // module and key.
            var savePath = MODHelper.GetRoomSavePath(GameHelper.GetSteamingAssetsPath(),ModuleKey, roomKey);
            var tarRom = await MODHelper.LoadRoom(ModuleKey, roomKey, savePath);
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(RoomCheckTime));
            // The source room is hidden while its copy exists. Then the source is destroyed, and
            // the copy is destroyed after a second wait, so only one room remains in the scene
            // during that wait.
            if (CheckBattleRoom)
            {
                tarRom.gameObject.SetActive(false);
                await CloneBattleRoom(tarRom);
                if (tarRom != null)
                {
                    DestroyImmediate(tarRom.gameObject);
                }
                await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(RoomCheckTime));
                if (_cloneRoom != null)
                {
                    DestroyImmediate(_cloneRoom.gameObject);
                }
            }
            else
            {
                if (tarRom != null)
                {
                    DestroyImmediate(tarRom.gameObject);
                }
            }
            tarRom = null;
        }
        Debug.Log("检查流程完成");
    }

    /// <summary>
    /// Builds a new root named after the room with a "_Clone" suffix. It holds copies of ArtRoot,
    /// DesignRoot, LightRoot and the BattleRoot child, plus a battle camera, a MOD_Data_Room
    /// carrying battle settings and a MOD_Entity_ExploreRoom. It stores the root in _cloneRoom only
    /// after its last await.
    /// </summary>
    private async Task CloneBattleRoom(MOD_Data_Room tarRoom)
    {
        // Runs before any Instantiate, so every copy takes whatever state FreshScene leaves on the
        // source room.
        tarRoom.FreshScene();
        var _root = new GameObject();
        _root.transform.name = $"{tarRoom.transform.name}_Clone";
        var artRoot = GameObject.Instantiate(tarRoom.ArtRoot);
        artRoot.transform.name = "ArtRoot";
        GameHelper.RestTransform(artRoot.transform, _root.transform);
        var designRoot = GameObject.Instantiate(tarRoom.DesignRoot);
        designRoot.transform.name = "DesignRoot_Orgin";
        GameHelper.RestTransform(designRoot.transform,_root.transform);
        // The true argument includes already inactive roles; each copied role gets a "_CloneRole"
        // suffix and is deactivated.
        var kindChildens = designRoot.transform.GetComponentsInChildren<MOD_Entity_Role>(true);
        for (int i = 0; i < kindChildens.Length; i++)
        {
            var orginName = kindChildens[i].gameObject.name;
            kindChildens[i].gameObject.name = orginName + "_CloneRole";
            kindChildens[i].gameObject.SetActive(false);
        }
        
        var lightRoot = GameObject.Instantiate(tarRoom.LightRoot);
        lightRoot.transform.name = "LightRoot_Orgin";
        GameHelper.RestTransform(lightRoot.transform,_root.transform);
        // Without the includeInactive flag only active adjusters are found, and Load runs only on
        // those that have a PostProcessVolume.
        var childs = lightRoot.transform.GetComponentsInChildren<PostProcessAutoAdjust>();
        foreach (var postProcessAutoAdjust in childs)
        {
            if (postProcessAutoAdjust != null && postProcessAutoAdjust.PostProcessVolume != null)
            {
                postProcessAutoAdjust.Load();
            }
        }
        
        // The copied BattleRoot takes the name "DesignRoot" inside the copy, while the copied
        // design root is renamed to "DesignRoot_Orgin"; it is forced active whatever its source
        // state.
        var battleRoot = GameObject.Instantiate(tarRoom.transform.Find("BattleRoot"));
        battleRoot.transform.name = "DesignRoot";
        GameHelper.RestTransform(battleRoot.transform,_root.transform);
        battleRoot.gameObject.SetActive(true);
        
        var defaultCamera = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleCamera");
        GameHelper.RestTransform(defaultCamera.transform, _root.transform);
        defaultCamera.name = "Camera";
        var roomTool = _root.AddComponent<MOD_Data_Room>();
        
        // When the source config is not an ExploreRoomConfig, no battle config is assigned and the
        // explore component below receives a null Config.
        var roomCfg = tarRoom.Config as ExploreRoomConfig;
        if (roomCfg != null)
        {
            var battleConfig = new BattleRoomConfig();
            battleConfig.ModuleKey = roomCfg.ModuleKey;
            battleConfig.RoomKey = roomCfg.RoomKey;
            battleConfig.Auido = roomCfg.BattleConfig.Auido;
            battleConfig.IsNoise = roomCfg.BattleConfig.IsNoise;
            battleConfig.CameraSize = roomCfg.BattleConfig.CameraSize;
            battleConfig.CameraOffset = roomCfg.BattleConfig.CameraOffset;
            battleConfig.SceneType = roomCfg.BattleConfig.SceneType;
            roomTool.Config = battleConfig;
        }

        MOD_Entity_ExploreRoom exploreComp = null;

        var room = _root.AddComponent<MOD_Entity_ExploreRoom>();
        room.Config = roomCfg;
        room.FreshNode();
        exploreComp = room;
        // FreshNode runs first, then one frame passes before ActiveBranch(0) and the battle
        // position preview.
        await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForEndOfFrame());
        exploreComp.ActiveBranch(0);
        roomTool.ShowBattlePosPreview();
        _cloneRoom = _root;
    }

    #region RoomData

    [HideInInspector]
    public Seeker Seek = null;

    [HideInInspector]
    public AIPath PathFind = null;

    [HideInInspector]
    public RVOController RVO = null;

    [HideInInspector]
    public NavGraph NavPathData;
    
    /// <summary>
    /// Remembers the room last loaded for walking; pressing the button again with the same
    /// selection returns at once.
    /// </summary>
    private string _curMoveRoom;

    /// <summary>
    /// Gates Update. It is set only at the end of CheckRoomMove, after the graph is scanned, and is
    /// never cleared here.
    /// </summary>
    private bool _checkRoomMove = false;
    
    /// <summary>
    /// Spawned on the first CheckRoomMove and reused for every later room.
    /// </summary>
    private RoleModel MoveRole = null;

    /// <summary>
    /// Grid step used for every probe offset; _SetMoveNodeSize resets it to 0.125 on each moving
    /// frame.
    /// </summary>
    [HideInInspector] public float NodeSize = 0.125f;
    
    [HideInInspector]public Vector2 MoveDirValue = Vector2.zero;

    [HideInInspector]public RoleMoveStateData MoveStateData;

    [Button("检查模组房间移动")]
    public async void CheckRoomMove()
    {
        if (string.IsNullOrEmpty(ModuleKey) || string.IsNullOrEmpty(CurCheckRoom))
        {
            return;
        }

        if (_curMoveRoom == CurCheckRoom)
        {
            return;
        }

        _curMoveRoom = CurCheckRoom;

        // When the role prefab fails to load no role is spawned, but the move state is still
        // created.
        if (MoveRole == null)
        {
            MonoSingleton<KeyboardEventManager>.CreateInstance();
            var roleModelRes = Resources.Load<RoleModel>("Charator/Prefabs/Model_Custom_000");
            if (roleModelRes != null)
            {
                var role = GameObject.Instantiate(roleModelRes.gameObject, Vector3.zero, Quaternion.identity);
                MoveRole = role.GetComponent<RoleModel>();
                BattleHelper.AddFathFindComponent(role);
                // One frame passes after the pathfinding components are added before AIPath,
                // Seeker and RVOController are read from the role.
                await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForEndOfFrame());
                PathFind = role.GetComponent<AIPath>();
                Seek = role.GetComponent<Seeker>();
                RVO = role.GetComponent<RVOController>();
                role = null;
            }

            MoveStateData = new RoleMoveStateData();
            MoveStateData.MoveType = ERoleMoveType.Run;
        }

        // The previous room, either a battle copy or an earlier walk room, is destroyed and a
        // frame passes before the next load.
        if (_cloneRoom != null)
        {
            DestroyImmediate(_cloneRoom);
            await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForEndOfFrame());
        }

        var curRoomName = _curMoveRoom;
        var curSavePath = MODHelper.GetRoomSavePath(GameHelper.GetSteamingAssetsPath(), ModuleKey, curRoomName);

        var curRoom = await MODHelper.LoadRoom(ModuleKey, curRoomName, curSavePath, null, true);

        // The follow camera is looked up by the child path "Camera/CM vcam" under the loaded room.
        var followCamera = curRoom.transform.Find("Camera/CM vcam").GetComponent<Cinemachine.CinemachineVirtualCamera>();
        if (followCamera != null)
        {
            followCamera.Follow = MoveRole.Trans_Center;
        }
  
        _cloneRoom = curRoom.gameObject;

        var pathFind = curRoom.transform.Find("PathFindRoot").GetComponent<AstarPath>();
        // Scan rebuilds the graphs from the loaded room; only the first graph is kept and queried
        // afterwards.
        pathFind.Scan();
        NavPathData = pathFind.graphs[0];

        _checkRoomMove = true;
    }


    private void Update()
    {
        if (!_checkRoomMove)
        {
            return;
        }

        // Input.GetAxis returns smoothed values in [-1, 1]; HeroMove uses only their signs.
        MoveDirValue.x = Input.GetAxis("Horizontal");
        MoveDirValue.y = Input.GetAxis("Vertical");

        HeroMove(MoveDirValue.x, MoveDirValue.y);
    }

    private void _SetMoveNodeSize()
    {
        NodeSize = 0.125f;
    }

    public NavGraph GetPathGraph()
    {
        return NavPathData;
    }

    /// <summary>
    /// Zero input turns AIPath back on and stops. Any other input turns it off for the frame, and
    /// the role position is then written directly.
    /// </summary>
    public void HeroMove(float xMove, float yMove)
    {
        if (xMove == 0 && yMove == 0)
        {
            PathFind.enabled = true;
            return;
        }

        PathFind.enabled = false;

        _SetMoveNodeSize();

        var x = xMove;
        var y = yMove;
        // Each axis collapses to plus or minus NodeSize, so an input of (0.4, -0.9) gives delta
        // (0.125, -0.125).
        if (x != 0)
        {
            x = x > 0 ? NodeSize : -NodeSize;
        }

        if (y != 0)
        {
            y = y > 0 ? NodeSize : -NodeSize;
        }

        var delta = new Vector3(x, y, 0);

        // Node positions are integer coordinates in Int3, cast here to world-space Vector3.
        var nearNode = GetPathGraph().GetNearest(MoveRole.transform.position).node;
        if (nearNode == null)
        {
            return;
        }

        var roleNodePos = (Vector3)nearNode.position;

        var dirNodePos = roleNodePos + delta;
        //判断Node运动
        var isRoleMove = CheckRoleMoveToNode(roleNodePos, delta, dirNodePos);
        // For a straight step, this pulls the role back to the centre of its current node when it
        // sits off-centre beside a blocked cell.
        if (isRoleMove && nearNode.Walkable)
        {
            HeroMoveToNode(roleNodePos, xMove);

            return;
        }

        // isDirNode is true when the node comes from sliding along one axis, and false when it is
        // the node straight ahead.
        var dirWalkNode = FindCheckWalkNode(roleNodePos, delta, out bool isDirNode);
        if (dirWalkNode == null)
        {
            //没下一个可靠运动边缘节点，按照当前节点判断是否可以移动
            var isCanMove = CheckDirCanMove(roleNodePos);
            if (!isCanMove)
            {
                //判断当前格子四周是否有可以运动的边缘节点
                //按照角度寻找离摄像头视野比较近的可靠运动节点
                //去该节点位置
                var truthNode = FindNextMoveNode(roleNodePos);
                if (truthNode != null)
                {
                    dirWalkNode = truthNode;
                }
                else
                {
                    //当前角色周围没有可靠节点代表角色状态不正常  
                    MoveRole.PlayMove(MoveStateData);
                    return;
                }
            }
            else
            {
                //按照当前节点运动
                MoveRole.PlayMove(MoveStateData);
                return;
            }
        }

        var tarPos = Vector3.zero;
        //有角色即将到达的边缘位置，根据速度判断
        if (isDirNode)
        {
            tarPos = (Vector3)dirWalkNode.position;

            HeroMoveToNode(tarPos, xMove);
        }
        else
        {
            var targetNodePos = (Vector3)dirWalkNode.position;

            // When the node nearest the probe lies on the probe itself, the role moves freely. The
            // step is clamped to 1/30 s, so at 20 fps a maxSpeed of 2 moves 0.033 × 2 × 2 ≈ 0.13
            // per frame instead of 0.2.
            if (Vector3.Distance(dirNodePos, targetNodePos) < 0.01)
            {
                Vector3 moveD = new Vector3(x, y, 0);
                var deltaT = Mathf.Min(Time.deltaTime, 1f / 30);
                var pos = MoveRole.transform.position +
                          moveD.normalized * deltaT * PathFind.maxSpeed * 2;
                if (xMove != 0)
                {
                    FreshDir(xMove > 0 ? ERoleDir.Right : ERoleDir.Left);
                }

                FreshPos(pos);
            }
            else
            {
                // Otherwise the probe snapped to a different node, and the role heads for that
                // node's centre.
                HeroMoveToNode(targetNodePos, xMove);
            }
        }
    }

    /// <summary>
    /// Moves the role by MoveShowSpeed × 2 × deltaTime toward the target. It snaps onto the target
    /// once the distance is no more than MoveShowSpeed × deltaTime. With a speed of 3 at deltaTime
    /// 0.02 the threshold is 0.06, so a role 0.05 away lands exactly on the node.
    /// </summary>
    private void HeroMoveToNode(Vector3 targetNodePos, float xMove)
    {
        var deltaT = Time.deltaTime;
        var pos =
            this.MoveRole.transform.position +
            ((targetNodePos - this.MoveRole.transform.position).normalized * deltaT *
             BattleConfig.Instance.MoveShowSpeed * 2);

        if (Vector3.Distance(this.MoveRole.transform.position, targetNodePos) >
            Time.deltaTime * BattleConfig.Instance.MoveShowSpeed)
        {
            if (xMove != 0)
            {
                FreshDir(xMove > 0 ? ERoleDir.Right : ERoleDir.Left);
            }

            FreshPos(pos);
        }
        else
        {
            //这次到达
            if (xMove != 0)
            {
                FreshDir(xMove > 0 ? ERoleDir.Right : ERoleDir.Left);
            }

            FreshPos(targetNodePos);

            MoveByJockeyStick(targetNodePos, xMove);
        }
    }

    /// <summary>
    /// Faces right for a positive dir, left for a negative one, keeps the facing at zero, then
    /// places the role at pos.
    /// </summary>
    public void MoveByJockeyStick(Vector3 pos, float dir)
    {
        if (dir != 0)
        {
            FreshDir(dir > 0 ? ERoleDir.Right : ERoleDir.Left);
        }

        FreshPos(pos);
    }

    /// <summary>
    /// Picks the node to head for. It tests a diagonal step first, then the cell straight ahead.
    /// When that cell is blocked it retries with only the y part kept, then with only the x part. A
    /// null return with isDirNode false means no way forward.
    /// </summary>
    public GraphNode FindCheckWalkNode(Vector3 rolePos, Vector3 delta, out bool isDirNode)
    {
        var bevelWalkable = true;
        var node = CheckBevelCanMove(rolePos, delta, out bevelWalkable);
        if (!bevelWalkable)
        {
            isDirNode = false;
            return null;
        }

        if (node != null)
        {
            isDirNode = true;
            return node;
        }

        var ddd = rolePos + delta;

        var checkNode = GetPathGraph().GetNearest(ddd).node;
        if (checkNode == null)
        {
            isDirNode = false;
            return null;
        }

        if (!checkNode.Walkable)
        {
            if (delta.x != 0)
            {
                // For a purely horizontal step this probe is the role's own node.
                ddd = rolePos + new Vector3(0, delta.y, 0);
                checkNode = GetPathGraph().GetNearest(ddd).node;
                if (checkNode.Walkable)
                {
                    isDirNode = true;
                    return checkNode;
                }
            }

            if (delta.y != 0)
            {
                ddd = rolePos + new Vector3(delta.x, 0, 0);
                checkNode = GetPathGraph().GetNearest(ddd).node;
                if (checkNode.Walkable)
                {
                    isDirNode = true;
                    return checkNode;
                }
            }

            isDirNode = false;
            return null;
        }

        isDirNode = false;
        return checkNode;
    }

    /// <summary>
    /// For a step (0.125, 0.125) with only the right neighbour walkable, returns that neighbour. If
    /// both axis neighbours are walkable it returns null with canMove true, and the caller goes on
    /// to probe the diagonal. If neither is walkable canMove is false. For a straight step one
    /// probe is the role's own node.
    /// </summary>
    public GraphNode CheckBevelCanMove(Vector3 rolePos, Vector3 delta, out bool canMove)
    {
        if (delta.x == 0 && delta.y == 0)
        {
            canMove = true;
            return null;
        }

        var xPos = rolePos + new Vector3(delta.x, 0, 0);
        var yPos = rolePos + new Vector3(0, delta.y, 0);
        var xNode = GetPathGraph().GetNearest(xPos).node;
        var yNode = GetPathGraph().GetNearest(yPos).node;

        if (xNode.Walkable && yNode.Walkable)
        {
            canMove = true;
            return null;
        }

        if (xNode.Walkable)
        {
            canMove = true;
            return xNode;
        }

        if (yNode.Walkable)
        {
            canMove = true;
            return yNode;
        }

        canMove = false;
        return null;
    }

    /// <summary>
    /// Only straight steps are tested. It looks at the cell beside the target on the side where the
    /// role sits off its node centre. If that cell is blocked and the role is within 0.999 ×
    /// NodeSize of it, the result is true. For example, moving right with the role 0.05 below
    /// centre gives dis = 0.075 ≤ 0.124875.
    /// </summary>
    public bool CheckRoleMoveToNode(Vector3 roleNodePos, Vector3 delta, Vector3 dirNodePos)
    {
        if (delta.x != 0 && delta.y != 0)
        {
            return false;
        }

        var playPos = (MoveRole.transform.position - roleNodePos).normalized;


        if (delta.x != 0)
        {
            float dis = 0;
            if (Vector3.Angle(Vector3.up, playPos) > 90)
            {
                var udir = dirNodePos + new Vector3(0, -NodeSize, 0);

                var top = GetPathGraph().GetNearest(udir).node;

                dis = Mathf.Abs(MoveRole.transform.position.y - udir.y);

                if (!top.Walkable && dis <= (NodeSize * 0.999f))
                {
                    return true;
                }
            }
            else
            {
                var udir = dirNodePos + new Vector3(0, NodeSize, 0);

                var bottom = GetPathGraph().GetNearest(udir).node;
                dis = Mathf.Abs(MoveRole.transform.position.y - udir.y);

                if (!bottom.Walkable && dis <= (NodeSize * 0.999f))
                {
                    return true;
                }
            }
        }
        else
        {
            //在Y轴同节点移动的时候，检测角色运动位置和要运动的节点的X轴的距离
            float dis = 0;
            if (Vector3.Angle(Vector3.right, playPos) > 90)
            {
                var dir = dirNodePos + new Vector3(-NodeSize, 0, 0);

                var left = GetPathGraph().GetNearest(dir).node;

                dis = Mathf.Abs(MoveRole.transform.position.x - dir.x);

                if (!left.Walkable && dis <= (NodeSize * 0.999f))
                {
                    return true;
                }
            }
            else
            {
                var dir = dirNodePos + new Vector3(NodeSize, 0, 0);

                var right = GetPathGraph().GetNearest(dir).node;
                dis = Mathf.Abs(MoveRole.transform.position.x - dir.x);
                if (!right.Walkable && dis <= (NodeSize * 0.999f))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when any four-way neighbour of the node is walkable.
    /// </summary>
    public bool CheckDirCanMove(Vector3 playNodePos)
    {
        var nextNode = CheckAllDirCanMove(playNodePos);

        if (nextNode != null)
        {
            return true;
        }

        return false;
    }

    //用于死锁的情况下让角色找到一个可靠的节点运动，不是人设计可寻找的边缘节点，是任意节点
    public GraphNode FindNextMoveNode(Vector3 playNodePos)
    {
        // The constraint limits the search to walkable nodes. GetNearestForce then returns the
        // nearest one, and an error is logged when none is found, but the result is still
        // returned.
        NNConstraint constraint = NNConstraint.None;
        constraint.constrainWalkability = true;
        constraint.walkable = true;
        var checkNode = GetPathGraph().GetNearestForce(playNodePos, constraint).node;

        if (checkNode == null || !checkNode.Walkable)
        {
            Debug.LogError($"无法找到可运动的节点");
        }

        return checkNode;
    }


    /// <summary>
    /// Tries neighbours in the order produced by _GreatAllDir, which is left, down, up, right, and
    /// returns the first walkable one.
    /// </summary>
    public GraphNode CheckAllDirCanMove(Vector3 playNodePos)
    {
        var allDir = _GreatAllDir();
        for (var i = 0; i < allDir.Count; i++)
        {
            var check = CheckNextNodeCanMove(allDir[i], playNodePos);
            if (check != null)
            {
                return check;
            }
        }

        return null;
    }

    //检查除了当前方向外的全方位节点是否可以移动
    private List<Vector3> _GreatAllDir()
    {
        var list = new List<Vector3>();
        for (var i = -1; i <= 1; i++)
        {
            for (var j = -1; j <= 1; j++)
            {
                if (j == 0 && i == 0)
                {
                    continue;
                }

                //必须是上下左右
                if (Mathf.Abs(j) == 1 && Mathf.Abs(i) == 1)
                {
                    continue;
                }

                var dir = new Vector3(i, j);

                list.Add(dir);
            }
        }

        return list;
    }

    public GraphNode CheckNextNodeCanMove(Vector3 dir, Vector3 playNodePos)
    {
        // Scales each unit direction to one NodeSize step from the node position before the
        // nearest-node lookup.
        var x = 0f;
        var y = 0f;
        if (dir.x != 0)
        {
            x = dir.x > 0 ? NodeSize : -NodeSize;
        }

        if (dir.y != 0)
        {
            y = dir.y > 0 ? NodeSize : -NodeSize;
        }

        Vector3 delta = new Vector3(x, y, 0);

        var checkPos = playNodePos + delta;

        var checkNode = NavPathData.GetNearest(checkPos).node;

        if (checkNode == null || !checkNode.Walkable)
        {
            return null;
        }

        return checkNode;
    }

    /// <summary>
    /// async void with no await, so the position is written synchronously when it is called.
    /// </summary>
    public virtual async void FreshPos(Vector3 pos)
    {
        this.MoveRole.transform.position = pos;
    }

    /// <summary>
    /// Fixed leaves the rotation untouched. Right gives yaw 0 and Left gives 180, and the Scale
    /// child's local rotation is reset first.
    /// </summary>
    public void FreshDir(ERoleDir dir)
    {
        if (dir != ERoleDir.Fixed)
        {
            this.MoveRole.Scale.transform.localEulerAngles = Vector3.zero;
            this.MoveRole.transform.localEulerAngles = new Vector3(0, dir == ERoleDir.Right ? 0 : 180, 0);
        }
    }
    #endregion
}
