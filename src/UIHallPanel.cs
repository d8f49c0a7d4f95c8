/*
 * Runs the hall overlay: a six-digit space-point counter and a list of buttons that send the hero
 * to transfer positions. Every frame, LateUpdate closes the panel when CanActivePanel fails and
 * shows or hides the position list to match PosContentActive. The position buttons are rebuilt
 * from the rooms' performance lists on Open and each time the list becomes visible. While the
 * panel is open, number keys 1 to 6 trigger the button with the matching index. Open and Close
 * pair the keyboard registration, and the IsOpen flag keeps either one from running twice.
 */
using GamePlayEvent;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine.Events;

[ResourceConfig("UI/Prefabs/UIHallPanel/UIHallPanel")]
[AsyncLoadEnable(false)]
public class UIHallPanel : PrefabSingleton<UIHallPanel>
{
    public bool IsOpen;
    /// <summary>
    /// Blocks a second RoleTransmit call until the current move and its 1.2-second wait have
    /// finished.
    /// </summary>
    private bool _isTransfer = false;

    public List<UISpacePointElement> SpacePoints = new List<UISpacePointElement>();
    public List<UIPosButtonElement> PosButtons = new List<UIPosButtonElement>();

    public FastPrefabPool Pool_Num;
    public FastPrefabPool Pool_Pos;

    public Animator Anim_Content;

    public Transform Trans_SpacePoint;
    public ScrollRect ScrollView_Pos;

    protected override void Initialize()
    {
        // PosContentActive depends on joystick access, so connecting or unplugging a controller
        // re-evaluates the list. Both handlers are removed in Uninitialize.
        ReInput.ControllerConnectedEvent +=ActivePosContent;
        ReInput.ControllerDisconnectedEvent +=ActivePosContent;
        
    }

    protected override void Uninitialize()
    {
        ReInput.ControllerConnectedEvent -=ActivePosContent;
        ReInput.ControllerDisconnectedEvent -=ActivePosContent;
    }


    public async Task AlphaKeyDown(KeyCode key)
    {
        // Keys are ignored unless the list is actually shown, would be allowed to show and has
        // buttons in it.
        if (!ScrollView_Pos.gameObject.activeSelf) return;
        if (!PosContentActive) return;
        if (PosButtons == null || PosButtons.Count <= 0) return;
        switch (key)
        {
            // Alpha1 to Alpha6 map to indices 0 to 5, so Alpha3 looks for the button whose
            // ElementIndex is 2.
            case KeyCode.Alpha1:
                await KeyDownEnterTarPoint(0);
                break;
            case KeyCode.Alpha2:
                await KeyDownEnterTarPoint(1);
                break;
            case KeyCode.Alpha3:
                await KeyDownEnterTarPoint(2);
                break;
            case KeyCode.Alpha4:
                await KeyDownEnterTarPoint(3);
                break;
            case KeyCode.Alpha5:
                await KeyDownEnterTarPoint(4);
                break;
       
            case KeyCode.Alpha6:
                await KeyDownEnterTarPoint(5);
                break;
            default:
                break;
        }
    }
    public async Task KeyDownEnterTarPoint(int elementIndex)
    {
        // Only the first button with a matching index acts, and the loop stops there. If no index
        // matches, nothing happens.
        for (int i = 0; i < PosButtons.Count; i++)
        {
            var item = PosButtons[i];
            if (item.ElementIndex == elementIndex)
            {
               item.RoleTransmit(item.Performance);
               break;
            }
        }
    }

