/*
 * Places a marker over one node of a room's 3D scene, showing the room name, an optional cover
 * sprite, a tip icon when tasks point to it, and a hidden task description. Fresh binds the node
 * and collects the TaskNodeConfigs whose GuideRooms name the node's room. When the node has no
 * room but binds an area, it collects them from every room reachable in that area, recursing
 * through GetAllNodeRoom. Fresh then loads the cover, decides visibility from the room's node
 * display checks, and builds the description text. Each LateUpdate, FreshNodePos projects the
 * node's world position through the room camera into canvas space and eases the marker toward it.
 */
using GamePlayEvent;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MOD;

public class UIMapNodeElement : MonoBehaviour
{
    public TransferMapNodeData Node;
    public List<TaskNodeConfig> Configs;//占用这个节点的任务
    public UnityEngine.Events.UnityAction<TransferMapNodeData> ClickCallBack;
    public CanvasGroup Group;
    public MOD_Data_MapNode NodeData;

    /// <summary>
    /// Fresh caches these references for FreshNodePos. _roomCamera is assigned only when the room
    /// contains matching node data.
    /// </summary>
    private RectTransform _canvasRect;
    private RectTransform _rectTransform;
    private Camera _uiCamera;
    private Camera _roomCamera;

    public Animator Anim_Content;
    public Image Image_BG;
    public Image Image_Cover;
    public Image Image_Tip;
    public UIImageSwitch ImageSwitch_RoomName;
    public Text Text_RoomName;
    public Transform Trans_TaskContent;
    public Text Text_Des;
    public Button Button_Node;


