/*
 * Persistent root of the UI layer. It holds the UI cameras and layout transforms, points every
 * registered canvas at the active camera, and tracks open panels as a stack whose last entry is
 * the topmost. Initialize picks the UI camera first, then registers four keyboard handlers that
 * Uninitialize removes in the same pairs. Escape is forwarded to the topmost panel, while the
 * menu, role-info and save keys toggle their panels only when CanKeyOpenPanel and per-key checks
 * allow. Blur helpers move a panel between the normal and no-blur camera and layer, and the last
 * members expose Rewired action data and the key-mapping screen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using Rewired;
using Rewired.UI.ControlMapper;
using Rewired.Data;
using Sirenix.OdinInspector;

[ResourceConfigAttribute("UI/Prefabs/UIRoot", false)]
public class UIRoot : PrefabSingleton<UIRoot>
{
    public GameObject Canvas;

    /// <summary>
    /// UI 摄像机
    /// </summary>
    public Camera UICamera;
    /// <summary>
    /// Backing field of CurrentCamera. It stays null until SwitchCamera runs in Initialize, and
    /// AddCanvas reads it for every newly registered canvas.
    /// </summary>
    private Camera _camera;
    /// <summary>
    /// OpenBlurEffect gives a panel's canvas this camera so that the panel is drawn outside the
    /// blur.
    /// </summary>
    public Camera NoBlurUICamera;
    public Transform Trans_Views;
    public Transform Trans_ChildElement;
    /// <summary>
    /// Filled in Initialize from whichever camera is current at that moment, which is UICamera.
    /// </summary>
    public UniversalAdditionalCameraData CameraData;
    public Transform OutBoundPanel;

    /// <summary>
    /// 当前摄像机
    /// </summary>
    public Camera CurrentCamera
    {
        set { _camera = value; }
        get { return _camera; }
    }

    /// <summary>
    /// 是否可以通过按键打开界面:剧情中/菜单中/加载中/大剧情中/战斗中不能能通过按键打开
    /// </summary>
    public bool CanKeyOpenPanel
    {
        // Each check that finds a blocking state returns false at once, and true comes only when
        // none applies. GameWorld's existence is tested first because the final plot-state check
        // dereferences its instance.
        get
        {
            if (!Singleton<GameWorld>.HasInstance)
            {
                return false;
            }

            if (PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
            {
                return false;
            }

            if (PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
            {
                return false;
            }

            if (PrefabSingleton<UIStoryTimePanel>.Instance.IsOpen)
            {
                return false;
            }

            if (BattleHelper.IsInBattle)
            {
                return false;
            }

            if (PrefabSingleton<UIMapEventPanel>.Instance.IsOpen)
            {
                return false;
            }

            if (BattleHelper.Record == null)
            {
                return false;
            }

            if (PrefabSingleton<UIDicePanel>.Instance.IsOpen)
            {
                return false;
            }

            if (PrefabSingleton<UINarratorPanel>.Instance.IsOpen)
            {
                return false;
            }
            
            if (PrefabSingleton<UIMsgHintPanel>.Instance.IsOpen)
            {
                return false;
            }

            if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
            {
                return false;
            }

            if (PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return false;
            }
            
            if (Singleton<GameWorld>.Instance.GameInstance.PlotState == GameWorldInstance.EPlotState.Play)
            {
                return false;
            }
            
            return true;
        }
    }

    /// <summary>
    /// Open panels in opening order, with the last entry topmost; that entry receives Escape and
    /// drives the input tip. AddOpenPanel pushes onto it and RemoveClosePanel takes entries off.
    /// </summary>
    public List<GameObject> OpenPanelList = new List<GameObject>();

    /// <summary>
    /// Static registry of canvases set up through AddCanvas. SwitchCamera retargets all of them, so
    /// a canvas that was never added keeps its old camera.
    /// </summary>
    public static List<Canvas> CanvasList = new List<Canvas>();

    public GameObject CurrentPanel
    {
        get
        {
            // An empty stack means no panel is on top, so callers get null.
            if (OpenPanelList.Count == 0)
            {
                return null;
            }
            
            return OpenPanelList[OpenPanelList.Count - 1];
        }
    }

    protected override void Initialize()
    {
        // Must run before the next line, because CurrentCamera is null until it is set here.
        SwitchCamera(UICamera);
        CameraData = CurrentCamera.GetComponent<UniversalAdditionalCameraData>();
        // Keeps the UI root alive across scene loads, so the registered handlers and the lists
        // persist.
        DontDestroyOnLoad(gameObject);
        _RegisterPanelKeyDownClick();
    }

    private void _RegisterPanelKeyDownClick()
    {
        // Each registration here has a matching unregister in _UnRegisterPanelKeyDownEvent. The
        // key and delegate pairs must stay identical there, or a handler would remain attached
        // after Uninitialize.
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.ExitKeyCode, KeyDownEscape);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.MenuKeyCode, KeyDownOpenMenuPanel);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.RoleInfoKeyCode, KeyDownRoleInfoPanel);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SavePointKeyCode, KeyDownOpenSavePanel);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
        _UnRegisterPanelKeyDownEvent();
    }

    private void _UnRegisterPanelKeyDownEvent()
    {
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.ExitKeyCode, KeyDownEscape);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.MenuKeyCode, KeyDownOpenMenuPanel);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.RoleInfoKeyCode, KeyDownRoleInfoPanel);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SavePointKeyCode, KeyDownOpenSavePanel);
    }

    /// <summary>
    /// Puts a canvas in screen-space-camera mode on the current UI camera and the "UI" sorting
    /// layer, then registers it. Objects without a Canvas are ignored, and objects with one must
    /// also carry a CanvasScaler, which is read without a null check. A negative sortingOrder,
    /// including the default -1, keeps the canvas's own order, while 0 or more overrides it; for
    /// example, 5 sets order 5.
    /// </summary>
    public static void AddCanvas(GameObject obj, int sortingOrder = -1)
    {
        var c = obj.GetComponent<Canvas>();
        if (c != null)
        {
            c.renderMode = RenderMode.ScreenSpaceCamera;
            c.worldCamera = PrefabSingleton<UIRoot>.Instance.CurrentCamera;
            c.sortingLayerName = "UI";
            if (sortingOrder >= 0)
            {
                c.sortingOrder = sortingOrder;
            }

            obj.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            CanvasList.Add(c);
        }
    }

    /// <summary>
    /// Mirrors AddCanvas, so the object's canvas stops following later SwitchCamera calls.
    /// </summary>
    public static void RemoveCanvas(GameObject obj)
    {
        var c = obj.GetComponent<Canvas>();

        CanvasList.Remove(c);
    }

    /// <summary>
    /// A null camera falls back to UICamera. The chosen camera is stored for later AddCanvas calls
    /// and pushed to every canvas already in CanvasList.
    /// </summary>
    public void SwitchCamera(Camera camera = null)
    {
        if (camera == null)
        {
            camera = UICamera;
        }
        
        CurrentCamera = camera;
        CanvasList.ForEach(o => { o.worldCamera = camera; });
    }

    /// <summary>
    /// Uninstalls every HUDElement under Trans_ChildElement, including those on inactive objects,
    /// since the search passes true. A missing transform or one without children ends the call
    /// early.
    /// </summary>
    public void UnInstallAllHudElement()
    {
        if (Trans_ChildElement == null)
        {
            return;
        }

        if (Trans_ChildElement.childCount <= 0)
        {
            return;
        }

        HUDElement[] elements = Trans_ChildElement.GetComponentsInChildren<HUDElement>(true);
        if (elements == null)
        {
            return;
        }

        foreach (var element in elements)
        {
            element.UnInstall();
        }
    }

    /// <summary>
    /// Shows the blur panel and lifts panelRoot above it. Its canvas moves to NoBlurUICamera, and
    /// panelRoot with every descendant, inactive ones included, moves to the "NoBlurUI" layer.
    /// Nothing happens unless the map hero is in a room that has a room entity, and panelRoot must
    /// carry a Canvas.
    /// </summary>
    public void OpenBlurEffect(Transform panelRoot)
    {
        if (PrefabSingleton<UIRoot>.Instance == null || BattleHelper.MapHero == null)
        {
            return;
        }
        
        var room = BattleHelper.MapHero.Room;
        if (room == null || room.RoomEntity == null)
        {
            return;
        }
        
        PrefabSingleton<UIBurlEffectPanel>.Instance.Open();
        
        panelRoot.GetComponent<Canvas>().worldCamera = PrefabSingleton<UIRoot>.Instance.NoBlurUICamera;
        Transform[] elementUi = panelRoot.GetComponentsInChildren<Transform>(true);
        foreach (var item in elementUi)
        {
            GameHelper.SetLayer(item, "NoBlurUI");
        }
    }

    /// <summary>
    /// Reverses OpenBlurEffect: it hides the blur panel, returns the canvas to CurrentCamera and
    /// puts the whole hierarchy back on the "UI" layer. It checks the same hero and room conditions
    /// at call time and does nothing when they fail.
    /// </summary>
    public void CloseBlurEffect(Transform panelRoot)
    {
        if (BattleHelper.MapHero == null)
        {
            return;
        }
        
        var room = BattleHelper.MapHero.Room;
        if (room == null || room.RoomEntity == null)
        {
            return;
        }
        
        PrefabSingleton<UIBurlEffectPanel>.Instance.Close();
        
        panelRoot.GetComponent<Canvas>().worldCamera = PrefabSingleton<UIRoot>.Instance.CurrentCamera;
        Transform[] elementUi = panelRoot.GetComponentsInChildren<Transform>(true);
        foreach (var item in elementUi)
        {
            GameHelper.SetLayer(item, "UI");
        }
    }


    /// <summary>
    /// 添加适配刘海屏
    /// </summary>
    public void AddOutBoundAdaptate()
    {
        InputRoot.enabled = true;
        // The component is added while OutBoundPanel is inactive, so its Awake and OnEnable run on
        // reactivation. Awake caches the RectTransform before OnEnable applies the settings value.
        OutBoundPanel.gameObject.SetActive(false);
        OutBoundPanel.gameObject.AddComponent<UIScreenAdaptation>();
        OutBoundPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// ESC键
    /// </summary>
    public async Task KeyDownEscape(KeyCode key)
    {
        //登录界面不允许ESC
        if (!PrefabSingleton<UILoginPanel>.HasInstance && !MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            return;
        }

        // Escape is ignored while a switch panel is open or a mythical item panel is backing out,
        // and also while the loading, message hint, dice or progress bar panel is open. Each
        // HasInstance test comes first, so no instance is read when it does not exist.
        if (PrefabSingleton<UISwitchPanel>.HasInstance && PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
        {
            return;
        }

        if (PrefabSingleton<UIMythicalItemPanel>.HasInstance && PrefabSingleton<UIMythicalItemPanel>.Instance.IsBacking)
        {
            return;
        }

        // 此时存在弹出的隐藏UI,无后置界面
        if (OpenPanelList == null
            || PrefabSingleton<UILoadingPanel>.HasInstance && PrefabSingleton<UILoadingPanel>.Instance.IsOpen
            || PrefabSingleton<UIMsgHintPanel>.HasInstance && PrefabSingleton<UIMsgHintPanel>.Instance.IsOpen
            || PrefabSingleton<UIDicePanel>.HasInstance && PrefabSingleton<UIDicePanel>.Instance.IsOpen)
        {
            return;
        }

        if (PrefabSingleton<UIProgressBarPanel>.HasInstance && PrefabSingleton<UIProgressBarPanel>.Instance.IsOpen)
        {
            return;
        }

        // Only the topmost panel receives Escape. SendMessage calls an OnKeyDownEscape method on
        // each component of that GameObject, and the null check skips a destroyed entry.
        if (OpenPanelList.Count > 0)
        {
            GameObject go = OpenPanelList[OpenPanelList.Count - 1];
            if (go != null)
            {
                go.SendMessage("OnKeyDownEscape");
            }
        }
    }

    /// <summary>
    /// 添加已开启界面
    /// </summary>
    /// <param name="panelObj"></param>
    public void AddOpenPanel(GameObject panelObj)
    {
        // A panel added twice appears twice in the list; RemoveClosePanel later removes every
        // copy.
        OpenPanelList.Add(panelObj);
        
        // 切换按键提示
        KeyboardEventManager.Instance.SetCurrentInputTip(panelObj);
    }

    /// <summary>
    /// 移除已打开界面
    /// </summary>
    /// <param name="panelObj"></param>
    public void RemoveClosePanel(GameObject panelObj)
    {
        //移除界面
        for (var i = OpenPanelList.Count - 1; i >= 0; i--)
        {
            // Walking backwards lets RemoveAt drop every matching entry without skipping the
            // element that shifts into the freed index.
            if (OpenPanelList[i] == panelObj)
            {
                OpenPanelList.RemoveAt(i);
            }
        }

        // After removal, the new top panel, if any, takes over the input tip. With no panel left,
        // the back-action tip is removed and the general input tip is reactivated, but only when
        // both the bottom tip panel and the keyboard manager exist.
        if (OpenPanelList.Count > 0)
        {
            GameObject go = OpenPanelList[OpenPanelList.Count - 1];
            
            // 切换按键提示
            KeyboardEventManager.Instance.SetCurrentInputTip(go);
        }
        else
        {
            // 没有界面移除了以后还应该判断当前面板移除了按键提示
            if (PrefabSingleton<UIBottomTipPanel>.HasInstance && KeyboardEventManager.HasInstance)
            {
                UIHelper.RemoveActionTip(new List<string>(){"回退"});
                KeyboardEventManager.Instance.ActiveInputTip(true);
            }
        }
    }

    /// <summary>
    /// OpenModuleMenu
    /// </summary>
    public async Task KeyDownOpenMenuPanel(KeyCode key)
    {
        //战斗中不能打开快捷菜单
        //非控制状态无法打开
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            // The key toggles the menu. An open menu closes unless the item process panel is open
            // and in its process-click state.
            if (PrefabSingleton<UIItemProcessPanel3>.Instance.IsOpen && PrefabSingleton<UIItemProcessPanel3>.Instance.ProcessClickState)
            {
                return;
            }
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        }
        else
        {
            // Opening needs CanKeyOpenPanel and no open shop, character info or module clear
            // panel. A map hero without control also blocks it, while a missing map hero does not.
            if (!CanKeyOpenPanel || PrefabSingleton<UIShopPanel>.Instance.IsOpen 
                || PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen 
                || PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen
                || BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl)
                
            {
                return;
            }
            //自动返回界面不可打开快捷菜单界面
            if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null)
            {
                MOD_Entity_BaseRoom r = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity;
                // A room whose entity is a MOD_Entity_VisualRoom also refuses the menu.
                if (r != null && r as MOD_Entity_VisualRoom != null)
                {
                    return;
                }
            }
            PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo);
        }
    }

    /// <summary>
    /// 当前英雄信息界面
    /// </summary>
    public async Task KeyDownRoleInfoPanel(KeyCode key)
    {
        // Nothing happens without a game world, scene hero info or a character info panel
        // instance, or while the item storage panel is open.
        if (!Singleton<GameWorld>.HasInstance ||
            BattleHelper.SceneHeroInfo == null || !PrefabSingleton<UINewCharacterInfoPanel>.HasInstance ||
            PrefabSingleton<UIItemStoragePanel>.Instance.IsOpen)
        {
            return;
        }

        // Past those checks, closing is always allowed. Opening also needs the map hero to accept
        // control and passes the scene hero info.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        }
        else if (BattleHelper.MapHero.IsEnableControl)
        {
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo);
        }
    }

    /// <summary>
    /// 查看存档
    /// </summary>
    /// <param name="key"></param>
    public async Task KeyDownOpenSavePanel(KeyCode key)
    {
        // Without a game world the key does nothing. Closing is unconditional, while opening also
        // requires CanKeyOpenPanel and a closed map view panel.
        if (Singleton<GameWorld>.HasInstance)
        {
            if (PrefabSingleton<UISavePanel>.Instance.IsOpen)
            {
                PrefabSingleton<UISavePanel>.Instance.Close();
            }
            else
            {
                if (!CanKeyOpenPanel)
                {
                    return;
                }

                //界面冲突
                if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                {
                    return;
                }
                
                PrefabSingleton<UISavePanel>.Instance.Open(false, true);
            }
        }
    }

    /// <summary>
    /// Toggles the Rewired ControlMapper key-remapping screen based on its isOpen state.
    /// </summary>
    public void ActiveKeyMapper()
    {
        if (!KeyMapper.isOpen)
        {
            KeyMapper.Open();
        }
        else
        {
            KeyMapper.Close(true);
        }
    }
    //--------------------------改键核心代码-------------------------------
    [Sirenix.OdinInspector.ValueDropdownAttribute("@UIHelper.EditorConfigCharacterList")]
    public List<int> NoDisplayActions = new List<int>();

    public InputResponseData InputRoot;
    public ControlMapper KeyMapper;
    public EvenSystemControl SystemControl;
    public InputManager RewiredManager;
    public UserDataStore_PlayerPrefs RewiredPrefs;


    /// <summary>
    /// Both overloads read action definitions from the Rewired InputManager's user data, one by id
    /// and one by name.
    /// </summary>
    public InputAction GetAction(int actionId)
    {
        return RewiredManager.userData.GetActionById(actionId);
    }

    public InputAction GetAction(string actionName)
    {
        return RewiredManager.userData.GetAction(actionName);
    }

    /// <summary>
    /// Builds a new list with one entry per action id, in the order GetActionIds returns them,
    /// through the id overload.
    /// </summary>
    public List<InputAction> GetAllActions()
    {
        List<InputAction> allActions = new List<InputAction>();
        int[] actionIds = RewiredManager.userData.GetActionIds();
        for (int i = 0; i < actionIds.Length; i++)
        {
            InputAction action = GetAction(actionIds[i]);
            allActions.Add(action);
        }
        return allActions;
    }

    /// <summary>
    /// Resets the data held in the PlayerPrefs-backed Rewired user data store.
    /// </summary>
    public void ResetRewiredPrefs()
    {
        RewiredPrefs.ResetData();
    }
}
