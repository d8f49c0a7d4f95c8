using UnityEngine;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using System;
using Cinemachine;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

/// <summary>
/// 大地图面板
/// </summary>
[ResourceConfig("UI/Prefabs/UIMapViewPanel/UIMapViewPanel", false)]
[AsyncLoadEnable(false)]
public class UIMapViewPanel : PrefabSingleton<UIMapViewPanel>
{
    #region 组件

    public FastPrefabPool Pool_Choose;
    public FastPrefabPool Pool_Power;
    public FastPrefabPool Pool_MapNode;

    public Transform Trans_MapRoot;
    public Transform Trans_MapPrefabRoot;
    public Transform Trans_MapUI;

    public Transform Trans_Transfer;
    public Transform Trans_VirPoint;

    public Transform Trans_SelectPanel;
    public Image Image_BtnsBg;


    public Transform Trans_Title;
    public Text Text_Title;
    public Button Button_Title;

    public Transform Trans_SubtitleTitle;
    public Text Text_SubtitleTile;
    public Button Button_SubtitleTile;

    public ScrollRect ScrollView_Choose;

    public Text Text_PowerTip;
    public Transform Trans_PowerContent;


    public Button Button_EnterBtn;
    public Text Text_EnterText;
    public Transform Trans_Grey;
    public Text Text_GreyEnterText;
    public Image Image_EnterFrame;

    public Transform Trans_Lock;
    public Text Text_Lock;

    public Transform Trans_MapDes;
    public Text Text_MapDes;

    public Transform Trans_PlayerPos;
    public Image Image_PlayerPos;

    public Transform Trans_PosInfoContent;
    public Image Image_PosInfoBg;
    public Text Text_PosTarInfoTxt;

    public Transform Trans_DefaultPosInfo;
    public Text Text_PosTitTxt;
    public Text Text_PosTarTxt;

    public Button Button_Return;

    public Transform Trans_MapNodeDes;
    public Transform Trans_DesContent;
    public Text Text_MapNodeName;
    public Text Text_MapNodeDes;

    #endregion

    public Animator Anim;
    public bool IsOpen;

    public Vector2 AdjustRatio = Vector2.one;

    [LabelText("大地图数据存储记录")]
    public List<string> Records;

    [LabelText("地图节点插值速度")]
    public float MapNodeLerpSpeed = 20;

    private MapSaveData _saveData;

    [LabelText("现在进入的节点名称")]
    public string EnterNodeName;

    public MOD_Entity_MapRoom ShowMap;
    public BaseSaveRecordData MapRecord;

    private UIMapChooseElement _selectElement;
    private List<UIMapPowerElement> _powerElements;

    private List<UIMapChooseElement> _elements;
    private List<string> _enterNames;
    private List<string> _showNodes;
    private bool _checkClose;
    private bool _clickEnter;
    private Image _mapBgImg;
    private string _curRoomKey;
    private bool _isTransfer;
    private BattleRoom _leaveRoom;
    private Vector3 _leavePos;

    private List<UIMapNodeElement> _nodeElements = new List<UIMapNodeElement>();
    private List<UIMapNodeElement> _addNodeList = new List<UIMapNodeElement>();

    public BaseMapNodeData CurrentAreaMap;
    public bool IsLock;
    public BattleRoom OriginalRoom;
    public BattleRoom CurrentlRoom;
    public Vector3 OriginalPos;

    public float CloseModelTime;
    public float AnimWaitTime;

    public int MovePower
    {
        get { return BattleHelper.GetTarMapPower(); }
    }

