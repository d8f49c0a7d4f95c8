/*
 * Runs the interlude screen shown between missions. It has a role picker built from HallWorld's
 * role library, a first menu of vacation, training, trait-switch and entrustment actions, and a
 * plan list whose costs are checked before they are spent. It also has a story log that plays
 * text, dice, sanity, narration, dialog and image segments with voice. PanelMode is the shared
 * state: most handlers branch on it, and Update enables navigation areas and input responses from
 * it each frame. InterludeCtrl holds the story and save data, while public methods such as
 * ShowContent, SetButtonView, ShowConfirmTip and SetFailBtnView render story steps and hand button
 * clicks back to it or to option lists. Spending always goes through CheckRoleCanCustom, which
 * must return 0, before ProjectCustomFunc deducts gold, interlude time and hall space points.
 */
using Battlehub.UIControls.MenuControl;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameRecord;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using MOD;

/// <summary>
/// A prefab singleton with a fixed lifecycle. Awake binds every UI reference by child path before
/// the base Awake runs. Initialize creates the controller and wires listeners once. Open and Close
/// bracket each visit. The lists below hold the pooled elements currently shown in each area, and
/// each list is emptied only through its matching Clear method so its pool gets the objects back.
/// </summary>
[ResourceConfig("UI/Prefabs/UIInterludePanel/UIInterludePanel"), AsyncLoadEnable(false)]
public class UIInterludePanel : PrefabSingleton<UIInterludePanel>
{
    /// <summary>
    /// Role cards in HallWorld.Instance.ALLRole order, skipping library entries without BaseData.
    /// FreshLibRole rebuilds this list and Open selects its first entry.
    /// </summary>
    public List<UIInterludeRoleElement> RoleElements = new List<UIInterludeRoleElement>();
    public List<UICharacterExtraAttrElement> ExtraElements = new List<UICharacterExtraAttrElement>();
    public List<UIInterludeTxtElement> TxtElements = new List<UIInterludeTxtElement>();
    /// <summary>
    /// First-menu entries built by FreshMenu. Each one carries a select-event registration that
    /// _ClearFirstMenu must remove before it recycles the entry.
    /// </summary>
    public List<UIInterludeChooseElement> ChooseAElements = new List<UIInterludeChooseElement>();
    /// <summary>
    /// Trait entries of the second menu. SelectTraitElement marks the chosen one as selected and
    /// unmarks all the others.
    /// </summary>
    public List<UIInterludeTraitElement> ChooseBElements = new List<UIInterludeTraitElement>();
    public List<UIInterludeTipElement> TipElements = new List<UIInterludeTipElement>();
    public List<UIInterludeTraitElement> GetTraitElements = new List<UIInterludeTraitElement>();
    public List<UISpecialityInfoElement> ShowSpecElements = new List<UISpecialityInfoElement>();
    /// <summary>
    /// Plan cards on the right-hand list. Depending on which first-menu action filled the list,
    /// they hold vacation configs, study configs or switchable traits. CurAddEle points at one of
    /// them.
    /// </summary>
    public List<UIChooseAddElement> ChooseAddElements = new List<UIChooseAddElement>();
    /// <summary>
    /// Attribute and extra-attribute changes that AddTipData sums while a plan runs. They are
    /// handed to the tip panel with the plan's result, and ClearTipData then empties the list.
    /// </summary>
    public List<InterludeInfoTipData> InfoTipData = new List<InterludeInfoTipData>();

    /// <summary>
    /// Created in Initialize, so it is null before the singleton initializes. Role and
    /// OnClickRoleDes both check it for null before reading through it.
    /// </summary>
    public InterludeControl InterludeCtrl;


    /// <summary>
    /// 当前角色
    /// </summary>
    public Game.BattleRole Role
    {
        // Resolves through the controller's current interlude role. It yields null whenever the
        // controller or its role is missing, so callers must handle null.
        get { return (InterludeCtrl != null && InterludeCtrl.InterludeRole != null) ? InterludeCtrl.InterludeRole.Role : null; }
    }

    /// <summary>
    /// 是否打开
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// 用于保存面板展开时的日志显示
    /// </summary>
    [HideInInspector]
    public bool ShowLogState;
    /// <summary>
    /// log文本显示的动画时间1
    /// </summary>
    [LabelText("log文本显示的动画时间1")]
    public float ShowLogTime = 0.5f;
    /// <summary>
    /// 当前的面板模式
    /// </summary>
    public EPanelMode PanelMode = EPanelMode.None;
    /// <summary>
    /// 当前单机内容是否中断
    /// </summary>
    public bool IsContentBreak = false;
    /// <summary>
    /// Fallback sprite that ShowTxtBgImg uses when the requested path loads nothing.
    /// </summary>
    public Sprite DefalutTxtDecImg;

    /// <summary>
    /// Passed to the tip panel with each finished vacation or study plan, then reset to 0. Close
    /// also resets it to 0.
    /// </summary>
    public int AddTraitId;

    /// <summary>
    /// Update enables MenuArea only in SelectRole mode. TextArea and both response datas are
    /// enabled only in EditorInterlude or TextModule mode.
    /// </summary>
    public UINavArea MenuArea;
    public UINavArea TextArea;
    public InputResponseData CancelResponseData;
    public InputResponseData TextResponseData;

    /// <summary>
    /// ShowConfirmTip writes this number into the left-button tip text. Nothing in this class
    /// deducts it.
    /// </summary>
    public int PassSpacePoint = 200;
    public int RefuseSpacePoint = 100;

    /// <summary>
    /// Every pool is looked up again by child name in Awake, which replaces any value set in the
    /// inspector. Each pool backs one element list and that list's Clear method.
    /// </summary>
    public FastPrefabPool Pool_InterludeRoleElement;
    public FastPrefabPool Pool_ExtraAttrElement;
    public FastPrefabPool Pool_LogTxtElement;
    public FastPrefabPool Pool_FirstMenu;
    public FastPrefabPool Pool_SecondMenu;
    public FastPrefabPool Pool_Trait;
    public FastPrefabPool Pool_Tip;
    public FastPrefabPool Pool_ChooseAdd;
    public FastPrefabPool Pool_SpecialityShowElement;

    public Animator Anim_Content;
    /// <summary>
    /// Parent that slides the panel content. Starting an action tweens it to local Y -130.9, and
    /// role selection tweens it back to 0, both over 0.5 s. Close snaps it to zero, and Update pins
    /// the decoration mask to its position.
    /// </summary>
    public Transform Trans_MovePoint;
    public Transform Trans_AllBg;
    public Image Image_EndTalkBtn;
    public ScrollRect ScrollView_TxtDraw;
    public RectTransform Rect_Content;
    public Image Image_DecImgMask;
    public Image Image_UpDecImg;
    public Image Image_DecImg;
    public Image Image_TitleImg;
    public Text Text_TitleTxt;
    public Button Button_CancelBtn;
    public Text Text_CancelInterlude;
    public Transform Trans_InterludeStartInfo;
    public Text Text_InterludeName;
    public Text Text_InterludeInfo;
    public Animator Anim_HintImgAnim;
    public Text Text_TouchTipTxt;

    //ButtonBg
    public Transform Trans_ButtonCareTip;
    /// <summary>
    /// _FreshCareTip shows Trans_CareContent when the center button or both side buttons are
    /// active. It shows Trans_ChooseContent only when both side buttons are active.
    /// </summary>
    public Transform Trans_CareContent;
    public Transform Trans_ChooseContent;
    public Transform Trans_ConfirmContent;

    public Transform Trans_ChooseTrs;
    /// <summary>
    /// Each side button has a lock image. The hover arrow mask appears only while that lock is
    /// hidden.
    /// </summary>
    public Button Button_LeftBtn;
    public Image Image_LeftLock;
    public Text Text_left;
    public Image Image_LeftArrowMask;
    public Text Text_LeftTip;
    public Button Button_RightBtn;
    public Image Image_RightLock;
    public Text Text_Right;
    public Image Image_RightArrowMask;
    public Text Text_RightTip;
    public Button Button_CenterBtn;
    public Text Text_Center;
    public Image Image_CenterArrowMask;
    public Text Text_CenterTip;

    //Menu
    public Transform Trans_Menu;
    public Transform Trans_FirstMenu;
    public Button Button_ExplainBtn;

    /// <summary>
    /// Plan panel opened for Vacation, Study and Trait modes. Text_TimePointTxt shows the role's
    /// interlude time points and is updated after every confirmed plan.
    /// </summary>
    public Transform Trans_WaitAndTurn;
    public Text Text_ChooseTitleTxt;
    public Text Text_TimePointTxt;

    public Transform Trans_WaitCar;
    public Text Text_WaitCardName;
    public Transform Trans_DescScrollView;
    public Text Text_WaitCardDec;
    public Transform Trans_EffectScrollView;
    public Text Text_WaitCardEffect;
    public Transform Trans_SpcCard;
    public Button Button_WaitAndTurnTouch;
    public Image Image_WaitFrame;
    public Text Text_ClickEnterWait;
    public ScrollRect ScrollView_ChooseAdView;

    public Transform Trans_RoleInfo;
    /// <summary>
    /// The role info background jumps between these two anchors: the choose position once an action
    /// starts, and the unchoose position while roles are being browsed.
    /// </summary>
    public Transform Trans_RoleChoosePos;
    public Transform Trans_RoleUnChoosePos;
    public Transform Trans_RoleInfoBg;

    public Image Image_SelectIcon;
    public Button Button_RoleDesBtn;
    public Image Image_desBtn;

    public Text Text_RoleName;
    public Text Text_ProfName;

    public Image Image_RoleGoldImg;
    public Text Text_RoleGoldTxt;
    public Image Image_RoleTimeImg;
    public Text Text_RoleTimePoint;
    public Transform Trans_AttrInfos;

    public ScrollRect ScrollView_RoleScroll;
    public Image Image_ScrollRightArrow;
    public Image Image_ScrollLeftArrow;

    public Transform Trans_CareTip;
    public Button Button_ExitBtn;
    public Image Image_Esc;
    [UnityEngine.HideInInspector]
    public UIInterludeRoleElement CurRoleEle;
    [UnityEngine.HideInInspector]
    public UIInterludeChooseElement CurrentChooseElement;
    [UnityEngine.HideInInspector]
    public UIChooseAddElement CurAddEle;

    /// <summary>
    /// FreshLibRole turns role scrolling on only when there are more cards than this. With the
    /// default of 4, a fifth role enables scrolling.
    /// </summary>
    public int MaxRoleCount = 4;
    /// <summary>
    /// Vacation, Study and Trait have explicit values 10 to 12. OnClickStartBtn and OnClickBack
    /// handle them as one group. In Update none of them match a mode that enables a navigation
    /// area, so all navigation areas are off in these modes.
    /// </summary>
    public enum EPanelMode
    {
        None,
        /// <summary>
        /// 角色选择模式，用于选择角色，执行角色相关的动作
        /// </summary>
        SelectRole,
        /// <summary>
        /// 编辑城镇事件模式，包括生成编辑下一场幕间
        /// </summary>
        EditorInterlude,
        /// <summary>
        /// 幕间城镇文本展示模式
        /// </summary>
        TextModule,
        /// <summary>
        /// 存在抉择的选择模式
        /// </summary>
        ChooseExp,
        /// <summary>
        /// 幕间结果展示模式
        /// </summary>
        DebugResult,
        /// <summary>
        /// 度假模式
        /// </summary>
        Vacation = 10,
        /// <summary>
        /// 研习模式
        /// </summary>
        Study = 11,
        /// <summary>
        /// 切换特质模式
        /// </summary>
        Trait = 12,
    }

    /// <summary>
    /// Chooses which button SetButtonView fills. Center has no lock image, arrow mask or image
    /// switch there, and None leaves every button target null.
    /// </summary>
    public enum EButtonType
    {
        None,
        Left,
        Right,
        Center
    }

    public enum EInterludeTokeType
    {
        None,
        Gold,
        InterludeTime,
        SpaceTime
    }


    /// <summary>
    /// Animator on the decoration image mask. ShowTxtBgImg and HideTxtBgImg drive it through its
    /// IsShow and IsSwitch bools.
    /// </summary>
    Animator _txtDecBgAnim;
    /// <summary>
    /// World-space offset of the mask from Trans_MovePoint, captured in Initialize. Update adds it
    /// back each frame while the panel is open, so the mask follows the sliding content.
    /// </summary>
    public Vector3 _txtDecBgOffest = Vector3.zero;
    /// <summary>
    /// The role's interlude time points, captured by OnClickEnterProject before a plan spends
    /// anything. The plan handlers subtract it to report the change to the tip panel.
    /// </summary>
    int _upTimeValue;
    ScrollViewNevigation _nevigation;
    /// <summary>
    /// Runs once per singleton. It creates the controller, hides the content and start info, and
    /// resets the voice id list. It then wires buttons, hides the choice buttons, subscribes to
    /// role attribute changes and binds the click inputs that advance the story log.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        InterludeCtrl = new InterludeControl();
        Anim_Content.gameObject.SetActive(false);
        Trans_InterludeStartInfo.gameObject.SetActive(false);
        _curPlayClipId = new List<uint>();
        _RegisterAllBtnTouchClick();
        HideAllButtonUI();
        _FreshCareTip(false);
        // Subscribes AttrModifier to role attribute changes. Uninitialize removes the same
        // handler.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, AttrModifier);
        GameHelper.SetLocalization(Text_TitleTxt, "幕间选择人物标题");
        GameHelper.SetLocalization(Text_CancelInterlude, "幕间废稿按钮");
        GameHelper.SetLocalization(Text_TouchTipTxt, "幕间点击继续提示");
        // Clicks on the log viewport or on the end-talk image only set _isClickEndTalk. The waits
        // in ShowContent poll that flag to move to the next line.
        InputListenerManager.RegisterInputEvent(ScrollView_TxtDraw.viewport.gameObject, new InputCallback()
        {
            DragCallBack = () => { },
            ClickCallBack = OnClickEndTalk
        });
        InputListenerManager.RegisterInputEvent(Image_EndTalkBtn.gameObject, new InputCallback()
        {
            ClickCallBack = OnClickEndTalk
        });

