/*
 * Opens a module editing scene, finds its UIMeshMapEditorPanel, mirrors that panel's room
 * transform hierarchy into a tree view, and draws a property editor on the right for whichever
 * tree item is selected. Every tree node keeps its Transform in Item.Tag, so tree selection
 * resolves straight back to the scene object. _curSelectTrs and _curSelectItem are set on
 * selection and read by the right-click menu actions. Those actions create or delete GameObjects
 * and add or remove the matching tree nodes, which keeps the tree and the scene in step. Menu
 * buttons come from a pool and are tracked in MenuBtns until the menu closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 规则模块编辑面板
///
/// 规则模块编辑页面
///
/// </summary>
[ResourceConfig("UI/Prefabs/UIModuleEditorPanel/UIModuleEditorPanel")]
public class UIModuleEditorPanel : PrefabSingleton<UIModuleEditorPanel>
{
    /// <summary>
    /// Read by OnKeyDownEscape, which closes the panel only while this is true; Close resets it to
    /// false.
    /// </summary>
    public bool                           IsOpen       = false;                                                // 是否开启
    /// <summary>
    /// Set true while the pointer is over the tree area, and set false on exit or when the menu
    /// closes.
    /// </summary>
    public bool                           CanOpenMenu  = false;                                                // 是否能开启右键菜单
    public ModuleConfig                   Config;                                                              // 模块配置
    public UIMeshMapEditorPanel           MeshMap;                                                             // 网格地图编辑面板
    /// <summary>
    /// Holds every button allocated through GetMenuBtn. Clear returns each one to Pool_MenuBtn, so
    /// the list must match exactly the buttons currently shown.
    /// </summary>
    public List<UIModMenuBtnElement>      MenuBtns = new List<UIModMenuBtnElement>();                          // 菜单列表

    public FastPrefabPool                 Pool_TableName;                                                      // 对象池 名字背
    public FastPrefabPool                 Pool_TableContent;                                                   // 对象池 属性
    public FastPrefabPool                 Pool_MenuBtn;                                                        // 对象池 菜单按钮
    public Animator                       Anim_Content;                                                        // 动画组件
    public ScrollRect                     ScrollView_TopMenu;                                                  // 滚动组件
    public Button                         Button_RoomEditor;                                                   // 房间编辑器  
    public Text                           Text_RoomEditor;                                                     // 房间编辑器文本
    public Button                         Button_ModuleInfo;                                                   // 模块信息
    public Text                           Text_ModuleInfo;                                                     // 模块信息文本
    public Button                         Button_ModuleRecord;                                                 // 模块记录
    public Text                           Text_ModuleRecord;                                                   // 模块记录文本
    public Button                         Button_SaveEditor;                                                   // 保存编辑
    public Text                           Text_SaveInfo;                                                       // 保存编辑
    public TreeView                       TreeView_Hierarchy;                                                  // 树形图
    public Transform                      Trans_RightContent;                                                  // 中间内容
    public Button                         Button_Return;                                                       // 返回按钮
    public Button                         Button_CloseMenu;                                                    // 点外面关闭菜单按钮
    public Transform                      Trans_RightMenu;                                                     // 右键菜单位置

    private UI_VE_Accordion               _eleAccordion;                                                       // 手风琴
    private UI_VE_Accordion_Content       _eleContent;                                                         // UI容器
    /// <summary>
    /// Set together with _curSelectItem on selection. Menu actions parent new objects under this
    /// transform and add tree nodes under _curSelectItem.Node, so both must refer to the same node.
    /// The delete actions reset both to null.
    /// </summary>
    private Transform                     _curSelectTrs;                                                       // 当前选中的对象
    private TreeViewComponent             _curSelectItem;                                                      // 当前选中的对象
    private EventTrigger                  _treeTrigger;                                                        // 事件触发器
    /// <summary>
    /// The tree item under the pointer, set on item enter and cleared on exit, so a right-click can
    /// act on the hovered item.
    /// </summary>
    private ListViewItem                  _enterItem;                                                          // 当前进入的对象
    private bool                          _FirstDraw       = false;

    /// <summary>
    /// Resolves every reference by fixed child paths before base.Awake runs. If a path in the
    /// prefab is renamed, Find returns null and the following GetComponent call throws.
    /// </summary>
    protected override void Awake()
    {
        Pool_TableName      = gameObject.transform.Find("Pool_TableName").GetComponent<FastPrefabPool>();
        Pool_TableContent   = gameObject.transform.Find("Pool_TableContent").GetComponent<FastPrefabPool>();
        Pool_MenuBtn        = gameObject.transform.Find("Pool_MenuBtn").GetComponent<FastPrefabPool>();
        Anim_Content        = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        ScrollView_TopMenu  = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu").GetComponent<ScrollRect>();
        Button_RoomEditor   = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_RoomEditor").GetComponent<Button>();
        Text_RoomEditor     = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_RoomEditor/Text_RoomEditor").GetComponent<Text>();
        Button_ModuleInfo   = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_ModuleInfo").GetComponent<Button>();
        Text_ModuleInfo     = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_ModuleInfo/Text_ModuleInfo").GetComponent<Text>();
        Button_ModuleRecord = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_ModuleRecord").GetComponent<Button>();
        Text_ModuleRecord   = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_ModuleRecord/Text_ModuleRecord").GetComponent<Text>();
        Button_SaveEditor   = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_SaveEditor").GetComponent<Button>();
        Text_SaveInfo       = gameObject.transform.Find("Anim_Content/ScrollView_TopMenu/Viewport/Content/Button_SaveEditor/Text_SaveInfo").GetComponent<Text>();
        TreeView_Hierarchy  = gameObject.transform.Find("Anim_Content/Content/LeftContent/TreeView_Hierarchy").GetComponent<TreeView>();
        Trans_RightContent  = gameObject.transform.Find("Anim_Content/Content/Trans_RightContent").GetComponent<Transform>();
        Button_Return       = gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        Button_CloseMenu    = gameObject.transform.Find("Button_CloseMenu").GetComponent<Button>();
        Trans_RightMenu     = gameObject.transform.Find("Trans_RightMenu").GetComponent<Transform>();
        base.Awake();
    }

    /// <summary>
    /// Hides the content, wires the tree hover trigger, and routes the return button to the same
    /// close path as Escape. RemoveAllListeners first keeps a single handler if this runs again.
    /// </summary>
    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);

        // 添加事件触发
        _treeTrigger = TreeView_Hierarchy.GetComponent<EventTrigger>();
        _RegisterEventTrigger();

        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });
    }

    /// <summary>
    /// Removes the trigger entries and tree listeners that Initialize and the open methods added.
    /// </summary>
    protected override void Uninitialize()
    {
        _treeTrigger.triggers.Clear();
        TreeView_Hierarchy.OnSelect.RemoveAllListeners();
        TreeView_Hierarchy.InstancesEvents.PointerEnter.RemoveAllListeners();
        TreeView_Hierarchy.InstancesEvents.PointerExit.RemoveAllListeners();
    }
    /// <summary> 注册鼠标进入和退出事件 </summary>
    private void _RegisterEventTrigger()
    {
        // These entries sit on the tree's own EventTrigger, so they fire for the whole tree area,
        // not for single items, and toggle only CanOpenMenu.
        EventTrigger.Entry enter = new EventTrigger.Entry();
        enter.eventID = EventTriggerType.PointerEnter;
        enter.callback.AddListener(OnPointerEnterHierarchy);

        EventTrigger.Entry exit = new EventTrigger.Entry();
        exit.eventID = EventTriggerType.PointerExit;
        exit.callback.AddListener(OnPointerExitHierarchy);

        _treeTrigger.triggers.Add(enter);
        _treeTrigger.triggers.Add(exit);
    }
    /// <summary> 打开规则模型编辑 </summary>
    public async void Open(ModuleConfig cfg)
    {
        if (cfg==null)
        {
            Debug.Log("模块配置缺失，无法打开");
            return;
        }
        if (cfg.ModuleKey.IsNullOrEmpty())
        {
            Debug.Log("模块配置缺失，无法打开");
            return;
        }

        // Module types other than RuleRoot and TextRoot leave the panel unchanged.
        switch (cfg.eModuleType)
        {
            case EModuleType.RuleRoot:
                _OpenRuleRoomEditor(cfg);
                break;
            case EModuleType.TextRoot:
                _OpenTextRoomEditor(cfg);
                break;
            default:
                break;
        }
    }

    /// <summary> 打开规则模块 </summary>
    private async System.Threading.Tasks.Task _OpenRuleRoomEditor(ModuleConfig cfg)
    {
        // Waits for the scene load, then for the end of a frame, before looking up the map panel
        // by name in the loaded scene.
        await SceneManager.LoadSceneAsync("ModuleEditingScene");
        await new WaitForEndOfFrame();
        GameObject tarGo = GameObject.Find("UIMeshMapEditorPanel");
        MeshMap = tarGo.GetComponent<UIMeshMapEditorPanel>();
        // ModuleKey must be set before the load call that follows, which runs on the same panel.
        MeshMap.ModuleKey = cfg.ModuleKey;
        MeshMap.LoadRuleModuleRooms();

        // Resets the tree view before its node list is replaced below.
        TreeView_Hierarchy.Init();

        // Waits another frame end before reading Trans_MapRoomEditor and walking its children.
        await new WaitForEndOfFrame();

        if (MeshMap.Trans_MapRoomEditor != null)
        {
            // The single root node is the room editor transform itself. GetNode builds its
            // children recursively, and Tag carries the transform for later selection.
            TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(MeshMap.Trans_MapRoomEditor.name), GetNode(MeshMap.Trans_MapRoomEditor), false, true);
            oriTrsNode.Item.Tag = MeshMap.Trans_MapRoomEditor;
            // Replaces the whole node list, so any tree from an earlier open is dropped.
            TreeView_Hierarchy.Nodes = new ObservableList<TreeNode<TreeViewItem>>() { oriTrsNode };
        }
        TreeView_Hierarchy.OnSelect                    .AddListener(OnClickHierarchyEle);
        TreeView_Hierarchy.InstancesEvents.PointerEnter.AddListener(OnPointerEnterLeftMenu);
        TreeView_Hierarchy.InstancesEvents.PointerExit .AddListener(OnPointerExitLeftMenu);
        TreeView_Hierarchy.InstancesEvents.PointerClick.AddListener(OnPointerClickLeftMenu);

        // Clearing first leaves exactly one close handler on the catch-all button, however many
        // times a module is opened.
        Button_CloseMenu.onClick.RemoveAllListeners();
        Button_CloseMenu.onClick.AddListener(OnClickCloseToolMenu);
    }
    /// <summary> 打开文字模块 </summary>
    private async System.Threading.Tasks.Task _OpenTextRoomEditor(ModuleConfig cfg)
    {
        await SceneManager.LoadSceneAsync("ModuleEditingScene");
        await new WaitForEndOfFrame();
        GameObject tarGo = GameObject.Find("UIMeshMapEditorPanel");
        MeshMap = tarGo.GetComponent<UIMeshMapEditorPanel>();
        MeshMap.ModuleKey = cfg.ModuleKey;
        // Same sequence as the rule path, except that text rooms are loaded and the tree is not
        // re-initialised before its nodes are set.
        MeshMap.LoadTextModuleRooms();
        await new WaitForEndOfFrame();
        if (MeshMap.Trans_MapRoomEditor != null)
        {
            TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(MeshMap.Trans_MapRoomEditor.name), GetNode(MeshMap.Trans_MapRoomEditor), false, true);
            oriTrsNode.Item.Tag = MeshMap.Trans_MapRoomEditor;
            TreeView_Hierarchy.Nodes = new ObservableList<TreeNode<TreeViewItem>>() { oriTrsNode };
        }
        TreeView_Hierarchy.OnSelect                    .AddListener(OnClickHierarchyEle);
        TreeView_Hierarchy.InstancesEvents.PointerEnter.AddListener(OnPointerEnterLeftMenu);
        TreeView_Hierarchy.InstancesEvents.PointerExit .AddListener(OnPointerExitLeftMenu);
        TreeView_Hierarchy.InstancesEvents.PointerClick.AddListener(OnPointerClickLeftMenu);

        Button_CloseMenu.onClick.RemoveAllListeners();
        Button_CloseMenu.onClick.AddListener(OnClickCloseToolMenu);

        Debug.Log(Config.LibraryPath);
    }
    /// <summary> 获取子节点 </summary>
    public ObservableList<TreeNode<TreeViewItem>> GetNode(Transform node)
    {
        if (node.childCount == 0)
        {
            return null;
        }
        ObservableList<TreeNode<TreeViewItem>> list = new ObservableList<TreeNode<TreeViewItem>>();

        for (int i = 0; i < node.childCount; i++)
        {
            var childTrs = node.GetChild(i);
            if (CheckChildCanShow(childTrs))
            {
                TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(childTrs.name), GetNode(childTrs), false, true);
                oriTrsNode.Item.Tag = childTrs;
                list.Add(oriTrsNode);
            }
        }
        return list;
    }

    /// <summary> 按下ESC键 </summary>
    public void OnKeyDownEscape()
    {
        if (IsOpen)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Close();
        }
    }
    /// <summary> 点击层级视图上的对象 </summary>
    public void OnClickHierarchyEle(int count, ListViewItem tarItem)
    {
        TreeViewComponent comp = tarItem as TreeViewComponent;
        Transform tarTrs = comp.Item.Tag as Transform;
        _curSelectTrs = tarTrs;
        _curSelectItem = comp;

        ClearRightContent();

        if (tarTrs != null)
        {
            if (tarTrs == MeshMap.Trans_MapRoomEditor)
            {
                DrawRoomEditor();
            }
            else
            {
                Debug.Log(tarTrs.name + "绑定物体 " + tarTrs.position);
                DrawChildEditorPanel(tarTrs);
            }
        }
        Debug.Log(count.ToString()+ "  "+ tarItem.name);
    }

    /// <summary> 检查子物体是否能显示在层级图中 </summary>
    public bool CheckChildCanShow(Transform childTrs)
    {
        if (childTrs.name.Contains("NodeView"))
        {
            return false;
        }
        return true;
    }
    /// <summary> 清空右侧 </summary>
    public void ClearRightContent()
    {
        if (_eleAccordion != null)
        {
            _eleAccordion.Clear();
        }
        if (_eleContent != null)
        {
            _eleContent.Clear();
        }
        PrefabSingleton<UIVisualElementPool>.Instance.Clear();
    }
    /// <summary> 关闭面板 </summary>
    public void Close()
    {
        Clear();
        IsOpen = false;
        UIRoot.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }
    /// <summary> 清理菜单缓存 </summary>
    public void Clear()
    { 
        for (int i = 0; i < MenuBtns.Count; i++)
        {
            Pool_MenuBtn.Recycle(MenuBtns[i].transform);
        }
        MenuBtns.Clear();
    }


    /// <summary> 获取菜单 </summary>
    public UIModMenuBtnElement GetMenuBtn(string textStr,UnityEngine.Events.UnityAction onAction)
    {
        var ele = Pool_MenuBtn.Alloc<UIModMenuBtnElement>();
        ele.Fresh(textStr, onAction);
        MenuBtns.Add(ele);
        return ele;
    }

    /// <summary> 绘制房间编辑界面 </summary>
    public void DrawRoomEditor()
    {
        _eleAccordion = PrefabSingleton<UIVisualElementPool>.Instance.CreatFirstClassContent(Trans_RightContent, MeshMap.Trans_MapRoomEditor.name, OnVauleChangeItemName);
        _eleContent = _eleAccordion.ChildContent;
    }
    /// <summary> 绘制子物体编辑界面 </summary>
    public void DrawChildEditorPanel(Transform childTrs)
    {
        MOD_Data_Room  modRoom  = childTrs.GetComponent<MOD_Data_Room>();
        if (modRoom != null)
        {
            DrawUIContent(childTrs.name);
            DrawTransUI(childTrs);
            DrawRoom(modRoom);
        }
        else
        {
            DrawUIContent(childTrs.name);
        }

        MapRoomDesignRoot designRoot = childTrs.GetComponent<MapRoomDesignRoot>();
        if (designRoot != null)
        {
            DrawMapDesignUI(designRoot);
        }

        MOD_Data_Node node = childTrs.GetComponent<MOD_Data_Node>();
        if (node != null)
        {
            DrawNode(node);
        }

        MOD_Data_Npc npc = childTrs.GetComponent<MOD_Data_Npc>();
        if (npc != null)
        {
            DrawNpc(npc);
        }
    }
   
    /// <summary> 绘制UI容器 </summary>
    public void DrawUIContent(string tarName)
    {
        _eleAccordion = PrefabSingleton<UIVisualElementPool>.Instance.CreatFirstClassContent(Trans_RightContent, tarName, OnVauleChangeItemName);
        _eleContent = _eleAccordion.ChildContent;
    }

    /// <summary> 绘制 变换 的编辑界面 </summary>
    public void DrawTransUI(Transform nodeTrs)
    {
        // Builds a vector editor for the transform under the current content container, labelled
        // with the fixed Chinese label.
        PrefabSingleton<UIVisualElementPool>.Instance.CreatVectorContent(_eleContent.transform, nodeTrs, "位置");
    }

    /// <summary> 绘制 地图设计跟节点的 编辑界面 </summary>
    public void DrawMapDesignUI(MapRoomDesignRoot designRoot)
    {
        // Titles the accordion with the component's runtime type name, builds field UI for the
        // component under _eleContent, and links the result to the accordion. Each such Draw call
        // overwrites the title.
        _eleAccordion.ContainerName = designRoot.GetType().Name;
        UIVEContainerHeleper.SetEleContainerParent(PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(designRoot, _eleContent.transform), _eleAccordion);
    }
    /// <summary> 绘制 房间 的编辑界面 </summary>
    public void DrawRoom(MOD_Data_Room room)
    {
        _eleAccordion.ContainerName = room.GetType().Name;
        UIVEContainerHeleper.SetEleContainerParent(PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(room, _eleContent.transform), _eleAccordion);
    }
    /// <summary> 绘制 节点 的编辑界面 </summary>
    public void DrawNode(MOD_Data_Node node)
    {
        _eleAccordion.ContainerName = node.GetType().Name;
        UIVEContainerHeleper.SetEleContainerParent(PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(node, _eleContent.transform), _eleAccordion);
    }
    /// <summary> 绘制 Npc 的编辑界面 </summary>
    public void DrawNpc(MOD_Data_Npc npc)
    {
        _eleAccordion.ContainerName = npc.GetType().Name;
        UIVEContainerHeleper.SetEleContainerParent(PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(npc, _eleContent.transform), _eleAccordion);
    }


    /// <summary> 绘制额外按钮 </summary>
    public void DrawExtraBtn()
    {
        GetMenuBtn("添加空节点", OnClickCreatEmptyNode);
        GetMenuBtn("添加门", OnClickCreatDoorNode);
        GetMenuBtn("添加节点", OnClickCreatNode);
        GetMenuBtn("删除节点", OnClickDelNode);
        GetMenuBtn("添加NPC", OnClickCreatNpcNode);
    }

    /// <summary> 绘制保存 </summary>
    public void DrawSaveRoomBtn()
    {
        GetMenuBtn("保存房间", OnClickSaveRoom);
    }

    /// <summary> 绘制删除 </summary>
    public void DrawDelRoomBtn()
    {
        GetMenuBtn("删除房间", OnClickDelRoom);
    }



    /// <summary> 点击鼠标右键 </summary>
    public void OnClickRightMouse()
    {
        if (_curSelectTrs == null || _curSelectItem == null)
        {
            return;
        }
        // When the pointer is over a different item, that item is selected first and the menu then
        // acts on it. When the pointer is over the item that is already selected, the menu opens
        // for it without selecting again.
        if (_enterItem != null)
        {
            TreeViewComponent enterItem = _enterItem as TreeViewComponent;
            TreeNode<TreeViewItem> curNode = TreeView_Hierarchy.SelectedNode;
            if (enterItem.Node != curNode)
            {
                TreeView_Hierarchy.Select(enterItem.Node);
            }
        }
      

        // Shows a full-area button so that a click outside the menu closes it through
        // OnClickCloseToolMenu.
        Button_CloseMenu.gameObject.SetActive(true);
        Vector2 mousePos = Input.mousePosition;
        // Converts the pointer from screen pixels, with origin at the bottom left, to an offset
        // from the screen centre, then scales it by canvas size over screen size. Example: a
        // 1920x1080 screen, a 1280x720 panel and the mouse at (1440, 270) give (480, -270), scaled
        // to (320, -180).
        float tarX = mousePos.x - Screen.width / 2f;
        float tarY = mousePos.y - Screen.height / 2f;
        Vector2 newPos = new Vector2(tarX, tarY);
        var rect = transform.GetComponent<RectTransform>();
        Vector2 canvasSize = rect.sizeDelta;
        newPos = new Vector2(tarX * (canvasSize.x/Screen.width), tarY * (canvasSize.y / Screen.height));
        Trans_RightMenu.localPosition = newPos;

        // The root gets only the add-room button. A room gets save and delete followed by the
        // extra buttons. Any other node gets only the extra buttons.
        if (_curSelectTrs == MeshMap.Trans_MapRoomEditor)
        {
            GetMenuBtn("添加新的房间节点", OnClickCreatRoom);
            return;
        }
        else
        {
            if (_curSelectTrs.GetComponent<MOD_Data_Room>() != null)
            {
                DrawSaveRoomBtn();
                DrawDelRoomBtn();
            }
        }

        DrawExtraBtn();
    }

    // 左侧菜单点击
    /// <summary> 创建 空节点 </summary>
    public void OnClickCreatEmptyNode()
    {
        GameObject newGo = new GameObject();
        newGo.name = "新的空节点";
        newGo.transform.SetParent(_curSelectTrs);
        newGo.transform.localPosition = Vector3.zero;

        TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(newGo.name), GetNode(newGo.transform) , false, true);
        oriTrsNode.Item.Tag = newGo.transform;
        _curSelectItem.Node.Nodes.Add(oriTrsNode);
        if (_curSelectItem.Node.IsExpanded == false)
        {
            _curSelectItem.Toggle.OnClick.Invoke();
        }

        OnClickCloseToolMenu();
    }
    /// <summary> 创建 门 </summary>
    public void OnClickCreatDoorNode()
    {
        GameObject newGo = new GameObject();
        newGo.name = "新的门";
        newGo.transform.SetParent(_curSelectTrs);
        newGo.transform.localPosition = Vector3.zero;

        newGo.AddComponent<MOD_Data_Door>();

        TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(newGo.name), GetNode(newGo.transform), false, true);
        oriTrsNode.Item.Tag = newGo.transform;
        _curSelectItem.Node.Nodes.Add(oriTrsNode);
        if (_curSelectItem.Node.IsExpanded == false)
        {
            _curSelectItem.Toggle.OnClick.Invoke();
        }

        OnClickCloseToolMenu();
    }
    /// <summary> 创建 节点 </summary>
    public void OnClickCreatNode()
    {
        GameObject newGo = new GameObject();
        newGo.name = "新的节点";
        newGo.transform.SetParent(_curSelectTrs);
        newGo.transform.localPosition = Vector3.zero;

        newGo.AddComponent<MOD_Data_Node>();

        TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(newGo.name), GetNode(newGo.transform), false, true);
        oriTrsNode.Item.Tag = newGo.transform;
        _curSelectItem.Node.Nodes.Add(oriTrsNode);
        if (_curSelectItem.Node.IsExpanded == false)
        {
            _curSelectItem.Toggle.OnClick.Invoke();
        }
        OnClickCloseToolMenu();
    }
    /// <summary> 删除节点 </summary>
    public void OnClickDelNode()
    {
        if (_curSelectTrs != null)
        {
            Destroy(_curSelectTrs.gameObject);
        }
        TreeView_Hierarchy.RemoveItemAt(_curSelectItem.Index);
        _curSelectTrs = null;
        _curSelectItem = null;
        OnClickCloseToolMenu();
    }
    /// <summary> 创建 Npc </summary>
    public void OnClickCreatNpcNode()
    {
        GameObject newGo = new GameObject();
        newGo.name = "新的NPC";
        newGo.transform.SetParent(_curSelectTrs);
        newGo.transform.localPosition = Vector3.zero;
        newGo.AddComponent<MOD_Data_Npc>();

        TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem(newGo.name), GetNode(newGo.transform), false, true);
        oriTrsNode.Item.Tag = newGo.transform;
        _curSelectItem.Node.Nodes.Add(oriTrsNode);
        if (_curSelectItem.Node.IsExpanded == false)
        {
            _curSelectItem.Toggle.OnClick.Invoke();
        }
        OnClickCloseToolMenu();
    }
    /// <summary> 创建新的房间 </summary>
    public void OnClickCreatRoom()
    {
        Transform newTrs = MeshMap.EditoAddRuleModuleRoom("新的房间", _curSelectTrs);
        TreeNode<TreeViewItem> oriTrsNode = new TreeNode<TreeViewItem>(new TreeViewItem("新的房间"), GetNode(newTrs.transform), false, true);
        oriTrsNode.Item.Tag = newTrs.transform;
        _curSelectItem.Node.Nodes.Add(oriTrsNode);
        if (_curSelectItem.Node.IsExpanded == false)
        {
            _curSelectItem.Toggle.OnClick.Invoke();
        }
        OnClickCloseToolMenu();
    }
    /// <summary> 保存房间到硬盘 </summary>
    public void OnClickSaveRoom()
    {
        if (_curSelectTrs == null)
        {
            return;
        }
        MOD_Data_Room room;
        room = _curSelectTrs.GetComponent<MOD_Data_Room>();
        if (room == null)
        {
            return;
        }
        room.Save();
        OnClickCloseToolMenu();
    }
    /// <summary> 删除房间 </summary>
    public void OnClickDelRoom()
    {
        if (_curSelectTrs != null)
        {
            Destroy(_curSelectTrs.gameObject);
        }
        TreeView_Hierarchy.RemoveItemAt(_curSelectItem.Index);
        _curSelectTrs = null;
        _curSelectItem = null;
        OnClickCloseToolMenu();
    }
    

    /// <summary> 输入框值改变回调 </summary>
    public void OnVauleChangeItemName(string inputStr)
    {
        _curSelectTrs.name = inputStr;
        _curSelectItem.Item.Name = inputStr;

        _curSelectItem.LocaleChanged();
    }


    /// <summary> 鼠标进入图标 </summary>
    public void OnPointerEnterLeftMenu(int tarIndex, ListViewItem tarItem, PointerEventData eventData)
    {
        _enterItem = tarItem;
    }
    /// <summary> 鼠标退出图标 </summary>
    public void OnPointerExitLeftMenu(int tarIndex, ListViewItem tarItem, PointerEventData eventData)
    {
        _enterItem = null;
    }

    /// <summary> 左键菜单按钮 </summary>
    public void OnPointerClickLeftMenu(int tarIndex, ListViewItem tarItem, PointerEventData eventData)
    {
        Debug.Log(tarIndex.ToString()+ "   鼠标id:" + eventData.pointerId + "");
    }

    /// <summary> 在树形控件上鼠标进入 </summary>
    public void OnPointerEnterHierarchy(BaseEventData eventData)
    {
        CanOpenMenu = true;
    }
    /// <summary> 在树形控件上鼠标退出 </summary>
    public void OnPointerExitHierarchy(BaseEventData eventData)
    {
        CanOpenMenu = false;
    }
    /// <summary> 关闭不可点击菜单按钮状态 </summary>
    public void OnClickCloseToolMenu()
    {
        Clear();
        CanOpenMenu = false;
        Button_CloseMenu.gameObject.SetActive(false);
    }

    /// <summary> 文本场景模块 </summary>
    public ObservableList<TreeNode<TreeViewItem>> GetTextNode(TextRoomConfig roomConfig)
    {
        ObservableList<TreeNode<TreeViewItem>> list = new ObservableList<TreeNode<TreeViewItem>>();

        return list;
    }

    /// <summary>
    /// Logs a message on the frame the right mouse button (button 1) is pressed.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("点击鼠标右键");
        }
    }
}