    public void RegisterKeyDownFunc()
    {
        // The same handler is added for each of the six key groups. UnRegitserKeyDownFunc removes
        // exactly these six, so any change must be made in both places.
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.YogEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.CreatRoleEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.ModuleChooseEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.InterludeEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.GateEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.RegisterKeyDownEvent(KeyboardEventManager.Instance.PartnerEnter, AlphaKeyDown);
    }
    public void UnRegitserKeyDownFunc()
    {
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.YogEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.CreatRoleEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.ModuleChooseEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.InterludeEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.GateEnter, AlphaKeyDown);
        KeyboardEventManager.Instance.UnRegisterKeyDownEvent(KeyboardEventManager.Instance.PartnerEnter, AlphaKeyDown);
    }
    public void Open()
    {
        if (PrefabSingleton<UIRoleSelectPanel>.HasInstance && PrefabSingleton<UIRoleSelectPanel>.Instance.IsOpen) return;

        //刷新基地角色位置按钮
        FreshPosButton();
        // FreshPosButton runs before this guard, so calling Open on a panel that is already open
        // still rebuilds the buttons without registering the keys again.
        if (IsOpen) return;
        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);

        ActivePosContent();
        RegisterKeyDownFunc();
        FreshSpacePoint();
    }

    public void Close()
    {
        if (!IsOpen) return;
    
        // The buttons are unregistered and recycled before the keys are removed, so no pooled
        // button stays in the input system.
        _ClearPosButton();
        IsOpen = false;

        UnRegitserKeyDownFunc();
        Anim_Content.gameObject.SetActive(false);
    }

    public void ActivePanel()
    {
        if (!CanActivePanel) return;
        Open();
    }

    public void FreshSpacePoint()
    {
        SpacePoints.ForEach(o =>
        {
            Pool_Num.Recycle(o.transform);
        });
        SpacePoints.Clear();
        // One counter element is allocated for each preloaded pool item, and each takes the digit
        // at its index. Because CalculateNumbers always returns six entries, a PreloadAmount above
        // six would index past the list.
        for (int i = 0; i < Pool_Num.PreloadAmount; i++)
		{
            var element = Pool_Num.Alloc<UISpacePointElement>();
            SpacePoints.Add(element);
		}
        int spacePointCount = Singleton<HallWorld>.Instance.HallData.SpacePoint;
        //限制上限值
        if (spacePointCount > 999999)
        {
            // Capping the count at 999999 keeps the value to six digits, so no leading part is
            // lost by the first division.
            spacePointCount = 999999;
        }
        List<int> values = CalculateNumbers(spacePointCount);
        for (int j = 0; j < SpacePoints.Count; j++)
		{
            int value = values[j];
            SpacePoints[j].Fresh(value);
		}
    }
    /// <summary>
    /// Splits the value into six decimal digits, with the most significant digit first. For
    /// example, 123456 gives 1,2,3,4,5,6 and 42 gives 0,0,0,0,4,2, so the counter shows leading
    /// zeros.
    /// </summary>
    public List<int> CalculateNumbers(int value)
    {
        List<int> list = new List<int>();

        int five = value / 100000;
        list.Add(five);

        int four = (value % 100000) / 10000;
        list.Add(four);

        int three = (value % 10000) / 1000;
        list.Add(three);

        int two = (value % 1000) / 100;
        list.Add(two);

        int one = (value % 100) / 10;
        list.Add(one);

        int zero = value % 10;
        list.Add(zero);

        return list;
    }

    public void FreshPosButton()
    {
        // Old buttons are cleared first, so a null world leaves an empty list rather than stale
        // buttons.
        _ClearPosButton();
        //检查房间数据 现在只用检查战斗层
        if (BattleHelper.WorldContent == null)	
        {
            return;
        }

        List<MOD_Extend_Performance> performanceStatuss = new List<MOD_Extend_Performance>();
        MOD_Extend_Performance gachaPerformance = null;
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            var item = BattleHelper.WorldContent.Rooms[i];
            for (int j = 0; j < item.PerformaceStatusList.Count; j++)
            {
                var performance = item.PerformaceStatusList[j];

                // A performance is kept only if its parent has the transfer-position name, and the
                // Contains check stops a performance listed in more than one room from making a
                // duplicate button.
                if (!performanceStatuss.Contains(performance) && performance.transform.parent.name == "传送位置")
                {
                    if (performance.transform.name == "PS_扭蛋机")
                    {
                        // The gacha entry is held back and added at the end, so it is always the
                        // last button. If several are found, only the last one seen is kept.
                        gachaPerformance = performance;
                    }
                    else
                    {
                        performanceStatuss.Add(performance);
                    }
               
                }
            }
        }
        if (gachaPerformance != null) performanceStatuss.Add(gachaPerformance);
        for (int i = 0; i < performanceStatuss.Count; i++)
        {
            // The gacha button is skipped until UnlockPartnerCheck passes. Because it is last,
            // skipping it does not shift the indices of the other buttons.
            if (performanceStatuss[i].transform.name == "PS_扭蛋机" && !Singleton<HallWorld>.Instance.UnlockPartnerCheck()) continue;
            var element = Pool_Pos.Alloc<UIPosButtonElement>();
            // The index passed here is the position in the collected list, and it is the number
            // that KeyDownEnterTarPoint compares with ElementIndex.
            element.Fresh(performanceStatuss[i], i); 
            // Each registration is undone in _ClearPosButton before the element is recycled to the
            // pool.
            InputListenerManager.RegisterSelectEventAdjustPlatform(element.gameObject, new InputCallback(){PointEnterCallBack = () =>
            {
                element.OnPoiterEnterExit(true);
            },PointExitCallBack = ()=>{
                element.OnPoiterEnterExit(false);
            }}, InputListenerManager.PriorityType.UITigger);
            PosButtons.Add(element);
		}
    }
    public async Task RoleTransmit(MOD_Extend_Performance performance)
    {
        //过渡时限制
        if (_isTransfer)
        {
            return;
        }
        _isTransfer = true;
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();

        var handlePlayerAbsorbUseStatus = new RoleUsePerformanceStatus(){ StatusKey = performance.Key, MoveType = ERoleMoveType.Run,Target_Role = {IsHero = true}};
        // The flag is already set while this await runs, so clicks and key presses during the move
        // are dropped.
        await handlePlayerAbsorbUseStatus.Run(BattleHelper.MapHero);
        //播放移动动画 
        //播动画 -- 过渡期间回避位置废按钮刷新
        ActivePosContent(false);  
        // Hiding the list and then showing it again forces a rising edge in ActivePosContent. That
        // calls FreshPosButton, but only if PosContentActive is still true.
        BattleHelper.MapHero.Model.Anim.Play("Move");
        ActivePosContent();  
        // The flag stays set for 1.2 seconds after the animation starts, and only then are new
        // transfers accepted.
        await new WaitForSeconds(1.2f);


        _isTransfer = false;
    }

    public void _ClearPosButton()
    {
        PosButtons.ForEach(o =>
        {
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.gameObject);
        });
        PosButtons.ForEach(o =>
        {
            Pool_Pos.Recycle(o.transform);
        });
        PosButtons.Clear();
    }

    /// <summary>
    /// This overload matches the Rewired event signature and ignores its argument, re-evaluating
    /// from the current state. A call with no arguments also resolves to this overload.
    /// </summary>
    public void ActivePosContent(ControllerStatusChangedEventArgs args = null)
    {
        ActivePosContent(PosContentActive);
    }
    public void ActivePosContent(bool acitve)
    {
        //任务中不存在
        if (Singleton<GameWorld>.HasInstance)
        {
            return;
        }
        // Nothing happens when the state is unchanged. Because of this, LateUpdate's call every
        // frame only rebuilds the buttons when the list goes from hidden to shown.
        if (ScrollView_Pos.gameObject.activeSelf == acitve ) return;
        ScrollView_Pos.gameObject.SetActive(acitve);
        if (acitve)
        {
            FreshPosButton();
        }
    }
    public bool PosContentActive
    {
        get 
        {
            if (BattleHelper.WorldContent == null)
            {
                return false;
            }
            if (BattleHelper.WorldContent.CurrentActiveRoom == null)
            {
                return false;
            }
            if (BattleHelper.MapHero == null)
            {
                return false; 
            }
            if (!BattleHelper.MapHero.gameObject.activeSelf)
            {
                return false;
            }
            // Each check below hides the list: a visual room, any of the listed panels being open,
            // or joystick access. The list shows only when none of them apply.
            if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.RoomType == ERoomType.VisualRoom)
            {
                return false;
            }
            if (PrefabSingleton<UILibraryPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIGameSetPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIPartnerPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (MonoSingleton<KeyboardEventManager>.Instance.IsJoyStickAccess)
            {
                return false;
            }
            return true; 
        }
    }

    public bool CanActivePanel
    {
        get 
        {
            if (BattleHelper.MapHero == null)
            {
                return false;
            }
            if (Singleton<GameWorld>.HasInstance)
            {
                return false;
            }
            if (PrefabSingleton<UIModuleClearPanel>.HasInstance && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UISetAndTimeCtrlPanel>.HasInstance && PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.IsShowPlotStateBtn)
            {
                return false;
            }
            if (PrefabSingleton<UIChooseModulePanel>.HasInstance && PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIDevListPanel>.HasInstance && PrefabSingleton<UIDevListPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UITutorialContentPanel>.HasInstance && PrefabSingleton<UITutorialContentPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UICharGenPanel>.HasInstance && PrefabSingleton<UICharGenPanel>.Instance.IsOpen)
            {
                return false;
            }
            if (PrefabSingleton<UIRTEPlayerModActivityListPanel>.HasInstance && PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.IsOpen)
            {
                return false;
            }
            // A confirm dialog blocks the panel only when there is a current room and that room is
            // not active.
            if (PrefabSingleton<UIMsgConfirmPanel>.HasInstance && PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen && BattleHelper.WorldContent.CurrentActiveRoom != null && !BattleHelper.WorldContent.CurrentActiveRoom.IsActive)
            {
                return false;
            }
            return true; 
        }
    }
    
    /// <summary>
    /// Close checks IsOpen, so calling it every frame while the panel is already closed does
    /// nothing. The list sync runs even when the panel is closed.
    /// </summary>
    void LateUpdate()
    {
        if (!CanActivePanel)
        {
            Close();
        }
        ActivePosContent(PosContentActive);
    }
    #region FuckYouUnity
    protected override void Awake()
    {
        // These paths must match the prefab hierarchy. A missing child makes Find return null, and
        // GetComponent then throws.
        Pool_Num = gameObject.transform.Find ("Pool_Num").GetComponent <FastPrefabPool>();
        Pool_Pos = gameObject.transform.Find ("Pool_Pos").GetComponent <FastPrefabPool>();
        Anim_Content = gameObject.transform.Find ("Anim_Content").GetComponent <Animator>();
        Trans_SpacePoint = gameObject.transform.Find ("Anim_Content/Trans_SpacePoint").GetComponent <Transform>();
        ScrollView_Pos = gameObject.transform.Find ("Anim_Content/ScrollView_Pos").GetComponent <ScrollRect>();
        base.Awake();
    }
    #endregion
}