        _txtDecBgAnim = Image_DecImgMask.GetComponent<Animator>();
        _txtDecBgAnim.SetBool("IsShow", false);
        // Taken before anything has moved, so the mask keeps this same relation to Trans_MovePoint
        // whenever Update repositions it.
        _txtDecBgOffest = Image_DecImgMask.transform.position - Trans_MovePoint.position;
        Trans_ButtonCareTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes the registrations made in Initialize and _RegisterAllBtnTouchClick: the viewport
    /// input, the attribute listener, and the select events of the two side buttons.
    /// </summary>
    protected override void Uninitialize()
    {
        base.Uninitialize();
        InputListenerManager.UnInputRegister(ScrollView_TxtDraw.viewport.gameObject);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, AttrModifier);

        InputListenerManager.UnSelectRegisterAdjustPlatform(Button_LeftBtn.gameObject);
        InputListenerManager.UnSelectRegisterAdjustPlatform(Button_RightBtn.gameObject);
    }


    /// <summary>
    /// Each button is cleared with RemoveAllListeners before its handler is added, so calling this
    /// again does not stack duplicate handlers.
    /// </summary>
    void _RegisterAllBtnTouchClick()
    {
        Button_CancelBtn.onClick.RemoveAllListeners();
        Button_CancelBtn.onClick.AddListener(() => { OnButtonCancelClick(); });

        Button_ExitBtn.onClick.RemoveAllListeners();
        Button_ExitBtn.onClick.AddListener(() => { OnClickBack(); });

        Button_RoleDesBtn.onClick.RemoveAllListeners();
        Button_RoleDesBtn.onClick.AddListener(OnClickRoleDes);

        Button_WaitAndTurnTouch.onClick.RemoveAllListeners();
        Button_WaitAndTurnTouch.onClick.AddListener(OnClickEnterProject);

        // Hovering a side button shows its arrow mask only while its lock image is hidden. Leaving
        // the button always hides the mask.
        InputListenerManager.RegisterSelectEventAdjustPlatform(Button_LeftBtn.gameObject, new InputCallback()
        {
            PointEnterCallBack = () =>
            {
                if (!Image_LeftLock.gameObject.activeSelf)
                {
                    Image_LeftArrowMask.gameObject.SetActive(true);
                }
            },
            PointExitCallBack = () =>
            {
                Image_LeftArrowMask.gameObject.SetActive(false);
            }
        });
        InputListenerManager.RegisterSelectEventAdjustPlatform(Button_RightBtn.gameObject, new InputCallback()
        {
            PointEnterCallBack = () =>
            {
                if (!Image_RightLock.gameObject.activeSelf)
                {
                    Image_RightArrowMask.gameObject.SetActive(true);
                }
            },
            PointExitCallBack = () =>
            {
                Image_RightArrowMask.gameObject.SetActive(false);
            }
        });

        Button_ExplainBtn.onClick.RemoveAllListeners();
        Button_ExplainBtn.onClick.AddListener(OnClickExplain);
    }

    /// <summary>
    /// Does nothing if the panel is already open. Otherwise it registers the cancel and role-info
    /// keys, runs the controller's Init, rebuilds the role cards, resets the role info layout and
    /// scroll, and selects the first card.
    /// </summary>
    public async void Open()
    {
        if (IsOpen)
            return;
        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.CancelCode, OnCancelClick);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.RoleInfoKeyCode, OnRoleButtonClick);
        Anim_Content.gameObject.SetActive(true);
        InterludeCtrl.Init();
        FreshLibRole();
        Image_TitleImg.gameObject.SetActive(true);
        Trans_RoleInfo.gameObject.SetActive(false);
        Trans_RoleInfoBg.position = Trans_RoleUnChoosePos.position;
        Trans_FirstMenu.gameObject.SetActive(false);
        Button_CancelBtn.gameObject.SetActive(false);
        SetTouchTipState(false);
        BattleHelper.MapContent.BackRoomBgm();
        ScrollView_RoleScroll.normalizedPosition = Vector2.zero;
        // Needs at least one role card. Indexing an empty RoleElements list throws here.
        OnClickElement(RoleElements[0]);
    }

    /// <summary>
    /// Reverses Open. It unregisters the keys, stops voice, clears the role and trait state, drops
    /// the controller's event modifiers, saves the interlude data, sets PanelMode to None, recycles
    /// the pooled elements, and hides the content and the buttons.
    /// </summary>
    public void Close()
    {
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.CancelCode, OnCancelClick);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.RoleInfoKeyCode, OnRoleButtonClick);
        PrefabSingleton<AudioManager>.Instance.StopVoice();
        CurRoleEle = null;
        IsOpen = false;
        AddTraitId = 0;
        InterludeCtrl.UnRegitserEventModifier();
        Trans_MovePoint.localPosition = Vector3.zero;
        // Saving happens after the event modifiers are dropped and before the element lists are
        // recycled.
        InterludeCtrl.SaveInterludeData();
        PanelMode = EPanelMode.None;
        ClearAllElement();
        // Goes through the singleton instance, which is this same panel object.
        PrefabSingleton<UIInterludePanel>.Instance.HideTxtBgImg();
        Anim_Content.gameObject.SetActive(false);
        Trans_InterludeStartInfo.gameObject.SetActive(false);
        HideAllButtonUI();
    }

    public void SetLeftButSelected(bool active)
    {
        Image_LeftArrowMask.gameObject.SetActive(active);
    }

    public void SetRightButSelected(bool active)
    {
        Image_RightArrowMask.gameObject.SetActive(active);
    }

    public void SetCenterButSelected(bool active)
    {
        Image_CenterArrowMask.gameObject.SetActive(active);
    }

    /// <summary>
    /// 点击废稿
    /// </summary>
    public void OnButtonCancelClick()
    {
        // Ignored in SelectRole mode. Otherwise it switches to TextModule and sets IsContentBreak,
        // which makes ShowContent return at once or abort its current wait. It then closes the
        // interlude in the controller and drops its event modifiers and role data.
        if (PanelMode == EPanelMode.SelectRole)
        {
            return;
        }
        PanelMode = EPanelMode.TextModule;
        IsContentBreak = true;
        SetTouchTipState(false);
        InterludeCtrl.CloseInterlude();
        InterludeCtrl.UnRegitserEventModifier();
        InterludeCtrl.ClearCtrlRoleData();
    }

    /// <summary>
    /// 刷新库中角色
    /// </summary>
    public void FreshLibRole()
    {
        // Rebuilds the cards from scratch. A HeroRoleData without a battle role gets a new
        // BattlePlayerRole installed, so later code can read Role; an existing role is only
        // flagged as a hero.
        ClearRoleElement();
        for (int i = 0; i < HallWorld.Instance.ALLRole.Count; i++)
        {
            UIInterludeRoleElement element = Pool_InterludeRoleElement.Alloc<UIInterludeRoleElement>();
            RoleLibraryData libData = HallWorld.Instance.ALLRole[i];

            HeroRoleData data = libData.BaseData;

            if (data != null)
            {
                if (data.Role == null)
                {
                    Game.BattlePlayerRole role = new Game.BattlePlayerRole();
                    role.Data = data;
                    data.Role = role;
                    role.Install(false);
                }
                else
                {
                    data.Role.IsHero = true;
                }

                element.Fresh(libData, 9);

                RoleElements.Add(element);
            }
        }

        // Scrolling is enabled only when the card count exceeds MaxRoleCount. For example, 5 cards
        // with the default of 4 enables it, while exactly 4 does not.
        if (RoleElements.Count > MaxRoleCount)
        {
            ScrollView_RoleScroll.enabled = true;
        }
        else
        {
            ScrollView_RoleScroll.enabled = false;
        }
    }

    /// <summary>
    /// 解散小队 (此时幕间面板已经关闭，所以IsOpen默认设置为false)
    /// </summary>
    public async Task LeaveRoom()
    {
        // IsOpen is cleared first so the wait loops in ShowContent and AttrModifier stop while the
        // switch panel covers the screen.
        IsOpen = false;
        await PrefabSingleton<UISwitchPanel>.Instance.Open();

        Close();

        BattleRoom tarRoom = BattleHelper.MapHero.Room;

        // The previously active room is closed only when it is a different room from the hero's.
        // Its leave event fires before CloseRoom.
        if (BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom != tarRoom)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.TriggerLeaveRoomEvent();
            BattleHelper.WorldContent.CurrentActiveRoom.CloseRoom();
        }
        BattleHelper.WorldContent.CurrentActiveRoom = tarRoom;

        PrefabSingleton<UISwitchPanel>.Instance.Close(true);

        tarRoom.OpenRoom();
        BattleHelper.MapContent.BackRoomBgm();
        BattleHelper.MapHero.SetActive(true);

        // The camera is pointed at the hero model's center only after the room has been reopened
        // and the hero re-enabled.
        await tarRoom.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
    }

    /// <summary>
    /// Plays the click sound, then gives up silently with no role selected. With a role selected it
    /// shows a popup and stops if the role has save data elsewhere or no experiences left.
    /// Otherwise it applies the mode passed in, if any, and lays out the panel for the resulting
    /// PanelMode.
    /// </summary>
    public void OnClickStartBtn(UIInterludeChooseElement element, EPanelMode mode = EPanelMode.None)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (CurRoleEle == null)
        {
            return;
        }

        // A role that already has saved role data is blocked here before any mode change happens.
        if (SaveManager.Instance.CheackHaveRoleSaveData(CurRoleEle.RoleKey, false))
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间正在模组提示");
            return;
        }

        if (CurRoleEle.LibRoleData.Experiences.Count <= 0)
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间完成模组提示");
            return;
        }

        // Passing EPanelMode.None keeps the current PanelMode, so callers can reuse whatever mode
        // is already set.
        if (mode != EPanelMode.None)
            PanelMode = mode;
        SelectChooseElement(element);

        switch (PanelMode)
        {
            case EPanelMode.SelectRole:
                Button_CancelBtn.gameObject.SetActive(false);

                Trans_FirstMenu.gameObject.SetActive(false);
                Trans_RoleInfoBg.position = Trans_RoleChoosePos.position;
                CurrentChooseElement?.SelectAcion();
                // Uses CurrentChooseElement without a null check, so a first-menu entry must have
                // been selected by this point. Entrust does not slide the content.
                if (CurrentChooseElement.TouchType != ELibInterludeState.Entrust)
                    Trans_MovePoint.DOLocalMoveY(-130.9f, 0.5f).SetEase(Ease.Linear);
                break;
            case EPanelMode.TextModule:
                Image_DecImgMask.gameObject.SetActive(true);
                // Cancel is shown in either case, but the menu is hidden and the content slid only
                // when _OnTextModuleClick accepted the role.
                bool isModuleReadied = _OnTextModuleClick();
                Button_CancelBtn.gameObject.SetActive(true);
                if (isModuleReadied)
                {
                    Trans_FirstMenu.gameObject.SetActive(false);
                    Trans_RoleInfoBg.position = Trans_RoleChoosePos.position;
                    Trans_MovePoint.DOLocalMoveY(-130.9f, 0.5f).SetEase(Ease.Linear);
                }
                
                break;
            case EPanelMode.Vacation:
            case EPanelMode.Study:
            case EPanelMode.Trait:
                ActiveWaitFrame(false);
                Trans_FirstMenu.gameObject.SetActive(false);
                Button_CancelBtn.gameObject.SetActive(false);
                Trans_RoleInfoBg.position = Trans_RoleChoosePos.position;
                CurrentChooseElement?.SelectAcion();
                if (CurrentChooseElement.TouchType != ELibInterludeState.Entrust)
                    Trans_MovePoint.DOLocalMoveY(-130.9f, 0.5f).SetEase(Ease.Linear);

                Trans_WaitAndTurn.gameObject.SetActive(true);
                // Shows the role's current interlude time points on the plan panel as it opens.
                Text_TimePointTxt.text = CurRoleEle.ElementData.InterludeTimePoint.ToString();
                break;
            default:
                break;
        }
    }

    public void ActiveWaitFrame(bool active)
    {
        Image_WaitFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Returns false for a missing role key or when the controller refuses a repeat entry; the
    /// refusal also shows a popup. On success it clears the role cards, switches to
    /// EditorInterlude, shows the saved role data (or the live data if there is none) and starts
    /// the controller on the role.
    /// </summary>
    bool _OnTextModuleClick()
    {
        if (CurRoleEle == null || string.IsNullOrEmpty(CurRoleEle.RoleKey))
        {
            return false;
        }
        if (!InterludeCtrl.CheckRoleEnterInterlude(CurRoleEle.RoleKey))
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间角色重复进入限制");
            return false;
        }

        // The role cards are recycled here. OnClickBack and PanelBackToRoleInfo rebuild them
        // through FreshLibRole.
        ClearRoleElement();
        PanelMode = EPanelMode.EditorInterlude;
        Trans_InterludeStartInfo.gameObject.SetActive(false);
        _FreshCareTip();
        //获取存档角色数据，没有则使用当前角色数据
        RoleData saveRoleData = InterludeCtrl.GetSaveRoleData(CurRoleEle.RoleKey);

        if (saveRoleData == null)
        {
            saveRoleData = CurRoleEle.ElementData;
        }

        UpdataRoleInfo(saveRoleData);

        // The controller is always started with the live ElementData, even when the info panel
        // above shows saved data.
        InterludeCtrl.InitRoleInterlude(CurRoleEle.ElementData, CurRoleEle.RoleKey);
        return true;
    }

    /// <summary>
    /// Unregisters each entry's select event before recycling it, so a reused pooled object never
    /// keeps an old hover callback.
    /// </summary>
    void _ClearFirstMenu()
    {
        ChooseAElements.ForEach((o) =>
        {
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.gameObject);
            Pool_FirstMenu.Recycle(o.transform);
        });
        ChooseAElements.Clear();
    }

    void _ClearSecondMenu()
    {
        ChooseBElements.ForEach((o) =>
        {
            o.Clear();
            Pool_SecondMenu.Recycle(o.transform);
        });
        ChooseBElements.Clear();
    }

    /// <summary>
    /// Resets the panel to browsing. It hides the start info and plan panel, slides the content
    /// back, closes both menus, and moves the selection to the clicked card. It then reloads the
    /// role's traits one after another, asks the controller for a random interlude, and fills the
    /// role info and first menu.
    /// </summary>
    public async void OnClickElement(UIInterludeRoleElement roleElement)
    {
        Trans_InterludeStartInfo.gameObject.SetActive(false);

        Trans_WaitAndTurn.gameObject.SetActive(false);
        Trans_MovePoint.DOLocalMoveY(0f, 0.5f).SetEase(Ease.Linear);
        _CloseFirstMenu();
        _CloseSecondMenu();
        // The old card is deselected before CurRoleEle is replaced. Otherwise its select state
        // would stay on.
        if (CurRoleEle != null)
        {
            CurRoleEle.SwitchSelectState(false);
        }
        CurRoleEle = roleElement;
        for (int i = 0; i < RoleElements.Count; i++)
        {
            RoleElements[i].ActiveSelectBg(RoleElements[i] == roleElement);
        }
        PanelMode = EPanelMode.SelectRole;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        // A null card still resets the mode and the backgrounds above, but stops before any role
        // data is read.
        if (CurRoleEle == null)
        {
            return;
        }

        // Traits are reloaded in order and each one is awaited, so the menu is built only after
        // all of them have reloaded.
        for (int i = 0; i < CurRoleEle.ElementData.Traits.Count; i++)
        {
            await CurRoleEle.ElementData.Traits[i].Reload(CurRoleEle.ElementData);
        }
        InterludeCtrl.GetRandomInterlude(roleElement);

        Trans_RoleInfo.gameObject.SetActive(true);
        Trans_RoleInfoBg.position = Trans_RoleUnChoosePos.position;
        UpdataRoleInfo(CurRoleEle.ElementData);
        FreshMenu(roleElement);
    }

    /// <summary>
    /// 更新菜单数据
    /// </summary>
    /// <param name="roleElement"></param>
    public void FreshMenu(UIInterludeRoleElement roleElement)
    {
        // Rebuilds the first menu for the selected role. Both menus are cleared, every card is
        // deselected, and the current one is marked selected again.
        _ClearFirstMenu();
        _ClearSecondMenu();

        Image_TitleImg.gameObject.SetActive(false);
        RoleElements.ForEach((o) =>
        {
            o.SwitchSelectState(false);
        });
        CurRoleEle.SwitchSelectState(true);
        Trans_FirstMenu.gameObject.SetActive(true);
        HallWorld.Instance.GetLibRole(CurRoleEle.RoleKey);
        // Walks the ELibInterludeState values from 1 up to Entrust, so the enum's numeric order
        // sets the menu order.
        for (int i = 1; i <= (int)ELibInterludeState.Entrust; i++)
        {
            ELibInterludeState state = (ELibInterludeState)i;

            // Entrust is left out only when the role has no save and the controller finds no
            // random interlude for it.
            if (state == ELibInterludeState.Entrust && !InterludeCtrl.CheckRoleIsSave(CurRoleEle.RoleKey) && InterludeCtrl.GetRandomInterlude(CurRoleEle) == null)
                continue;

            var element = Pool_FirstMenu.Alloc<UIInterludeChooseElement>();
            // Hovering an entry makes it the current choice. The registration is removed again in
            // _ClearFirstMenu.
            InputListenerManager.RegisterSelectEventAdjustPlatform(element.gameObject, new InputCallback()
            {
                PointEnterCallBack = () =>
                {
                    SelectChooseElement(element);
                }
            }, InputListenerManager.PriorityType.UITigger);
            UnityEngine.Events.UnityAction action = null;
            switch (state)
            {
                case ELibInterludeState.Vacation:
                    action = _OnVacationClick;
                    break;
                case ELibInterludeState.Train:
                    action = _OnTrainClick;
                    break;
                case ELibInterludeState.Transition:
                    action = _OnTransitionClick;
                    break;
                case ELibInterludeState.Entrust:
                    action = _OnAcceptingEntrustment;
                    break;
                default:
                    break;
            }

            element.Fresh(state, action, InterludeCtrl.CheckRoleIsSave(CurRoleEle.RoleKey));
            ChooseAElements.Add(element);
        }

        // Preselects the first entry. The loop always adds at least one entry, because only
        // Entrust can be skipped.
        SelectChooseElement(ChooseAElements[0]);
    }

    void _CloseFirstMenu()
    {
        _ClearFirstMenu();
        Trans_FirstMenu.gameObject.SetActive(false);
    }

    void _CloseSecondMenu()
    {
        _ClearSecondMenu();
    }

    /// <summary>
    /// Replaces the first menu with the list of vacation plans that pass their checks. If any
    /// exist, the first one is selected, framed and shown on the right.
    /// </summary>
    async void _OnVacationClick()
    {
        _CloseFirstMenu();
        ClearAddEle();
        ClearShowSpecEle();
        UpdataRoleInfo(CurRoleEle.ElementData);
        GameHelper.SetLocalization(Text_ChooseTitleTxt, "度假标题");

        UpdateVacationInfo(CurRoleEle.ElementData);

        // With no vacation passing its checks, the list stays empty and CurAddEle stays null from
        // UpdateVacationInfo.
        if (ChooseAddElements.Count > 0)
        {
            ChooseAddElements[0].SetSelctState(true);
            ChooseAddElements[0].ShowExtraLine();
            ChooseAddElements[0].ActiveFrame(true);
            UpdateRightInfoDisplay(ChooseAddElements[0]);
            CurAddEle = ChooseAddElements[0];
        }


    }

    /// <summary>
    /// Same flow as the vacation menu, but built from every study config without filtering.
    /// </summary>
    void _OnTrainClick()
    {
        _CloseFirstMenu();
        ClearAddEle();
        ClearShowSpecEle();
        UpdataRoleInfo(CurRoleEle.ElementData);
        GameHelper.SetLocalization(Text_ChooseTitleTxt, "研习标题");

        UpdateStudyInfo(CurRoleEle.ElementData);
        if (ChooseAddElements.Count > 0)
        {
            ChooseAddElements[0].SetSelctState(true);
            ChooseAddElements[0].ShowExtraLine();
            ChooseAddElements[0].ActiveFrame(true);
            UpdateRightInfoDisplay(ChooseAddElements[0]);
            CurAddEle = ChooseAddElements[0];
        }
    }

    /// <summary>
    /// Lists the traits the role can switch: those whose config exists, that define a wake or sleep
    /// event, and that are not crazy traits.
    /// </summary>
    void _OnTransitionClick()
    {
        _CloseFirstMenu();
        UpdataRoleInfo(CurRoleEle.ElementData);

        ClearAddEle();
        ClearShowSpecEle();
        GameHelper.SetLocalization(Text_ChooseTitleTxt, "切换特质标题");
        //选择切换特质
        //获取角色所有能切换的特质
        List<MOD_Dynamic_Trait> tarTraits = new List<MOD_Dynamic_Trait>();
        for (int i = 0; i < CurRoleEle.ElementData.Traits.Count; i++)
        {
            MOD_Dynamic_Trait tarTrait = CurRoleEle.ElementData.Traits[i];
            // Refreshes each trait's Config from TraitHelper before filtering, so the filter and
            // sort below read the current config.
            tarTrait.Config = TraitHelper.GetTraitConfig(tarTrait.Id);
            if (tarTrait.Config != null)
            {
                if (tarTrait.Config.WakeEvent != null || tarTrait.Config.SleepyEvent != null)
                {
                    if (!tarTrait.IsCrazyTrait)
                    {
                        tarTraits.Add(tarTrait);
                    }
                }
            }
        }

        // Orders traits by the space-time cost of the switch they would make next: the sleep cost
        // for awake traits, the wake cost otherwise. A left item with a larger cost sorts before
        // the right one.
        tarTraits.Sort((MOD_Dynamic_Trait traitLeft, MOD_Dynamic_Trait traitRight) => 
        {
            MOD.InterludeExtraData leftExtra = null;
            MOD.InterludeExtraData rightExtra = null;
            if (traitLeft.CurrentState == ETraitState.Wake)
            {
                leftExtra = traitLeft.Config.ActiveToHideCustom;
            }
            else
            {
                leftExtra = traitLeft.Config.HideToActiveCustom;
            }

            if (traitRight.CurrentState == ETraitState.Wake)
            {
                rightExtra = traitRight.Config.ActiveToHideCustom;
            }
            else
            {
                rightExtra = traitRight.Config.HideToActiveCustom;
            }

            if (leftExtra.SpaceTimePoint > rightExtra.SpaceTimePoint)
            {
                UnityEngine.Debug.Log("出现大于：" + traitLeft.Name + traitRight.Name);
                return -1;
            }
            return 1; 
        });
        for (int i = 0; i < tarTraits.Count; i++)
        {
            UIChooseAddElement tarElement = Pool_ChooseAdd.Alloc<UIChooseAddElement>();
            tarElement.Fresh(tarTraits[i], CurRoleEle.ElementData, ScrollView_ChooseAdView);
            tarElement.SetSelctState(false);
            ChooseAddElements.Add(tarElement);
        }

        if (ChooseAddElements.Count > 0)
        {
            ChooseAddElements[0].SetSelctState(true);
            ChooseAddElements[0].ShowExtraLine();
            ChooseAddElements[0].ActiveFrame(true);
            UpdateRightInfoDisplay(ChooseAddElements[0]);
            CurAddEle = ChooseAddElements[0];
        }
    }

    /// <summary>
    /// With a saved interlude, it checks for repeat entry, enters text mode, slides the content and
    /// starts the module at once. Without one, it only enters text mode and previews a candidate
    /// interlude.
    /// </summary>
    void _OnAcceptingEntrustment()
    {
        if (InterludeCtrl.CheckRoleIsSave(CurRoleEle.RoleKey))
        {
            if (!InterludeCtrl.CheckRoleEnterInterlude(CurRoleEle.RoleKey))
            {
                PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间角色重复进入限制");
                return;
            }

            _EnterTextModule();
            Trans_MovePoint.DOLocalMoveY(-130.9f, 0.5f).SetEase(Ease.Linear);
            _OnTextModuleClick();
            return;
        }
        _EnterTextModule();
        Text_InterludeInfo.gameObject.SetActive(true);

        UpdataPreviewDisplay(CurRoleEle);
    }

    /// <summary>
    /// Shared entry into text mode. It hides and clears both menus and shows the cancel button, and
    /// from then on Update enables the text navigation area.
    /// </summary>
    void _EnterTextModule()
    {
        Trans_FirstMenu.gameObject.SetActive(false);
        _ClearFirstMenu();
        _ClearSecondMenu();
        Button_CancelBtn.gameObject.SetActive(true);
        PanelMode = EPanelMode.TextModule;
    }

    /// <summary>
    /// Flips a trait between awake and asleep. The wake call passes the same flags as the paid
    /// switch in _onClickSwitchTrait, but nothing is charged here.
    /// </summary>
    public void OnTraitSwitchStateClick(MOD_Dynamic_Trait trait)
    {
        if (trait == null)
            return;
        if (trait.CurrentState != ETraitState.Wake)
            trait.AwakeTrait(false, true, true);
        else
        {
            trait.SleepTrait();
        }
    }

    /// <summary>
    /// Only records the choice. Framing is done separately by ActiveChooseElementFrame.
    /// </summary>
    public void SelectChooseElement(UIInterludeChooseElement elemnet)
    {
        CurrentChooseElement = elemnet;
    }
    /// <summary>
    /// Frames the given entry and unframes every other one. Passing null unframes them all.
    /// </summary>
    public void ActiveChooseElementFrame(UIInterludeChooseElement element)
    {
        ChooseAElements.ForEach((o) =>
        {
            o.ActiveFrame(o == element);
        });
    }
    public void ActiveRoleElementFrame(UIInterludeRoleElement element)
    {
        RoleElements.ForEach((o) =>
        {
            o.ActiveFrame(o == element);
        });
    }
    public void ActiveAddElementFrame(UIChooseAddElement element)
    {
        ChooseAddElements.ForEach((o) =>
        {
            o.ActiveFrame(o == element);
        });
    }

    UIInterludeTraitElement _curInterludeTraitElement;
    /// <summary>
    /// Marks the element selected, unmarks the others, and scrolls its parent navigation so the
    /// element is in view.
    /// </summary>
    public void SelectTraitElement(UIInterludeTraitElement element)
    {
        _curInterludeTraitElement = element;
        _curInterludeTraitElement.ActiveSelectedState();

        for (int i = 0; i < ChooseBElements.Count; i++)
        {
            if (ChooseBElements[i] != _curInterludeTraitElement)
            {
                ChooseBElements[i].UnActiveSelectedState();
            }
        }
        TraitElementMove(element.GetComponent<RectTransform>());
    }

    bool _isClickEndTalk = false;
    /// <summary>
    /// Only sets the flag. ShowContent resets it to false before each wait, so a click made before
    /// a wait does not count for it.
    /// </summary>
    public void OnClickEndTalk()
    {
        _isClickEndTalk = true;
    }


    /// <summary>
    /// Escape acts only while the exit button is visible. ShowContent hides that button while a
    /// segment plays.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (!Button_ExitBtn.gameObject.activeSelf)
            return;

        OnClickBack();
    }

    /// <summary>
    /// 点击废稿
    /// </summary>
    public async Task OnCancelClick(KeyCode key)
    {
        // Bound to the cancel key in Open. It acts only while the cancel button is visible.
        if (!Button_CancelBtn.gameObject.activeSelf)
            return;
        OnButtonCancelClick();
    }
    
    /// <summary>
    /// Clears the log and result elements and hides cancel, then goes back one step based on
    /// PanelMode. From SelectRole it leaves the room. From the editor it saves and resets the
    /// controller. From the other modes it rebuilds the role cards and reselects the current role.
    /// </summary>
    public async void OnClickBack()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        ClearLogTxtElement();
        ClearResultElement();
        Button_CancelBtn.gameObject.SetActive(false);

        switch (PanelMode)
        {
            // Stops voices, saves, and drops the controller's modifiers and role data before
            // returning to role browsing. The mode is set to TextModule, and OnClickElement then
            // switches it to SelectRole.
            case EPanelMode.EditorInterlude:
                StopAllVoice();
                InterludeCtrl.SaveInterludeData();
                InterludeCtrl.UnRegitserEventModifier();
                InterludeCtrl.ClearCtrlRoleData();
                // Started without await, so its 0.3 s delay and preview refresh finish after the
                // rest of this branch has already run.
                BackToRoleSelect();
                UpdataRoleInfo(CurRoleEle.ElementData);
                BattleHelper.MapContent.BackRoomBgm();
                PanelMode = EPanelMode.TextModule;
                HideTxtBgImg();
                SetTouchTipState(false);
                FreshLibRole();
                if (CurRoleEle != null)
                {
                    OnClickElement(CurRoleEle);
                }

                break;
            // Back from role selection means leaving the interlude screen.
            case EPanelMode.SelectRole:
                await LeaveRoom();
                break;
            case EPanelMode.TextModule:
            case EPanelMode.ChooseExp:
            case EPanelMode.DebugResult:
            case EPanelMode.Vacation:
            case EPanelMode.Study:
            case EPanelMode.Trait:
                FreshLibRole();
                if (CurRoleEle != null)
                {
                    OnClickElement(CurRoleEle);
                }
                break;
            default:
                break;
        }

        

        
    }
    /// <summary>
    /// Bound to the role-info key in Open. It acts only while the role info block is visible.
    /// </summary>
    public async Task OnRoleButtonClick(KeyCode key)
    {
        if (!Trans_RoleInfo.gameObject.activeSelf)
        {
            return;
        }

        OnClickRoleDes();
    }

    /// <summary>
    /// Opens the character info panel unless it is already open. With no role in the controller, or
    /// in SelectRole mode, it shows the selected card's role. It installs a BattlePlayerRole first
    /// if needed and points the role back at ElementData. Otherwise it shows the controller's
    /// interlude role.
    /// </summary>
    public void OnClickRoleDes()
    {
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            return;
        }
        // This branch and the SelectRole branch run the same steps. They differ only in the
        // condition that leads to them.
        if ((InterludeCtrl == null || InterludeCtrl.InterludeRole == null || InterludeCtrl.InterludeRole.Role == null))
        {
            if (CurRoleEle != null && CurRoleEle.ElementData != null)
            {
                Game.BattleRole tarRole = null;
                tarRole = CurRoleEle.ElementData.Role;
                if (tarRole == null)
                {
                    tarRole = new Game.BattlePlayerRole();
                    tarRole.Data = CurRoleEle.ElementData;
                    CurRoleEle.ElementData.Role = tarRole;
                    tarRole.Install(false);
                }
                else
                {
                    tarRole.IsHero = true;
                }
                // Re-links the role to the card's data in case the role was last bound to a
                // different data object.
                if (tarRole.Data != CurRoleEle.ElementData)
                {
                    tarRole.Data = CurRoleEle.ElementData;
                }
                PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(tarRole, HallWorld.Instance.GetLibRole(CurRoleEle.RoleKey));
            }
        }
        else if (PanelMode == EPanelMode.SelectRole)
        {
            if (CurRoleEle != null && CurRoleEle.ElementData != null)
            {
                Game.BattleRole tarRole = null;
                tarRole = CurRoleEle.ElementData.Role;
                if (tarRole == null)
                {
                    tarRole = new Game.BattlePlayerRole();
                    tarRole.Data = CurRoleEle.ElementData;
                    CurRoleEle.ElementData.Role = tarRole;
                    tarRole.Install(false);
                }
                else
                {
                    tarRole.IsHero = true;
                }
                if (tarRole.Data != CurRoleEle.ElementData)
                {
                    tarRole.Data = CurRoleEle.ElementData;
                }
                PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(tarRole, HallWorld.Instance.GetLibRole(CurRoleEle.RoleKey));
            }
        }
        else
        {
            // Reached only when the controller has a role and the mode is not SelectRole, so
            // InterludeRole is known to be non-null here.
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(InterludeCtrl.InterludeRole.Role, HallWorld.Instance.GetLibRole(InterludeCtrl.InterludeRoleKey));
        }
    }

    /// <summary>
    /// When nothing is selected yet, the clicked card becomes current and the method returns at the
    /// equality check. Clicking the current card again also does nothing. Otherwise selection moves
    /// to the new card and the right panel is refreshed.
    /// </summary>
    public void OnClickChooseAddEle(UIChooseAddElement element)
    {
        if (CurAddEle == null)
        {
            CurAddEle = element;
        }

        if (CurAddEle == element)
        {
            return;
        }

        CurAddEle.SetSelctState(false);

        CurAddEle = element;
        CurAddEle.SetSelctState(true);

        UpdateRightInfoDisplay(CurAddEle);
    }

    /// <summary>
    /// A card holds one kind of data, checked in the order vacation, study, trait. The first one
    /// that is set decides which display runs.
    /// </summary>
    public void UpdateRightInfoDisplay(UIChooseAddElement element)
    {
        if (element.vacatData != null)
        {
            UpdateVacationDisplay(element.vacatData, element.EleRole);
        }
        else if (element.studyData != null)
        {
            UpdateStudyDisplay(element.studyData, element.EleRole);
        }
        else if (element.SpecTrait != null)
        {
            UpdateTraitDisplay(element.SpecTrait, element.EleRole);
        }
    }

    /// <summary>
    /// Fills the plan card texts from the vacation config and dims the confirm text when its fixed
    /// cost cannot be paid.
    /// </summary>
    public void UpdateVacationDisplay(MOD.InterludeVacationConfig vacatConfig, HeroRoleData roleData)
    {
        GameHelper.SetLocalization(Text_WaitCardName, vacatConfig.TitleTxt);
        GameHelper.SetLocalization(Text_WaitCardDec, vacatConfig.DecTxt);
        GameHelper.SetLocalization(Text_WaitCardEffect, vacatConfig.EffectTxt);
        GameHelper.SetLocalization(Text_ClickEnterWait, "确认计划");

        UpdataEnterShowState(vacatConfig.Consume, roleData);
    }

    public void UpdateStudyDisplay(MOD.InterludeStudyConfig studyConfig, HeroRoleData roleData)
    {
        GameHelper.SetLocalization(Text_WaitCardName, studyConfig.TitleTxt);
        GameHelper.SetLocalization(Text_WaitCardDec, studyConfig.DecTxt);
        GameHelper.SetLocalization(Text_WaitCardEffect, studyConfig.RunDecTxt);
        GameHelper.SetLocalization(Text_ClickEnterWait, "确认计划");
        // Study costs go through GetCalcConsume, so a profession discount changes whether confirm
        // is dimmed.
        MOD.InterludeExtraData cost = GetCalcConsume(studyConfig, roleData);
        UpdataEnterShowState(cost, roleData);
    }

    /// <summary>
    /// Returns the study cost for this role. It uses the first discount whose CareerId matches the
    /// role's ProfessionId. The discount value replaces the gold cost; it is not subtracted from
    /// it. Example: a base cost of 80 gold with a matching entry of Discount 30 gives a cost of 30
    /// gold, with the same interlude time and space points.
    /// </summary>
    public MOD.InterludeExtraData GetCalcConsume(MOD.InterludeStudyConfig studyConfig, HeroRoleData roleData)
    {
        bool hasDiscount = false;
        int dicountValue = 0;
        for (int i = 0; i < studyConfig.discounts.Count; i++)
        {
            MOD.InterludeCareerDiscount discount = studyConfig.discounts[i];
            if (discount.CareerId == roleData.ProfessionId)
            {
                dicountValue = discount.Discount;
                hasDiscount = true;
                break;
            }
        }
        MOD.InterludeExtraData tmpExtra = new MOD.InterludeExtraData();
        if (hasDiscount)
        {
            tmpExtra.InterludeTime = studyConfig.Consume.InterludeTime;
            tmpExtra.SpaceTimePoint = studyConfig.Consume.SpaceTimePoint;
            tmpExtra.Gold = dicountValue;
        }
        else
        {
            // Without a match this returns the config's own Consume object, not a copy.
            tmpExtra = studyConfig.Consume;
        }

        return tmpExtra;
    }

    /// <summary>
    /// Shows the trait card and the cost of switching it. That cost is the sleep cost if the trait
    /// is awake and the wake cost otherwise.
    /// </summary>
    public void UpdateTraitDisplay(MOD_Dynamic_Trait trait, HeroRoleData roleData)
    {
        ClearShowSpecEle();
        GameHelper.SetLocalization(Text_ClickEnterWait, "确认修改");
        UISpecialityInfoElement tarElement = Pool_SpecialityShowElement.Alloc<UISpecialityInfoElement>();
        tarElement.SetElement(trait, false);
        ShowSpecElements.Add(tarElement);


        MOD.InterludeExtraData extraData = new MOD.InterludeExtraData();
        // A role with the GameConstants.HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID trait pays no
        // interlude time and half the space points, rounded up. Example: a cost of 5 space points
        // becomes CeilToInt(2.5) = 3, and 4 becomes 2. Gold is unchanged.
        if (roleData != null && roleData.Role != null && TraitHelper.HaveTrait(roleData.Role, GameConstants.HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID))
        {
            if (trait.CurrentState == ETraitState.Wake)
            {
                extraData.Gold = trait.Config.ActiveToHideCustom.Gold;
                extraData.InterludeTime = 0;
                extraData.SpaceTimePoint = Mathf.CeilToInt( (float)trait.Config.ActiveToHideCustom.SpaceTimePoint * 0.5f);
            }
            else
            {
                extraData.Gold = trait.Config.HideToActiveCustom.Gold;
                extraData.InterludeTime = 0;
                extraData.SpaceTimePoint = Mathf.CeilToInt((float)trait.Config.HideToActiveCustom.SpaceTimePoint * 0.5f);
            }
        }
        else
        {
            if (trait.CurrentState == ETraitState.Wake)
            {
                extraData = trait.Config.ActiveToHideCustom;
            }
            else
            {
                extraData = trait.Config.HideToActiveCustom;
            }
        }

        UpdataEnterShowState(extraData, roleData);
    }

    /// <summary>
    /// 刷新确认按钮显示
    /// </summary>
    /// <param name="extraData"></param>
    /// <param name="roleData"></param>
    public void UpdataEnterShowState(MOD.InterludeExtraData extraData, HeroRoleData roleData)
    {
        // Any nonzero result from CheckRoleCanCustom dims the confirm text to alpha 175 of 255. It
        // only looks disabled; the click is still accepted and re-checked when the plan runs.
        int resultState = CheckRoleCanCustom(extraData, roleData);
        Color32 tempColor = Text_ClickEnterWait.color;
        if (resultState != 0)
        {
            tempColor.a = 175;
        }
        else
        {
            tempColor.a = 255;
        }
        Text_ClickEnterWait.color = tempColor;
    }

    /// <summary>
    /// Runs the selected card's plan. It records the time points beforehand, clears the collected
    /// tips, and then refreshes every card, the role info and the time counter.
    /// </summary>
    public async void OnClickEnterProject()
    {

        if (CurAddEle == null)
            return;

        // Clears the navigation's current object for the confirm button before the plan's popups
        // or dice panel appear.
        UIHelper.ClearCurObj(Button_WaitAndTurnTouch.gameObject);
        // Must be read before the plan spends anything, so the later subtraction reports the
        // change. Example: 6 points before and 4 after gives -2.
        _upTimeValue = CurAddEle.EleRole.InterludeTimePoint;
        ClearTipData();
        
        if (CurAddEle.vacatData != null)
        {
            await _onClickVacationMode(CurAddEle.vacatData, CurAddEle.EleRole);
        }
        else if(CurAddEle.studyData != null)
        {
            await _onClickStudyMode(CurAddEle.studyData, CurAddEle.EleRole);
        }else if (CurAddEle.SpecTrait != null)
        {
            await _onClickSwitchTrait(CurAddEle.SpecTrait, CurAddEle.EleRole);
        }

        // Every card is refreshed because spending can change whether the other plans are
        // affordable.
        ChooseAddElements.ForEach((o) =>
        {
            o.UpdateDisplay();
        });
        UpdataRoleInfo(CurAddEle.EleRole);
        Text_TimePointTxt.text = CurAddEle.EleRole.InterludeTimePoint.ToString();
    }

    /// <summary>
    /// Blocks severely wounded roles when the config asks for that check. Otherwise it pays the
    /// cost, runs the config options with an installed battle role, shows the result tip, and fires
    /// crazy traits for the vacation trigger.
    /// </summary>
    async Task _onClickVacationMode(MOD.InterludeVacationConfig vacatConfig, HeroRoleData tarRole)
    {
        Debug.Log("点击确认度假计划");
        if (vacatConfig.EnableSeriousCheck && tarRole.LifeState == ELifeState.SevereWound)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("幕间重伤提示");
            return;
        }
        
        MOD.InterludeExtraData customData = vacatConfig.Consume;
        // Nothing happens, not even a message, when the cost cannot be paid.
        if (CheckRoleCanCustom(customData, tarRole) == 0)
        {
            ProjectCustomFunc(customData, tarRole);
            if (vacatConfig.Opts != null)
            {
                if (tarRole.Role == null)
                {
                    Game.BattlePlayerRole role = new Game.BattlePlayerRole();
                    role.Data = tarRole;
                    tarRole.Role = role;
                    role.Install(false);
                }
                else
                {
                    tarRole.Role.IsHero = true;
                }
                await BattleHelper.TriggerOpts(vacatConfig.Opts, null, tarRole);
            }
            string tipTxt = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("幕间进行文本"), tarRole.Name, vacatConfig.TitleTxt.GetValue());

            // When the tip panel is already open, the tip is skipped and so are the AddTraitId
            // reset, the tip clearing and the crazy-trait trigger.
            if (PrefabSingleton<UIInterludeTipPanel>.Instance.IsOpen)
            {
                return;
            }
            // Options run above may change the role's time points, so the delta shown covers both
            // the cost and any option effects.
            int timeValue = tarRole.InterludeTimePoint - _upTimeValue;
            PrefabSingleton<UIInterludeTipPanel>.Instance.ShowTipInfoDatas(tipTxt, InfoTipData, AddTraitId, customData, timeValue);
            AddTraitId = 0;
            ClearTipData();
            if (tarRole.Role != null)
            {
                await TraitHelper.TriggerCrazyTrait(tarRole.Role, MOD.ECrazyTraitTrigger.VacationModeInInterlude);
            }
        }
    }

    /// <summary>
    /// Picks the weakest of the configured skill checks, rolls a dice check against it, and runs
    /// the success or failure options. The cost is paid after the roll, and then the result tip and
    /// crazy-trait trigger follow, as for a vacation.
    /// </summary>
    async Task _onClickStudyMode(MOD.InterludeStudyConfig studyConfig, HeroRoleData tarRole)
    {
        MOD.InterludeExtraData tmpExtra = GetCalcConsume(studyConfig, tarRole);

        if (CheckRoleCanCustom(tmpExtra, tarRole) == 0)
        {
            //确定检定的技能
            List<MOD.InterludeStudySkillData> datas = studyConfig.SkillDatas;
            // A config without skill checks logs an error and charges nothing.
            if (datas.Count <= 0)
            {
                UnityEngine.Debug.LogError("未配置成长检定： " + studyConfig.VacatId.ToString());
                return;
            }
            if (tarRole.Role == null)
            {
                Game.BattlePlayerRole role = new Game.BattlePlayerRole();
                role.Data = tarRole;
                tarRole.Role = role;
                role.Install(false);
            }
            else
            {
                tarRole.Role.IsHero = true;
            }
            //找出最小的那一维
            int minIndex = 0;
            // Start value for the search. A check whose value is 1000 or more never replaces it,
            // so index 0 is used in that case.
            int minRes = 1000;
            for (int i = 0; i < datas.Count; i++)
            {
                MOD.InterludeStudySkillData tmpSkill = datas[i];
                int tmpValue = 0;
                if (tmpSkill.UseLuck)
                {
                    //幸运
                    tmpValue = tarRole.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                }
                else
                {
                    //获取这个检定值
                    tmpValue = BattleHelper.GetSkillVaule(tmpSkill.Skill, tarRole);
                }

                // Strict comparison, so on a tie the earlier check wins. Example: values 40, 35,
                // 35 select index 1.
                if (minRes > tmpValue)
                {
                    minRes = tmpValue;
                    minIndex = i;
                }
            }



            MOD.InterludeStudySkillData tmpData = datas[minIndex];

            if (tmpData.UseLuck)
            {
                ERoleExtraAttribute eRoleExtraAttribute = ERoleExtraAttribute.Luck;
                // The roll's minimum is 100 minus the luck value, with a floor of 1. Example: luck
                // 35 gives 65, and luck 120 gives 1.
                int diceMinValue = 100 - tarRole.GetRoleExtraAttrValue(eRoleExtraAttribute);
                if (diceMinValue <= 0)
                    diceMinValue = 1;
                if (diceMinValue > 0)
                {
                    CheckDiceData data = new CheckDiceData(tarRole.Role, diceMinValue, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalization(eRoleExtraAttribute).GetValue()));
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, data, false, EDiceResult.Success, -1);
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await BattleHelper.TriggerOpts(studyConfig.FailOpt, null, tarRole);
                    }
                    else
                    {
                        await BattleHelper.TriggerOpts(studyConfig.SucOpt, null, tarRole);
                    }
                }
            }
            else
            {
                GamePlayEvent.EExploreSkill extraSkill = tmpData.Skill;
                // Same as the luck case but without the floor. A skill value of 100 or more skips
                // the roll and both option lists.
                int diceMinValue = 100 - tarRole.GetSkillValue(extraSkill);
                if (diceMinValue > 0)
                {
                    CheckDiceData data = new CheckDiceData(tarRole.Role, diceMinValue, string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("技能成长提示"), BattleHelper.GetLocalizationKeyData(extraSkill).GetValue()));
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, data, false, EDiceResult.Success, -1);
                    if (!PrefabSingleton<UIDicePanel>.Instance.IsSuccess)
                    {
                        await BattleHelper.TriggerOpts(studyConfig.FailOpt, null, tarRole);
                    }
                    else
                    {
                        await BattleHelper.TriggerOpts(studyConfig.SucOpt, null, tarRole);
                    }
                }
            }

            // Paid only after the roll and its options have finished, whatever the outcome.
            ProjectCustomFunc(tmpExtra, tarRole);
            string tipTxt = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("幕间进行文本"), tarRole.Name, studyConfig.TitleTxt.GetValue());

            if (PrefabSingleton<UIInterludeTipPanel>.Instance.IsOpen)
            {
                return;
            }
            int timeValue = tarRole.InterludeTimePoint - _upTimeValue;
            PrefabSingleton<UIInterludeTipPanel>.Instance.ShowTipInfoDatas(tipTxt, InfoTipData, AddTraitId, tmpExtra, timeValue);
            AddTraitId = 0;
            ClearTipData();
            if (tarRole.Role != null)
            {
                await TraitHelper.TriggerCrazyTrait(tarRole.Role, MOD.ECrazyTraitTrigger.StudyModeInInterlude);
            }
        }

        
    }

    /// <summary>
    /// Switches a trait to the opposite state for a cost. A sleeping trait is woken at the wake
    /// cost and an awake one is put to sleep at the sleep cost, each halved for the hide-by-day
    /// trait as in UpdateTraitDisplay. States other than Sleepy and Wake do nothing.
    /// </summary>
    async Task _onClickSwitchTrait(MOD_Dynamic_Trait trait, HeroRoleData tarRole)
    {
        Debug.Log("点击切换特质状态");
        if (trait.CurrentState == ETraitState.Sleepy)
        {
            MOD.InterludeExtraData customData = new MOD.InterludeExtraData();
            if (tarRole != null && tarRole.Role != null && TraitHelper.HaveTrait(tarRole.Role, GameConstants.HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID))
            {
                customData.Gold = trait.Config.HideToActiveCustom.Gold;
                customData.InterludeTime = 0;
                customData.SpaceTimePoint = Mathf.CeilToInt((float)trait.Config.HideToActiveCustom.SpaceTimePoint * 0.5f);
            }
            else
            {
                customData = trait.Config.HideToActiveCustom;
            }

            if (CheckRoleCanCustom(customData, tarRole) == 0)
            {
                bool enterConfirm = false;
                // A switch that costs no space points asks for confirmation first. Cancelling
                // leaves enterConfirm false, so nothing is paid.
                if (customData.SpaceTimePoint == 0)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("幕间转折提示", "继续", "取消", () => { enterConfirm = true; }, null
                        , true, true, true, "");
                }
                else
                {
                    enterConfirm = true;
                }

                if (!enterConfirm)
                {
                    return;
                }

                // The cost is paid before the trait wakes, and the tip is shown only if the tip
                // panel is not already open.
                ProjectCustomFunc(customData, tarRole);
                await trait.AwakeTrait(false, true, true);
                if (PrefabSingleton<UIInterludeTipPanel>.Instance.IsOpen)
                {
                    return;
                }
                PrefabSingleton<UIInterludeTipPanel>.Instance.ShowSpecSwitchTip(trait);
            }
        }
        else if (trait.CurrentState == ETraitState.Wake)
        {
            MOD.InterludeExtraData customData = new MOD.InterludeExtraData();

            if (tarRole != null && tarRole.Role != null && TraitHelper.HaveTrait(tarRole.Role, GameConstants.HIDE_BY_DAY_AND_COMEOUT_BY_NIGHT_TRAIT_ID))
            {
                customData.Gold = trait.Config.ActiveToHideCustom.Gold;
                customData.InterludeTime = 0;
                customData.SpaceTimePoint = Mathf.CeilToInt((float)trait.Config.ActiveToHideCustom.SpaceTimePoint * 0.5f);
            }
            else
            {
                customData = trait.Config.ActiveToHideCustom;
            }

            if (CheckRoleCanCustom(customData, tarRole) == 0)
            {
                bool enterConfirm = false;
                if (customData.SpaceTimePoint == 0)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("幕间转折提示", "继续", "取消", () => { enterConfirm = true; }, null
                        , true, true, true, "");
                }
                else
                {
                    enterConfirm = true;
                }

                if (!enterConfirm)
                {
                    return;
                }
                ProjectCustomFunc(customData, tarRole);
                await trait.SleepTrait();
                if (PrefabSingleton<UIInterludeTipPanel>.Instance.IsOpen)
                {
                    return;
                }
                PrefabSingleton<UIInterludeTipPanel>.Instance.ShowSpecSwitchTip(trait);
            }
        }
    }

    /// <summary>
    /// Shows the growth explanation popup, only while the panel is open.
    /// </summary>
    public async void OnClickExplain()
    {
        if (!IsOpen)
        {
            return;
        }
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowExplain("幕间成长说明提示", string.Empty);
    }


    /// <summary>
    /// Recycles the role, attribute, log, speciality and plan elements. The menus and the result
    /// lists are cleared by their own methods.
    /// </summary>
    public void ClearAllElement()
    {
        ClearRoleElement();
        ClearExtraAttrElement();
        ClearLogTxtElement();
        ClearShowSpecEle();
        ClearAddEle();
    }

    /// <summary>
    /// 清除人物元件
    /// </summary>
    public void ClearRoleElement()
    {
        // Each element goes back to the pool that created it, and then the list is emptied so no
        // index points at a recycled object.
        for (int i = 0; i < RoleElements.Count; i++)
        {
            Pool_InterludeRoleElement.Recycle(RoleElements[i].transform);
        }
        RoleElements.Clear();
    }
    /// <summary>
    /// 清除额外属性栏
    /// </summary>
    public void ClearExtraAttrElement()
    {
        for (int i = 0; i < ExtraElements.Count; i++)
        {
            Pool_ExtraAttrElement.Recycle(ExtraElements[i].transform);
        }
        ExtraElements.Clear();
    }
    /// <summary>
    /// 清除日志栏
    /// </summary>
    public void ClearLogTxtElement()
    {
        for (int i = 0; i < TxtElements.Count; i++)
        {
            Pool_LogTxtElement.Recycle(TxtElements[i].transform);
        }
        TxtElements.Clear();
    }

    public void ClearShowSpecEle()
    {
        for (int i = 0; i < ShowSpecElements.Count; i++)
        {
            Pool_SpecialityShowElement.Recycle(ShowSpecElements[i].transform);
        }
        ShowSpecElements.Clear();
    }

    public void ClearAddEle()
    {
        for (int i = 0; i < ChooseAddElements.Count; i++)
        {
            Pool_ChooseAdd.Recycle(ChooseAddElements[i].transform);
        }
        ChooseAddElements.Clear();
    }

    /// <summary>
    /// Trait result elements are cleared before they are recycled. Tip elements are recycled
    /// directly.
    /// </summary>
    public void ClearResultElement()
    {
        GetTraitElements.ForEach((o) =>
        {
            o.Clear();
            Pool_Trait.Recycle(o.transform);
        });
        GetTraitElements.Clear();

        TipElements.ForEach((o) =>
        {
            Pool_Tip.Recycle(o.transform);
        });
        TipElements.Clear();
    }

    /// <summary>
    /// 创造一组额外属性
    /// </summary>
    public void CreatExtraElement()
    {
        // Always allocates exactly two elements. UpdataRoleInfo reads index 0 as HP and index 1 as
        // sanity.
        for (int i = 0; i < 2; i++)
        {
            UICharacterExtraAttrElement element = Pool_ExtraAttrElement.Alloc<UICharacterExtraAttrElement>();
            ExtraElements.Add(element);
        }
    }

    /// <summary>
    /// 返回当前角色信息
    /// </summary>
    public async void PanelBackToRoleInfo()
    {
        // Returns from the story to role browsing. It rebuilds the cards, clears the log and
        // buttons, hides the image, slides the content back and waits 0.5 s for that slide before
        // reselecting the role and its preview. It also clears IsContentBreak; in this class, only
        // this method sets it back to false.
        FreshLibRole();
        ClearLogTxtElement();
        HideAllButtonUI();
        _FreshCareTip(false);
        HideTxtBgImg();
        Image_TitleImg.gameObject.SetActive(true);
        BattleHelper.MapContent.BackRoomBgm();
        Trans_MovePoint.DOLocalMoveY(0f, 0.5f).SetEase(Ease.Linear);
        // The wait matches the 0.5 s slide, so the role is reselected after the content has
        // settled.
        await new WaitForSeconds(0.5f);
        OnClickElement(CurRoleEle);
        UpdataPreviewDisplay(CurRoleEle);
        IsContentBreak = false;
    }

    /// <summary>
    /// Hides the buttons, shows the title and slides the content back, then refreshes the preview
    /// after 0.3 s.
    /// </summary>
    public async Task BackToRoleSelect()
    {
        HideAllButtonUI();
        Image_TitleImg.gameObject.SetActive(true);
        Trans_MovePoint.DOLocalMoveY(0f, 0.5f).SetEase(Ease.Linear);
        await Task.Delay(TimeSpan.FromSeconds(0.3f));
        UpdataPreviewDisplay(CurRoleEle);
    }

    /// <summary>
    /// Reacts only while the panel is open and only to event id 100. In TextModule it just
    /// refreshes the role info from the controller's role. Otherwise it expects at least five
    /// arguments with a ChangeInfoData at index 3 and adds that data to the tips.
    /// </summary>
    public async Task AttrModifier(int eventId = 0, params object[] parm)
    {
        if (!IsOpen)
        {
            return;
        }
        if (eventId != 100)
        {
            return;
        }
        if (PanelMode == EPanelMode.TextModule)
        {
            if (InterludeCtrl.InterludeRole != null)
            {
                UpdataRoleInfo(InterludeCtrl.InterludeRole);
            }
            return;
        }

        // Fewer than five arguments, or a non-ChangeInfoData at index 3, is ignored.
        if (parm.Length < 5)
        {
            return;
        }
        ChangeInfoData changeInfo = parm[3] as ChangeInfoData;
        if (changeInfo == null)
        {
            return;
        }
        AddTipData(changeInfo);
    }

    //更新这一组数据
    public void AddTipData(ChangeInfoData changeData)
    {
        // Sums changes per attribute type and per extra-attribute type. Each change adds UpVaule
        // minus NextVaule to the matching entry, or creates one. Example: an attribute going from
        // 50 to 45 adds 5, and a second change from 45 to 40 brings the same entry to 10.
        List<BaseChangeData> infos = changeData.Datas;
        for (int i = 0; i < infos.Count; i++)
        {
            BaseChangeData changeInfo = infos[i];

            RoleAttrChange attrChange = changeInfo as RoleAttrChange;
            RoleExtraChange extraChange = changeInfo as RoleExtraChange;

            if (attrChange != null)
            {

                InterludeInfoTipData tmpData = InfoTipData.Find((InterludeInfoTipData o) => { if (o.AttrType == attrChange.AttrType) return true; return false; });
                if (tmpData == null)
                {
                    InterludeInfoTipData newData = new InterludeInfoTipData();
                    newData.AttrType = attrChange.AttrType;
                    newData.ChangeValue = attrChange.UpVaule - attrChange.NextVaule;
                    InfoTipData.Add(newData);
                }
                else
                {
                    tmpData.ChangeValue += attrChange.UpVaule - attrChange.NextVaule;
                }
            }

            if (extraChange != null)
            {
                InterludeInfoTipData tmpData = InfoTipData.Find((InterludeInfoTipData o) => { if (o.ExtraType == extraChange.ExtraType) return true; return false; });
                if (tmpData == null)
                {
                    InterludeInfoTipData newData = new InterludeInfoTipData();
                    newData.ExtraType = extraChange.ExtraType;
                    newData.ChangeValue = extraChange.UpVaule - extraChange.NextVaule;
                    InfoTipData.Add(newData);
                }
                else
                {
                    tmpData.ChangeValue += extraChange.UpVaule - extraChange.NextVaule;
                }
            }
        }
    }
    /// <summary>
    /// 更新右下角角色信息栏
    /// </summary>
    /// <param name="role"></param>
    public async void UpdataRoleInfo(RoleData role)
    {
        // Writes name, profession, icon, HP, sanity, gold and time points for the given role. It
        // then refreshes the selected card and marks it selected again.
        Text_RoleName.text = role.Name;
        GameHelper.SetLocalization(Text_ProfName, role.ProfessionName);

        UnityEngine.Sprite headIcon = null;
        // The icon is swapped only if the load returns a sprite, so a failed load keeps the
        // previous icon.
        await ResourceLibraryHelper.GetResLoad(role.HeadIcon, (o) => { headIcon = o; });
        if (headIcon != null)
        {
            Image_SelectIcon.sprite = headIcon;
        }

        

        // Ensures exactly two attribute elements exist before indexing 0 and 1.
        if (ExtraElements.Count != 2)
        {
            ClearExtraAttrElement();
            CreatExtraElement();
        }
        
        UICharacterExtraAttrElement hpEle;
        UICharacterExtraAttrElement sanEle;

        hpEle = ExtraElements[0];
        sanEle = ExtraElements[1];

        hpEle.SetExtraAttrElement(ERoleExtraAttribute.CurrentHp
        , role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp)
        , role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp)
        , role.LifeState
        , ESanState.None);

        sanEle.SetExtraAttrElement(ERoleExtraAttribute.CurrentSan
            , role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan)
            , role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan)
            , ELifeState.None
            , role.SanState);

        // Gold above 99999 is displayed as 99999. Example: 123456 shows as 99999.
        if (role.Gold > 99999)
        {
            Text_RoleGoldTxt.text = "99999";
        }
        else
        {
            Text_RoleGoldTxt.text = role.Gold.ToString();
        }
        // Assumes the role is a HeroRoleData. Any other RoleData would make this cast yield null.
        Text_RoleTimePoint.text = (role as HeroRoleData).InterludeTimePoint.ToString();

        if (CurRoleEle != null)
        {
            CurRoleEle.Fresh();
            CurRoleEle.SwitchSelectState(true);
        }
    }

    /// <summary>
    /// Hides all three choice buttons with their masks and tips, then refreshes the tip block,
    /// which is now hidden because no button is active.
    /// </summary>
    public void HideAllButtonUI()
    {
        Button_LeftBtn.gameObject.SetActive(false);
        Button_RightBtn.gameObject.SetActive(false);
        Button_CenterBtn.gameObject.SetActive(false);
        Image_LeftArrowMask.gameObject.SetActive(false);
        Image_RightArrowMask.gameObject.SetActive(false);
        Text_LeftTip.gameObject.SetActive(false);
        Text_RightTip.gameObject.SetActive(false);
        Text_CenterTip.gameObject.SetActive(false);
        _FreshCareTip();
    }

    /// <summary>
    /// Shows both side buttons and selects the left one. The left tip is shown only when isShow is
    /// true, and the right tip is not changed.
    /// </summary>
    public void SetStartButtonUIState(bool isShow)
    {
        Button_LeftBtn.gameObject.SetActive(true);
        Button_RightBtn.gameObject.SetActive(true);
        Button_LeftBtn.Select();
        Text_LeftTip.gameObject.SetActive(isShow);
        _FreshCareTip();
    }

    /// <summary>
    /// The tip block depends only on which buttons are active. It is visible with the center button
    /// or with both side buttons, and the choose section needs both side buttons.
    /// </summary>
    void _FreshCareTip(bool isShow = true)
    {
        bool isActiveLr = Button_LeftBtn.gameObject.activeSelf && Button_RightBtn.gameObject.activeSelf;
        bool isActiveC = Button_CenterBtn.gameObject.activeSelf;
        Trans_CareContent.gameObject.SetActive(isActiveC || isActiveLr);
        Trans_ChooseContent.gameObject.SetActive(isActiveLr);
    }

    /// <summary>
    /// Adds a bold heading line for the interlude name, then the preview text split by
    /// _GenerateGroup. A background image is shown only when a sprite path is given.
    /// </summary>
    public async Task ShowInterludePreview(string previewKey, string spritePath, LocalizationKeyData previewNameKey)
    {
        string formatStr = "<size=20><b>◆{0}</b></size>";
        UIInterludeTxtElement txtScript;
        txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
        txtScript.FreshKey(formatStr, previewNameKey);
        TxtElements.Add(txtScript);
        List<string> results = _GenerateGroup(previewKey);
        for (int i = 0; i < results.Count; i++)
        {
            string strItem = results[i];
            UIInterludeTxtElement tmpScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            tmpScript.Fresh(strItem);
            TxtElements.Add(tmpScript);
        }
        if (!string.IsNullOrEmpty(spritePath))
        {
            await ShowTxtBgImg(spritePath);
        }
    }

    /// <summary>
    /// Sets up the accept-or-switch choice. Left starts the interlude, right asks the controller
    /// for the role's next interlude, and both locks are cleared so both buttons can be used.
    /// </summary>
    public async Task ShowConfirmTip()
    {
        GameHelper.SetLocalization(Text_left, "接受");
        GameHelper.SetLocalization(Text_Right, "幕间故事切换");

        _UpdataBtnFontSpace(Text_left);
        _UpdataBtnFontSpace(Text_Right);
        GameHelper.SetLocalization(Text_LeftTip, "消耗时空点数提示", PassSpacePoint);
        Button_LeftBtn.onClick.RemoveAllListeners();
        // Collapses the buttons back to the plain layout with no left tip before the interlude
        // starts.
        Button_LeftBtn.onClick.AddListener(async () =>
        {
            SetStartButtonUIState(false);
            await InterludeCtrl.OnClickStartInterlude();
        });
        Button_RightBtn.onClick.RemoveAllListeners();
        // Removes its own listener before awaiting, so repeated clicks during the switch do not
        // stack requests. The right button is selected again afterwards.
        Button_RightBtn.onClick.AddListener(async () =>
        {
            SetStartButtonUIState(false);
            Button_RightBtn.onClick.RemoveAllListeners();
            await InterludeCtrl.OnClickRoleNextInterlude();
            Button_RightBtn.Select();
        });
        Image_LeftLock.gameObject.SetActive(false);
        Image_RightLock.gameObject.SetActive(false);
        SetStartButtonUIState(true);
    }

    /// <summary>
    /// A null interlude leaves the current name and info text unchanged.
    /// </summary>
    public void ShowPreviewInfo(MOD.InterludeData ludeData)
    {
        if (ludeData == null)
        {
            return;
        }
        GameHelper.SetLocalization(Text_InterludeName, ludeData.Localization_ModuleName);
        GameHelper.SetLocalization(Text_InterludeInfo, ludeData.StartInterludeInfo);
    }

    /// <summary>
    /// For a role with a save it previews the saved interlude. Otherwise it previews a random
    /// candidate, and when there is none it hides the info text and shows a no-module message.
    /// </summary>
    public void UpdataPreviewDisplay(UIInterludeRoleElement roleElement)
    {
        if (roleElement == null)
        {
            return;
        }
        Text_InterludeInfo.gameObject.SetActive(true);

        if (InterludeCtrl.CheckRoleIsSave(CurRoleEle.RoleKey))
        {
            MOD.InterludeData tmpLudeData = InterludeCtrl.GetRoleInterlude(CurRoleEle.RoleKey);
            ShowPreviewInfo(tmpLudeData);
        }
        else
        {
            MOD.InterludeData tmpData = InterludeCtrl.GetRandomInterlude(roleElement);
            if (tmpData == null)
            {
                Text_InterludeInfo.gameObject.SetActive(false);
                GameHelper.SetLocalization(Text_InterludeName, "该职业无可用模组");
            }
            else
            {
                ShowPreviewInfo(tmpData);
            }
        }
    }
    /// <summary>
    /// 每次显示单条文本条
    /// </summary>
    /// <param name="content"></param>
    public async Task ShowContent(GameRecord.GameTextShowRecordData content)
    {
        // Plays one story record in order: attribute, dice and sanity lines, then narration,
        // dialog, an image, and the completion options. Each step waits for a click, a timer, its
        // voice, or the controller's break flag. Any step returns at once when IsContentBreak is
        // set, and the exit button is hidden until the record has finished.
        if (IsContentBreak)
        {
            return;
        }
        // The voice id list is reset per record, so StopAllVoice and the dialog wait track only
        // this record's voices.
        _curPlayClipId.Clear();
        SetTouchTipState(true);
        UIInterludeTxtElement txtScript;

        // The record is stored in the controller's history before display, so it is kept even if
        // playback is broken off.
        InterludeCtrl.SaveCacheHistoryLog(content);
        Button_ExitBtn.gameObject.SetActive(false);


        // Attribute, dice and sanity lines wait for a click or the break option. Unlike the later
        // steps, they do not check IsContentBreak.
        if (content.AttrRecord != null)
        {
            txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.AttrRecord.GetDes());
            TxtElements.Add(txtScript);
            await SetScrollVert();
            _isClickEndTalk = false;
            // The wait ends on its own once the panel closes, because IsOpen becomes false.
            while (IsOpen)
            {
                if (_isClickEndTalk || InterludeCtrl.IsBreakOptionRun)
                {
                    break;
                }
                await new WaitForEndOfFrame();
            }
        }

        if (content.DiceRecord != null)
        {
            txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.DiceRecord.GetDes());
            TxtElements.Add(txtScript);
            await SetScrollVert();
            _isClickEndTalk = false;
            while (IsOpen)
            {
                if (_isClickEndTalk || InterludeCtrl.IsBreakOptionRun)
                {
                    break;
                }
                await new WaitForEndOfFrame();
            }
        }

        if (content.SanRecord != null)
        {
            txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.SanRecord.GetDes());
            TxtElements.Add(txtScript);
            await SetScrollVert();
            _isClickEndTalk = false;
            while (IsOpen)
            {
                if (_isClickEndTalk || InterludeCtrl.IsBreakOptionRun)
                {
                    break;
                }
                await new WaitForEndOfFrame();
            }
        }

        // The segment's sound effect, if any, plays before the narration starts.
        if (content.SegmentData != null)
        {
            if (content.SegmentData.Sound != null)
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(content.SegmentData.Sound);
            }
            
            if (content.SegmentData.NarratorData != null)
            {
                // Narration is split into groups. Each group gets its own log line, bubble sound
                // and voice line.
                List<string> results = _GenerateGroup( content.SegmentData.NarratorData.Localization_Des.GetValue());
                for (int j = 0; j < results.Count; j++)
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EmotionBubble);

                    string strItem = results[j];
                    txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                    txtScript.Fresh(strItem);
                    TxtElements.Add(txtScript);
                    await SetScrollVert();

                    

                    // endTime is the length the voice call returns, and it acts as an automatic
                    // advance timer. Example: with endTime 3.2, the line advances by itself once
                    // about 3.2 s of frame time has passed, unless clicked sooner.
                    float endTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(string.IsNullOrEmpty(content.SegmentData.NarratorData.OverrideSpeaker) ?
                        VoiceConfig.Instance.DefaultSpeakerRole : content.SegmentData.NarratorData.OverrideSpeaker, strItem);
                    uint voiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
                    _curPlayClipId.Add(voiceId);


                    _isClickEndTalk = false;
                    float CurrentTime = 0;
                    while (IsOpen)
                    {
                        if (IsContentBreak || InterludeCtrl.IsBreakOptionRun)
                        {
                            StopAllVoice();
                            Button_ExitBtn.gameObject.SetActive(true);

                            ClearLogTxtElement();
                            SetTouchTipState(false);
                            return;
                        }
                        // Time is summed from Time.deltaTime per frame. Passing endTime counts as
                        // a click, so the break below stops the voice.
                        CurrentTime += Time.deltaTime;
                        if (CurrentTime > endTime)
                            _isClickEndTalk = true;
                        if (_isClickEndTalk)
                        {
                            PrefabSingleton<AudioManager>.Instance.StopVoice();
                            break;
                        }
                        await new WaitForEndOfFrame();
                    }
                }
            }

            // Dialog lines share one log element. IsHeroName uses the selected role's name;
            // otherwise the configured name is used only when its input text is not empty.
            if (content.SegmentData.RoleDialog != null && content.SegmentData.RoleDialog.Dialogs.Count > 0)
            {
                string roleName = "";
                //如果属于特殊角色
                if (content.SegmentData.RoleDialog.IsHeroName)
                {
                    roleName = CurRoleEle.ElementData.Name;
                }
                else if (content.SegmentData.RoleDialog.Name != null && !string.IsNullOrEmpty(content.SegmentData.RoleDialog.Name.InputText))
                {
                    roleName = content.SegmentData.RoleDialog.Name.GetValue();
                }

                txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                TxtElements.Add(txtScript);
                for (int j = 0; j < content.SegmentData.RoleDialog.Dialogs.Count; j++)
                {
                    LocalizationInterludeKeyData lKey = content.SegmentData.RoleDialog.Dialogs[j];
                    string tmpLstr = lKey.GetValue();

                    txtScript.ShowRoleDialog(roleName, tmpLstr);
                    await SetScrollVert();

                    await PrefabSingleton<AudioManager>.Instance.PlayVoice(string.IsNullOrEmpty(content.SegmentData.RoleDialog.OverrideSpeaker) ? VoiceConfig.Instance.DefaultSpeakerRole : content.SegmentData.RoleDialog.OverrideSpeaker, tmpLstr);
                    uint voiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
                    _curPlayClipId.Add(voiceId);

                    _isClickEndTalk = false;
                    while (IsOpen)
                    {
                        if (IsContentBreak || InterludeCtrl.IsBreakOptionRun)
                        {
                            StopAllVoice();
                            Button_ExitBtn.gameObject.SetActive(true);
                            ClearLogTxtElement();
                            SetTouchTipState(false);
                            return;
                        }

                        // Once voice playback stops, the id that just closed is removed from the
                        // tracked list. The wait ends when no tracked voices remain or when this
                        // line's own voice was the one that closed. Otherwise the current id is
                        // set back to this line's voice and the wait continues.
                        if (!PrefabSingleton<AudioManager>.Instance.IsPlayVoiceing)
                        {
                            if (_curPlayClipId.Contains(PrefabSingleton<AudioManager>.Instance.CurrentCloseVoiceId))
                            {
                                _curPlayClipId.Remove(PrefabSingleton<AudioManager>.Instance.CurrentCloseVoiceId);
                            }

                            if (_curPlayClipId.Count <= 0 || PrefabSingleton<AudioManager>.Instance.CurrentCloseVoiceId == voiceId)
                            {
                                break;
                            }
                            PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId = voiceId;
                        }
                        if (_isClickEndTalk)
                        {
                            PrefabSingleton<AudioManager>.Instance.StopVoice();
                            break;
                        }
                        
                        await new WaitForEndOfFrame();
                    }
                }
                
            }

            // Images wait only for a click or a break. They have no timer.
            if (!string.IsNullOrEmpty(content.SegmentData.SpritePath))
            {
                txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                txtScript.FreshImage(content.SegmentData.SpritePath);
                TxtElements.Add(txtScript);
                await SetScrollVert();
                _isClickEndTalk = false;
                while (IsOpen)
                {
                    if (IsContentBreak || InterludeCtrl.IsBreakOptionRun)
                    {
                        StopAllVoice();
                        Button_ExitBtn.gameObject.SetActive(true);

                        ClearLogTxtElement();
                        SetTouchTipState(false);
                        return;
                    }
                    if (_isClickEndTalk)
                        break;
                    await new WaitForEndOfFrame();
                }
            }

            // Completion options run with the controller as their context, after every display
            // step.
            if (content.SegmentData.Complete_Opt != null)
            {
                await BattleHelper.TriggerOpts(content.SegmentData.Complete_Opt, InterludeCtrl);
            }
        }
        // When the break option ran, the touch hint is hidden. The exit button comes back in every
        // case that reaches this point.
        if (InterludeCtrl.IsBreakOptionRun)
            SetTouchTipState(false);
        Button_ExitBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 当前播放的剧情，声音
    /// </summary>
    List<uint> _curPlayClipId = new List<uint>();

    /// <summary>
    /// Stops the current voice, then stops every id recorded during the current record through
    /// StopSound, and empties the list.
    /// </summary>
    public void StopAllVoice()
    {
        PrefabSingleton<AudioManager>.Instance.StopVoice();
        if (_curPlayClipId != null || _curPlayClipId.Count > 0)
        {
            for (int i = 0; i < _curPlayClipId.Count; i++)
            {
                PrefabSingleton<AudioManager>.Instance.StopSound(_curPlayClipId[i]);
            }
        }
        _curPlayClipId.Clear();
    }

    /// <summary>
    /// Rebuilds a record in the log with no waits, voice, sound, background or completion options.
    /// It gives the same line layout as ShowContent.
    /// </summary>
    public void ShowHisContent(GameRecord.GameTextShowRecordData content)
    {
        SetTouchTipState(true);
        if (content.AttrRecord != null)
        {
            UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.AttrRecord.GetDes());
            TxtElements.Add(txtScript);
        }

        if (content.DiceRecord != null)
        {
            UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.DiceRecord.GetDes());
            TxtElements.Add(txtScript);
        }

        if (content.SanRecord != null)
        {
            UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
            txtScript.Fresh(content.SanRecord.GetDes());
            TxtElements.Add(txtScript);
        }

        if (content.SegmentData != null)
        {
            if (content.SegmentData.NarratorData != null)
            {
                List<string> results = _GenerateGroup(content.SegmentData.NarratorData.Localization_Des.GetValue());
                for (int j = 0; j < results.Count; j++)
                {
                    string strItem = results[j];
                    UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                    txtScript.Fresh(strItem);
                    TxtElements.Add(txtScript);
                }
            }

            if (content.SegmentData.RoleDialog != null && content.SegmentData.RoleDialog.Dialogs.Count > 0)
            {
                UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                TxtElements.Add(txtScript);
                string roleName = "";
                if (content.SegmentData.RoleDialog.IsHeroName)
                {
                    roleName = CurRoleEle.ElementData.Name;
                }
                else if (content.SegmentData.RoleDialog.Name != null && !string.IsNullOrEmpty(content.SegmentData.RoleDialog.Name.InputText))
                {
                    roleName = content.SegmentData.RoleDialog.Name.GetValue();
                }
                for (int j = 0; j < content.SegmentData.RoleDialog.Dialogs.Count; j++)
                {
                    string lKey = content.SegmentData.RoleDialog.Dialogs[j].GetValue();
                    txtScript.ShowRoleDialog(roleName, lKey);
                }
            }

            if (!string.IsNullOrEmpty(content.SegmentData.SpritePath))
            {
                UIInterludeTxtElement txtScript = Pool_LogTxtElement.Alloc<UIInterludeTxtElement>();
                txtScript.FreshImage(content.SegmentData.SpritePath);
                TxtElements.Add(txtScript);
            }
        }
    }

    /// <summary>
    /// 生成文字组
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    List<string> _GenerateGroup(string content)
    {
        // Splits on newlines and merges runs of neighbouring lines shorter than 42 characters into
        // one group, each line keeping its newline. Example: "a", "b", a 50-character line and "c"
        // give three groups: "a\nb\n", the long line, and "c\n". A trailing newline in the content
        // adds an empty piece that is grouped like a line.
        string[] strs = content.Split('\n');
        List<string> results = new List<string>();
        string tmpStr = "";
        for (int i = 0; i < strs.Length; i++)
        {
            //结果以任意一个文本大于最大长度为准
            tmpStr += strs[i] + "\n";

            // The outer loop's index also advances in this loop, so lines already merged are not
            // visited twice.
            for (; i + 1 < strs.Length; i++)
            {
                if (strs[i].Length >= 42 || strs[i + 1].Length >= 42)
                    break;
                tmpStr += strs[i + 1] + "\n";
            }

            results.Add(tmpStr);
            tmpStr = "";
        }

        return results;
    }

    /// <summary>
    /// Forces the log layout to rebuild so the new line is measured, tweens the scroll to the
    /// bottom over 0.6 s, and returns after 0.4 s.
    /// </summary>
    public async Task SetScrollVert()
    {
        var tmpPos = Rect_Content.anchoredPosition;
        Rect_Content.anchoredPosition = tmpPos;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_Content);
        // A vertical normalized position of 0 is the bottom of the scroll view, where the newest
        // line is.
        ScrollView_TxtDraw.DOVerticalNormalizedPos(0f, 0.6f);
        await new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// The touch hint shows that the story is waiting for a click. ShowContent and ShowHisContent
    /// turn it on, and SetButtonView turns it off.
    /// </summary>
    public void SetTouchTipState(bool isShow)
    {
        Anim_HintImgAnim.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Fills one choice button from an option. It does nothing while the controller's break option
    /// runs. A null option hides the button. Otherwise the lock comes from the option's checks, the
    /// tip and label come from its localization keys, and a click runs its option list with the
    /// controller.
    /// </summary>
    public void SetButtonView(EButtonType type, MOD.InterludeOptionData data, InterludeControl control)
    {
        if (InterludeCtrl.IsBreakOptionRun)
            return;

        Image tmpLock = null;
        Image tmpSelMask = null;
        Text tmpTip = null;
        Text btnText = null;
        Button setButton = null;
        UIImageSwitch tmpSwitchImg = null;
        SetTouchTipState(false);

        switch (type)
        {
            case EButtonType.Left:
                tmpLock = Image_LeftLock;
                tmpTip = Text_LeftTip;
                btnText = Text_left;
                setButton = Button_LeftBtn;
                tmpSelMask = Image_LeftArrowMask;
                tmpSwitchImg = Button_LeftBtn.GetComponent<UIImageSwitch>();
                break;
            case EButtonType.Right:
                tmpLock = Image_RightLock;
                tmpTip = Text_RightTip;
                btnText = Text_Right;
                setButton = Button_RightBtn;
                tmpSelMask = Image_RightArrowMask;
                tmpSwitchImg = Button_RightBtn.GetComponent<UIImageSwitch>();
                break;
            case EButtonType.Center:
                tmpTip = Text_CenterTip;
                btnText = Text_Center;
                setButton = Button_CenterBtn;
                break;
            default:
                break;
        }

        //刷新按钮上的数据
        if (data == null)
        {
            // Hiding the button returns before the tip block is refreshed, so that refresh waits
            // for the next call.
            if (setButton != null)
                setButton.gameObject.SetActive(false);
            return;
        }

        if (tmpLock != null)
        {
            // The button is locked when the option's checks fail. Image index 1 of the switch is
            // the locked look and 0 the normal one.
            bool isLock = !BattleHelper.TriggerChecks(data.Checks, control);
            tmpLock.gameObject.SetActive(isLock);
            tmpSelMask.gameObject.SetActive(false);
            if (isLock)
            {
                tmpSwitchImg.SetImage(1);
            }
            else
            {
                tmpSwitchImg.SetImage(0);
            }
        }

        if (tmpTip != null)
        {
            var tipStr = data.Localization_BtnTip.GetValue();
            GameHelper.SetLocalization(tmpTip, data.Localization_BtnTip);
            // The tip is shown only when the tip key has input text or a target key.
            tmpTip.gameObject.SetActive(!string.IsNullOrEmpty(data.Localization_BtnTip.InputText) || !string.IsNullOrEmpty(data.Localization_BtnTip.TargetKey));
        }

        if (setButton != null)
        {
            GameHelper.SetLocalization(btnText, data.Localization_BtnDes);
            _UpdataBtnFontSpace(btnText);
            // The button appears and takes focus only when its label key has input text or a
            // target key, so an option without a label leaves the button hidden.
            setButton.gameObject.SetActive(!string.IsNullOrEmpty(data.Localization_BtnDes.InputText) || !string.IsNullOrEmpty(data.Localization_BtnDes.TargetKey));
            if (!string.IsNullOrEmpty(data.Localization_BtnDes.InputText) || !string.IsNullOrEmpty(data.Localization_BtnDes.TargetKey))
                setButton.Select();
            setButton.onClick.RemoveAllListeners();
            // Removes its own listener first, so a second click cannot run the options twice. It
            // then hides all buttons before the options run.
            setButton.onClick.AddListener(async () =>
            {
                setButton.onClick.RemoveAllListeners();

                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

                HideAllButtonUI();
                await BattleHelper.TriggerOpts(data.Opts, control);
            });
        }
        _FreshCareTip();
    }
    /// <summary>
    /// Shows a single center restart button next to the exit button. Clicking it clears the log,
    /// refreshes the role info and asks the controller to restart the interlude.
    /// </summary>
    public void SetFailBtnView()
    {
        HideAllButtonUI();
        Button_ExitBtn.gameObject.SetActive(true);

        GameHelper.SetLocalization(Text_Center, "幕间重新开始");
        _UpdataBtnFontSpace(Text_Center);
        Button_CenterBtn.gameObject.SetActive(true);
        Button_CenterBtn.Select();

        Button_CenterBtn.onClick.RemoveAllListeners();
        Button_CenterBtn.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            HideAllButtonUI();
            _FreshCareTip();
            ClearLogTxtElement();

            UpdataRoleInfo(CurRoleEle.ElementData);

            InterludeCtrl.RestInterlude();


        }
        );

    }

    /// <summary>
    /// 及时调整按钮框中文本的间隔
    /// </summary>
    void _UpdataBtnFontSpace(Text tarTxt)
    {
        // Sets letter spacing from the label length: 2 for up to two characters, 1 for three or
        // four, 0 for longer. Example: a three-character label gets a spacing of 1.
        TextSpacing spacing = tarTxt.GetComponent<TextSpacing>();
        if (spacing != null)
        {
            if (tarTxt.text.Length <= 2)
            {
                spacing.TextSpacingValue = 2f;
            }
            else if (tarTxt.text.Length <= 4)
            {
                spacing.TextSpacingValue = 1f;
            }
            else
            {
                spacing.TextSpacingValue = 0f;
            }
        }

    }

    /// <summary>
    /// Only sets the animator's IsShow to false. The sprites are left in place for the next
    /// ShowTxtBgImg.
    /// </summary>
    public void HideTxtBgImg()
    {
        _txtDecBgAnim.SetBool("IsShow", false);
    }

    /// <summary>
    /// Expects a ScrollViewNavigation among the element's parents and navigates it to the element.
    /// </summary>
    public void TraitElementMove(RectTransform _transform)
    {
        _nevigation = _transform.GetComponentInParent<ScrollViewNevigation>();
        _nevigation.Navigate(_transform, false);
    }

    /// <summary>
    /// Loads the sprite, or uses the default when the load fails. If an image is already showing
    /// under a different sprite name, it plays a one-second switch with the new sprite on the upper
    /// image, then swaps both images. Otherwise it sets the sprite and shows the image.
    /// </summary>
    public async Task ShowTxtBgImg(string imgPath)
    {
        Sprite tmpSprite = GameHelper.LoadRes<Sprite>(imgPath);
        if (tmpSprite == null)
        {
            tmpSprite = DefalutTxtDecImg;
        }

        // Images are compared by sprite name, so the same picture loaded twice does not trigger a
        // switch.
        if (_txtDecBgAnim.GetBool("IsShow") && tmpSprite.name != Image_DecImg.sprite.name)
        {
            _txtDecBgAnim.SetBool("IsSwitch", true);
            Image_UpDecImg.sprite = tmpSprite;
            await new WaitForSeconds(1f);
            Image_UpDecImg.sprite = Image_DecImg.sprite;
            Image_DecImg.sprite = tmpSprite;
            _txtDecBgAnim.SetBool("IsSwitch", false);
        }
        else
        {
            Image_DecImg.sprite = tmpSprite;
            _txtDecBgAnim.SetBool("IsShow", true);
        }
    }


    /// <summary>
    /// Each deduction is applied only when its balance covers it; partners are never charged gold.
    /// Example: with 50 gold, 3 time points and 10 hall space points, a cost of 30, 1 and 4 leaves
    /// 20, 2 and 6. Callers run CheckRoleCanCustom first, so normally every part is paid.
    /// </summary>
    public void ProjectCustomFunc(MOD.InterludeExtraData extraData, HeroRoleData tarRole)
    {
        if (!(tarRole is PartnerRoleData) && tarRole.Gold >= extraData.Gold)
        {
            tarRole.Gold -= extraData.Gold;
        }

        if (tarRole.InterludeTimePoint >= extraData.InterludeTime)
        {
            tarRole.SetInterludeTimePoint(extraData.InterludeTime * -1);
        }

        if (HallWorld.Instance.GetSpacePoint() >= extraData.SpaceTimePoint)
        {
            HallWorld.Instance.ChangeSpacePoint(extraData.SpaceTimePoint * -1);
        }
    }
    /// <summary>
    /// Returns 1 when gold is short (partners skip this check), 2 when interlude time is short, 3
    /// when hall space points are short, and 0 when the cost can be paid. Checks run in that order,
    /// so only the first shortage is reported.
    /// </summary>
    public int CheckRoleCanCustom(MOD.InterludeExtraData extraData, HeroRoleData tarRole)
    {
        if (!(tarRole is PartnerRoleData) && tarRole.Gold < extraData.Gold)
        {
            return 1;
        }

        if (tarRole.InterludeTimePoint < extraData.InterludeTime)
        {
            return 2;
        }

        if (HallWorld.Instance.GetSpacePoint() < extraData.SpaceTimePoint)
        {
            return 3;
        }
        return 0;
    }

    /// <summary>
    /// Lists the vacation configs that have no checks or pass them for this role. It then clears
    /// the selection, so callers pick the first card themselves.
    /// </summary>
    public void UpdateVacationInfo(HeroRoleData role)
    {
        ClearAddEle();
        
        List<MOD.InterludeVacationConfig> allVacatConfigs = Singleton<ResManager>.Instance.InterludeVacationFactory.Datas;
        for (int i = 0; i < allVacatConfigs.Count; i++)
        {
            MOD.InterludeVacationConfig tmpOption = allVacatConfigs[i];

            if (tmpOption.Checks == null || BattleHelper.TriggerChecks(tmpOption.Checks, InterludeCtrl, role))
            {
                UIChooseAddElement tarElement = Pool_ChooseAdd.Alloc<UIChooseAddElement>();
                tarElement.Fresh(tmpOption, role, ScrollView_ChooseAdView);
                tarElement.SetSelctState(false);
                ChooseAddElements.Add(tarElement);
            }
        }
        if (CurAddEle != null)
        {
            CurAddEle.SetSelctState(false);
        }
        CurAddEle = null;
    }

    /// <summary>
    /// Lists every study config with no check filter, then clears the selection as for vacations.
    /// </summary>
    public void UpdateStudyInfo(HeroRoleData role)
    {
        ClearAddEle();
        List<MOD.InterludeStudyConfig> allVacatConfigs = Singleton<ResManager>.Instance.InterludeStudyFactory.Datas;
        for (int i = 0; i < allVacatConfigs.Count; i++)
        {
            MOD.InterludeStudyConfig tmpOption = allVacatConfigs[i];
            UIChooseAddElement tarElement = Pool_ChooseAdd.Alloc<UIChooseAddElement>();
            tarElement.Fresh(tmpOption, role, ScrollView_ChooseAdView);
            tarElement.SetSelctState(false);
            ChooseAddElements.Add(tarElement);
        }
        if (CurAddEle != null)
        {
            CurAddEle.SetSelctState(false);
        }
        CurAddEle = null;
    }

    public void ClearTipData()
    {
        InfoTipData.Clear();
    }

    /// <summary>
    /// Every frame while open, it keeps the decoration mask at its captured offset from the sliding
    /// content. In every state, it enables the menu navigation only in SelectRole mode and the text
    /// navigation and responses only in the editor or text mode.
    /// </summary>
    private void Update()
    {
        if (IsOpen)
        {
            Image_DecImgMask.transform.position = _txtDecBgOffest + Trans_MovePoint.position;
        }

        MenuArea.enabled = PanelMode == EPanelMode.SelectRole;
        TextArea.enabled = PanelMode == EPanelMode.EditorInterlude || PanelMode == EPanelMode.TextModule;
        CancelResponseData.enabled = PanelMode == EPanelMode.EditorInterlude || PanelMode == EPanelMode.TextModule;
        TextResponseData.enabled = PanelMode == EPanelMode.EditorInterlude || PanelMode == EPanelMode.TextModule;
    }

    /// <summary>
    /// Binds every UI reference by a fixed child path before base.Awake runs. Renaming or moving a
    /// child in the prefab breaks the matching lookup.
    /// </summary>
    protected override void Awake()
    {
        Pool_InterludeRoleElement = transform.Find("Pool_InterludeRoleElement").GetComponent<FastPrefabPool>();
        Pool_ExtraAttrElement = transform.Find("Pool_ExtraAttrElement").GetComponent<FastPrefabPool>();
        Pool_LogTxtElement = transform.Find("Pool_LogTxtElement").GetComponent<FastPrefabPool>();
        Pool_FirstMenu = transform.Find("Pool_FirstMenu").GetComponent<FastPrefabPool>();
        Pool_SecondMenu = transform.Find("Pool_SecondMenu").GetComponent<FastPrefabPool>();
        Pool_Trait = transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
        Pool_Tip = transform.Find("Pool_Tip").GetComponent<FastPrefabPool>();
        Pool_ChooseAdd = transform.Find("Pool_ChooseAdd").GetComponent<FastPrefabPool>();
        Pool_SpecialityShowElement = transform.Find("Pool_SpecialityShowElement").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_MovePoint = transform.Find("Anim_Content/Trans_MovePoint").GetComponent<Transform>();
        Trans_AllBg = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg").GetComponent<Transform>();
        Image_EndTalkBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/Image_EndTalkBtn").GetComponent<Image>();
        ScrollView_TxtDraw = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/ScrollView_TxtDraw").GetComponent<ScrollRect>();
        Rect_Content = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/ScrollView_TxtDraw/Viewport/Rect_Content").GetComponent<RectTransform>();
        Image_DecImgMask = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/Image_DecImgMask").GetComponent<Image>();
        Image_UpDecImg = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/Image_DecImgMask/Image_UpDecImg").GetComponent<Image>();
        Image_DecImg = transform.Find("Anim_Content/Trans_MovePoint/Trans_AllBg/Image_DecImgMask/Image_DecImg").GetComponent<Image>();
        Image_TitleImg = transform.Find("Anim_Content/Trans_MovePoint/Image_TitleImg").GetComponent<Image>();
        Text_TitleTxt = transform.Find("Anim_Content/Trans_MovePoint/Image_TitleImg/Text_TitleTxt").GetComponent<Text>();
        Button_CancelBtn = transform.Find("Anim_Content/Trans_MovePoint/Button_CancelBtn").GetComponent<Button>();
        Text_CancelInterlude = transform.Find("Anim_Content/Trans_MovePoint/Button_CancelBtn/Text_CancelInterlude").GetComponent<Text>();
        Trans_InterludeStartInfo = transform.Find("Anim_Content/Trans_MovePoint/Trans_InterludeStartInfo").GetComponent<Transform>();
        Text_InterludeName = transform.Find("Anim_Content/Trans_MovePoint/Trans_InterludeStartInfo/Text_InterludeName").GetComponent<Text>();
        Text_InterludeInfo = transform.Find("Anim_Content/Trans_MovePoint/Trans_InterludeStartInfo/Text_InterludeInfo").GetComponent<Text>();
        Trans_ChooseTrs = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs").GetComponent<Transform>();
        Button_LeftBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_LeftBtn").GetComponent<Button>();
        Image_LeftLock = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_LeftBtn/VertGroup/HorizontalGroup/Image_LeftLock").GetComponent<Image>();
        Text_left = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_LeftBtn/VertGroup/HorizontalGroup/Text_left").GetComponent<Text>();
        Image_LeftArrowMask = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_LeftBtn/VertGroup/HorizontalGroup/Text_left/Image_LeftArrowMask").GetComponent<Image>();
        Text_LeftTip = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_LeftBtn/VertGroup/Text_LeftTip").GetComponent<Text>();
        Button_RightBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_RightBtn").GetComponent<Button>();
        Image_RightLock = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_RightBtn/VertGroup/HorizontalGroup/Image_RightLock").GetComponent<Image>();
        Text_Right = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_RightBtn/VertGroup/HorizontalGroup/Text_Right").GetComponent<Text>();
        Image_RightArrowMask = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_RightBtn/VertGroup/HorizontalGroup/Text_Right/Image_RightArrowMask").GetComponent<Image>();
        Text_RightTip = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_RightBtn/VertGroup/Text_RightTip").GetComponent<Text>();
        Button_CenterBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_CenterBtn").GetComponent<Button>();
        Text_Center = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_CenterBtn/VertGroup/Text_Center").GetComponent<Text>();
        Image_CenterArrowMask = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_CenterBtn/VertGroup/Text_Center/Image_CenterArrowMask").GetComponent<Image>();
        Text_CenterTip = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Button_CenterBtn/VertGroup/Text_CenterTip").GetComponent<Text>();
        Trans_ButtonCareTip = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Trans_ButtonCareTip").GetComponent<Transform>();
        Trans_CareContent = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Trans_ButtonCareTip/Trans_CareContent").GetComponent<Transform>();
        Trans_ChooseContent = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Trans_ButtonCareTip/Trans_CareContent/Trans_ChooseContent").GetComponent<Transform>();
        Trans_ConfirmContent = transform.Find("Anim_Content/Trans_MovePoint/Trans_ChooseTrs/Trans_ButtonCareTip/Trans_CareContent/Trans_ConfirmContent").GetComponent<Transform>();
        Anim_HintImgAnim = transform.Find("Anim_Content/Trans_MovePoint/Anim_HintImgAnim").GetComponent<Animator>();
        Text_TouchTipTxt = transform.Find("Anim_Content/Trans_MovePoint/Anim_HintImgAnim/Text_TouchTipTxt").GetComponent<Text>();
        Trans_Menu = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu").GetComponent<Transform>();
        Trans_FirstMenu = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_FirstMenu").GetComponent<Transform>();
        Button_ExplainBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_FirstMenu/title/Button_ExplainBtn").GetComponent<Button>();
        Trans_WaitAndTurn = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn").GetComponent<Transform>();
        Text_ChooseTitleTxt = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/TitleImg/Text_ChooseTitleTxt").GetComponent<Text>();
        Text_TimePointTxt = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Text_TimePointTxt").GetComponent<Text>();
        Trans_WaitCar = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar").GetComponent<Transform>();
        Text_WaitCardName = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar/Text_WaitCardName").GetComponent<Text>();
        Trans_DescScrollView = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar/Trans_DescScrollView").GetComponent<Transform>();
        Text_WaitCardDec = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar/Trans_DescScrollView/Viewport/Content/Text_WaitCardDec").GetComponent<Text>();
        Trans_EffectScrollView = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar/Trans_EffectScrollView").GetComponent<Transform>();
        Text_WaitCardEffect = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_WaitCar/Trans_EffectScrollView/Viewport/Content/Text_WaitCardEffect").GetComponent<Text>();
        Trans_SpcCard = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Trans_SpcCard").GetComponent<Transform>();
        Button_WaitAndTurnTouch = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Button_WaitAndTurnTouch").GetComponent<Button>();
        Image_WaitFrame = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Button_WaitAndTurnTouch/Image_WaitFrame").GetComponent<Image>();
        Text_ClickEnterWait = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/Button_WaitAndTurnTouch/Text_ClickEnterWait").GetComponent<Text>();
        ScrollView_ChooseAdView = transform.Find("Anim_Content/Trans_MovePoint/Trans_Menu/Trans_WaitAndTurn/ScrollView_ChooseAdView").GetComponent<ScrollRect>();
        Trans_RoleInfo = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo").GetComponent<Transform>();
        Trans_RoleChoosePos = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleChoosePos").GetComponent<Transform>();
        Trans_RoleUnChoosePos = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleUnChoosePos").GetComponent<Transform>();
        Trans_RoleInfoBg = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg").GetComponent<Transform>();
        Image_SelectIcon = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_SelectIcon").GetComponent<Image>();
        Button_RoleDesBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_SelectIcon/Button_RoleDesBtn").GetComponent<Button>();
        Image_desBtn = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_SelectIcon/Button_RoleDesBtn/Image_desBtn").GetComponent<Image>();
        Text_RoleName = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Text_RoleName").GetComponent<Text>();
        Text_ProfName = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Text_ProfName").GetComponent<Text>();
        Image_RoleGoldImg = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_RoleGoldImg").GetComponent<Image>();
        Text_RoleGoldTxt = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_RoleGoldImg/Text_RoleGoldTxt").GetComponent<Text>();
        Image_RoleTimeImg = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_RoleTimeImg").GetComponent<Image>();
        Text_RoleTimePoint = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Image_RoleTimeImg/Text_RoleTimePoint").GetComponent<Text>();
        Trans_AttrInfos = transform.Find("Anim_Content/Trans_MovePoint/Trans_RoleInfo/Trans_RoleInfoBg/Trans_AttrInfos").GetComponent<Transform>();
        ScrollView_RoleScroll = transform.Find("Anim_Content/Trans_MovePoint/ScrollView_RoleScroll").GetComponent<ScrollRect>();
        Image_ScrollRightArrow = transform.Find("Anim_Content/Trans_MovePoint/ScrollView_RoleScroll/Image_ScrollRightArrow").GetComponent<Image>();
        Image_ScrollLeftArrow = transform.Find("Anim_Content/Trans_MovePoint/ScrollView_RoleScroll/Image_ScrollLeftArrow").GetComponent<Image>();
        Trans_CareTip = transform.Find("Anim_Content/Trans_MovePoint/Trans_CareTip").GetComponent<Transform>();
        Button_ExitBtn = transform.Find("Anim_Content/Button_ExitBtn").GetComponent<Button>();
        Image_Esc = transform.Find("Anim_Content/Button_ExitBtn/Image_Esc").GetComponent<Image>();
        // The base Awake runs last, after all the references above are set.
        base.Awake();
    }
}
