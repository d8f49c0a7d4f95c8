/*
 * Drives the in-world map HUD. A LateUpdate loop recomputes from global game state whether the
 * panel, its main input section and the map button should show, and routes those decisions through
 * SetActive, ActiveMainPanel and FreshMapButtonActive. Initialize wires the button handlers, a
 * UI-priority click callback for visual rooms and two game event listeners, and Uninitialize
 * removes the event listeners again. SetActive skips redundant or blocked changes and, when
 * opening, refreshes the side info, the save entry and each team role's San buff state. Other
 * handlers open sub-panels only when IsCanClick or the map hero's control state allows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cinemachine;
using Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GamePlayEvent;




[ResourceConfig("UI/Prefabs/UIMapPanel/UIMapPanel", false)]
[AsyncLoadEnable(false)]
public class UIMapPanel : PrefabSingleton<UIMapPanel>
{

    public List<Animator> LifeStates = new List<Animator>();
    public MainPageType CurrentPageType;
    public UIAutoFrontSize Size;
    /// <summary>
    /// Tracks the last state SetActive applied; SetActive returns early while this already equals
    /// the request.
    /// </summary>
    public bool IsOpen = false;
    /// <summary>
    /// When true, LateUpdate stops forcing SetActive to follow IsActivePanel; set through
    /// SetAutoActive.
    /// </summary>
    public bool IsNoAuto = false;
    public JoyStickControler JoySitck;
    public UIImageSwitch MoveTypeImg;
    public UIEnergyBarCtrl EnergyBarCtrl;
    public bool IsShowItemLabel = false;
    public bool IsShowSkillLabel = false;
    public bool IsJoySitck = false;
    public bool IsHourglassRota;
    /// <summary>
    /// True only while OnExploreSkillClick awaits the option panel.
    /// </summary>
    public bool IsRunExploreSkill = false;
    public UIFollowWithCurve FollowWithCurve;

    /// <summary>
    /// Last value handed to ActiveMainPanel; LateUpdate compares it with IsShowMainPanel so
    /// ActiveMainPanel runs only on a change.
    /// </summary>
    private bool _isPanelActive = false;
    private bool _isClickSwitchAvg = false;
    [HideInInspector]
    public bool IsCanSwitchMoveType = true;

    protected override async void Initialize()
    {
        // Listeners are cleared before adding, so a repeated Initialize does not stack duplicate
        // handlers on these four buttons.
        this.Button_OpenMenu.onClick.RemoveAllListeners();
        this.Button_OpenMenu.onClick.AddListener(OnClickOpenButtonMenu); 
        this.Button_Explore.onClick.RemoveAllListeners();
        this.Button_Explore.onClick.AddListener(OnExploreSkillClick);
        this.Button_SwitchToAVG.onClick.RemoveAllListeners();
        this.Button_SwitchToAVG.onClick.AddListener(OnSwitchToAVGClick);
        this.Button_Map.onClick.RemoveAllListeners();
        this.Button_Map.onClick.AddListener(() => { OpenMap(); });

        // Clicks on base units are taken at UI priority and reach OnVisualRoomClick only when a
        // map is loaded and the active room is a visual room.
        InputCallback callback = new InputCallback
        {
            ClickCallBack = delegate 
            {
                if (BattleHelper.MapContent == null)
                    return;
                if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.RoomType != ERoomType.VisualRoom)
                    return;
                // The clicked object comes from the input manager's current selection, not from
                // the callback arguments.
                var trans = MonoSingleton<InputListenerManager>.Instance.CurSelectObject;
                if (trans != null)
                {
                    var com = trans.GetComponent<MOD_Entity_BaseUnit>();
                    OnVisualRoomClick(com);
                }
            } 
        };
        InputListenerManager.RegisterInputEvent(typeof(MOD_Entity_BaseUnit), callback, InputListenerManager.PriorityType.UI);


        var mapSize = PlayerPrefs.GetFloat("MapPanelSize", 0);

        // IsOpen is set to true first so that SetActive(false) sees a change and runs its hiding
        // path instead of returning early.
        this.IsOpen = true;
        SetActive(false);
        this.JoySitck = this.Trans_JoyStick.GetComponent<JoyStickControler>();
        this.MoveTypeImg = this.Image_MoveType.GetComponent<UIImageSwitch>();

        // Switches the hero's move type through the input controller, then refreshes the icon to
        // match the new state.
        this.Button_SwitchMove.onClick.AddListener(() =>
        {
            if (this.IsCanSwitchMoveType == false)
                return;
            MonoSingleton<Launcher>.Instance.InputCtrl.OnSwitchMoveType();
            UpdataMoveTypeBtn();
        });

        this.EnergyBarCtrl = this.Trans_EnergyBar.GetComponent<UIEnergyBarCtrl>();
        EnergyBarCtrl.Init();

        // These listeners must stay paired with the RemoveListener calls in Uninitialize, using
        // the same event ids and handlers.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_GamePlay>(
            EGameEvent_GamePlay.SwitchTeammateElement, UpdatePanelOnTeammateElementChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(
            EGameEvent_Role.TeamChange, UpdateTeamChangeInfo);
    }

    protected override void Uninitialize()
    {
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_GamePlay>(
            EGameEvent_GamePlay.SwitchTeammateElement, UpdatePanelOnTeammateElementChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(
            EGameEvent_Role.TeamChange, UpdateTeamChangeInfo);

        // Input registrations are dropped per entity type here.
        InputListenerManager.UnInputRegister(typeof(MOD_Entity_BaseUnit));
        InputListenerManager.UnInputRegister(typeof(MOD_Entity_Node));

    }

    /// <summary>
    /// Shows or hides the whole HUD content. It returns without change when the module clear panel
    /// is open, when the requested state already holds, or when a show is asked for during a fight.
    /// Example: during a fight SetActive(true) does nothing, while SetActive(false) still hides.
    /// </summary>
    public void SetActive(bool isActive)
    {
        if (PrefabSingleton<UIModuleClearPanel>.HasInstance
            && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
            return;
        if (this.IsOpen == isActive)
            return;
        if (isActive
            && Singleton<GameWorld>.HasInstance
            && Singleton<GameWorld>.Instance.FightContent != null)
        {
            return;
        }

        this.IsOpen = isActive;
        // Without a game world the info display stays off, even on a show.
        if (!Singleton<GameWorld>.HasInstance)
            ActiveInfoDisplay(false);
        else
            ActiveInfoDisplay(isActive);
        this.Anim_Content.gameObject.SetActive(isActive);
        if (isActive)
        {
            // The save entry under the menu button is hidden in tutorial modules.
            if (BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
            {
                Trans_Save.gameObject.SetActive(false);
            }
            else
            {
                Trans_Save.gameObject.SetActive(true);
            }

            // Each team role with data refreshes its San buff state on every show; null roles and
            // roles without data are skipped.
            if (BattleHelper.SceneHeroData != null)
            {
                var roles = BattleHelper.GetHeroTeamRoleList();
                for (int i = 0; i < roles.Count; i++)
                {
                    if (roles[i] != null && roles[i].Data != null)
                    {
                        roles[i].Data.UpdataSanBuffState();
                    }
                }
            }

        }
        // Both show and hide leave the joystick area and the move switch button off; only
        // SetJoyStickHide turns them on.
        this.Trans_StickArea.gameObject.SetActive(false);
        this.Button_SwitchMove.gameObject.SetActive(false);
    }

    /// <summary>
    /// Has effect only while the content object is active, driving the animator's IsShow bool with
    /// the inverse of isHide.
    /// </summary>
    public void SetHide(bool isHide)
    {
        if (this.Anim_Content.gameObject.activeSelf)
            this.Anim_Content.SetBool("IsShow", !isHide);
    }

    /// <summary>
    /// Passing true shows the joystick area and the move switch button, false hides them; a show
    /// during a fight is ignored.
    /// </summary>
    public void SetJoyStickHide(bool isActive)
    {
        if (isActive
            && Singleton<GameWorld>.HasInstance
            && Singleton<GameWorld>.Instance.FightContent != null)
        {
            return;
        }

        // The toggle and the joystick reset happen only on an actual change, so repeated calls
        // keep the stick state.
        if (this.Trans_StickArea.gameObject.activeSelf != isActive)
        {
            this.Trans_StickArea.gameObject.SetActive(isActive);
            this.Button_SwitchMove.gameObject.SetActive(isActive);
            this.JoySitck.RestAreaVaule();
        }
        // The move type icon is refreshed on each show request, even when the stick area is
        // already visible.
        if (isActive)
            this.UpdataMoveTypeBtn();
    }

    /// <summary>
    /// Maps the hero's move state to an icon index: Walk uses 0, Run uses 1, and any other state
    /// leaves the icon as it was. Requires BattleHelper.MapHero to be set.
    /// </summary>
    public void UpdataMoveTypeBtn()
    {
        ERoleMoveType moveType = BattleHelper.MapHero.GetCurrentStateData();
        switch (moveType)
        {
            case ERoleMoveType.Walk:
                this.MoveTypeImg.SetImage(0);
                break;
            case ERoleMoveType.Run:
                this.MoveTypeImg.SetImage(1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the main input section with ShowType 0 or hides it with ShowType 1. A show without a
    /// game world is refused before _isPanelActive changes.
    /// </summary>
    public void ActiveMainPanel(bool active)
    {
        if (!Singleton<GameWorld>.HasInstance & active)
            return;
        this._isPanelActive = active;
        this.Trans_MainInput.gameObject.SetActive(active);
        if (active)
        {
            this.Anim_Content.SetInteger("ShowType", 0);
            // Outside exploration modules the show stops here, after the animator update, so no
            // action tips are added and the map icon is not refreshed.
            if (Singleton<GameWorld>.HasInstance && BattleHelper.MapContent != null)
            {
                if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                    return;
            }

            UIHelper.AddActionTip(new List<string>
                {
                    "Move_H","Move_V","Exploration Tip","Enter Unit", "Move Switch"
                }
                , false);

            if (BattleHelper.MapHero != null)
            {
                // Icon 0 when the hero can transfer, icon 1 otherwise.
                int btnMapIconId = BattleHelper.MapHero.IsEnableTransfer ? 0 : 1;
                ImageSwitch_BtnMap.SetImage(btnMapIconId);
            }
                
        }
        else
        {
            this.Anim_Content.SetInteger("ShowType", 1);
        }
    }

    /// <summary>
    /// The order of checks decides the result: an open dialog wins over lost control, a non-Main
    /// page wins over every panel check, and an open module menu counts as shown only when the map
    /// view is closed. Example: hero in a dialog with control disabled gives true; hero with
    /// control on the Main page with the shop open gives false.
    /// </summary>
    public bool IsShowMainPanel
    {
        get
        {
            if(!Singleton<GameWorld>.HasInstance)
                return false;
            if (BattleHelper.MapHero == null)
                return false;
            if (BattleHelper.MapHero.IsDialog)
                return true;
            if (!BattleHelper.MapHero.IsEnableControl)
                return false;
            if (this.CurrentPageType != MainPageType.Main)
                return true;
            if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
                return true;
            if(PrefabSingleton<UIShopPanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIAvgRecordPanel>.Instance.IsOpen)
                return false;
            return true;
        }
    }

    /// <summary>
    /// False when there is no map hero, loading is shown, a fight is running, the map view is open,
    /// or a confirm dialog is open while the current room exists but is inactive.
    /// </summary>
    public bool IsActivePanel
    {
        get
        {
            if (BattleHelper.MapHero == null || PrefabSingleton<UILoadingPanel>.Instance.IsOpen || BattleHelper.FightContent != null)
                return false;
            if (PrefabSingleton<UIMapViewPanel>.HasInstance && PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                return false;

            if (PrefabSingleton<UIMsgConfirmPanel>.HasInstance
                && PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen &&
                BattleHelper.WorldContent.CurrentActiveRoom != null &&
                !BattleHelper.WorldContent.CurrentActiveRoom.IsActive)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// On top of IsActivePanel, the first-person panel, the loading panel, battle state and a
    /// running screen tip each suppress tips.
    /// </summary>
    public bool CheckShowTipsInfo()
    {
        if (!this.IsActivePanel ||
            PrefabSingleton<UIFirstPersonPanel>.Instance.IsOpen ||
            PrefabSingleton<UILoadingPanel>.Instance.IsOpen ||
            BattleHelper.IsInBattle ||
            PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Runs every frame. SetActive can be called each frame because it returns when the state
    /// already matches.
    /// </summary>
    private void LateUpdate()
    {
        if(!this.IsNoAuto)
            this.SetActive(IsActivePanel);
        // IsShowMainPanel is evaluated twice here; ActiveMainPanel runs only when the wanted state
        // differs from the last one applied.
        if (this._isPanelActive != this.IsShowMainPanel)
            this.ActiveMainPanel(IsShowMainPanel);

        this.FreshMapButtonActive();
    }

    /// <summary>
    /// The map button shows only when the current module has at least one transfer map entry, the
    /// hero's record has the transfer map active, and the hero has control.
    /// </summary>
    public void FreshMapButtonActive()
    {
        bool active =
            BattleHelper.CurModule != null &&
            BattleHelper.CurModule.TransferMapConfig != null &&
            BattleHelper.CurModule.TransferMapConfig.List.Count > 0 &&
            BattleHelper.MapHero != null &&
            BattleHelper.MapHero.CurrentRecordData.IsActiveTransferMap &&
            BattleHelper.MapHero.IsEnableControl;
        Button_Map.gameObject.SetActive(active);
    }

    /// <summary>
    /// Shows a localized tip with the Show trigger for 2.5 seconds, then hides it. If called again
    /// within that time, the earlier call's wait still ends and hides the newer tip early.
    /// </summary>
    public async Task ShowExploseTip(string des)
    {
        this.Anim_Round.gameObject.SetActive(true);
        this.Anim_Round.SetTrigger("Show");
        this.Text_RoundTip.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue(des);
        await new WaitForSeconds(2.5f);
        
        this.Anim_Round.gameObject.SetActive(false);
    }

    /// <summary>
    /// True stops LateUpdate from driving SetActive; false hands control back to it.
    /// </summary>
    public void SetAutoActive(bool auto)
    {
        this.IsNoAuto = auto;
    }

    /// <summary>
    /// Ending a drag makes the joystick and the stick fully transparent and the move switch button
    /// half transparent; beginning a drag makes all three opaque.
    /// </summary>
    public void SetDragState(bool isBegin)
    {
        if (!isBegin)
        {
            this.Trans_JoyStick.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            this.Button_SwitchMove.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            this.Image_Stick.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            this.Trans_JoyStick.GetComponent<Image>().color = new Color(1f, 1f ,1f, 1f);
            this.Button_SwitchMove.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            this.Image_Stick.color = new Color(1f, 1f, 1f, 1f);
        }


    }
    public async void OnExploreSkillClick()
    {
        // Ignored while the hero has no control.
        if (BattleHelper.MapHero.IsEnableControl == false)
            return;

        var option = BattleHelper.MapHero.GetInitiativeOption();

        // The flag brackets the awaited option panel, so it reads true until the panel task
        // completes.
        this.IsRunExploreSkill = true;
        await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(BattleHelper.MapHero, null, option, true, false);
        this.IsRunExploreSkill = false;
    }

    public async void OnSwitchToAVGClick()
    {
        // Allowed when the hero has control or is in a dialog; without a hero nothing opens.
        if (BattleHelper.MapHero == null || (BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl && !BattleHelper.MapHero.IsDialog))
            return;

        await Singleton<AvgRecordPresenter>.Instance.Open();
    }

    public void OpenMap()
    {
        // The map view stays closed while the record panel is open; the cast fixes which Open
        // parameter type the null argument matches.
        if (PrefabSingleton<UIAvgRecordPanel>.HasInstance && PrefabSingleton<UIAvgRecordPanel>.Instance.IsOpen)
            return;
        PrefabSingleton<UIMapViewPanel>.Instance.Open((BaseMapNodeData)null);
    }


    public async void OnVisualRoomClick(MOD_Entity_BaseUnit clickElement)
    {
        // Clicks are dropped while the map view is open, while the hero's player state is nonzero,
        // or when the pointer is over a UI object.
        if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
            return;


        if (BattleHelper.MapHero.CurrentPlayerState != 0)
            return;

        if (EventSystem.current.IsPointerOverGameObject() == true)
            return;

        // Any open option panel is closed before the clicked unit's node gets the Reached trigger.
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        await clickElement.Node.OnTriggerEvent(GamePlayEvent.TriggerEvent.ETriggerType.Reached);
    }


    /// <summary>
    /// Handles the teammate element switch event. The first parameter must be a BattleRole, and the
    /// info panel opens only while the item management and shop panels are closed and the hero, if
    /// present, has control.
    /// </summary>
    public async Task UpdatePanelOnTeammateElementChange(int eventId = 0, params object[] parms)
    {
        if (parms == null || parms.Length == 0)
            return;

        if (!(parms[0] is Game.BattleRole battleRole))
            return;

        if(PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen
           ||PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            return;

        if (BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl)
            return;

        PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(battleRole);


    }


    /// <summary>
    /// Like SetActive, this loop skips null roles and roles without data.
    /// </summary>
    public async Task UpdateTeamChangeInfo(int eventId = 0, params object[] parms)
    {
        // Handler for TeamChange; does nothing until scene hero data exists.
        if (BattleHelper.SceneHeroData != null)
        {
            var roles = BattleHelper.GetHeroTeamRoleList();
            for (int i = 0; i < roles.Count; i++)
            {
                if (roles[i] != null && roles[i].Data != null)
                    roles[i].Data.UpdataSanBuffState();
            }
        }
    }

    /// <summary>
    /// Toggles the module menu after a button sound; needs a map hero and returns while that hero
    /// lacks control.
    /// </summary>
    public void OnClickOpenButtonMenu()
    {
        if (BattleHelper.MapHero.IsEnableControl == false)
            return;

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        else
            PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo);
    }
    
    /// <summary>
    /// Shared gate for the OnClickOpen handlers below: requires a game world, a map hero, and
    /// control of that hero.
    /// </summary>
    public bool IsCanClick
    {
        get
        {
            if (!Singleton<GameWorld>.HasInstance)
                return false;
            if (BattleHelper.MapHero == null)
                return false;
            if (BattleHelper.MapHero.IsEnableControl == false)
                return false;
            return true;
        }
    }
    public void OnClickOpenSavePanel()
    {
        if (!this.IsCanClick)
            return;
        PrefabSingleton<UISavePanel>.Instance.Open(false);
    }

    public async void OnClickOpenItemBagPanel()
    {
        if (!this.IsCanClick)
            return;        
        await PrefabSingleton<UIItemManagementPanel>.Instance.Open(BattleHelper.SceneHeroInfo, EItemManagementPanelMode.Common);
    }
    public async void OnClickOpenItemProcessPanel()
    {
        if (!this.IsCanClick)
            return;
        await PrefabSingleton<UIItemProcessPanel3>.Instance.Open();
    }
    public async void OnClickOpenTeametaPanel()
    {
        if (!this.IsCanClick)
            return;
        await PrefabSingleton<UITeamInfoPanel>.Instance.Open();
    }
    public void OnClickOpenCluePanel()
    {
        if (!this.IsCanClick)
            return;
        // The clue panel also needs a current module, whose config type it is opened with.
        if(BattleHelper.CurModule != null)
            PrefabSingleton<UICluePanel>.Instance.Open(BattleHelper.CurModule.Config.Type);
    }
    public async void OnClickOpenMagicPanel()
    {
        if (!this.IsCanClick)
            return;
        await PrefabSingleton<UIMagicInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo);
    }

    /// <summary>
    /// Shows or hides the teammate info panel, if it exists, along with the side buttons. Hiding
    /// turns off the menu, SwitchToAVG and explore buttons and returns.
    /// </summary>
    public void ActiveInfoDisplay(bool active)
    {
        if (PrefabSingleton<UITeammateInfoPanel>.HasInstance)
        {
            if(active)
                PrefabSingleton<UITeammateInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UITeammateInfoPanel.EShowType.BasicInfo);
            else
                PrefabSingleton<UITeammateInfoPanel>.Instance.Close();
        }
        this.Button_OpenMenu.gameObject.SetActive(active);
        if (!active)
        {
            this.Button_SwitchToAVG.gameObject.SetActive(false);
            this.Button_Explore.gameObject.SetActive(false);
            return;
        }


        var isActiveExplore = false;
        // Explore shows only with map content loaded, and in AVG mode only when the AVG presenter
        // is not showing its insert button. Example: in AVG mode with the insert button shown,
        // explore is hidden while SwitchToAVG stays on.
        if (BattleHelper.MapContent != null)
        {
            if (!AvgPresenterHelper.IsAvgMode)
                isActiveExplore = true;
            else if (MonoSingleton<AvgPresenter>.Instance.IsShowInsertBtn)
                isActiveExplore = false;
            else
                isActiveExplore = true;
        }
        else
        {
            isActiveExplore = false;
        }

        this.Button_SwitchToAVG.gameObject.SetActive(active);
        this.Button_Explore.gameObject.SetActive(isActiveExplore);
    }

    /// <summary>
    /// Entering a dialog hides explore and menu and keeps SwitchToAVG on; leaving shows all three.
    /// </summary>
    public void EnterDialog(bool enter)
    {
        this.Button_Explore.gameObject.SetActive(!enter);
        this.Button_OpenMenu.gameObject.SetActive(!enter);
        this.Button_SwitchToAVG.gameObject.SetActive(true);
    }

    public void ActiveRecordBtn(bool active)
    {
        this.Button_SwitchToAVG.gameObject.SetActive(active);
    }

    public void ShowTeamRoleCheckTip(string checkStr, RoleData tarRole)
    {
    }

    /// <summary>
    /// Saving is refused while the hero lacks control or stands in a room whose config is a
    /// TransferMapConfig; with no map hero the save proceeds.
    /// </summary>
    public void AddSave()
    {
        if (BattleHelper.MapHero != null)
        {
            if (!BattleHelper.MapHero.IsEnableControl)
                return; 
            if (BattleHelper.MapHero.Room != null &&
                BattleHelper.MapHero.Room.RoomEntity != null &&
                BattleHelper.MapHero.Room.RoomEntity.Config is TransferMapConfig)
            {
                return;
            }
        }
        Singleton<SaveManager>.Instance.AddSave();
    }

    #region 节点自动生成 !!不要手动改！！
    public FastPrefabPool Pool_Skill;
    public FastPrefabPool Pool_Item;
    public FastPrefabPool Pool_Equip;
    public FastPrefabPool Pool_Track;
    public FastPrefabPool Pool_VisualSwitch;
    public FastPrefabPool Pool_Power;
    public FastPrefabPool Pool_BuffIcon;
    public FastPrefabPool Pool_TeamInfo;
    public FastPrefabPool Pool_Token;
    public Animator Anim_Content;
    public Transform Trans_MainContent;
    public Transform Trans_MainInput;
    public Animator Anim_Round;
    public Text Text_RoundTip;
    public Transform Trans_Button;
    public Button Button_OpenMenu;
    public Transform Trans_Save;
    public Button Button_SwitchToAVG;
    public Image Image_SwitchToAVGShortKey;    
    public Button Button_Explore; 
    public Button Button_Map; 
    public UIImageSwitch ImageSwitch_BtnMap; 
    public Transform Trans_TipContent;
    public Transform Trans_StickArea;
    public Transform Trans_JoyStick;
    public Image Image_Stick;
    public Button Button_SwitchMove;
    public Image Image_MoveType;
    public Transform Trans_EnergyBar;
    public Transform Trans_SnakePos;
    public Image Image_BarBg;
    public Image Image_SliderBar;
    public Animator Anim_FxAnim;

    /// <summary>
    /// Each reference is found by its path under this object; a renamed or moved child makes Find
    /// return null and the chained GetComponent throw.
    /// </summary>
    protected override void Awake()
    {
        this.Pool_Skill = this.gameObject.transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        this.Pool_Item = this.gameObject.transform.Find("Pool_Item").GetComponent<FastPrefabPool>();
        this.Pool_Equip = this.gameObject.transform.Find("Pool_Equip").GetComponent<FastPrefabPool>();
        this.Pool_Track = this.gameObject.transform.Find("Pool_Track").GetComponent<FastPrefabPool>();
        this.Pool_VisualSwitch = this.gameObject.transform.Find("Pool_VisualSwitch").GetComponent<FastPrefabPool>();
        this.Pool_Power = this.gameObject.transform.Find("Pool_Power").GetComponent<FastPrefabPool>();
        this.Pool_BuffIcon = this.gameObject.transform.Find("Pool_BuffIcon").GetComponent<FastPrefabPool>();
        this.Pool_TeamInfo = this.gameObject.transform.Find("Pool_TeamInfo").GetComponent<FastPrefabPool>();
        this.Pool_Token = this.gameObject.transform.Find("Pool_Token").GetComponent<FastPrefabPool>();
        this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Trans_MainContent = this.gameObject.transform.Find("Anim_Content/Trans_MainContent").GetComponent<Transform>();
        this.Trans_MainInput = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_MainInput").GetComponent<Transform>();
        this.Anim_Round = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Tip/Anim_Round").GetComponent<Animator>();
        this.Text_RoundTip = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Tip/Anim_Round/Image/Text_RoundTip").GetComponent<Text>();
        this.Trans_Button = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button").GetComponent<Transform>();
        this.Button_OpenMenu = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_OpenMenu").GetComponent<Button>();
        this.Trans_Save = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_OpenMenu/Trans_Save").GetComponent<Transform>();
        this.Button_SwitchToAVG = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_SwitchToAVG").GetComponent<Button>();
        this.Image_SwitchToAVGShortKey = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_SwitchToAVG/Image_SwitchToAVGShortKey").GetComponent<Image>();
        this.Button_Explore = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_Explore").GetComponent<Button>();
        this.Button_Map = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_Map").GetComponent<Button>();
        this.ImageSwitch_BtnMap = this.gameObject.transform.Find("Anim_Content/Trans_MainContent/Trans_Button/Button_Map/ImageSwitch_BtnMap").GetComponent<UIImageSwitch>();
        this.Trans_TipContent = this.gameObject.transform.Find("Anim_Content/Trans_TipContent").GetComponent<Transform>();
        this.Trans_StickArea = this.gameObject.transform.Find("Anim_Content/Trans_StickArea").GetComponent<Transform>();
        this.Trans_JoyStick = this.gameObject.transform.Find("Anim_Content/Trans_StickArea/Trans_JoyStick").GetComponent<Transform>();
        this.Image_Stick = this.gameObject.transform.Find("Anim_Content/Trans_StickArea/Trans_JoyStick/Image_Stick").GetComponent<Image>();
        this.Button_SwitchMove = this.gameObject.transform.Find("Anim_Content/Button_SwitchMove").GetComponent<Button>();
        this.Image_MoveType = this.gameObject.transform.Find("Anim_Content/Button_SwitchMove/Image_MoveType").GetComponent<Image>();
        this.Trans_EnergyBar = this.gameObject.transform.Find("Anim_Content/Trans_EnergyBar").GetComponent<Transform>();
        this.Trans_SnakePos = this.gameObject.transform.Find("Anim_Content/Trans_EnergyBar/Trans_SnakePos").GetComponent<Transform>();
        this.Image_BarBg = this.gameObject.transform.Find("Anim_Content/Trans_EnergyBar/Trans_SnakePos/Image_BarBg").GetComponent<Image>();
        this.Image_SliderBar = this.gameObject.transform.Find("Anim_Content/Trans_EnergyBar/Trans_SnakePos/Image_SliderBar").GetComponent<Image>();
        this.Anim_FxAnim = this.gameObject.transform.Find("Anim_Content/Trans_EnergyBar/Trans_SnakePos/Anim_FxAnim").GetComponent<Animator>();
        // base.Awake runs last, so the base setup already sees every reference filled.
        base.Awake();
    }
    #endregion

}
