/*
 * Draws a room map for the adventure view: one pooled node per configured room, and one pooled
 * line for each pair of visible rooms joined by open doors in both directions. UpdatePanelShow
 * runs the refresh in a fixed order: nodes are placed, locked and shown first, then node info and
 * the hero's current node are updated, then lines are built from the visible nodes. Clicking a
 * node shows either room tips or the current room's scenario. When a linked room is picked, a
 * single "enter room" option is offered, and its callback spends action cost, plays footstep and
 * unlock animations, and moves the hero. _isSelectRoom and CurSelectElement are shared selection
 * state, and the presenter's IsMoveToRoom flag is shared through IsMovingToRoom.
 */
using MOD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgMeshMapElement : MonoBehaviour
{
    /// <summary>
    /// Follow/center animator found on Trans_MoveContent in Initialize, not in Awake.
    /// </summary>
    public UIFollowWithCurve FollowAnim;
    /// <summary>
    /// Node last shown through OnShowNodeButtonInfo or OnSelectNodeElement. SetCurrentActiveNode
    /// compares against it to skip re-showing the same room. Clear resets it to null.
    /// </summary>
    public UIMeshMapNodeElement CurSelectElement;
    /// <summary>
    /// Allocated from its pool in Initialize only outside editor use, and recycled and nulled by
    /// Clear. FreshScenario, FreshRoomTipDesc and ShowElementInfo dereference it, so Initialize
    /// must run before them after each Clear.
    /// </summary>
    public UIAvgScenarioContentElement ScenarioContentElement;
    /// <summary>
    /// Re-entry guard set while OnShowNodeButtonInfo runs. While it is set, further clicks and
    /// SetCurrentActiveNode calls return at once.
    /// </summary>
    private bool _isSelectRoom = false;

    /// <summary>
    /// Nodes currently taken from Pool_NodeElement, in WorldContent.Rooms order. They are returned
    /// to the pool on every node rebuild and on Clear.
    /// </summary>
    private List<UIMeshMapNodeElement> _nodeElements = new List<UIMeshMapNodeElement>();
    private List<UIMeshMapNodeLineElement> _lineElements = new List<UIMeshMapNodeLineElement>();
    /// <summary>
    /// Room pairs found by the last line pass; rebuilt from scratch each time and used only to
    /// build _lineElements.
    /// </summary>
    private List<MeshMapNodeConnectionData> _nodeConnectionDatas = new List<MeshMapNodeConnectionData>();
    /// <summary>
    /// Holds the single enter-room option built in Initialize. Its ActionCost is overwritten each
    /// time a linked room is selected.
    /// </summary>
    private List<OperationViewData.OptionViewData> _enterRoomOptions = new List<OperationViewData.OptionViewData>();
    /// <summary>
    /// Navigation areas toggled by ActiveArea; null entries are skipped.
    /// </summary>
    public List<UINavArea> SelfNavareas = new List<UINavArea>();
    
    #region 组件引用
    public FastPrefabPool Pool_NodeElement;
    public FastPrefabPool Pool_LineElement;
    public FastPrefabPool Pool_RoomNPCElement;
    public FastPrefabPool Pool_ActionCostElement;
    public FastPrefabPool Pool_ScenarioContentElement;
    public RectTransform Rect_NodeContent;
    public Transform Trans_MoveContent;
    public Transform Trans_LineRoot;
    public Image Image_Frame;
    public Transform Trans_CorrectionPoint;
    public Transform Trans_TipContent;
    public UIImageSwitch ImageSwitch_TipIcon;
    public Text Text_TipContentStr;
    #endregion

    #region 移动获取
    /// <summary>
    /// Writing also updates the AvgPanel plot state view before storing the flag on the presenter,
    /// so both stay in step.
    /// </summary>
    public bool IsMovingToRoom
    {
        get => MonoSingleton<AvgPresenter>.Instance.IsMoveToRoom;
        set {
            PrefabSingleton<UIAvgPanel>.Instance.SetPlotStateView(value);
            MonoSingleton<AvgPresenter>.Instance.IsMoveToRoom = value;
        }
    }
    #endregion

    #region 生命周期

    /// <summary>
    /// Resolves every reference by fixed child path. A missing path makes Find return null and
    /// GetComponent throw, so the prefab hierarchy must match these paths.
    /// </summary>
    public void Awake()
    {
        Pool_NodeElement = transform.Find("Pools/Pool_NodeElement").GetComponent<FastPrefabPool>();
        Pool_LineElement = transform.Find("Pools/Pool_LineElement").GetComponent<FastPrefabPool>();
        Pool_RoomNPCElement = transform.Find("Pools/Pool_RoomNPCElement").GetComponent<FastPrefabPool>();
        Pool_ActionCostElement = transform.Find("Pools/Pool_ActionCostElement").GetComponent<FastPrefabPool>();
        Pool_ScenarioContentElement = transform.Find("Pools/Pool_ScenarioContentElement").GetComponent<FastPrefabPool>();
        Rect_NodeContent = transform.Find("Rect_NodeContent").GetComponent<RectTransform>();
        Trans_MoveContent = transform.Find("Rect_NodeContent/Mask/Trans_MoveContent").GetComponent<Transform>();
        Trans_LineRoot = transform.Find("Rect_NodeContent/Mask/Trans_MoveContent/Trans_LineRoot").GetComponent<Transform>();
        Image_Frame = transform.Find("Rect_NodeContent/Image_Frame").GetComponent<Image>();
        Trans_CorrectionPoint = transform.Find("Rect_NodeContent/Content/Trans_CorrectionPoint").GetComponent<Transform>();
        Trans_TipContent = transform.Find("Rect_NodeContent/Trans_TipContent").GetComponent<Transform>();
        ImageSwitch_TipIcon = transform.Find("Rect_NodeContent/Trans_TipContent/TipContent/ImageSwitch_TipIcon").GetComponent<UIImageSwitch>();
        Text_TipContentStr = transform.Find("Rect_NodeContent/Trans_TipContent/TipContent/Text_TipContentStr").GetComponent<Text>();
    }

    /// <summary>
    /// 自模块初始化流程，也会随之初始化
    /// </summary>
    public void Initialize()
    {
        // FollowAnim must come from Trans_MoveContent, which Awake has already resolved, so
        // Initialize must run after Awake.
        FollowAnim = Trans_MoveContent.GetComponent<UIFollowWithCurve>();

        // Builds the one option shown for moving to a linked room. Its callback is
        // _MoveToTargetRoom, which acts on whatever CurSelectElement is at click time.
        var enterOption = new OperationViewData.OptionViewData();
        enterOption.OptionNameKey = new TextParamPlotViewData { KeyData = new LocalizationGlobalKeyData { InputText = "立即前往" } };
        enterOption.OptionIcon.Key = "optionPanel_actionMark";
        enterOption.ActionType = EOperationActionType.NoFunction | EOperationActionType.NoTitle | EOperationActionType.DoubleAction;
        enterOption.Callback = _MoveToTargetRoom;
        _enterRoomOptions.Add(enterOption);

        // In editor use no scenario element is allocated, so the scenario and tip paths must not
        // be reached then.
        if (!MonoSingleton<AvgPresenter>.Instance.IsEditorUse)
        {
            ScenarioContentElement = Pool_ScenarioContentElement.Alloc<UIAvgScenarioContentElement>();
            ScenarioContentElement.SetMeshMapPivot(true);
        }
    }

    /// <summary>
    /// 反初始化流程，清理上一次开局残留的数据
    /// </summary>
    public void Uninitialize()
    {
        Clear();
    }

    /// <summary>
    /// 移动刷新节点位置
    /// </summary>
    /// <returns></returns>
    public async Task FreshMap()
    {
        // Same full rebuild as Open, without raising the room's open event.
        await UpdatePanelShow();
    }

    /// <summary>
    /// 当预制体被打开时触发
    /// </summary>
    public async Task Open()
    {
        // The map is rebuilt before the open event fires, so listeners see an up-to-date map.
        await UpdatePanelShow();
        if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity != null)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerOpenMeshMapPanelEvent();
        }
    }

    /// <summary>
    /// 当预制体被清理时触发
    /// </summary>
    public void Clear()
    {
        _ClearNodeElements();
        _ClearLineElements();
        CurSelectElement = null;
        // The scenario element is returned to its pool here; Initialize must run again to get a
        // new one.
        if (ScenarioContentElement != null)
        {
            Pool_ScenarioContentElement.Recycle(ScenarioContentElement.transform);
        }

        ScenarioContentElement = null;
        _isSelectRoom = false;
        // The close event goes to the room the hero is in at clear time, matching the open event
        // fired in Open.
        if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity != null)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerCloseMeshMapPanelEvent();
        }
    }
    
    #endregion

    /// <summary>
    /// Each node is Reset before recycling so a reused pooled node carries no state from its
    /// previous room.
    /// </summary>
    private void _ClearNodeElements()
    {
        if (_nodeElements != null)
        {
            _nodeElements.ForEach(o =>
            {
                o.Reset();
                Pool_NodeElement.Recycle(o.transform);
            });
            _nodeElements.Clear();
        }
    }

    private void _ClearLineElements()
    {
        if (_lineElements != null)
        {
            _lineElements.ForEach(o =>
            {
                o.Reset();
                Pool_LineElement.Recycle(o.transform);
            });
            _lineElements.Clear();
        }
    }

    /// <summary>
    /// The order matters: lines are built from the nodes' positions and active flags, so they must
    /// come after the node rebuild. Node info comes second so the hero's node is selected before
    /// lines appear. Lines are skipped in editor use.
    /// </summary>
    public async Task UpdatePanelShow()
    {
        await _UpdateMapNodeElementsView();
        await FreshMapInfo();

        if (MonoSingleton<AvgPresenter>.HasInstance && !MonoSingleton<AvgPresenter>.Instance.IsEditorUse)
        {
            await _UpdateActiveRoomLinesShow();
        }
    }

    /// <summary>
    /// All nodes are recycled and re-allocated on every call, so node references held elsewhere
    /// become stale after a refresh.
    /// </summary>
    private async Task _UpdateMapNodeElementsView()
    {
        _ClearNodeElements();
        if (BattleHelper.WorldContent != null)
        {
            var curStayRoom = BattleHelper.WorldContent.CurrentActiveRoom;
            for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                var room = BattleHelper.WorldContent.Rooms[i];
                // Rooms without a mesh room or map config get no node at all, so _nodeElements can
                // be shorter than Rooms.
                if (room.RoomEntity != null && room.RoomEntity.MeshRoom != null && room.RoomEntity.MeshRoom.GetMeshMapConfig() != null)
                {
                    var roomConfig = room.RoomEntity.MeshRoom.GetMeshMapConfig();
                    UIMeshMapNodeElement node = Pool_NodeElement.Alloc<UIMeshMapNodeElement>();
                    node.Reset();
                    node.FreshData(roomConfig.RoomKey);
                    node.transform.localPosition = roomConfig.Position;
                    _nodeElements.Add(node);
                    // A node is unlocked only when the room is Important type and either has been
                    // entered or is configured to show when unvisited. For example, a visited room
                    // of any other type stays locked.
                    if ((room.HaveEnterRoomRecord() || roomConfig.ShowOnNotVisit) && roomConfig.RoomType == MeshRoomConfig.EMeshRoomType.Important)
                    {
                        node.SetLocked(false);
                    }
                    else
                    {
                        node.SetLocked(true);
                    }
                    // Visibility comes from the rule module flag, independent of lock state; the
                    // line pass later treats only active nodes as visible.
                    node.gameObject.SetActive(room.UIActiveInRuleModule);
                }
            }
        }
        //编辑器使用，方便调试
        else if(MonoSingleton<AvgPresenter>.HasInstance && MonoSingleton<AvgPresenter>.Instance.IsEditorUse && MonoSingleton<AvgPresenter>.Instance.EditorRoomConfig != null)
        {
            MeshRoomConfig editorConfig = MonoSingleton<AvgPresenter>.Instance.EditorRoomConfig as MeshRoomConfig;
            if (editorConfig == null)
            {
                return;
            }
            UIMeshMapNodeElement node = Pool_NodeElement.Alloc<UIMeshMapNodeElement>();
            node.Reset();
            node.FreshData(editorConfig.RoomKey);
            node.transform.localPosition = editorConfig.Position;
            _nodeElements.Add(node);
        }
    }

    /// <summary>
    /// Refreshes only the search-count display on existing nodes, without the full rebuild.
    /// </summary>
    public void UpdateNodeElementSearchCount()
    {
        if (_nodeElements != null)
        {
            _nodeElements.ForEach(o =>
            {
                o.UpdateSearchCountShow();
            });
        }
    }

    /// <summary>
    /// 根据当前拥有数据进行信息刷新
    /// </summary>
    public async Task FreshMapInfo()
    {
        // Every node refreshes its info. The node whose Room is the hero's room is passed to
        // SetCurrentActiveNode, which shows its info unless that room is already the selected one.
        for (int i = 0; i < _nodeElements.Count; i++)
        {
            _nodeElements[i].FreshNodeInfo();
            if (_nodeElements[i].Room != null && _nodeElements[i].Room == BattleHelper.MapHero.Room)
            {
                await SetCurrentActiveNode(_nodeElements[i]);
            }
        }

        // Selection highlight is refreshed only outside editor use, after the current node may
        // have changed above.
        if (MonoSingleton<AvgPresenter>.HasInstance && !MonoSingleton<AvgPresenter>.Instance.IsEditorUse)
        {
            UpdateNodeElementSelect();
        }
    }

    public void UpdateNodeElementSelect()
    {
        for (int i = 0; i < _nodeElements.Count; i++)
        {
            _nodeElements[i].UpdataCurSelectEle();
        }
    }

    /// <summary>
    /// Checks every ordered pair of visible rooms. A pair becomes a connection only when the doors
    /// in both directions exist, are at an active location and are open. The reverse-pair lookup
    /// keeps only the first ordering, so each linked pair yields one line, sourced from the room
    /// earlier in Rooms.
    /// </summary>
    private async Task _UpdateActiveRoomLinesShow()
    {
        //可出现的，已出现的Room
        List<BattleRoom> activeRooms = BattleHelper.WorldContent.Rooms.Where(o => o.UIActiveInRuleModule).ToList();
        // Both the old connections and the old pooled lines are dropped before rebuilding.
        _nodeConnectionDatas.Clear();
        _ClearLineElements();
        //获取当前已激活节点
        List<UIMeshMapNodeElement> activeNodes = _nodeElements.Where(o => o.gameObject.activeSelf).ToList();
        for (int i = 0; i < activeRooms.Count; i++)
        {
            BattleRoom room = activeRooms[i];
            if(room == null)
                continue;

            for (int j = 0; j < activeRooms.Count; j++)
            {
                BattleRoom targetRoom = activeRooms[j];
                
                // A room is never paired with itself.
                if (targetRoom.Data.DataKey != room.Data.DataKey)
                {
                    // sData is the door from room to targetRoom and tData the door back. Both must
                    // be active for a link.
                    var sData = BattleHelper.MapContent.GetDoor(room.Data.DataKey, targetRoom.Data.DataKey);
                    var tData = BattleHelper.MapContent.GetDoor(targetRoom.Data.DataKey, room.Data.DataKey);

                    bool sDoorIsActive = sData != null
                                         && sData.CurrentRecordData != null
                                         && sData.CurrentRecordData.Loaction != null
                                         && sData.CurrentRecordData.Loaction.IsActive
                                         && sData.CurrentRecordData.DoorRelation.Open == ERecord.Active; //门的状态是打开的
                    
                    bool tDoorIsActive = tData != null
                                         && tData.CurrentRecordData != null
                                         && tData.CurrentRecordData.Loaction != null
                                         && tData.CurrentRecordData.Loaction.IsActive
                                         && tData.CurrentRecordData.DoorRelation.Open == ERecord.Active; //门的状态是打开的

                    // Looks only for the reverse ordering. Example: after rooms A and B have made
                    // the connection A→B, the B→A pass finds it and adds nothing.
                    bool isHaveConnect = _nodeConnectionDatas.Find(o => (o.SourceRoom != null && o.SourceRoom.Data.DataKey == targetRoom.Data.DataKey) && (o.TargetRoom != null && o.TargetRoom.Data.DataKey == room.Data.DataKey)) != null;
                    if (sDoorIsActive && tDoorIsActive && !isHaveConnect)
                    {
                        int cost = 0;
                        // The line shows a cost only when MapContent reports that the source
                        // door's cost limit can be triggered; otherwise the cost stays 0.
                        if(BattleHelper.MapContent != null && BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(sData.GetDoorData().ActionCostLimit))
                            cost = sData.GetDoorData().ActionCostLimit.ActionCost;
                        
                        MeshMapNodeConnectionData connectionData = new MeshMapNodeConnectionData()
                        {
                            SourceRoom = room,
                            TargetRoom = targetRoom,
                            SourceDoorKey = sData.GetDoorData().SelfKey,
                            TargetDoorKey = sData.GetDoorData().TargetKey,
                            ActionPointCost = cost
                        };

                        _nodeConnectionDatas.Add(connectionData);
                    }
                }
            }
        }

        // A line is allocated only when line data can be built. Its anchor points come from
        // _GetLineData, and its length and rotation are then measured from those anchors.
        for (int i = 0; i < _nodeConnectionDatas.Count; i++)
        {
            MeshMapNodeLineData lineData = _GetLineData(_nodeConnectionDatas[i], activeNodes);
            if (lineData != null)
            {
                UIMeshMapNodeLineElement element = Pool_LineElement.Alloc<UIMeshMapNodeLineElement>();
                element.SetLineInfo(lineData);
                _SetLineLengthAndRotation(element, activeNodes);
                _lineElements.Add(element);
            }
        }
    }

    /// <summary>
    /// Picks which edge anchor of each node the line leaves and enters. The sign of the position
    /// difference on each axis, with a small dead zone, selects one of eight directions, and the
    /// target gets the opposite anchor.
    /// </summary>
    private MeshMapNodeLineData _GetLineData(MeshMapNodeConnectionData data, List<UIMeshMapNodeElement> nodes)
    {
        if(data == null || nodes == null)
            return null;
        MeshMapNodeLineData lineData = new MeshMapNodeLineData();
        BattleRoom sourceRoom = data.SourceRoom;
        BattleRoom targetRoom = data.TargetRoom;
        #region 最终算法：计算位置向量，根据方向向量决定两个链接点
        //1. 判断两个房间的相对位置关系
        //2. 根据相对位置关系，判断两个房间的连接线的方向
        //3. 根据连接线的方向，判断两个房间的连接点

        //1. 判断两个房间的相对位置关系
        ENodeElementPointType sourceType = ENodeElementPointType.None;
        ENodeElementPointType targetType = ENodeElementPointType.None;
        // Nodes are matched by the room config's RoomKey, so a room whose node is inactive is not
        // found. In that case both point types stay None.
        UIMeshMapNodeElement sourceNode = nodes.Find(o => o.RoomKey == sourceRoom.RoomEntity.MeshRoom.GetMeshMapConfig().RoomKey);
        UIMeshMapNodeElement targetNode = nodes.Find(o => o.RoomKey == targetRoom.RoomEntity.MeshRoom.GetMeshMapConfig().RoomKey);
        if (sourceNode != null && targetNode != null)
        {
            Vector3 sourcePos = sourceNode.transform.localPosition;
            Vector3 targetPos = targetNode.transform.localPosition;

            int x = 0;//x轴
            // Differences of 25 or less on x, or 10 or less on y, count as aligned on that axis.
            // Example: source (0,0) and target (100,5) give x=1 and y=0, so the anchors are Right
            // and Left.
            if (Mathf.Abs(targetPos.x - sourcePos.x) > 25)
            {
                if (targetPos.x - sourcePos.x > 0)
                    x = 1;
                else
                    x = -1;
            }

            int y = 0;//y轴
            if (Mathf.Abs(targetPos.y - sourcePos.y) > 10)
            {
                if (targetPos.y - sourcePos.y > 0)
                    y = 1;
                else
                    y = -1;
            }

            // Example: source (0,0) and target (20,-50) give x=0 and y=-1, so the anchors are Down
            // and Up. If both x and y are 0, neither branch assigns anything and both types stay
            // None.
            if (x == 0)//x轴相同，y轴不同
            {
                if (y == 1)//上
                {
                    sourceType = ENodeElementPointType.Up;
                    targetType = ENodeElementPointType.Down;
                }
                else if (y == -1)//下
                {
                    sourceType = ENodeElementPointType.Down;
                    targetType = ENodeElementPointType.Up;
                }
            }
            else//x轴不同
            {
                if (y == 0)//y轴相同，x轴不同
                {
                    if (x == -1)//左
                    {
                        sourceType = ENodeElementPointType.Left;
                        targetType = ENodeElementPointType.Right;
                    }
                    else//右
                    {
                        sourceType = ENodeElementPointType.Right;
                        targetType = ENodeElementPointType.Left;
                    }
                }
                else //斜向的4个方向
                {
                    // Diagonal case, for example target up and to the right: the source uses
                    // UpRight and the target uses DownLeft.
                    if (x == 1)
                    {
                        if (y == 1)//右上
                        {
                            sourceType = ENodeElementPointType.UpRight;
                            targetType = ENodeElementPointType.DownLeft;
                        }
                        else//右下
                        {
                            sourceType = ENodeElementPointType.DownRight;
                            targetType = ENodeElementPointType.UpLeft;
                        }
                    }
                    else
                    {
                        if (y == 1)//左上
                        {
                            sourceType = ENodeElementPointType.UpLeft;
                            targetType = ENodeElementPointType.DownRight;
                        }
                        else//左下
                        {
                            sourceType = ENodeElementPointType.DownLeft;
                            targetType = ENodeElementPointType.UpRight;
                        }
                    }
                }
            }
        }

        // The returned data is always non-null here, even when the nodes were not found, so the
        // caller still allocates a line for it.
        lineData.SourceRoom = sourceRoom;
        lineData.TargetRoom = targetRoom;
        lineData.SourcePointType = sourceType;
        lineData.TargetPointType = targetType;
        lineData.ActionPointCost = data.ActionPointCost;
        return lineData;
        #endregion
    }

    /// <summary>
    /// Toggles click handling on all current nodes; the nodes themselves stay visible.
    /// </summary>
    public void AllEleEnableInteractable(bool isEnable)
    {
        for (int i = 0; i < _nodeElements.Count; i++)
        {
            _nodeElements[i].Button_Click.interactable = isEnable;
        }
    }

    /// <summary>
    /// Places the line at the source anchor, then measures length and angle between the two anchors
    /// in Rect_NodeContent's local space. Both world positions go to screen space through the UI
    /// camera and then to local points, so scaling and offset of the moving content are accounted
    /// for.
    /// </summary>
    private void _SetLineLengthAndRotation(UIMeshMapNodeLineElement element, List<UIMeshMapNodeElement> nodes)
    {
        if(element == null || element.LineData == null || nodes == null)
            return;

        BattleRoom sourceRoom = element.LineData.SourceRoom;
        BattleRoom targetRoom = element.LineData.TargetRoom;
        UIMeshMapNodeElement sourceNode = nodes.Find(o => o.RoomKey == sourceRoom.RoomEntity.MeshRoom.GetMeshMapConfig().RoomKey);
        UIMeshMapNodeElement targetNode = nodes.Find(o => o.RoomKey == targetRoom.RoomEntity.MeshRoom.GetMeshMapConfig().RoomKey);

        if (sourceNode != null && targetNode != null)
        {
            Transform sourceTransform = sourceNode.GetPointTypeTransform(element.LineData.SourcePointType);
            Transform targetTransform = targetNode.GetPointTypeTransform(element.LineData.TargetPointType);

            // Nothing is set if either node lacks a transform for its point type, for example when
            // the point type is None.
            if (sourceTransform != null && targetTransform != null)
            {
                element.transform.position = sourceTransform.transform.position;

                Vector3 sourworldPositiont = PrefabSingleton<UIRoot>.Instance.CurrentCamera.WorldToScreenPoint(sourceTransform.position);
                Vector3 sourLocalPosition = PrefabSingleton<UIRoot>.Instance.CurrentCamera.WorldToScreenPoint(targetTransform.position);

                Vector2 sourUiLocalPosition = BattleHelper.ScreenPointToUILocalPoint(Rect_NodeContent, sourworldPositiont);
                Vector2 tarUiLocalPosition = BattleHelper.ScreenPointToUILocalPoint(Rect_NodeContent, sourLocalPosition);
                // Example: a local difference of (30, 40) gives a length of 50.
                float distance = Vector3.Distance(sourUiLocalPosition, tarUiLocalPosition);
                element.SetLineLength(distance);

                //计算线条的旋转角度设置
                float angle = Mathf.Atan2(tarUiLocalPosition.y - sourUiLocalPosition.y, tarUiLocalPosition.x - sourUiLocalPosition.x) * Mathf.Rad2Deg;
                element.SetLineRotation((float)angle);
            }
        }
    }

    #region EnterRoom
    /// <summary>
    /// Only records the selection. Unlike OnShowNodeButtonInfo, it shows nothing and offers no
    /// options.
    /// </summary>
    public void OnSelectNodeElement(UIMeshMapNodeElement element)
    {
        if (element == null || string.IsNullOrEmpty(element.RoomKey))
            return;
        CurSelectElement = element;
    }

    /// <summary>
    /// Handles a node click: records the selection, shows the room's tip or scenario, then picks
    /// the options. The hero's own room shows the presenter's option list, unless
    /// IsCloseMeshMapFresh is set. A room linked by two open doors gets the enter option with that
    /// door's cost, and any other room clears the option buttons.
    /// </summary>
    public async Task OnShowNodeButtonInfo(UIMeshMapNodeElement element)
    {
        if(_isSelectRoom == true)
            return;
        
        if (element == null)
            return;
        BattleRoom clickRoom = element.Room;
        // The guard is set before any await and cleared after the catch, so an exception inside is
        // logged and the flag still resets.
        _isSelectRoom = true;
        try
        {
            CurSelectElement = element;
            var roomConfig = element.RoomConfig;
            BattleRoom curStayRoom = BattleHelper.MapHero.Room;

            //选中连接房间，做展示房间信息显示
            await ShowElementInfo(element);
            
            //根据选中节点关联房间，控制行动确认面板
            if (clickRoom == curStayRoom && MonoSingleton<AvgPresenter>.Instance.IsCloseMeshMapFresh == false)
            {
                await MonoSingleton<AvgPresenter>.Instance.ShowOptionList();
            }
            else
            {
                if (clickRoom != null && curStayRoom != null)
                {
                    // Same two-way open-door rule as the line pass, checked here from the hero's
                    // room to the clicked room.
                    MOD_Entity_Door sData = BattleHelper.MapContent.GetDoor(curStayRoom.Data.DataKey, clickRoom.Data.DataKey);
                    MOD_Entity_Door tData = BattleHelper.MapContent.GetDoor(clickRoom.Data.DataKey, curStayRoom.Data.DataKey);

                    bool sDoorIsActive = sData != null
                                         && sData.CurrentRecordData != null
                                         && sData.CurrentRecordData.Loaction != null
                                         && sData.CurrentRecordData.Loaction.IsActive
                                         && sData.CurrentRecordData.DoorRelation.Open == ERecord.Active; //门的状态是打开的

                    bool tDoorIsActive = tData != null
                                         && tData.CurrentRecordData != null
                                         && tData.CurrentRecordData.Loaction != null
                                         && tData.CurrentRecordData.Loaction.IsActive
                                         && tData.CurrentRecordData.DoorRelation.Open == ERecord.Active; //门的状态是打开的
                    if (sDoorIsActive && tDoorIsActive)
                    {
                        ActionCostLimitData costLimitData = null;
                        MOD_Data_Door doorData = sData.GetDoorData();
                        if (doorData != null)
                        {
                            costLimitData = doorData.ActionCostLimit;
                        }

                        // Every option gets the door's cost limit, or null when the door has no
                        // data, so a cost from an earlier selection never carries over.
                        for (int i = 0; i < _enterRoomOptions.Count; i++)
                        {
                            if(costLimitData != null)
                                _enterRoomOptions[i].ActionCost = costLimitData;
                            else
                                _enterRoomOptions[i].ActionCost = null;
                        }
                        await PrefabSingleton<UIAvgPanel>.Instance.ShowMapOptions(_enterRoomOptions);
                    }
                    else
                    {
                        PrefabSingleton<UIAvgPanel>.Instance.ClearOptionBtns();
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        _isSelectRoom = false;
    }

    /// <summary>
    /// Decides what the info area shows. Enemies in the room take priority and show the enemy tip.
    /// Otherwise a valid tip switch from the mesh room wins over the room config's default tip. If
    /// no non-empty description and tip type result, the scenario is shown only for the hero's own
    /// unlocked non-Normal room, and in all other cases the info is cleared.
    /// </summary>
    public async Task ShowElementInfo(UIMeshMapNodeElement element)
    {
        BattleRoom curStayRoom = BattleHelper.MapHero.Room;
        BattleRoom clickRoom = element.Room;
        MeshRoomConfig roomConfig = element.RoomConfig;
        // Rooms of type Normal count as system rooms and never show scenario content.
        bool isSystemRoom = roomConfig != null && roomConfig.RoomType == MeshRoomConfig.EMeshRoomType.Normal;
        TextScenarioContentViewData scenarioData = element.Room.GetScenarioContentViewData();
        LocalizationKeyData descLocKey = new LocalizationKeyData();
        MeshRoomConfig.EMeshRoomTipType tipType = MeshRoomConfig.EMeshRoomTipType.None;
        if (clickRoom.HaveActiveEnemyInRoom)
        {
            //如果有敌人，显示敌人信息
            FreshRoomTipDesc(MeshRoomConfig.EMeshRoomTipType.Enemy, BattleHelper.GetLocalizationKeyData(MeshRoomConfig.EMeshRoomTipType.Enemy));
        }
        else if(clickRoom.RoomEntity != null && clickRoom.RoomEntity.MeshRoom != null)
        {
            MeshRoomTipConfigData.MeshRoomTipSwitchData tipSwitchData = clickRoom.RoomEntity.MeshRoom.GetValidTipSwitchData();
            if(tipSwitchData != null)
            {
                tipType = tipSwitchData.TipType;
                // UseDefaultDesc takes the standard text for the tip type. Otherwise the override
                // text is used only when it is non-empty.
                if (tipSwitchData.UseDefaultDesc)
                {
                    descLocKey = BattleHelper.GetLocalizationKeyData(tipSwitchData.TipType);
                }
                else if (tipSwitchData.OverrideSceneDesc != null && !string.IsNullOrEmpty(tipSwitchData.OverrideSceneDesc.InputText))
                {
                    descLocKey = tipSwitchData.OverrideSceneDesc;
                }
            }
            else if (roomConfig.RoomTipConfigData != null)
            {
                tipType = roomConfig.RoomTipConfigData.DefaultTipType;
                if (roomConfig.RoomTipConfigData.UseDefaultDesc)
                {
                    descLocKey = BattleHelper.GetLocalizationKeyData(roomConfig.RoomTipConfigData.DefaultTipType);
                }
                else if (roomConfig.RoomTipConfigData.OverrideSceneDesc != null && !string.IsNullOrEmpty(roomConfig.RoomTipConfigData.OverrideSceneDesc.InputText))
                {
                    descLocKey = roomConfig.RoomTipConfigData.OverrideSceneDesc;
                }
            }

            // A tip needs both a description and a tip type other than None; missing either one
            // falls back to the scenario or clear path.
            if (string.IsNullOrEmpty(descLocKey.InputText) || tipType == MeshRoomConfig.EMeshRoomTipType.None)
            {
                if (element.Locked == false && isSystemRoom == false && clickRoom == curStayRoom) //显示当前房间的剧情信息
                {
                    await FreshScenario(scenarioData);
                }
                else
                {
                    ClearCurElementInfo();
                }
            }
            else //如果有房间提示信息，显示房间提示信息
            {
                FreshRoomTipDesc(tipType, descLocKey);
            }
        }
        else //清空房间信息
        {
            ClearCurElementInfo();
        }
    }

    /// <summary>
    /// Re-shows info for the given node only when no click is being handled and it is not already
    /// the selected room. This keeps repeated FreshMapInfo calls from repeating work for the same
    /// room.
    /// </summary>
    public async Task SetCurrentActiveNode(UIMeshMapNodeElement element)
    {
        if (_isSelectRoom)
            return;
        if (element == null || string.IsNullOrEmpty(element.RoomKey))
            return;

        BattleRoom room = element.Room;
        
        if (CurSelectElement != null && room == CurSelectElement.Room)
            return;

        await OnShowNodeButtonInfo(element);
    }

    /// <summary>
    /// Scenario content and tip content are exclusive: the tip area is hidden first. The scenario
    /// element is shown only when the data carries a non-empty title, and hidden otherwise.
    /// </summary>
    public async Task FreshScenario(TextScenarioContentViewData scenarioData)
    {
        //刷新聊天信息
        Trans_TipContent.gameObject.SetActive(false);
        if (scenarioData != null && scenarioData.Data != null && !string.IsNullOrEmpty(scenarioData.Data.ScenarioTitle.InputText))
        {
            ScenarioContentElement.gameObject.SetActive(true);
            await ScenarioContentElement.FreshContent(scenarioData);
        }
        else
        {
            ScenarioContentElement.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 房间提示刷新
    /// </summary>
    /// <param name="descLocKey"></param>
    public void FreshRoomTipDesc(MeshRoomConfig.EMeshRoomTipType tipType, LocalizationKeyData descLocKey)
    {
        // Hides the scenario first so only the tip area can show. An empty description or a None
        // type hides the tip area too.
        ScenarioContentElement.gameObject.SetActive(false);
        if (string.IsNullOrEmpty(descLocKey.InputText) || tipType == MeshRoomConfig.EMeshRoomTipType.None)
        {
            Trans_TipContent.gameObject.SetActive(false);
            return;
        }

        // Maps each tip type to an icon index in the image switch. Types not listed keep the
        // previously set icon.
        switch (tipType)
        {
            case MeshRoomConfig.EMeshRoomTipType.Unknown:
                ImageSwitch_TipIcon.SetImage(0);
                break;
            case MeshRoomConfig.EMeshRoomTipType.Important:
                ImageSwitch_TipIcon.SetImage(1);
                break;
            case MeshRoomConfig.EMeshRoomTipType.Danger:
                ImageSwitch_TipIcon.SetImage(2);
                break;
            case MeshRoomConfig.EMeshRoomTipType.Enemy:
                ImageSwitch_TipIcon.SetImage(3);
                break;
        }
        
        GameHelper.SetLocalization(Text_TipContentStr, descLocKey);
        Trans_TipContent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Callback of the enter option. Spends the move cost through the presenter, then stops if the
    /// game option was broken off. Otherwise it sets the moving flag, shows the map panel, centers
    /// on the target, and plays the footstep and unlock animations. After a half-second pause, it
    /// enters the target room unless the room flow was broken.
    /// </summary>
    private async Task _MoveToTargetRoom()
    {
        try
        {
            // Ignored while a move is already in progress, so a double trigger does not start a
            // second move.
            if (CurSelectElement == null || IsMovingToRoom)
                return;

            // The target is captured now because CurSelectElement can change during the awaits
            // below.
            UIMeshMapNodeElement targetElement = CurSelectElement;
            UIMeshMapNodeElement curElement = GetNodeElement(BattleHelper.MapHero.CurrentRecordData.Loaction.RoomKey);
            // sData is the door from the target back to the hero's room and tData the door from
            // the hero's room to the target. The hero enters the target at tData's position.
            MOD_Entity_Door sData = BattleHelper.MapContent.GetDoor(targetElement.Room.Data.DataKey, BattleHelper.MapHero.Room.Data.DataKey);
            MOD_Entity_Door tData = BattleHelper.MapContent.GetDoor(BattleHelper.MapHero.Room.Data.DataKey, targetElement.Room.Data.DataKey);
            try
            {
                // A failure in cost handling is logged but does not stop the move; only
                // GameOptionIsBreak below can stop it.
                await MonoSingleton<AvgPresenter>.Instance.MoveActionCost(tData, sData);
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }

            if(BattleHelper.GameOptionIsBreak)
                return;

            try
            {
                // The flag is cleared here only when an exception occurs after it was set.
                IsMovingToRoom = true;
                if (PrefabSingleton<UIAvgPanel>.Instance.ShowPanelType != EAvgPanelShowType.MeshMap)
                {
                    await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap, true);
                }
                targetElement.CenterOnElement();
                var targetRoom = targetElement.Room;
                curElement.SetCurPos();
                if (_lineElements != null && BattleHelper.MapHero.Room != null)
                {
                    // Matches the line between the hero's room and the target in either direction,
                    // since each pair keeps only one line with either room as source.
                    UIMeshMapNodeLineElement curToTargetLine = _lineElements.Find(o =>
                    {
                        return o.LineData != null && o.LineData.SourceRoom != null && o.LineData.TargetRoom != null && (o.LineData.SourceRoom.Data.DataKey == BattleHelper.MapHero.Room.Data.DataKey && o.LineData.TargetRoom.Data.DataKey == targetRoom.Data.DataKey || o.LineData.TargetRoom.Data.DataKey == BattleHelper.MapHero.Room.Data.DataKey && o.LineData.SourceRoom.Data.DataKey == targetRoom.Data.DataKey);
                    });
                    if (curToTargetLine != null)
                    {
                        await curToTargetLine.ShowFootstepProcess();
                    }
                }

                if (targetElement.Locked)
                {
                    await targetElement.ShowIconUnlockProcess();
                }
                
                // A half-second pause after the animations; the break flag is checked again
                // afterwards because it may have changed while waiting.
                await new WaitForSeconds(0.5f);
                if(AvgPresenterHelper.IsAvgRoomBreak)
                    return;
                await BattleHelper.MapHero.EnterRoom(targetRoom, tData.transform.position, false);
            }
            catch (Exception e)
            {
                IsMovingToRoom = false;
                Debug.LogError(e);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Matches by the room's DataKey rather than by the node's RoomKey; it returns null when no
    /// nodes exist or no room matches.
    /// </summary>
    public UIMeshMapNodeElement GetNodeElement(string roomKey)
    {
        if (_nodeElements == null || _nodeElements.Count == 0)
            return null;
        return _nodeElements.Find(o => o.Room != null && o.Room.Data.DataKey == roomKey);
    }

    /// <summary>
    /// 开启节点自动居中功能
    /// </summary>
    public void EnableNodeElementAutoCenterState(bool enable)
    {
        if (_nodeElements == null || _nodeElements.Count == 0)
            return;

        // Applies only to nodes that exist now; nodes rebuilt by a later refresh are not affected.
        _nodeElements.ForEach(o => o.EnableAutoCenter = enable);
    }
    
    /// <summary>
    /// 清理当前信息
    /// </summary>
    public void ClearCurElementInfo()
    {
        // Hides both info areas and clears option buttons. Any exception, such as a null scenario
        // element after Clear, is logged instead of thrown.
        try
        {
            ScenarioContentElement.gameObject.SetActive(false);
            Trans_TipContent.gameObject.SetActive(false);
            PrefabSingleton<UIAvgPanel>.Instance.ClearOptionBtns();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    #endregion

    /// <summary>
    /// When activating, focus moves to the selected node's button so navigation starts from it.
    /// Navigation areas are then enabled or disabled together.
    /// </summary>
    public void ActiveArea(bool active)
    {
        if (active && CurSelectElement != null)
        {
            CurSelectElement.Button_Click.Select();
        }

        SelfNavareas.ForEach(o =>
        {
            if (o != null)
            {
                o.enabled = active;
            }
        });
    }

    /// <summary>
    /// 所有子元素入场
    /// </summary>
    public async Task ActiveNodeElementProcess(List<string> roomKeys)
    {
        if (roomKeys != null && roomKeys.Count > 0)
        {
            for (int i = 0; i < roomKeys.Count; i++)
            {
                string roomKey = roomKeys[i];
                UIMeshMapNodeElement nodeElement = _nodeElements.Find(o => o.Room != null && o.Room.Data.DataKey == roomKey);
                if (nodeElement != null)
                {
                    // The icon is reset to its start state before the node is shown, so the entry
                    // animation plays from the beginning.
                    nodeElement.InitActiveIconState();
                    nodeElement.gameObject.SetActive(true);
                    await nodeElement.ActiveIconProcess();
                }
            }
        }
    }
}