    public void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG = gameObject.transform.Find("Anim_Content/Image_BG").GetComponent<Image>();
        Image_Cover = gameObject.transform.Find("Anim_Content/Image_Cover").GetComponent<Image>();
        Image_Tip = gameObject.transform.Find("Anim_Content/Image_Tip").GetComponent<Image>();
        ImageSwitch_RoomName = gameObject.transform.Find("Anim_Content/ImageSwitch_RoomName").GetComponent<UIImageSwitch>();
        Text_RoomName = gameObject.transform.Find("Anim_Content/ImageSwitch_RoomName/Text_RoomName").GetComponent<Text>();
        Trans_TaskContent = gameObject.transform.Find("Anim_Content/Trans_TaskContent").GetComponent<Transform>();
        Text_Des = gameObject.transform.Find("Anim_Content/Trans_TaskContent/Text_Des").GetComponent<Text>();
        Button_Node = gameObject.transform.Find("Anim_Content/Button_Node").GetComponent<Button>();
    }

    public async void Fresh(BattleRoom mapRoom, TransferMapNodeData node, List<TaskNodeConfig> nodeList, UnityEngine.Events.UnityAction<TransferMapNodeData> clickCallBack)
    {
        // Marker positions are computed in the local space of the parent of the panel's
        // Trans_MapRoot.
        _canvasRect = PrefabSingleton<UIMapViewPanel>.Instance.Trans_MapRoot.parent.GetComponent<RectTransform>();
        _rectTransform = transform.GetComponent<RectTransform>();
        _uiCamera = PrefabSingleton<UIRoot>.Instance.UICamera;

        ClickCallBack = clickCallBack;
        Node = node;
        Button_Node.onClick.RemoveAllListeners();
        Button_Node.onClick.AddListener(() =>
        {
            ClickCallBack?.Invoke(Node);
        }
        );

        // Configs is rebuilt on each Fresh. A non-empty RoomKey takes precedence over BindArea.
        Configs = new List<TaskNodeConfig>();
        if (!string.IsNullOrEmpty(Node.RoomKey))
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                TaskNodeConfig config = nodeList[i];

                for (int j = 0; j < config.GuideRooms.Count; j++)
                {
                    TaskRoomTipData roomTipData = config.GuideRooms[j];

                    // A GuideRoom entry matches when its room key equals the node's and its
                    // display checks pass or are absent. The break adds each config at most once
                    // per room. An entry whose checks fail does not block a later entry of the
                    // same config for that room.
                    if (roomTipData.RoomKey == Node.RoomKey)
                    {
                        //找到该节点
                        bool isMatching = false;
                        if (roomTipData.DisplayChecks != null)
                        {
                            if (MapEventHelper.IsReach(roomTipData.DisplayChecks, BattleHelper.MapHero))
                            {
                                isMatching = true;
                            }
                        }
                        else
                        {
                            isMatching = true;
                        }

                        if (isMatching)
                        {
                            Configs.Add(config);
                            break;
                        }
                    }
                }
            }
        }else if (!string.IsNullOrEmpty(Node.BindArea)){
            //存在绑定地图
            BaseMapNodeData area = BattleHelper.CurModule.TransferMapConfig.GetMap(Node.BindArea);

            if (area != null)
            {
                GetAllNodeRoom(area, nodeList);
            }
        }
        Sprite image = null;
        if (node.NodeReference != null)
        {
            // The sprite is set only through the load callback. If the load never supplies one,
            // image stays null and the plain background is shown.
            await ResourceLibraryHelper.GetResLoad(node.NodeReference, (Sprite o) =>
            {
                image = o;
            });
        }

        if (node.Name != null)
        {
            GameHelper.SetLocalization(Text_RoomName, node.Name);
        }


        Image_BG.gameObject.SetActive(image == null);
        Image_Cover.gameObject.SetActive(image != null);
        if (image != null)
        {
            Image_Cover.sprite = image;
        }

        bool display = false;
        if (mapRoom != null)
        {
            MOD_Data_MapNode mapNode = mapRoom.RoomEntity.MapNodes.Find(o => o.Key == node.NodeKey);
            NodeData = mapNode;

            MOD_Entity_Node nodeData = mapRoom.Nodes.Find(o => o.Data.Key == node.NodeKey);
            if (mapNode != null)
            {
                _roomCamera = mapRoom.RoomEntity.Cam;
                // Visibility is judged against the runtime node entity, so a room with no node
                // under this key keeps the marker hidden.
                display = MapEventHelper.IsReach(mapNode.DisplayChecks, nodeData);
            }
            else
            {
                display = false;
            }
        }
        gameObject.SetActive(display);
        // Positions the marker right away instead of waiting for the first LateUpdate.
        FreshNodePos();

        // The tip icon appears when at least one task targets this node or its bound area.
        Image_Tip.gameObject.SetActive(Configs != null && Configs.Count > 0);
        // The description always starts closed. ActiveTaskDes opens it.
        Trans_TaskContent.gameObject.SetActive(false);

        FreshTaskDes();
    }
    /// <summary>
    /// Walks an area's nodes, recursing into each nested BindArea. Leaf rooms are matched as in
    /// Fresh. Results are appended to Configs, so a config matched in several rooms is added once
    /// per room.
    /// </summary>
    public void GetAllNodeRoom(BaseMapNodeData area, List<TaskNodeConfig> nodeList)
    {
        for (int i = 0; i < area.NodeList.Count; i++)
        {
            TransferMapNodeData node = area.NodeList[i];

            if (node != null)
            {
                if (!string.IsNullOrEmpty(node.BindArea))
                {
                    //存在绑定地图
                    BaseMapNodeData bindArea = BattleHelper.CurModule.TransferMapConfig.GetMap(node.BindArea);
                    // GetMap may return null for an unknown key; such an area is skipped.
                    if (bindArea != null)
                    {
                        GetAllNodeRoom(bindArea, nodeList);
                    }
                }
                else
                {
                    for (int j = 0; j < nodeList.Count; j++)
                    {
                        TaskNodeConfig config = nodeList[j];

                        for (int k = 0; k < config.GuideRooms.Count; k++)
                        {
                            TaskRoomTipData roomTipData = config.GuideRooms[k];

                            if (roomTipData.RoomKey == node.RoomKey)
                            {
                                //找到该节点
                                bool isMatching = false;
                                if (roomTipData.DisplayChecks != null)
                                {
                                    if (MapEventHelper.IsReach(roomTipData.DisplayChecks, BattleHelper.MapHero))
                                    {
                                        isMatching = true;
                                    }
                                }
                                else
                                {
                                    isMatching = true;
                                }

                                if (isMatching)
                                {
                                    Configs.Add(config);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void FreshTaskDes()
    {
        // Builds the room names of the bound area, one per line, followed by one "-" line per
        // task. For example, rooms A and B with task T give "A", "B", "-T" on three lines.
        string des = "";
        if (!string.IsNullOrEmpty(Node.BindArea))
        {
            // The area is found by MapDataKey in the config's List rather than through GetMap.
            BaseMapNodeData baseMap = BattleHelper.CurModule.TransferMapConfig.List.Find(o => o.MapDataKey == Node.BindArea);
            if (baseMap != null)
            {
                for (int j = 0; j < baseMap.NodeList.Count; j++)
                {
                    TransferMapNodeData areaNode = baseMap.NodeList[j];

                    if (areaNode != null && !string.IsNullOrEmpty(areaNode.RoomKey))
                    {
                        BattleRoom room = BattleHelper.MapContent.GetRoom(areaNode.RoomKey);
                        if (room != null && room.RoomEntity != null && room.RoomEntity.Config != null && room.RoomEntity.Config.Localization_RoomName != null)
                        {
                            des += room.RoomEntity.Config.Localization_RoomName.GetValue();
                            if (j != baseMap.NodeList.Count - 1)
                            {
                                des += "\n";
                            }
                        }
                    }
                }
            }
        }

        // Text_Des is written only when Configs is non-null; Fresh always creates that list before
        // calling here.
        if (Configs != null)
        {
            if (Configs.Count > 0 && !string.IsNullOrEmpty(des))
            {
                des += "\n";
            }
            for (int i = 0; i < Configs.Count; i++)
            {
                TaskNodeConfig taskNode = Configs[i];

                des += "-";
                des += taskNode.NodeName.GetValue();
                if (i != Configs.Count - 1)
                {
                    des += "\n";
                }
            }

            Text_Des.text = des;
        }
    }
    public void ActiveTaskDes(bool active)
    {
        // An empty description is never opened, but closing is always allowed.
        if (active && string.IsNullOrEmpty(Text_Des.text))
        {
            return;
        }
        Trans_TaskContent.gameObject.SetActive(active);
    }


    public void PlayAnim()
    {
        Anim_Content.enabled = true;
    }

    public async void FreshNodePos()
    {
        // Yields once, so the position work runs on a later continuation rather than inside Fresh
        // or LateUpdate itself.
        await Task.Yield();

        if (gameObject.activeInHierarchy)
        {
            if (NodeData != null)
            {
                if (_canvasRect != null && _uiCamera != null && _rectTransform != null)
                {
                    // _roomCamera is not in the null check but is assigned in Fresh together with
                    // NodeData.
                    Vector3 screenPos = _roomCamera.WorldToScreenPoint(NodeData.transform.position);
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    _canvasRect,
                    screenPos,
                    _uiCamera,
                    out Vector2 localPos
                );
                    if (_rectTransform.anchoredPosition != localPos)
                    {
                        // Closes a fraction of the gap each frame. With a lerp speed of 10 and a
                        // frame time of 0.016 seconds, the marker moves 16% of the remaining
                        // distance.
                        _rectTransform.anchoredPosition = Vector2.Lerp(_rectTransform.anchoredPosition, localPos, Time.deltaTime * PrefabSingleton<UIMapViewPanel>.Instance.MapNodeLerpSpeed);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Runs every frame, so the marker follows camera or node movement made earlier in the frame.
    /// </summary>
    private void LateUpdate()
    {
        FreshNodePos();
    }



    public void Clear()
    {
        Anim_Content.enabled = false;
        // Resets the marker for reuse: the animation is stopped, the group is fully opaque, and
        // the description is empty.
        Group.alpha = 1;
        Text_Des.text = "";
    }
}