    protected override void Initialize()
    {
        base.Initialize();
        Trans_MapRoot.gameObject.SetActive(false);
        _elements = new List<UIMapChooseElement>();
        GameHelper.SetLocalization(Text_PowerTip, "剩余行动力：");
        GameHelper.SetLocalization(Text_EnterText, "前往");

        _powerElements = new List<UIMapPowerElement>();
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() => { OnKeyDownEscape(); });
    }

    /// <summary>
    /// Closes the map, or steps one level up. In room-map mode the hero goes back to the room and
    /// position saved on open. In transfer mode, an area with a parent map opens that parent
    /// instead of closing.
    /// </summary>
    public async void OnKeyDownEscape()
    {
        // Both values are copied before Close(), because Close() clears OriginalRoom and the room
        // restore below still needs it.
        var backRoom = _isTransfer;
        var orginRoom = OriginalRoom;
        if (!_isTransfer)
        {
            if (_leaveRoom != null)
            {
                await BattleHelper.MapHero.EnterRoom(_leaveRoom, _leavePos,isShowLoad:false);
            }
        }
        else 
        {
            if (CurrentAreaMap != null && !string.IsNullOrEmpty(CurrentAreaMap.ParentMapKey))
            {
                var parentData = BattleHelper.CurModule.Config.TransferMap.GetMap(CurrentAreaMap.ParentMapKey);

                if (parentData != null)
                {
                    CurrentAreaMap = parentData;
                    await EnterMapNode(parentData);
                    // Going up a level keeps the panel open, so Close() and the room restore must
                    // not run.
                    return;
                }
            }
        }


        //全局地图进行关闭
        Close();
        //相应房间传送
        if (backRoom && orginRoom != null)
        {
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
               
            // The map's own room may still be active. It is closed so that only the original room
            // is open again.
            if (BattleHelper.WorldContent.CurrentActiveRoom != null
                && BattleHelper.WorldContent.CurrentActiveRoom != orginRoom)
            {
                BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
            }

            BattleHelper.WorldContent.CurrentActiveRoom = orginRoom;
            await orginRoom.OpenRoom();
            await BattleHelper.MapHero.SetActive(true);
            // The follow camera goes back to the hero only after the room is open and the hero is
            // active again.
            await orginRoom.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
               
            PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        }
    }

    /// <summary>
    /// Opens the map screen for a room-style map. Nothing happens unless the config has a room key
    /// and the map room has nodes. The room the hero leaves and the hero's position are saved
    /// first, because the current room is closed further down and escape uses them to put the hero
    /// back.
    /// </summary>
    public async Task Open(MapRoomConfig roomConfig, MOD_Entity_MapRoom mapRoom)
    {
        Trans_MapNodeDes.gameObject.SetActive(false);
        Trans_MapDes.gameObject.SetActive(false);
        Trans_Grey.gameObject.SetActive(true);
        Button_EnterBtn.interactable = false;
        IsLock = false;
        Trans_Lock.gameObject.SetActive(false);

        Trans_MapPrefabRoot.gameObject.SetActive(true);
        _isTransfer = false;
        ClearNode();
        if (roomConfig != null && !string.IsNullOrEmpty(roomConfig.RoomKey) && mapRoom.MapNodes != null)
        {
            // These two are only set in room-map mode. Close() clears _leaveRoom, so escape
            // returns the hero only after this kind of open.
            _leaveRoom = BattleHelper.WorldContent.CurrentActiveRoom;
            _leavePos = BattleHelper.MapHero.transform.position;

            Trans_PlayerPos.gameObject.SetActive(true);

            ShowMap = mapRoom;
            _curRoomKey = roomConfig.RoomKey;
			
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

#if OTHER_VERSION // fires GameEvent/EGameEventType/GameEventCenter, which this version doesn't have; nothing here listens for this event
            var quickEvent = new GameEvent(EGameEventType.UI_PlatForm_QuickMapEvent, new GameEventArgs()
            {
                Target = BattleHelper.MapHero,
            });
            Singleton<GameEvent.GameEventCenter>.Instance.FireEvent(quickEvent);
#endif
			
            await PrefabSingleton<UISwitchPanel>.Instance.Open();
            // The leave event fires before CloseRoom so that scripts still see the room as open.
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerLeaveRoomEvent();
            BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();

            IsOpen = true;
			
            PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);

            MapRecord = GetMapRecordData(roomConfig.RoomKey);
			

            PrefabSingleton<AudioManager>.Instance
                .PlaySound(BattleConfig.Instance.SoundFxCfg.EventTransform, false);
            _saveData = BattleHelper.Record.MapRecord.GetMapSaveData(roomConfig.RoomKey);
            
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(BattleConfig.Instance.BGMCfg.MapBGM, 3);
            // The first visit to this map creates its save entry and adds it to the record right
            // away. _enterNames points at that same list, so nodes entered later are saved without
            // another write.
            if (_saveData == null)
            {
                _saveData = new MapSaveData();
                _saveData.BigMapKey = roomConfig.RoomKey;
                _saveData.EnterNodeNames = new List<string>();
                _enterNames = _saveData.EnterNodeNames;
                BattleHelper.Record.MapRecord.MapDatas.Add(_saveData);
            }
            else
            {
                _enterNames = _saveData.EnterNodeNames;
            }
            if (roomConfig.MapBgTrigger != null)
            {
                var resRerference = roomConfig.MapBgTrigger.GetMapBgRerference();
                // The background image is created once and reused on later opens. It is 640x360
                // and placed first among its siblings, so it draws behind the node prefabs.
                if (_mapBgImg == null)
                {
                    GameObject imageObj = new GameObject("MapRoomBg");
                    var rect = imageObj.AddComponent<RectTransform>();
                    rect.sizeDelta = new Vector2(640, 360);
                    rect.transform.SetParent(Trans_MapPrefabRoot);
                    rect.SetAsFirstSibling();
                    imageObj.transform.localPosition = Vector3.zero;
                    imageObj.transform.localRotation = Quaternion.identity;
                    imageObj.transform.localScale = Vector3.one;
                    _mapBgImg = imageObj.AddComponent<Image>();
                }
                else
                {
                    _mapBgImg.gameObject.SetActive(true);
                }

                if (resRerference != null && !string.IsNullOrEmpty(resRerference.Key))
                {
                    await ResourceLibraryHelper.GetResLoad(resRerference, o =>
                    {
                        _mapBgImg.sprite = o;
                    });
                }
                else
                {
                    // With no background resource the reused image is hidden, so a sprite from an
                    // earlier map never shows.
                    _mapBgImg.gameObject.SetActive(false);
                }
            }

            if (roomConfig.Auido != null)
            {
                roomConfig.Auido.PlayBgm();
            }

            List<MOD_Data_MapNode> branchMapNode = mapRoom.GetBranchMapNode();
            _showNodes = new List<string>();
            branchMapNode.ForEach(o => _showNodes.Add(o.Key));
            ClearElements();
            for (int i = 0; i < branchMapNode.Count; i++)
            {
                MOD_Data_MapNode node = branchMapNode[i];
                UIMapChooseElement element = Pool_Choose.Alloc<UIMapChooseElement>();
                element.Refesh(node);

                // The node entered last is preselected. Before any node was entered, the start
                // node is preselected instead. Events are not triggered for this automatic choice.
                if (string.IsNullOrEmpty(_saveData.LastNodeName))
                {
                    if (node.IsStartNode)
                    {
                        OnClickChooseBtn(element, false);
                    }
                }
                else
                {
                    if (node.Key == _saveData.LastNodeName)
                    {
                        OnClickChooseBtn(element, false);
                    }
                }

                _elements.Add(element);
            }

            UpdataSelectPos();
            UpdataMovePowerDisplay(0);
            UpdataChooleElementPower();

            Button_EnterBtn.onClick.RemoveAllListeners();
            Button_EnterBtn.onClick.AddListener(EnterClick);
            Trans_SubtitleTitle.gameObject.SetActive(false);
            GameHelper.SetLocalization(Text_Title, roomConfig.Localization_RoomName);
            Trans_MapRoot.gameObject.SetActive(true);

            // The wait lets the new buttons lay out before the selected one takes UI focus.
            await new WaitForEndOfFrame();
            foreach (var t in _elements)
            {
                if (t.IsSelect)
                    t.Button_Click.Select();
            }

            // The switch overlay is closed only at the end, so the player never sees the panel
            // being built.
            PrefabSingleton<UISwitchPanel>.Instance.Close();
        }
    }

    /// <summary>
    /// 打开传送大地图
    /// </summary>
    public async Task Open(BaseMapNodeData rootMap = null, string roomKey = "", bool directOpen = false,
        Func<Task> action = null)
    {
        // Guards against a second open, which would overwrite OriginalRoom with the map room.
        if (IsOpen)
        {
            return;
        }

        await PrefabSingleton<UISwitchPanel>.Instance.Open();
        OriginalRoom = BattleHelper.MapHero.Room;
        OriginalPos = BattleHelper.MapHero.transform.position;
        // The lock only disables entering. The map can still be browsed. Its text depends on
        // whether the current room has map transfer marked active.
        IsLock = !BattleHelper.MapHero.IsEnableTransfer;

        LocalizationKeyData lockTip;
        if (BattleHelper.WorldContent.CurrentActiveRoom.Record.ActiveMapTransferRecord == MOD.ERecord.Active)
        {
            lockTip = new LocalizationKeyData();
            lockTip.TarKey = "无法快速旅行";
            lockTip.InputText = "无法快速旅行";
        }
        else
        {
            lockTip = new LocalizationKeyData();
            lockTip.TarKey = "当前房间无法传送";
            lockTip.InputText = "当前房间无法传送";
        }

        GameHelper.SetLocalization(Text_Lock, lockTip);
        if (directOpen)
        {
            IsLock = false;
        }

        Trans_Lock.gameObject.SetActive(IsLock);
        Trans_Grey.gameObject.SetActive(true);
        IsOpen = true;
        _isTransfer = true;
        Button_EnterBtn.interactable = false;
        Trans_PlayerPos.gameObject.SetActive(false);
        Trans_SubtitleTitle.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        if (rootMap == null)
        {
            rootMap = BattleHelper.CurModule.TransferMapConfig.List.Find(o => o.IsRoot);
        }

        CurrentAreaMap = rootMap;
        Trans_MapRoot.gameObject.SetActive(true);
        if (action != null)
        {
            await action();
        }

        // EnterMapNode adds newly revealed nodes to this list. It is reset first, so the reveal
        // animation only covers this open.
        _addNodeList = new List<UIMapNodeElement>();
        await EnterMapNode(rootMap);
        // The room-map background root is hidden in transfer mode. Only the transfer room's own
        // scene is shown.
        Trans_MapPrefabRoot.gameObject.SetActive(false);

        Button_EnterBtn.onClick.RemoveAllListeners();
        Button_EnterBtn.onClick.AddListener(EnterClick);

        // Preselection order: the first newly revealed node, then the node whose room key matches
        // roomKey, then the last chosen room key, then the first visible element. A match on a
        // hidden element also falls through to the first visible one.
        UIMapChooseElement targetNode = null;
        if (_addNodeList.Count != 0)
        {
            targetNode = _elements.Find(o =>
                o.TransferNode != null && o.TransferNode.NodeKey == _addNodeList[0].Node.NodeKey);
        }
        else
        {
            if (!string.IsNullOrEmpty(roomKey))
            {
                targetNode = _elements.Find(o => o.TransferNode != null && o.TransferNode.RoomKey == roomKey);
            }
            else if (!string.IsNullOrEmpty(_lastNodeKey))
            {
                targetNode = _elements.Find(o => o.TransferNode != null && o.TransferNode.RoomKey == _lastNodeKey);
            }

            if (targetNode == null || !targetNode.gameObject.activeInHierarchy)
            {
                targetNode = _elements.Find(o => o.gameObject.activeInHierarchy);
            }
        }

        if (targetNode != null)
        {
            await ChooseMap(targetNode, true);
            targetNode.SetSelect();
        }

        PrefabSingleton<UISwitchPanel>.Instance.Close(true);
        // Not awaited. The reveal animation starts AnimWaitTime seconds later, while the open
        // events below already run.
        _NodePlayAnim();

        // OpenMap options run for every node in the room, in list order, and only then does the
        // room's enter event fire.
        if (CurrentAreaMap != null)
        {
            BattleRoom room = BattleHelper.MapContent.GetRoom(CurrentAreaMap.MapDataKey);
            if (room != null)
            {
                for (int i = 0; i < room.Nodes.Count; i++)
                {
                    await TriggerMapNodeOpts(room.Nodes[i], EMapTrigger.OpenMap);
                }

                await room.RoomEntity.TriggerEnterRoomEvent();
            }
        }
    }

    /// <summary>
    /// Waits AnimWaitTime, then plays the reveal animation of each newly revealed node once and
    /// empties the list.
    /// </summary>
    private async Task _NodePlayAnim()
    {
        await new WaitForSeconds(AnimWaitTime);

        for (int i = 0; i < _addNodeList.Count; i++)
        {
            _addNodeList[i].PlayAnim();
        }

        _addNodeList.Clear();
    }

    /// <summary>
    /// Shows one transfer map level: the titles, the room and its camera, the level description,
    /// the node elements, and the move power. A null map only hides the node description.
    /// </summary>
    public async Task EnterMapNode(BaseMapNodeData map)
    {
        Trans_MapNodeDes.gameObject.SetActive(false);
        if(map == null)
        {
            return;
        }

        Trans_Grey.gameObject.SetActive(true);
        Button_EnterBtn.interactable = false;
        // A child area shows its parent's name as the title and its own name as the subtitle. If
        // the parent key can't be resolved, its own name becomes the title.
        Trans_SubtitleTitle.gameObject.SetActive(!string.IsNullOrEmpty(map.ParentMapKey));
        if (!string.IsNullOrEmpty(map.ParentMapKey))
        {
            var parentData = BattleHelper.CurModule.TransferMapConfig.GetMap(map.ParentMapKey);
            
            if(parentData != null)
            {
                GameHelper.SetLocalization(Text_Title, parentData.Name);
                GameHelper.SetLocalization(Text_SubtitleTile, map.Name);
            }
            else
            {
                Trans_SubtitleTitle.gameObject.SetActive(false);
                GameHelper.SetLocalization(Text_Title, map.Name);
            }
        }
        else
        {
            GameHelper.SetLocalization(Text_Title, map.Name);
        }
        Trans_MapDes.gameObject.SetActive(false);
        BattleRoom currentMapRoom = BattleHelper.MapContent.GetRoom(map.MapDataKey);
        if (currentMapRoom != null)
        {
            CurrentlRoom = currentMapRoom;
            if (CurrentlRoom.RoomEntity != null)
            {
                // MoveMap drags these cameras. They stay null, so dragging does nothing, until a
                // room with an entity has been entered.
                _mainCamera = CurrentlRoom.RoomEntity.Cam;
                _virtualCamera = CurrentlRoom.RoomEntity.VirtualCam;
                _cinemachineBrain = CurrentlRoom.RoomEntity.Cam.GetComponent<CinemachineBrain>();
            }

            if (BattleHelper.WorldContent.CurrentActiveRoom != null &&
                BattleHelper.WorldContent.CurrentActiveRoom != currentMapRoom)
            {
                BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
            }

            BattleHelper.WorldContent.CurrentActiveRoom = currentMapRoom;
            // Not awaited. The hero model is hidden CloseModelTime seconds later, while the room
            // opens.
            _CloseModel();
            await currentMapRoom.OpenRoom();

            //大地图媒体信息展示
            if (currentMapRoom.RoomEntity != null && currentMapRoom.RoomEntity.Config != null)
            {
                TransferMapConfig roomConfig = currentMapRoom.RoomEntity.Config as TransferMapConfig;
                if (roomConfig != null && roomConfig.MapLevelData != null)
                {
                    // Only the first level entry whose checks pass gives the description. The
                    // order in the config sets the priority.
                    for (int index = 0; index < roomConfig.MapLevelData.Count; index++)
                    {
                        TransferMapLevelData levelData = roomConfig.MapLevelData[index];
                        if (GamePlayEvent.MapEventHelper.IsReach(levelData.Checks, BattleHelper.MapHero))
                        {
                            Trans_MapDes.gameObject.SetActive(true);
                            GameHelper.SetLocalization(Text_MapDes, levelData.Des);
                            break;
                        }
                    }
                }
            }
        }

        _saveData = BattleHelper.Record.MapRecord.GetMapSaveData(map.MapDataKey);
        if (_saveData == null)
        {
            _saveData = new MapSaveData();
            _saveData.BigMapKey = map.MapDataKey;
            _saveData.EnterNodeNames = new List<string>();
            _enterNames = _saveData.EnterNodeNames;
            BattleHelper.Record.MapRecord.MapDatas.Add(_saveData);
        }
        else
        {
            _enterNames = _saveData.EnterNodeNames;
        }

        await FreshMapElements(map, currentMapRoom);
        MapRecord = GetMapRecordData(map.MapDataKey);
        
        int movePower = 0;
        // The top power comes from the root map's action power setting and is then passed through
        // GetTarMapMaxPower. It stays 0 going in if there is no root room or config.
        var root = BattleHelper.CurModule.TransferMapConfig.List.Find(o => o.IsRoot);
        if (root != null)
        {
           var rootRoom = BattleHelper.WorldContent.Rooms.Find(o => o.Data.DataKey == root.MapDataKey);
           if (rootRoom != null)
           {
               var config = rootRoom.RoomEntity.Config as TransferMapConfig;
               if (config != null)
               {
                   movePower = config.ActionPowerTrigger.MaxPower;
               }
           }
        }
        movePower = BattleHelper.GetTarMapMaxPower(movePower);
        string savePowerKey = "PowerKey";
        var currentPowerRecords = BattleHelper.SceneHeroData.Info.EventRecords;
        // Current power is set to the top value only when no "PowerKey" record exists yet. This
        // fills power on the first visit and never resets it on later ones.
        if (currentPowerRecords != null)
        {
            var savePowerdata = currentPowerRecords.Find(o => o.Key == savePowerKey);
            if (savePowerdata == null)
            {
                BattleHelper.SetAndSaveMapPower(movePower);
            }
        }
        UpdataMovePowerDisplay(movePower);
    }

    private async Task _CloseModel()
    {
        await new WaitForSeconds(CloseModelTime);
        BattleHelper.MapHero.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the node markers and list entries for a transfer map. Nodes being revealed for the
    /// first time are moved to the end and queued for the reveal animation.
    /// </summary>
    public async Task FreshMapElements(BaseMapNodeData map, BattleRoom currentMapRoom)
    {
        ClearNode();
        ClearElements();
        var tarConfigs = BattleHelper.SceneHeroData.Info.GetCurrentNodeConfigs();
        var nodes = new List<TransferMapNodeData>();
        nodes.AddRange(map.NodeList);
        var removeNodes = new List<TransferMapNodeData>();
        //根据节点日志信息进行筛选
        for (int i = nodes.Count - 1; i >= 0; i--)
        {
            TransferMapNodeData node = nodes[i];
            MOD_Data_MapNode tarModMapNodeData = currentMapRoom.RoomEntity.MapNodes.Find(o => o.Key == node.NodeKey);

            if (tarModMapNodeData != null)
            {
                //大地图地点存储查询
                if (GamePlayEvent.MapEventHelper.IsReach(tarModMapNodeData.DisplayChecks, BattleHelper.MapHero) &&
                    !BattleHelper.TransferMapNodeCheck(map.MapDataKey + "_" +
                                                                        node.NodeKey))
                {
                    nodes.Remove(node);
                    removeNodes.Add(node);
                    BattleHelper.SaveTransferMapNode(map.MapDataKey + "_" + node.NodeKey);
                }
            }
        }

        for (int i = 0; i < nodes.Count; i++)
        {
            TransferMapNodeData node = nodes[i];
            // Only nodes that lead to a room or bind to a sub-area get a marker and a list entry.
            // Other nodes stay off the map.
            if ((node.EnterRoomOpt != null && !string.IsNullOrEmpty(node.EnterRoomOpt.RoomKey)) 
                || !string.IsNullOrEmpty(node.BindArea))
            {
                UIMapNodeElement mapNodeElement = Pool_MapNode.Alloc<UIMapNodeElement>();
                mapNodeElement.Fresh(currentMapRoom, node, tarConfigs, OnChooseNodeClick);
                _nodeElements.Add(mapNodeElement);


                UIMapChooseElement element = Pool_Choose.Alloc<UIMapChooseElement>();
                element.Refesh(currentMapRoom, node, OnChooseMapClick, ScrollView_Choose);
                _elements.Add(element);
            }
        }

        // Newly revealed nodes are added after the rest. With nodes A, B, C and only B new, the
        // list shows A, C, B.
        if (removeNodes.Count > 0)
        {
            for (int i = 0; i < removeNodes.Count; i++)
            {
                TransferMapNodeData node = removeNodes[i];
                if ((node.EnterRoomOpt != null && !string.IsNullOrEmpty(node.EnterRoomOpt.RoomKey)) 
                    || !string.IsNullOrEmpty(node.BindArea))
                {
                    UIMapNodeElement mapNodeElement = Pool_MapNode.Alloc<UIMapNodeElement>();
                    mapNodeElement.Fresh(currentMapRoom, node, tarConfigs, OnChooseNodeClick);

                    _nodeElements.Add(mapNodeElement);

                    _addNodeList.Add(mapNodeElement);

                    UIMapChooseElement element = Pool_Choose.Alloc<UIMapChooseElement>();
                    element.Refesh(currentMapRoom, node, OnChooseMapClick, ScrollView_Choose);

                    _elements.Add(element);
                }
            }

            // The wait lets the new entries lay out before selection and the reveal animation use
            // their positions.
            await new WaitForEndOfFrame();
        }

        UpdataChooleElementPower();
    }

    public async void OnChooseMapClick(UIMapChooseElement chooseElement)
    {
        await ChooseMap(chooseElement, false);
    }

    /// <summary>
    /// Selects a transfer entry. It shows that node's task text and description, moves the follow
    /// camera to the node, and runs its Select options. With isOpen set, the camera also jumps
    /// straight to the node's x and y and keeps its own z.
    /// </summary>
    public async Task ChooseMap(UIMapChooseElement chooseElement, bool isOpen = false)
    {
        if (_nodeElements == null || chooseElement == null)
        {
            return;
        }

        try
        {
            // The room key is stored, not the node key. Open() compares this value against RoomKey
            // on the next open.
            _lastNodeKey = chooseElement.TransferNode.RoomKey;

            _selectElement = chooseElement;
            for (int i = 0; i < _nodeElements.Count; i++)
            {
                _nodeElements[i].ActiveTaskDes(false);
            }

            //地图节点选择及跟随相机
            UIMapNodeElement targetNode = _nodeElements.Find(o =>
                o.Node != null && o.Node.NodeKey == _selectElement.TransferNode.NodeKey);
            if (targetNode != null)
            {
                // Moves the chosen marker to the last sibling so it draws over the others.
                targetNode.transform.SetAsLastSibling();

                FreshMapNodeDes(targetNode.Node);
                targetNode.ActiveTaskDes(true);
                if (BattleHelper.WorldContent.CurrentActiveRoom != null && targetNode.Node != null)
                {
                    MOD_Entity_Node node = BattleHelper.WorldContent.CurrentActiveRoom.Nodes.Find(o =>
                        o.Data != null && o.Data.Key == targetNode.Node.NodeKey);
                    if (node != null)
                    {
                        targetNode.FreshNodePos();
                        await BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity
                            .SetFollowCamera(node.transform);
                        if (isOpen == true)
                        {
                            Vector3 nowCamPos = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam.transform
                                .localPosition;
                            await BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.SetCameraPos(
                                new Vector3(node.transform.localPosition.x, node.transform.localPosition.y,
                                    nowCamPos.z));
                        }
                    }
                }
            }

            if (CurrentAreaMap != null)
            {
                var curRoom = BattleHelper.MapContent.GetRoom(CurrentAreaMap.MapDataKey);

                if (curRoom != null && chooseElement.TransferNode != null)
                {
                    var curNode = curRoom.Nodes.Find(o =>
                        o.Data != null && o.Data.GetKey() == chooseElement.TransferNode.NodeKey);
                    if (curNode != null)
                    {
                        await TriggerMapNodeOpts(curNode, EMapTrigger.Select);
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// A marker click selects the matching list entry. The description is refreshed even when no
    /// entry matches.
    /// </summary>
    public async void OnChooseNodeClick(TransferMapNodeData data)
    {
        var targetElement =
            _elements.Find(o => o.TransferNode != null && o.TransferNode.NodeKey == data.NodeKey);
        if (targetElement != null)
        {
            await ChooseMap(targetElement);
            targetElement.SetSelect();
        }

        FreshMapNodeDes(data);
    }

    /// <summary>
    /// Joins the extra descriptions whose checks pass, one per line. The box shows only in transfer
    /// mode and only when there is text.
    /// </summary>
    public void FreshMapNodeDes(TransferMapNodeData data)
    {
        string msg = "";
        for (int i = 0; i < data.ExtraDesList.Count; i++)
        {
            TransferMapDesData desData = data.ExtraDesList[i];
            if (GamePlayEvent.MapEventHelper.IsReach(desData.Checks, BattleHelper.MapHero))
            {
                string des = desData.Des.GetValue();
                msg += des;
                if (i != data.ExtraDesList.Count - 1)
                {
                    msg += "\n";
                }
            }
        }

        Trans_MapNodeDes.gameObject.SetActive(!string.IsNullOrEmpty(msg) && _isTransfer);
        GameHelper.SetLocalization(Text_MapNodeName, data.Name);
        Text_MapNodeDes.text = msg;
    }

    /// <summary>
    /// Sends all node markers back to their pool and empties the list.
    /// </summary>
    public void ClearNode()
    {
        _nodeElements.ForEach(o =>
        {
            o.Clear();
            Pool_MapNode.Recycle(o.transform);
        });
        _nodeElements.Clear();
    }

    #region 点击选择节点和其他事件

    /// <summary>
    /// 选择地图或点击进入
    /// </summary>
    public async Task OnClickChooseBtn(UIMapChooseElement touchElement, bool TriEvent = true)
    {
        if (!_isTransfer && _selectElement == touchElement ||
            (PrefabSingleton<UIShopPanel>.Instance.IsOpen || PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen))
        {
            return;
        }

        var previousElement = _selectElement;
        _selectElement = touchElement;

        #region 是否可前往

        // Enter rules. If the node costs no more than current power, entering is allowed. If it
        // costs more, entering is allowed only when the node was entered before and only the first
        // entry costs power.
        if (_selectElement.MapNode != null)
        {
            if (_selectElement.ConsumePoint > MovePower)
            {
                if (!_enterNames.Contains(_selectElement.MapNode.Key))
                {
                    UpdataEnterBtnState(false);
                }
                else if (_enterNames.Contains(_selectElement.MapNode.Key) && !_selectElement.MapNode.IsRepeatConsume)
                {
                    UpdataEnterBtnState(true);
                }
                else if (_enterNames.Contains(_selectElement.MapNode.Key) && _selectElement.MapNode.IsRepeatConsume)
                {
                    UpdataEnterBtnState(false);
                }
            }
            else
            {
                UpdataEnterBtnState(true);
            }
        }

        #endregion

        // In transfer mode the click only sets the enter button. Highlight, cursor and Select
        // events belong to room-map mode.
        if (_isTransfer)
        {
            return;
        }

        if (previousElement != null)
        {
            previousElement.SwitchToNotState();
        }

        _selectElement.SwitchToSelect();
        UpdataSelectPos();
        UpdataNodeDec();
        if (TriEvent)
        {
            await _RunEvents(EMapTrigger.Select);
        }
    }

    #endregion

    #region 刷新和显示行动力

    /// <summary>
    /// 消耗行动力
    /// </summary>
    public async Task ConsumePower(int consumeNum)
    {
        int nowPower = MovePower;
        nowPower -= consumeNum;

        if (nowPower <= 0)
        {
            nowPower = 0;
        }

        await BattleHelper.MapContent.OnStagePointChange(consumeNum);
        BattleHelper.SetAndSaveMapPower(nowPower);
        UpdatePowerDisplay();
    }

    /// <summary>
    /// 刷新显示行动力
    /// </summary>
    public void UpdatePowerDisplay()
    {
        for (int i = 0; i < _powerElements.Count; i++)
        {
            UIMapPowerElement element = _powerElements[i];
            if (i < MovePower)
            {
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
            }
            else
            {
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.None);
            }
        }
    }

    #endregion

    #region 刷新方法和Click按钮

    /// <summary>
    /// 刷新目标光标显示
    /// </summary>
    public void UpdataSelectPos()
    {
        if (_selectElement != null)
        {
            if (_selectElement.MapNode.UseCustomPoint)
            {
                Trans_PlayerPos.localPosition = _selectElement.MapNode.TarUIPos;
            }
            else
            {
                Vector3 curPos = _selectElement.MapNode.transform.position;
                curPos = curPos * 100;
                curPos.z = 0;
                Trans_PlayerPos.localPosition = curPos;
            }
        }
    }

    /// <summary>
    /// 刷新可用显示
    /// </summary>
    public void UpdataChooleElementPower()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            UIMapChooseElement curElement = _elements[i];
            string key = string.Empty;
            key = curElement.Key;
            bool iconActive = _enterNames.Contains(key);
            curElement.UpdataPowerDisplay(iconActive);
        }
    }

    /// <summary>
    /// Rebuilds the power pips. max is the pip count, and 0 means the module's map MovePower, or 5
    /// if the module config is missing. Pips at or past current power show as used. For example,
    /// max 5 with 3 power gives 3 full and 2 used pips.
    /// </summary>
    public void UpdataMovePowerDisplay(int max = 0)
    {
        ClearPowerElements();

        int movePowerNum = BattleHelper.GetTarMapPower();
        int num = 0;
        if (max != 0)
        {
            num = max;
        }
        else
        {
            var curModule = BattleHelper.CurModule;
            if (curModule != null && curModule.Config != null && curModule.Config.Map != null)
            {
                num = curModule.Config.Map.MovePower;
            }
            else
            {
                Debug.LogError("无法获取到当前模组信息");
                num = 5;
            }
        }

        for (int i = 0; i < num; i++)
        {
            UIMapPowerElement element = Pool_Power.Alloc<UIMapPowerElement>();
            if (i >= movePowerNum)
            {
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Consume);
            }
            else
            {
                element.SwitchPowerSpr(UIMapPowerElement.EPowerState.Complete);
            }

            _powerElements.Add(element);
        }
    }

    /// <summary>
    /// Room-map mode redraws the existing entries and keeps the highlight. Transfer mode rebuilds
    /// the whole current area.
    /// </summary>
    public async void UpdataAllElementDisplay()
    {
        if (!_isTransfer)
        {
            if (IsOpen && _elements != null && _elements.Count > 0)
            {
                for (int i = 0; i < _elements.Count; i++)
                {
                    UIMapChooseElement element = _elements[i];
                    element.Refesh();
                    if (_selectElement == element)
                    {
                        element.SwitchToSelect();
                    }
                }
            }
        }
        else
        {
            if (CurrentAreaMap != null)
            {
                var curRoom = BattleHelper.MapContent.GetRoom(CurrentAreaMap.MapDataKey);
                if (curRoom != null)
                {
                    await FreshMapElements(CurrentAreaMap, curRoom);
                }
            }
        }
    }

    /// <summary>
    /// While the map is locked, a request to enable the button leaves it as it is, so it stays
    /// greyed.
    /// </summary>
    public void UpdataEnterBtnState(bool canTouch)
    {
        if (canTouch)
        {
            if (IsLock)
            {
                return;
            }

            Trans_Grey.gameObject.SetActive(false);
            Button_EnterBtn.interactable = true;
            Button_EnterBtn.GetComponent<Image>().color = Color.white;
            Text_EnterText.color = Color.white;
        }
        else
        {
            Trans_Grey.gameObject.SetActive(true);
            Button_EnterBtn.interactable = false;
            Color32 grey = new Color32(130, 130, 130, 255);
            Button_EnterBtn.GetComponent<Image>().color = grey;
            Text_EnterText.color = grey;
        }
    }

    /// <summary>
    /// #更新地图Node的简述
    /// </summary>
    public void UpdataNodeDec()
    {
        if (_selectElement == null)
        {
            return;
        }

        string descMoneyOncewords = Singleton<LocalizationHandler>.Instance.GetGlobalValue("一次性消耗提示", "");
        string descMoneyMorewods = Singleton<LocalizationHandler>.Instance.GetGlobalValue("多次性消耗提示", "");
        string descFreewords = Singleton<LocalizationHandler>.Instance.GetGlobalValue("不消耗行动力", "");
        string descCorrelativewords = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以去往", "");
        string msg = "";
        MOD_Data_MapNode curNode = _selectElement.MapNode;
        string tittle = string.Empty;
        string name = curNode.NodeName.GetValue();
        switch (curNode.NodeType)
        {
            case EMapNodeType.OrdinaryNode:
                tittle = Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图地点信息", "");
                if (curNode.Consume > 0)
                {
                    string descMsg = string.Empty;
                    if (curNode.IsRepeatConsume)
                    {
                        descMsg = string.Format(descMoneyMorewods, curNode.Consume);
                    }
                    else
                    {
                        descMsg = string.Format(descMoneyOncewords, curNode.Consume);
                    }

                    msg += descMsg;
                }
                else
                {
                    msg += descFreewords;
                }

                msg += "\n";
                if (!curNode.IsRepeatedly)
                {
                    msg += Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图仅可进入一次", "");
                }
                else
                {
                    msg += Singleton<LocalizationHandler>.Instance.GetGlobalValue("地图可重复进入", "");
                }

                break;
            // A move node lists the names of nodes in the next map that pass their display checks.
            // A name equal to this node's own name is left out.
            case EMapNodeType.MoveNode:
                if (!string.IsNullOrEmpty(curNode.NextMapKey))
                {
                    tittle = descCorrelativewords;

                    MOD_Entity_BaseRoom room = BattleHelper.GetTarRoom(curNode.NextMapKey);
                    if (room != null)
                    {
                        if (room.Config != null && room.Config is MapRoomConfig)
                        {
                            List<MOD_Data_MapNode> datas = room.MapNodes;
                            for (int i = 0; i < datas.Count; i++)
                            {
                                var nnode = datas[i];
                                if (nnode != null)
                                {
                                    if (GamePlayEvent.MapEventHelper.IsReach(nnode.DisplayChecks, BattleHelper.MapHero))
                                    {
                                        if (nnode.NodeName.GetValue() != curNode.NodeName.GetValue())
                                        {
                                            msg += nnode.NodeName.GetValue();
                                            msg += "\n";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                break;

            case EMapNodeType.ShopNode:
                tittle = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以购买物品", "");
                if (curNode.Consume > 0)
                {
                    string descMsg = string.Empty;
                    if (curNode.IsRepeatConsume)
                    {
                        descMsg = string.Format(descMoneyMorewods, curNode.Consume);
                    }
                    else
                    {
                        descMsg = string.Format(descMoneyOncewords, curNode.Consume);
                    }

                    msg += descMsg;
                }
                else
                {
                    msg += descFreewords;
                }

                msg += "\n";
                break;
        }

        if (curNode.AddExtraTips != null && !string.IsNullOrEmpty(curNode.AddExtraTips.InputText))
        {
            msg += curNode.AddExtraTips.GetValue();
        }


        Text_PosTitTxt.text = name;
        if (string.IsNullOrEmpty(msg))
        {
            Image_PosInfoBg.gameObject.SetActive(false);
            Trans_DefaultPosInfo.gameObject.SetActive(true);
            Text_PosTarTxt.gameObject.SetActive(false);
        }
        else
        {
            Image_PosInfoBg.gameObject.SetActive(true);
            Trans_DefaultPosInfo.gameObject.SetActive(false);
            Text_PosTarTxt.gameObject.SetActive(true);
            Text_PosTarTxt.text = tittle;
            Text_PosTarInfoTxt.text = msg;
        }
    }

    #endregion

    #region 点击进入按钮

    /// <summary>
    /// Enters the selected node. _clickEnter blocks repeat clicks while the awaited steps run. It
    /// is cleared when the panel stays open, and Close() clears it otherwise.
    /// </summary>
    public async void EnterClick()
    {
        if (PrefabSingleton<UIShopPanel>.Instance.IsOpen || PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen ||
            _clickEnter)
        {
            return;
        }

        if (_selectElement == null)
        {
            return;
        }

        if (IsLock)
        {
            return;
        }

        if (!Button_EnterBtn.interactable)
        {
            return;
        }

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);
        _clickEnter = true;
        if (!_isTransfer)
        {
            MOD_Data_MapNode selectNode = _selectElement.MapNode;
            EnterNodeName = selectNode.Key;
            if (_saveData != null)
            {
                _saveData.LastNodeName = EnterNodeName;
            }

            //行动力消耗
            if (selectNode.Consume > 0)
            {
                int consume = selectNode.Consume;
                if (_enterNames != null && _enterNames.Contains(selectNode.Key))
                {
                    if (selectNode.IsRepeatConsume)
                    {
                        await ConsumePower(consume);
                    }
                }
                else
                {
                    await ConsumePower(consume);
                }
            }

            if (_enterNames != null && !_enterNames.Contains(selectNode.Key))
            {
                _enterNames.Add(selectNode.Key);
            }

            // Enter options run after power is paid and the entry is saved, and before the room
            // change.
            await _RunEvents(EMapTrigger.Enter);

            if (_selectElement.MapNode != null && _selectElement.MapNode.EnterRoomOpt != null &&
                !string.IsNullOrEmpty(_selectElement.MapNode.EnterRoomOpt.RoomKey))
            {
                // _checkClose lets Update close the panel once the hero is in a different active
                // room.
                _checkClose = true;
                await _selectElement.MapNode.EnterRoomOpt.Run(BattleHelper.MapHero);
                Close(true);
            }
            else
            {
                _checkClose = true;
                UpdataAllElementDisplay();
                UpdataMovePowerDisplay(0);
                UpdataChooleElementPower();
                // Moves the cursor far off screen while nothing is selected.
                Trans_PlayerPos.position = Vector3.one * 100000;
                if (_selectElement != null)
                {
                    _selectElement.SwitchToNotState();
                }

                _selectElement = null;
                _clickEnter = false;
            }
        }
        else
        {
            if (_selectElement.TransferNode != null)
            {
                if (CurrentAreaMap != null)
                {
                    var curRoom = BattleHelper.MapContent.GetRoom(CurrentAreaMap.MapDataKey);
                    if (curRoom != null)
                    {
                        var curNode = curRoom.Nodes.Find(o =>
                            o.Data.GetKey() == _selectElement.TransferNode.NodeKey);
                        if (curNode != null)
                        {
                            await TriggerMapNodeOpts(curNode, EMapTrigger.Enter);
                        }
                    }
                }

                var nodeData = _selectElement.TransferNode;

                // A node bound to an existing sub-area opens that area inside the panel. This
                // costs no power.
                if (!string.IsNullOrEmpty(nodeData.BindArea) &&
                    BattleHelper.CurModule.Config.TransferMap.GetMap(nodeData.BindArea) != null)
                {
                    var map = BattleHelper.CurModule.Config.TransferMap.GetMap(nodeData.BindArea);
                    CurrentAreaMap = map;
                    await EnterMapNode(map);
                }
                else if (nodeData.EnterRoomOpt != null && !string.IsNullOrEmpty(nodeData.EnterRoomOpt.RoomKey))
                {
                    EnterNodeName = nodeData.NodeKey;

                    if (_saveData != null)
                    {
                        _saveData.LastNodeName = EnterNodeName;
                    }

                    //行动力消耗
                    MOD_Entity_Node tarEntity = _selectElement.EntityNode;
                    if (tarEntity != null)
                    {
                        if (tarEntity.CurrentRecordData != null)
                        {
                            if (tarEntity.CurrentRecordData.MapPowerData != null)
                            {
                                var mapPowerData = tarEntity.CurrentRecordData.MapPowerData;
                                if (mapPowerData.Consume > 0)
                                {
                                    int consume = mapPowerData.Consume;
                                    if (_enterNames != null && _enterNames.Contains(nodeData.NodeKey))
                                    {
                                        if (mapPowerData.IsRepeatConsume)
                                        {
                                            await ConsumePower(consume);
                                        }
                                    }
                                    else
                                    {
                                        await ConsumePower(consume);
                                    }
                                }
                            }
                        }
                    }

                    if (_enterNames != null && !_enterNames.Contains(nodeData.NodeKey))
                    {
                        _enterNames.Add(nodeData.NodeKey);
                    }

                    await nodeData.EnterRoomOpt.Run(BattleHelper.MapHero);

                    Close(true);

                    PrefabSingleton<UICluePanel>.Instance.Close();
                }
            }

            _checkClose = true;
            _selectElement = null;
            _clickEnter = false;
        }
    }

    #endregion

    #region 运行事件模块(脚本执行)

    /// <summary>
    /// Runs the selected map node's options of the given trigger type, one after another in list
    /// order.
    /// </summary>
    private async Task _RunEvents(EMapTrigger eType)
    {
        List<MapOptionsData> triDatas = _selectElement.MapNode.OptionsDatas;
        if (triDatas == null || triDatas.Count <= 0)
        {
            return;
        }

        for (var index = 0; index < triDatas.Count; index++)
        {
            var curData = triDatas[index];
            if (curData.EType == eType)
            {
                await _RunOptions(curData, eType);
            }
        }
    }

    /// <summary>
    /// The checks run with no target here. TriggerMapNodeOpts passes the node instead.
    /// </summary>
    private async Task _RunOptions(MapOptionsData data, EMapTrigger eType)
    {
        if (GamePlayEvent.MapEventHelper.IsReach(data.Checks, null))
        {
            for (int i = 0; i < data.Options.Count; i++)
            {
                await data.Options[i].Enter(BattleHelper.MapHero);
            }
        }
    }


    /// <summary>
    /// Runs the options of the given trigger type on a scene node, each only if its checks pass for
    /// that node. Each one is awaited before the next starts.
    /// </summary>
    public async Task TriggerMapNodeOpts(MOD_Entity_Node mapNode, EMapTrigger eMapTrigger)
    {
        if (mapNode == null)
        {
            return;
        }

        MOD_Data_MapNode mapData = mapNode.GetMapData();
        if (mapData != null)
        {
            if (mapData.OptionsDatas != null)
            {
                for (int i = 0; i < mapData.OptionsDatas.Count; i++)
                {
                    if (mapData.OptionsDatas[i].EType == eMapTrigger &&
                        GamePlayEvent.MapEventHelper.IsReach(mapData.OptionsDatas[i].Checks, mapNode))
                    {
                        await BattleHelper.TriggerOpts(mapData.OptionsDatas[i].Options, mapNode);
                    }
                }
            }
        }
    }

    #endregion

    #region 关闭大地图

    /// <summary>
    /// 按下ESC关闭大地图
    /// </summary>
    public void Close(bool activeMapPanel = true)
    {
        if (!IsOpen)
        {
            return;
        }

        _leaveRoom = null;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        CurrentlRoom = null;
        _checkClose = false;
        _clickEnter = false;
        IsOpen = false;
        if (activeMapPanel && PrefabSingleton<UIMapPanel>.HasInstance)
        {
            PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);
        }

        Button_EnterBtn.onClick.RemoveAllListeners();

        //播放动画
        Anim.SetBool("Display", false);
        Anim.Play("Hide", 0, 0);

        Trans_MapRoot.gameObject.SetActive(false);
        OriginalRoom = null;
        OriginalPos = new Vector3(0, 0, 0);
        ClearPowerElements();
        ClearElements();
        ClearNode();
    }

    #endregion

    #region 选择框是否可显示

    /// <summary>
    /// False only while a game instance exists and the hero's control is disabled. LateUpdate hides
    /// the side panel and description box while it is false.
    /// </summary>
    public bool ActiveRightSelectPanel
    {
        get
        {
            if (Singleton<GameWorld>.HasInstance &&
                Singleton<GameWorld>.Instance.GameInstance != null &&
                BattleHelper.MapHero != null && BattleHelper.MapHero.IsEnableControl == false)
            {
                return false;
            }

            return true;
        }
    }

    #endregion

    private void ClearElements()
    {
        if (_elements != null)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                var element = _elements[i];
                element.SwitchToNotState();
                element.Clear();
                Pool_Choose.Recycle(element.transform);
            }

            _elements.Clear();
        }
    }

    private void ClearPowerElements()
    {
        if (_powerElements != null)
        {
            for (int i = 0; i < _powerElements.Count; i++)
            {
                Pool_Power.Recycle(_powerElements[i].transform);
            }
        }

        // Clears the list even when nothing was recycled. This relies on Initialize having created
        // the list.
        _powerElements.Clear();
    }

    /// <summary>
    /// Gets this map's record under key + "_BigMap", creating and storing it on first use. For
    /// example, "Town" is stored as "Town_BigMap".
    /// </summary>
    public BaseSaveRecordData GetMapRecordData(string mapKey)
    {
        string key = mapKey + "_BigMap";
        if (BattleHelper.Record.AllUnitSaveRecordMap.ContainsKey(key))
        {
            return BattleHelper.Record.AllUnitSaveRecordMap[key];
        }

        BaseSaveRecordData mapRecord = new BaseSaveRecordData();
        BattleHelper.Record.AllUnitSaveRecordMap.Add(key, mapRecord);
        return mapRecord;
    }

    #region 移动地图

    private Camera _mainCamera;
    private CinemachineVirtualCamera _virtualCamera;
    private CinemachineBrain _cinemachineBrain;
    private bool _isDragging;
    private Vector3 _dragOrigin;

    private string _lastNodeKey;

    /// <summary>
    /// Drags the map camera with the left mouse button when the press is not over UI. The
    /// Cinemachine brain and virtual camera are turned off during the drag, so they don't undo the
    /// manual moves.
    /// </summary>
    public async void MoveMap()
    {
        if (_mainCamera == null)
        {
            return;
        }

        if (_virtualCamera == null)
        {
            return;
        }

        if (_cinemachineBrain == null)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) && EventSystem.current != null && !EventSystem.current.IsPointerOverGameObject())
        {
            _isDragging = true;
            _dragOrigin = _mainCamera.ScreenToWorldPoint(Input.mousePosition);
            _cinemachineBrain.enabled = false;
            _virtualCamera.enabled = false;
            _virtualCamera.Follow = Trans_VirPoint;
        }

        if (Input.GetMouseButton(0) && _isDragging)
        {
            Vector3 currentMousePos = _mainCamera.ScreenToWorldPoint(Input.mousePosition);

            // The grab point stays fixed in world space while the camera moves. The same world
            // point therefore stays under the cursor.
            Vector3 move = _dragOrigin - currentMousePos;

            _mainCamera.transform.position += move;

            _virtualCamera.transform.position += move;
        }

        if (Input.GetMouseButtonUp(0) && _isDragging)
        {
            _isDragging = false;
            // The follow target is placed where the drag ended. After a frame, the virtual
            // camera's previous state is dropped, so Cinemachine takes up the new spot without
            // blending back.
            Trans_VirPoint.position = _virtualCamera.transform.position;
            //等待最终位置稳定
            await new WaitForEndOfFrame();
            _virtualCamera.PreviousStateIsValid = false;
            _cinemachineBrain.enabled = true;
            _virtualCamera.enabled = true;
        }
    }

    #endregion

    /// <summary>
    /// In room-map mode, after an entry the panel closes itself once an active room other than this
    /// map's room is open.
    /// </summary>
    private void Update()
    {
        MoveMap();
        CheckIsUpdateNode();
        if (!_isTransfer)
        {
            if (_checkClose && BattleHelper.WorldContent != null)
            {
                if (BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom.IsActive)
                {
                    if (!string.IsNullOrEmpty(_curRoomKey) && BattleHelper.Record != null && _curRoomKey == BattleHelper.Record.CurrentActiveRoomKey)
                    {
                        return;
                    }

                    Close();
                }
            }
        }
    }

    /// <summary>
    /// Keeps the side panel's animator and the description box in step with whether the hero can be
    /// controlled.
    /// </summary>
    private void LateUpdate()
    {
        if (IsOpen)
        {
            if (Anim.GetBool("Display") != ActiveRightSelectPanel)
            {
                if (ActiveRightSelectPanel)
                {
                    Anim.SetBool("Display", true);
                }
                else
                {
                    Anim.SetBool("Display", false);
                    Anim.Play("Hide", 0, 0);
                }
            }

            if (Trans_MapNodeDes.gameObject.activeSelf && Trans_DesContent.gameObject.activeSelf != ActiveRightSelectPanel)
            {
                if (ActiveRightSelectPanel)
                {
                    Trans_DesContent.gameObject.SetActive(true);
                }
                else
                {
                    Trans_DesContent.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame in room-map mode. It rebuilds the list when the set of visible branch nodes
    /// changes in count or keys.
    /// </summary>
    private void CheckIsUpdateNode()
    {
        if (ShowMap == null || !IsOpen || _isTransfer)
        {
            return;
        }

        if (_showNodes == null)
        {
            _showNodes = new List<string>();
        }
        var tmpShowNodes = ShowMap.GetBranchMapNode();
        List<string> tmpNodeKeys = new List<string>();
        tmpShowNodes.ForEach(o => tmpNodeKeys.Add(o.Key));
        if (tmpNodeKeys.Count != _showNodes.Count)
        {
            UpdateNode(tmpShowNodes);
            return;
        }

        for (var index = 0; index < tmpNodeKeys.Count; index++)
        {
            string tKey = tmpNodeKeys[index];
            if (!_showNodes.Contains(tKey))
            {
                UpdateNode(tmpShowNodes);    
                return;
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from the new node set. It reselects the last entered node, or the start
    /// node, the same way Open does.
    /// </summary>
    private void UpdateNode(List<MOD_Data_MapNode> tarNodes)
    {
        if (_selectElement != null)
        {
            _selectElement = null;
        }
        
        ClearElements();
        _showNodes.Clear();
        for (int i = 0; i < tarNodes.Count; i++)
        {
            MOD_Data_MapNode node = tarNodes[i];
            _showNodes.Add(node.Key);
            UIMapChooseElement element = Pool_Choose.Alloc<UIMapChooseElement>();
            element.Refesh(node);
            if (string.IsNullOrEmpty(_saveData.LastNodeName))
            {
                if (node.IsStartNode)
                {
                    OnClickChooseBtn(element, false);
                }
            }
            else
            {
                if (node.Key == _saveData.LastNodeName)
                {
                    OnClickChooseBtn(element, false);
                }
            }

            _elements.Add(element);
        }
    }

    /// <summary>
    /// The fields are found by path before base.Awake, so the prefab hierarchy must keep these
    /// exact names.
    /// </summary>
    protected override void Awake()
    {
        Pool_Choose = gameObject.transform.Find("Pool_Choose").GetComponent<FastPrefabPool>();
        Pool_Power = gameObject.transform.Find("Pool_Power").GetComponent<FastPrefabPool>();
        Pool_MapNode = gameObject.transform.Find("Pool_MapNode").GetComponent<FastPrefabPool>();
        Trans_MapRoot = gameObject.transform.Find("Trans_MapRoot").GetComponent<Transform>();
        Trans_MapPrefabRoot = gameObject.transform.Find("Trans_MapRoot/Trans_MapPrefabRoot").GetComponent<Transform>();
        Trans_MapUI = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI").GetComponent<Transform>();
        Trans_Transfer = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_Transfer").GetComponent<Transform>();
        Trans_VirPoint = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_Transfer/Trans_VirPoint").GetComponent<Transform>();
        Trans_SelectPanel = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel").GetComponent<Transform>();
        Image_BtnsBg = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg").GetComponent<Image>();
        Trans_Title = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_Title").GetComponent<Transform>();
        Text_Title = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_Title/Text_Title").GetComponent<Text>();
        Button_Title = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_Title/Button_Title").GetComponent<Button>();
        Trans_SubtitleTitle = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_SubtitleTitle").GetComponent<Transform>();
        Text_SubtitleTile = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_SubtitleTitle/Text_SubtitleTile").GetComponent<Text>();
        Button_SubtitleTile = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Title/Trans_SubtitleTitle/Button_SubtitleTile").GetComponent<Button>();
        ScrollView_Choose = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/ScrollView_Choose").GetComponent<ScrollRect>();
        Text_PowerTip = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Text_PowerTip").GetComponent<Text>();
        Trans_PowerContent = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Trans_PowerContent").GetComponent<Transform>();
        Button_EnterBtn = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Button_EnterBtn").GetComponent<Button>();
        Text_EnterText = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Button_EnterBtn/Text_EnterText").GetComponent<Text>();
        Trans_Grey = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Button_EnterBtn/Trans_Grey").GetComponent<Transform>();
        Text_GreyEnterText = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Button_EnterBtn/Trans_Grey/Text_GreyEnterText").GetComponent<Text>();
        Image_EnterFrame = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Button_EnterBtn/Image_EnterFrame").GetComponent<Image>();
        Trans_Lock = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Trans_Lock").GetComponent<Transform>();
        Text_Lock = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Image_BtnsBg/Trans_Lock/Text_Lock").GetComponent<Text>();
        Trans_MapDes = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Trans_MapDes").GetComponent<Transform>();
        Text_MapDes = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_SelectPanel/Trans_MapDes/Text_MapDes").GetComponent<Text>();
        Trans_PlayerPos = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos").GetComponent<Transform>();
        Image_PlayerPos = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Image_PlayerPos").GetComponent<Image>();
        Trans_PosInfoContent = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent").GetComponent<Transform>();
        Image_PosInfoBg = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Image_PosInfoBg").GetComponent<Image>();
        Text_PosTarInfoTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Image_PosInfoBg/Text_PosTarInfoTxt").GetComponent<Text>();
        Trans_DefaultPosInfo = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Trans_DefaultPosInfo").GetComponent<Transform>();
        Text_PosTitTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Text_PosTitTxt").GetComponent<Text>();
        Text_PosTarTxt = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_PlayerPos/Trans_PosInfoContent/Text_PosTarTxt").GetComponent<Text>();
        Button_Return = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Button_Return").GetComponent<Button>();
        Trans_MapNodeDes = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_MapNodeDes").GetComponent<Transform>();
        Trans_DesContent = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_MapNodeDes/Trans_DesContent").GetComponent<Transform>();
        Text_MapNodeName = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_MapNodeDes/Trans_DesContent/Text_MapNodeName").GetComponent<Text>();
        Text_MapNodeDes = gameObject.transform.Find("Trans_MapRoot/Trans_MapUI/Trans_MapNodeDes/Trans_DesContent/Text_MapNodeDes").GetComponent<Text>();
        base.Awake();
    }
}
