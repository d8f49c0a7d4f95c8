/*
 * Shows the hero's battle team in up to three position slots, with a scrollable list of backup
 * teammates, and lets the player reorder slots, move a teammate into the backup list, or bring a
 * backup teammate into the team. Open builds pooled role elements from BattleHelper's team and
 * backup lists and fills the slots. Every edit that writes to SceneHeroData is followed by
 * UpdateAllShow, which recycles the elements and rebuilds the view. Slot reordering happens first
 * in _curTeamPos while _isInSwitchPos is set, and _ConfirmSwitchTeamPosition then writes the order
 * into SceneHeroData.TeamPosTable. Space and arrow key handlers mirror the buttons and are gated
 * by IsOpen, switch mode and whether the sub menu panel is open.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UITeamInfoPanel/UITeamInfoPanel", false), AsyncLoadEnable(false)]
public class UITeamInfoPanel : PrefabSingleton<UITeamInfoPanel>
{
    /// <summary>
    /// Pooled rows for the role list, taken from Pool_TeamRole by Open and _UpdateBackUpTeammate
    /// and returned by Close or ClearAllRoleElement; RoleSelectIndex indexes into this list for
    /// arrow navigation.
    /// </summary>
    public List<UITeamRoleElement> RoleElements = new List<UITeamRoleElement>();
    /// <summary>
    /// Returned to Pool_SelectBtns by ClearAllBtnElement, which several handlers call before
    /// changing mode.
    /// </summary>
    public List<UITeamRoleBtnElement> BtnElements = new List<UITeamRoleBtnElement>();
    
    public bool IsOpen = false;
    /// <summary>
    /// Set true for the whole run of an async team edit; the slot select buttons and
    /// OnClickSelectTeamRole return early while it is set, and Close resets it.
    /// </summary>
    public bool IsRunClickFuncState = false;
    public RoleData ChooseRoleData = null;
    /// <summary>
    /// Role element currently highlighted, or null; the add and replace handlers read
    /// CurElement.EleRole after their awaits, so it must still point at the chosen element when
    /// they resume.
    /// </summary>
    public UITeamRoleElement CurElement = null;

    /// <summary>
    /// Slot index where the current edit started, copied from _curSwitchPosIndex;
    /// OnClickAddSpareRole reads it to pick which slot's role goes to the backup list.
    /// </summary>
    private int _startEditorIndex = 0;
    /// <summary>
    /// Focused slot, 0 to 2, written by _SetPosElementSelect and reset to 0 by Close and
    /// UpdateAllShow.
    /// </summary>
    private int _curSwitchPosIndex = 0;
    /// <summary>
    /// Slot the focused role was last swapped into; -1, set by _ExitPositionSelectState, makes
    /// _ConfirmSwitchTeamPosition return without writing anything.
    /// </summary>
    private int _targetSwitchPosIndex = 0;
    
    /// <summary>
    /// Working copy of the team order, keyed by slot index. _UpdateTeammatePositionInfo rebuilds it
    /// from BattleHelper, the arrow swaps change it in place, and confirming copies it into
    /// TeamPosTable.
    /// </summary>
    private Dictionary<int, Game.BattleRole> _curTeamPos = new Dictionary<int, BattleRole>();
    private Vector3 _upperPos = new Vector3(0, 32, 0);
    private bool _isWait = false;
    private bool _isShowBtn = false;
    /// <summary>
    /// Index into RoleElements for up and down keys, with -1 meaning none; from -1, Down moves to
    /// 0, and Up goes to -2 and is clamped back to 0.
    /// </summary>
    public int RoleSelectIndex = 0;
    /// <summary>
    /// True while arrow keys carry the focused role between slots instead of moving slot focus.
    /// </summary>
    private bool _isInSwitchPos = false;
    /// <summary>
    /// Opening is refused while the save panel is open.
    /// </summary>
    public bool CanOpen => !PrefabSingleton<UISavePanel>.Instance.IsOpen;

    public FastPrefabPool Pool_TeamRole;
    public FastPrefabPool Pool_SelectBtns;
    public Animator Anim_Content;
    public Image Image_BlackBg;
    public Transform Trans_Pos;
    public Transform Trans_BackUpTeammate;
    public ScrollRect ScrollView_BackUpTeammate;
    public Transform Trans_BackUpElementRoot;
    public Transform Trans_PosRoot;
    public Transform Trans_PosOne;
    public Transform Trans_PosOneRoot;
    public UIImageSwitch ImageSwitch_PosOne;
    public Transform Trans_PosOneRole;
    public Button Button_PosOneSelect;
    public Button Button_PosOneLeft;
    public Transform Trans_BasicInfoContentOne;
    public Image Image_HpMaskOne;
    public Slider Slider_HPOne;
    public Image Image_SanMaskOne;
    public Slider Slider_SanOne;
    public Text Text_CurHpOne;
    public Text Text_MaxHpOne;
    public Text Text_CurSanOne;
    public Text Text_MaxSanOne;
    public Text Text_RoleNameOne;
    public Image Image_BtnBgOne;
    public Transform Trans_PosTwo;
    public Transform Trans_PosTwoRoot;
    public UIImageSwitch ImageSwitch_PosTwo;
    public Transform Trans_PosTwoRole;
    public Button Button_PosTwoSelect;
    public Button Button_PosTwoLeft;
    public Button Button_PosTwoRight;
    public Transform Trans_BasicInfoContentTwo;
    public Image Image_HpMaskTwo;
    public Slider Slider_HPTwo;
    public Image Image_SanMaskTwo;
    public Slider Slider_SanTwo;
    public Text Text_CurHpTwo;
    public Text Text_MaxHpTwo;
    public Text Text_CurSanTwo;
    public Text Text_MaxSanTwo;
    public Text Text_RoleNameTwo;
    public Image Image_BtnBgTwo;
    public Transform Trans_PosThree;
    public Transform Trans_PosThreeRoot;
    public UIImageSwitch ImageSwitch_PosThree;
    public Transform Trans_PosThreeRole;
    public Button Button_PosThreeSelect;
    public Button Button_PosThreeRight;
    public Transform Trans_BasicInfoContentThree;
    public Image Image_HpMaskThree;
    public Slider Slider_HPThree;
    public Image Image_SanMaskThree;
    public Slider Slider_SanThree;
    public Text Text_CurHpThree;
    public Text Text_MaxHpThree;
    public Text Text_CurSanThree;
    public Text Text_MaxSanThree;
    public Text Text_RoleNameThree;
    public Image Image_BtnBgThree;
    public ScrollRect ScrollView_RoleScroll;
    public Image Image_SelectImg;
    public Button Button_TipBtn;
    public Button Button_Close;
    public Button Button_Menu;

    /// <summary>
    /// Resolves every widget by a fixed hierarchy path; Find returns null for a renamed or moved
    /// node, and the chained GetComponent call then throws a NullReferenceException, so prefab
    /// paths and these strings must change together.
    /// </summary>
    protected override void Awake()
    {
        Transform root = gameObject.transform;
        Pool_TeamRole = root.Find("Pool_TeamRole").GetComponent<FastPrefabPool>();
        Pool_SelectBtns = root.Find("Pool_SelectBtns").GetComponent<FastPrefabPool>();
        Anim_Content = root.Find("Anim_Content").GetComponent<Animator>();
        Image_BlackBg = root.Find("Anim_Content/Image_BlackBg").GetComponent<Image>();
        Trans_Pos = root.Find("Anim_Content/Trans_Pos").GetComponent<Transform>();
        Trans_BackUpTeammate = root.Find("Anim_Content/Trans_Pos/Trans_BackUpTeammate").GetComponent<Transform>();
        ScrollView_BackUpTeammate = root.Find("Anim_Content/Trans_Pos/Trans_BackUpTeammate/ScrollView_BackUpTeammate").GetComponent<ScrollRect>();
        Trans_BackUpElementRoot = root.Find("Anim_Content/Trans_Pos/Trans_BackUpTeammate/ScrollView_BackUpTeammate/Viewport/Trans_BackUpElementRoot").GetComponent<Transform>();
        Trans_PosRoot = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot").GetComponent<Transform>();

        Trans_PosOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne").GetComponent<Transform>();
        Trans_PosOneRoot = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_PosOneRoot").GetComponent<Transform>();
        ImageSwitch_PosOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_PosOneRoot/ImageSwitch_PosOne").GetComponent<UIImageSwitch>();
        Trans_PosOneRole = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_PosOneRoot/Trans_PosOneRole").GetComponent<Transform>();
        Button_PosOneSelect = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_PosOneRoot/Button_PosOneSelect").GetComponent<Button>();
        Button_PosOneLeft = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_PosOneRoot/Button_PosOneLeft").GetComponent<Button>();
        Trans_BasicInfoContentOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne").GetComponent<Transform>();
        Image_HpMaskOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Image_HpMaskOne").GetComponent<Image>();
        Slider_HPOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Image_HpMaskOne/Slider_HPOne").GetComponent<Slider>();
        Image_SanMaskOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Image_SanMaskOne").GetComponent<Image>();
        Slider_SanOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Image_SanMaskOne/Slider_SanOne").GetComponent<Slider>();
        Text_CurHpOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/HPRoot/Text_CurHpOne").GetComponent<Text>();
        Text_MaxHpOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/HPRoot/Text_MaxHpOne").GetComponent<Text>();
        Text_CurSanOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/SanRoot/Text_CurSanOne").GetComponent<Text>();
        Text_MaxSanOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/SanRoot/Text_MaxSanOne").GetComponent<Text>();
        Text_RoleNameOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Text_RoleNameOne").GetComponent<Text>();
        Image_BtnBgOne = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosOne/Trans_BasicInfoContentOne/Image_BtnBgOne").GetComponent<Image>();

        Trans_PosTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo").GetComponent<Transform>();
        Trans_PosTwoRoot = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot").GetComponent<Transform>();
        ImageSwitch_PosTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot/ImageSwitch_PosTwo").GetComponent<UIImageSwitch>();
        Trans_PosTwoRole = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot/Trans_PosTwoRole").GetComponent<Transform>();
        Button_PosTwoSelect = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot/Button_PosTwoSelect").GetComponent<Button>();
        Button_PosTwoLeft = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot/Button_PosTwoLeft").GetComponent<Button>();
        Button_PosTwoRight = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_PosTwoRoot/Button_PosTwoRight").GetComponent<Button>();
        Trans_BasicInfoContentTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo").GetComponent<Transform>();
        Image_HpMaskTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Image_HpMaskTwo").GetComponent<Image>();
        Slider_HPTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Image_HpMaskTwo/Slider_HPTwo").GetComponent<Slider>();
        Image_SanMaskTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Image_SanMaskTwo").GetComponent<Image>();
        Slider_SanTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Image_SanMaskTwo/Slider_SanTwo").GetComponent<Slider>();
        Text_CurHpTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/HPRoot/Text_CurHpTwo").GetComponent<Text>();
        Text_MaxHpTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/HPRoot/Text_MaxHpTwo").GetComponent<Text>();
        Text_CurSanTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/SanRoot/Text_CurSanTwo").GetComponent<Text>();
        Text_MaxSanTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/SanRoot/Text_MaxSanTwo").GetComponent<Text>();
        Text_RoleNameTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Text_RoleNameTwo").GetComponent<Text>();
        Image_BtnBgTwo = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosTwo/Trans_BasicInfoContentTwo/Image_BtnBgTwo").GetComponent<Image>();

        Trans_PosThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree").GetComponent<Transform>();
        Trans_PosThreeRoot = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_PosThreeRoot").GetComponent<Transform>();
        ImageSwitch_PosThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_PosThreeRoot/ImageSwitch_PosThree").GetComponent<UIImageSwitch>();
        Trans_PosThreeRole = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_PosThreeRoot/Trans_PosThreeRole").GetComponent<Transform>();
        Button_PosThreeSelect = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_PosThreeRoot/Button_PosThreeSelect").GetComponent<Button>();
        Button_PosThreeRight = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_PosThreeRoot/Button_PosThreeRight").GetComponent<Button>();
        Trans_BasicInfoContentThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree").GetComponent<Transform>();
        Image_HpMaskThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Image_HpMaskThree").GetComponent<Image>();
        Slider_HPThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Image_HpMaskThree/Slider_HPThree").GetComponent<Slider>();
        Image_SanMaskThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Image_SanMaskThree").GetComponent<Image>();
        Slider_SanThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Image_SanMaskThree/Slider_SanThree").GetComponent<Slider>();
        Text_CurHpThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/HPRoot/Text_CurHpThree").GetComponent<Text>();
        Text_MaxHpThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/HPRoot/Text_MaxHpThree").GetComponent<Text>();
        Text_CurSanThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/SanRoot/Text_CurSanThree").GetComponent<Text>();
        Text_MaxSanThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/SanRoot/Text_MaxSanThree").GetComponent<Text>();
        Text_RoleNameThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Text_RoleNameThree").GetComponent<Text>();
        Image_BtnBgThree = root.Find("Anim_Content/Trans_Pos/Trans_PosRoot/Trans_PosThree/Trans_BasicInfoContentThree/Image_BtnBgThree").GetComponent<Image>();

        ScrollView_RoleScroll = root.Find("Anim_Content/ScrollView_RoleScroll").GetComponent<ScrollRect>();
        Image_SelectImg = root.Find("Anim_Content/Image_SelectImg").GetComponent<Image>();
        Button_TipBtn = root.Find("Anim_Content/Button_TipBtn").GetComponent<Button>();
        Button_Close = root.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu = root.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        // The fields are assigned before base.Awake runs, so anything the base class starts from
        // there already sees them.
        base.Awake();
    }

    /// <summary>
    /// Hides the content and binds every button; each RemoveAllListeners before AddListener keeps a
    /// repeated Initialize from stacking duplicate handlers.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        RoleElements = new List<UITeamRoleElement>();

        ScrollView_RoleScroll.onValueChanged.RemoveAllListeners();
        ScrollView_RoleScroll.onValueChanged.AddListener(OnTeamScrollValueChange);

        Button_PosOneSelect.onClick.RemoveAllListeners();
        // Slot buttons pass their slot index and then run the space key handler, so a click both
        // focuses the slot and opens its sub menu, or confirms a pending swap when in switch mode.
        Button_PosOneSelect.onClick.AddListener(() =>
        {
            if (IsRunClickFuncState) return;
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPosElementButton(0);
            OnSpaceCodeKeyDown();
        });
        Button_PosTwoSelect.onClick.RemoveAllListeners();
        Button_PosTwoSelect.onClick.AddListener(() =>
        {
            if (IsRunClickFuncState) return;
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPosElementButton(1);
            OnSpaceCodeKeyDown();
        });
        Button_PosThreeSelect.onClick.RemoveAllListeners();
        Button_PosThreeSelect.onClick.AddListener(() =>
        {
            if (IsRunClickFuncState) return;
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPosElementButton(2);
            OnSpaceCodeKeyDown();
        });

        Button_PosOneLeft.onClick.RemoveAllListeners();
        // Slot one has only a Left arrow and slot three only a Right arrow; Left carries the role
        // toward the higher slot index and Right toward the lower, and these arrows are not
        // blocked by IsRunClickFuncState.
        Button_PosOneLeft.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSwitchToLeftPosButton(0);
        });
        Button_PosTwoLeft.onClick.RemoveAllListeners();
        Button_PosTwoLeft.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSwitchToLeftPosButton(1);
        });
        Button_PosTwoRight.onClick.RemoveAllListeners();
        Button_PosTwoRight.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSwitchToRightPosButton(1);
        });
        Button_PosThreeRight.onClick.RemoveAllListeners();
        Button_PosThreeRight.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSwitchToRightPosButton(2);
        });

        Button_TipBtn.onClick.RemoveAllListeners();
        Button_TipBtn.onClick.AddListener(OnClickExplain);
        Button_Close.onClick.RemoveAllListeners();
        // The close button routes through the same handler as the escape key.
        Button_Close.onClick.AddListener(() => { OnKeyDownEscape(); });
        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(OpenMenuPanel);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }
    
    /// <summary>
    /// Returns at once if already open, and calls Close to reset state when CanOpen is false.
    /// RoleSelectIndex starts at -1 so the first Down key press lands on element 0.
    /// </summary>
    public async Task Open()
    {
        if (IsOpen) return;
        var roleList = BattleHelper.GetHeroTeamRoleList();

        if (!CanOpen)
        {
            Close();
            return;
        }
        
        IsOpen = true;
        RoleSelectIndex = -1;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        // Only a team of more than three roles gets team rows in the list; for example four team
        // roles give four rows followed by the backup rows, with the first row preselected, while
        // three or fewer give backup rows only.
        if (roleList.Count > 3)
        {
            for (int i = 0; i < roleList.Count; i++)
            {
                if (roleList[i] != null)
                {
                    UITeamRoleElement newElement = Pool_TeamRole.Alloc<UITeamRoleElement>();
                    newElement.Fresh(roleList[i], i);
                    RoleElements.Add(newElement);
                }
            }
            CurElement = RoleElements[0];
            CurElement.SwitchSelectState(true);
        }
        
        // Backup rows are appended after any team rows, then the slots are filled and focus moves
        // to slot 0.
        _UpdateBackUpTeammate();
        _UpdateTeammatePositionInfo();

        // Anim_Content stays inactive until this end-of-frame wait completes; the slot model loads
        // started above are not awaited and may finish later.
        await new WaitForEndOfFrame();
        
        
        Anim_Content.gameObject.SetActive(true);
        // The menu button is shown only when UIRoot allows key-opened panels, the same condition
        // OpenMenuPanel checks.
        Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel);
    }

    /// <summary>
    /// Safe to run when the panel is not open, since Open uses it to bail out. It resets indices
    /// and click blocking, closes the sub menu and character info panel if open, and recycles all
    /// pooled elements; switch mode is cleared on the next Open through
    /// _UpdateTeammatePositionInfo.
    /// </summary>
    public void Close()
    {
        _isWait = false;
        IsRunClickFuncState = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        _startEditorIndex = 0;
        _curSwitchPosIndex = 0;
        _targetSwitchPosIndex = 0;

        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        }
        Anim_Content.gameObject.SetActive(false);
        
        for (int i = 0; i < RoleElements.Count; i++)
        {
            Pool_TeamRole.Recycle(RoleElements[i].transform);
        }
        RoleElements.Clear();

        ClearAllBtnElement();
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        IsOpen = false;
    }
    /// <summary>
    /// Toggles the module menu; an open sub menu is closed first so the two menus never show
    /// together.
    /// </summary>
    public void OpenMenuPanel()
    {
        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel)
            return;
        
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        }
        else
        {
            if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UISubMenuPanel>.Instance.Close();
            }
            PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.Team);
        }
    }
    public void OnClickClose()
    {
        Close();
    }
    
    public void OnKeyDownEscape()
    {
        Close();
    }

    /// <summary>
    /// Clicking the highlighted element again deselects it. Any other click selects it and opens a
    /// sub menu with one option per usable slot. The hero's slot gets no option, a slot held by
    /// another role gets a replace option naming that role, and an empty slot gets an add option.
    /// </summary>
    public void OnClickSelectTeamRole(UITeamRoleElement selectElement)
    {
        if (IsRunClickFuncState) return;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (CurElement == selectElement)
        {
            CurElement.SwitchSelectState(false);
            SwitchSelectState(false, CurElement);
            CurElement = null;
            RoleSelectIndex = -1;
            return;
        }

        if (CurElement != null)
        {
            CurElement.SwitchSelectState(false);
        }

        CurElement = selectElement;
        SwitchSelectState(true, CurElement);
        RoleSelectIndex = CurElement.RoleListIndex;

        List<SubMenuSelectionViewData> tmpBtnViewDataList = new List<SubMenuSelectionViewData>();

        // With a single slot filled, only one add option is offered, and it passes 2 to
        // OnClickAddBattleRole.
        if (_curTeamPos.Count == 1)
        {
            SubMenuSelectionViewData addRoleBattle = new SubMenuSelectionViewData
            {
                ButtonLocKey = "添加到出战队列",
                Callback = () => { OnClickAddBattleRole(2); }
            };
            tmpBtnViewDataList.Add(addRoleBattle);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                // Each iteration declares its own tmpIndex and isReplace, so every callback
                // captures that iteration's values rather than the loop's final ones.
                int tmpIndex = i;
                bool isReplace = false;
                string replaceText = String.Empty;
                if (_curTeamPos.ContainsKey(tmpIndex))
                {
                    if (_curTeamPos[tmpIndex].IsHero)
                    {
                        continue;
                    }
                    else
                    {
                        isReplace = true;
                        replaceText = _curTeamPos[tmpIndex].Data.Name;
                    }
                }

                // Callbacks receive a one-based slot number and the handlers subtract 1. Example:
                // team {0: hero, 1: A} skips slot 0, offers replace A calling
                // OnClickSwitchBattleRole(2), and offers add calling OnClickAddBattleRole(3).
                tmpIndex += 1;
                // The localized replace text takes the occupying role's name in place of {0}.
                string replaceStr = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("替换[{0}]",""),replaceText);
                string addStr = $"添加到出战队列";
                string showLoc = isReplace == true? replaceStr : addStr;
                SubMenuSelectionViewData addRoleBattle = new SubMenuSelectionViewData
                {
                    ButtonLocKey = showLoc,
                    Callback = () =>
                    {
                        if(isReplace == false)
                            OnClickAddBattleRole(tmpIndex);
                        else
                            OnClickSwitchBattleRole(tmpIndex);
                    }
                };
                tmpBtnViewDataList.Add(addRoleBattle);
            }
        }

        // The menu is anchored at the clicked element's position.
        PrefabSingleton<UISubMenuPanel>.Instance.Open(tmpBtnViewDataList, selectElement.transform.position,
            ETipAlignmentType.RightBottom,true);
    }

    /// <summary>
    /// Takes a one-based slot number. It removes that slot's role from the team and puts it in the
    /// backup list, then moves the selected backup role into the team, awaiting each team change in
    /// turn.
    /// </summary>
    public async void OnClickSwitchBattleRole(int index)
    {
        IsRunClickFuncState = true;
        CurElement.SwitchSelectState(false);
        SwitchSelectState(false, CurElement);
        int replacePosIndex = index - 1;
        // Throws KeyNotFoundException if the slot has no entry; the menu only offers replace for
        // occupied slots.
        BattleRole replaceRole = _curTeamPos[replacePosIndex];
        string nowPosNpcKey = GetRoleKey(replaceRole);
        await BattleHelper.SceneHeroData.RemoveTeamRole(nowPosNpcKey, false, false);
        BattleHelper.SceneHeroData.AddBackupTeammate(nowPosNpcKey);
        
        string replacePosNpcKey = GetRoleKey(CurElement.EleRole);
        BattleHelper.SceneHeroData.RemoveBackupTeammate(replacePosNpcKey);
        await BattleHelper.SceneHeroData.AddTeamRole(replacePosNpcKey);
        
        Debug.Log($"替换{index}号位");
        CurElement = null;
        // UpdateAllShow contains no await, so the whole rebuild finishes before click blocking is
        // lifted on the next line.
        UpdateAllShow();
        IsRunClickFuncState = false;
    }

    /// <summary>
    /// The slot number is only logged; the selected backup role is added through AddTeamRole, and
    /// SceneHeroData decides where it ends up.
    /// </summary>
    public async void OnClickAddBattleRole(int index)
    {
        IsRunClickFuncState = true;
        CurElement.SwitchSelectState(false);
        SwitchSelectState(false, CurElement);
        int targetPosIndex = index - 1;
        Debug.Log($"添加到{targetPosIndex}号位");
        
        string replacePosNpcKey = GetRoleKey(CurElement.EleRole);
        BattleHelper.SceneHeroData.RemoveBackupTeammate(replacePosNpcKey);

        await BattleHelper.SceneHeroData.AddTeamRole(replacePosNpcKey,"",true);
        CurElement = null;
        
        UpdateAllShow();
        IsRunClickFuncState = false;
    }

    /// <summary>
    /// Sends the role in slot _startEditorIndex to the backup list. Its key is resolved through its
    /// map model and stays empty when there is none. The option is offered only for non-hero slots.
    /// </summary>
    public async void OnClickAddSpareRole()
    {
        IsRunClickFuncState = true;
        ClearAllBtnElement();
        BattleRole nextModel = _curTeamPos[_startEditorIndex];
        string throughNpcKey = String.Empty;
        if (nextModel.Model != null &&
            nextModel.Model.MapModel != null)
        {
            throughNpcKey = nextModel.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
        }
        await BattleHelper.SceneHeroData.RemoveTeamRole(throughNpcKey, false, false);
        BattleHelper.SceneHeroData.AddBackupTeammate(throughNpcKey);
        UpdateAllShow();
        IsRunClickFuncState = false;
    }
    /// <summary>
    /// Enters switch mode starting from the focused slot and shows that slot's arrow buttons; no
    /// data changes until a confirm.
    /// </summary>
    public void OnClickTeamPosEditor()
    {
        ClearAllBtnElement();
        Debug.Log("点击队伍调整");
        _startEditorIndex = _curSwitchPosIndex;
        _isInSwitchPos = true;
        UpdataKeyTip(_curSwitchPosIndex);
    }

    public void OnTeamScrollValueChange(Vector2 value)
    {
        
    }
    /// <summary>
    /// Does nothing while the panel is closed or a sub menu is open, and clears any role selection
    /// first. Outside switch mode it opens the focused slot's menu, with a position adjust option
    /// and, for non-hero roles, a move-to-backup option. In switch mode it commits the order and
    /// hides the arrows.
    /// </summary>
    public void OnSpaceCodeKeyDown()
    {
        if (IsOpen == false)
        {
            return;
        }

        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
        {
            return;
        }
        
        if (CurElement != null)
        {
            CurElement.SwitchSelectState(false);
            SwitchSelectState(false, CurElement);
            CurElement = null;
            RoleSelectIndex = -1;
        }

        if (_isInSwitchPos == false)
        {
            if (_changePosMode)
            {
                _startEditorIndex = 0;
                ClearAllBtnElement();
                return;
            }

            _startEditorIndex = _curSwitchPosIndex;
            Transform borderParent = null;
            switch (_curSwitchPosIndex)
            {
                case 0:
                    borderParent = Image_BtnBgOne.transform;
                    break;
                case 1:
                    borderParent = Image_BtnBgTwo.transform;
                    break;
                case 2:
                    borderParent = Image_BtnBgThree.transform;
                    break;
            }
            if (borderParent == null)
            {
                return;
            }   
            
            List<SubMenuSelectionViewData> tmpBtnViewDataList = new List<SubMenuSelectionViewData>();

            // The indexer throws KeyNotFoundException if the focused slot has no entry, so focus
            // must stay on a filled slot; the arrow handlers only move it within
            // _curTeamPos.Count.
            if (_curTeamPos[_curSwitchPosIndex] != null)
            {
                SubMenuSelectionViewData teamAdjustmentInfo = new SubMenuSelectionViewData
                {
                    ButtonLocKey = "站位调整",
                    Callback = OnClickTeamPosEditor
                };
                tmpBtnViewDataList.Add(teamAdjustmentInfo);

                if (_curTeamPos[_curSwitchPosIndex].IsHero == false)
                {
                    SubMenuSelectionViewData throughSelection = new SubMenuSelectionViewData
                    {
                        ButtonLocKey = "进入随行队列",
                        Callback = OnClickAddSpareRole, 
                    };
                    tmpBtnViewDataList.Add(throughSelection);
                }

                PrefabSingleton<UISubMenuPanel>.Instance.Open(tmpBtnViewDataList, borderParent.position, ETipAlignmentType.RightBottom,true);
            }
        }
        else
        {
            _ConfirmSwitchTeamPosition();
            _isInSwitchPos = false;
            Button_PosOneLeft.gameObject.SetActive(false);
            Button_PosTwoLeft.gameObject.SetActive(false);
            Button_PosTwoRight.gameObject.SetActive(false);
            Button_PosThreeRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Left moves from slot 0 to 1 or from 1 to 2, and only when the target slot exists. Example:
    /// with two roles and focus on slot 1, nothing happens. In switch mode the role moves along
    /// with the focus.
    /// </summary>
    public void OnLeftCodeKeyDown()
    {
        if (IsOpen == false)
        {
            return;
        }
        SwitchSelectState(false, CurElement);
        // Switch mode swaps roles; otherwise only the focus highlight moves, and neither happens
        // while a sub menu is open.
        if (_isInSwitchPos)
        {
            if (_curSwitchPosIndex == 0 && _curTeamPos.Count > 1)
            {
                _OnClickSwitchToLeftPosButton(_curSwitchPosIndex);
            }
            else if (_curSwitchPosIndex == 1 && _curTeamPos.Count > 2)
            {
                _OnClickSwitchToLeftPosButton(_curSwitchPosIndex);
            }
        }
        else
        {
            if (_changePosMode)
            {
                return;
            }
            
            if (_curSwitchPosIndex == 0 && _curTeamPos.Count > 1)
            {
                _SetPosElementSelect(_curSwitchPosIndex + 1);
            }
            else if (_curSwitchPosIndex == 1 && _curTeamPos.Count > 2)
            {
                _SetPosElementSelect(_curSwitchPosIndex + 1);
            }
        }
    }

    /// <summary>
    /// Mirror of the left key handler: it moves from slot 2 to 1 or from 1 to 0, swapping roles in
    /// switch mode and moving focus otherwise.
    /// </summary>
    public void OnRightCodeKeyDown()
    {
        if (IsOpen == false)
        {
            return;
        }
        SwitchSelectState(false, CurElement);

        if (_isInSwitchPos)
        {
            if (_curSwitchPosIndex == 1 && _curTeamPos.Count > 1)
            {
                _OnClickSwitchToRightPosButton(_curSwitchPosIndex);
            }
            else if (_curSwitchPosIndex == 2 && _curTeamPos.Count > 2)
            {
                _OnClickSwitchToRightPosButton(_curSwitchPosIndex);
            }
        }
        else
        {
            if (_changePosMode)
            {
                return;
            }
            
            if (_curSwitchPosIndex == 1 && _curTeamPos.Count > 1)
            {
                _SetPosElementSelect(_curSwitchPosIndex - 1);
            }
            else if (_curSwitchPosIndex == 2 && _curTeamPos.Count > 2)
            {
                _SetPosElementSelect(_curSwitchPosIndex - 1);
            }
        }
    }
    /// <summary>
    /// Steps the list selection up, clamped at 0, and lets the element's OnSelect handle it;
    /// ignored in switch mode or while a sub menu is open.
    /// </summary>
    public void OnUpCodeKeyDown()
    {
        if (IsOpen == false)
        {
            return;
        }

        if (_isInSwitchPos)
        {
            return;
        }

        if (_changePosMode)
        {
            return;
        }
        
        if (RoleElements.Count <= 0)
            return;
        RoleSelectIndex--;
        if (RoleSelectIndex < 0)
            RoleSelectIndex = 0;
        RoleElements[RoleSelectIndex].OnSelect();
    }

    /// <summary>
    /// Steps the list selection down, clamped at the last element.
    /// </summary>
    public void OnDownCodeKeyDown()
    {
        if (IsOpen == false)
        {
            return;
        }

        if (_isInSwitchPos)
        {
            return;
        }

        if (_changePosMode)
        {
            return;
        }
        
        if (RoleElements.Count <= 0)
            return;
        RoleSelectIndex++;
        if (RoleSelectIndex >= RoleElements.Count)
            RoleSelectIndex = RoleElements.Count - 1;
        RoleElements[RoleSelectIndex].OnSelect();
    }

    /// <summary>
    /// Appends one pooled row per non-null backup role; the index given to Fresh is the position in
    /// the backup list, so skipped nulls leave gaps in the numbering.
    /// </summary>
    void _UpdateBackUpTeammate()
    {
        List<BattleRole> backupRoleList = BattleHelper.GetHeroBackupTeamRoleList();

        for (int i = 0; i < backupRoleList.Count; i++)
        {
            if (backupRoleList[i] != null)
            {
                UITeamRoleElement newElement = Pool_TeamRole.Alloc<UITeamRoleElement>();
                newElement.Fresh(backupRoleList[i], i);
                RoleElements.Add(newElement);
            }
        }
    }
    /// <summary>
    /// Leaves switch mode and focuses slot 0, then rebuilds _curTeamPos with keys 0 to Count-1 in
    /// list order. An empty list leaves _curTeamPos as it was.
    /// </summary>
    void _UpdateTeammatePositionInfo()
    {
        _ExitPositionSelectState();
        _SetPosElementSelect(0);

        List<BattleRole> battleRoleList = BattleHelper.GetHeroTeamRoleList();
        
        if (battleRoleList.Count > 0)
        {
            _UpdateTeammateElementPosition(battleRoleList.Count);
            _curTeamPos.Clear();
            for (int i = 0; i < battleRoleList.Count; i++)
            {
                BattleRole curRole = battleRoleList[i];
                // Roles past the third are still stored here, although _SetTeamPosShow draws
                // nothing for them.
                _curTeamPos.Add(i, curRole);
                _SetTeamPosShow(curRole, i);
            }
        }
    }

    /// <summary>
    /// Slot one always stays visible; slot two needs at least two roles and slot three needs three.
    /// </summary>
    void _UpdateTeammateElementPosition(int totalCount)
    {
        Trans_PosTwo.gameObject.SetActive(totalCount >= 2);
        Trans_PosThree.gameObject.SetActive(totalCount >= 3);
    }

    /// <summary>
    /// Runs as fire-and-forget; callers continue before the model is loaded. It replaces the slot's
    /// model with either a custom MOD model or an instantiated resource prefab, sets the model up
    /// for UI rendering, and then refreshes the slot's text and bars. Indices outside 0 to 2 find
    /// no root and do nothing.
    /// </summary>
    async void _SetTeamPosShow(BattleRole role, int index)
    {
        if (role == null)
        {
            return;
        }

        Transform modelRoot = null; 
        if (index == 0)
        {
            modelRoot = Trans_PosOneRole;
        }
        else if (index == 1)
        {
            modelRoot = Trans_PosTwoRole;
        }
        else if (index == 2)
        {
            modelRoot = Trans_PosThreeRole;
        }

        if (modelRoot != null)
        {
            if (modelRoot.transform.childCount != 0)
            {
                // Only the first child is destroyed, and Object.Destroy takes effect at the end of
                // the frame, so the old model still counts as a child until then.
                UnityEngine.Object.Destroy(modelRoot.transform.GetChild(0).gameObject);
            }

            GameObject modelObject = null;
            if (!string.IsNullOrEmpty(role.Data.Custom_RoleModelName))
            {
                // The MOD model is reparented and moved to the local origin, while the resource
                // path instantiates the loaded prefab directly under the slot root.
                await MODHelper.LoadRoleModel(role.Data.Custom_RoleModelName, (o) => { modelObject = o; });
                if (modelObject != null)
                {
                    modelObject.transform.SetParent(modelRoot);
                    modelObject.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                if (role.Data.ModelRes != null && !string.IsNullOrEmpty(role.Data.ModelRes.Key))
                {
                    await ResourceLibraryHelper.GetResLoad(role.Data.ModelRes, false,((o) => { modelObject = o; }));
                    if (modelObject != null)
                    {
                        modelObject = UnityEngine.Object.Instantiate(modelObject, modelRoot.transform);
                    }
                }
            }
            
            if (modelObject != null)
            {
                var tmpModelRoot = modelObject;
                RoleModel model = tmpModelRoot.GetComponent<RoleModel>();
                if (model != null)
                {
                    model.Install(role, null);
                    model.transform.localEulerAngles = Vector3.zero;
                }
                var tarSprite = tmpModelRoot.transform.Find("Scale/Sprite_Render");
                if (tarSprite != null)
                {
                    SpriteRenderer spriteRenderer = tarSprite.GetComponent<SpriteRenderer>();
                    if (spriteRenderer != null)
                    {
                        // Each call creates a new material with the built-in Sprites/Default
                        // shader. Layer 5 is Unity's built-in UI layer, and the sorting layer and
                        // order put the sprite among UI draws. The model root is scaled up 80
                        // times to fit the UI canvas.
                        Material uiSpriteMaterial = new Material(Shader.Find("Sprites/Default"));
                        spriteRenderer.material = uiSpriteMaterial;
                        spriteRenderer.gameObject.layer = 5;
                        spriteRenderer.sortingLayerName = "UI";
                        spriteRenderer.sortingOrder = 15;
                        tmpModelRoot.transform.localScale = new Vector3(80, 80, 80);
                    }
                }
                
            }
            
            // The info refresh runs even when no model loaded, but only after the awaits above
            // complete.
            _UpdataTeamPosInfo(role, index);
        }
    }

    /// <summary>
    /// Picks the widgets for slot 0, 1 or 2; any other index leaves them null, and setting text
    /// would throw. _SetTeamPosShow only calls it after checking the index.
    /// </summary>
    void _UpdataTeamPosInfo(BattleRole role, int index)
    {
        Text tmpHpText = null;
        Text tmpHpMaxText = null;
        Text tmpSanText = null;
        Text tmpSanMaxText = null;
        Text roleNameText = null;
        Slider paHpSlider = null;
        Slider paSanSlider = null;
        if (index == 0)
        {
            tmpHpText = Text_CurHpOne;
            tmpHpMaxText = Text_MaxHpOne;
            tmpSanText = Text_CurSanOne;
            tmpSanMaxText = Text_MaxSanOne;
            paHpSlider = Slider_HPOne;
            paSanSlider = Slider_SanOne;
            roleNameText = Text_RoleNameOne;
        }
        else if(index == 1)
        {
            tmpHpText = Text_CurHpTwo;
            tmpHpMaxText = Text_MaxHpTwo;
            tmpSanText = Text_CurSanTwo;
            tmpSanMaxText = Text_MaxSanTwo;
            paHpSlider = Slider_HPTwo;
            paSanSlider = Slider_SanTwo;
            roleNameText = Text_RoleNameTwo;
        } else if (index == 2)
        {
            tmpHpText = Text_CurHpThree;
            tmpHpMaxText = Text_MaxHpThree;
            tmpSanText = Text_CurSanThree;
            tmpSanMaxText = Text_MaxSanThree;
            paHpSlider = Slider_HPThree;
            paSanSlider = Slider_SanThree;
            roleNameText = Text_RoleNameThree;
        }

        int curHp = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
        int maxHp = role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
        tmpHpText.text = curHp.ToString();
        tmpHpMaxText.text = maxHp.ToString();
        // Float division gives the fill fraction; for example 30 of 120 hp sets the slider to
        // 0.25.
        paHpSlider.value = (float)curHp/(float)maxHp;
        
        int curSan = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
        int maxSan = role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan);
        tmpSanText.text = curSan.ToString();
        tmpSanMaxText.text = maxSan.ToString();
        paSanSlider.value = (float)curSan/(float)maxSan;
        
        // Uses the localized character name when config data has one, and falls back to the raw
        // role name otherwise.
        CharacterData data = role.Data.ConfigData;
        if (data != null && data.CharacterName != null)
        {
            GameHelper.SetLocalization(roleNameText, data.CharacterName);
        }
        else
        {
            roleNameText.text = role.Data.Name;
        }
    }

    /// <summary>
    /// Image 1 marks the focused slot and image 0 the others. The matching button is also selected
    /// for UI navigation, and the index is stored as the new focus. An index outside 0 to 2 clears
    /// all three images but is still stored.
    /// </summary>
    void _SetPosElementSelect(int index)
    {
        ImageSwitch_PosOne.SetImage(index == 0? 1 : 0);
        ImageSwitch_PosTwo.SetImage(index == 1? 1 : 0);
        ImageSwitch_PosThree.SetImage(index == 2? 1 : 0);

        switch (index)
        {
            case 0 :
                Button_PosOneSelect.Select();
                break;
            case 1 :
                Button_PosTwoSelect.Select();
                break;
            case 2 :
                Button_PosThreeSelect.Select();
                break;
        }
        
        _curSwitchPosIndex = index;
    }

    /// <summary>
    /// Hides all four arrows and sets the target to -1, which drops any pending swap commit.
    /// </summary>
    void _ExitPositionSelectState()
    {
        _isInSwitchPos = false;
        Button_PosOneLeft.gameObject.SetActive(false);
        Button_PosTwoLeft.gameObject.SetActive(false);
        Button_PosTwoRight.gameObject.SetActive(false);
        Button_PosThreeRight.gameObject.SetActive(false);
        _targetSwitchPosIndex = -1;
    }
    /// <summary>
    /// Outside switch mode, a click just focuses the clicked slot. In switch mode, clicking another
    /// slot commits the current order and then moves focus there, while clicking the same slot only
    /// commits.
    /// </summary>
    void _OnClickPosElementButton(int index)
    {
        SwitchSelectState(false, CurElement);
        if (_curSwitchPosIndex < 0 || _curSwitchPosIndex > 2)
        {
            _ShowExitBattleTeamSubMenu(index);
            _SetPosElementSelect(index);
            return;
        }
        
        if (_isInSwitchPos == false)
        {
            _ShowExitBattleTeamSubMenu(index);
            _SetPosElementSelect(index);
            return;
        }
        
        if (_isInSwitchPos)
        {
            if (_curSwitchPosIndex != index)
            {
                _ConfirmSwitchTeamPosition();
                _SetPosElementSelect(index);
                return;
            }
            _ConfirmSwitchTeamPosition();
        }
    }

    /// <summary>
    /// Swaps the focused role with the next higher slot, updating both the models and _curTeamPos
    /// at once. Focus follows the role, so repeated presses carry it along. Example: [H, A, B] with
    /// focus 0 becomes [A, H, B] with focus 1, then [A, B, H] with focus 2. Callers only pass 0 or
    /// 1.
    /// </summary>
    void _OnClickSwitchToLeftPosButton(int curIndex)
    {
        if (curIndex == 0)
        {
            _targetSwitchPosIndex = 1;
        }
        else if (curIndex == 1)
        {
            _targetSwitchPosIndex = 2;
            // Moving from slot 1 also redraws slot 0.
            _SetTeamPosShow(_curTeamPos[0], 0);
        }

        _SetPosElementSelect(_targetSwitchPosIndex);
        BattleRole roleWillSwitch = _curTeamPos[curIndex];
        BattleRole roleWillBeSwitch = _curTeamPos[_targetSwitchPosIndex];
        _SetTeamPosShow(roleWillBeSwitch, curIndex);
        _SetTeamPosShow(roleWillSwitch, _targetSwitchPosIndex);

        _curTeamPos[_targetSwitchPosIndex] = roleWillSwitch;
        _curTeamPos[curIndex] = roleWillBeSwitch;
        UpdataKeyTip(_targetSwitchPosIndex);
    }

    /// <summary>
    /// Swaps the focused role with the next lower slot. From slot 1 in a full team, slot 2 is also
    /// redrawn. Callers only pass 1 or 2.
    /// </summary>
    void _OnClickSwitchToRightPosButton(int curIndex)
    {
        if (curIndex == 1)
        {
            _targetSwitchPosIndex = 0;
            if (_curTeamPos.Count == 3)
            {
                _SetTeamPosShow(_curTeamPos[2], 2);
            }
        }
        else if (curIndex == 2)
        {
            _targetSwitchPosIndex = 1;
        }
        
        _SetPosElementSelect(_targetSwitchPosIndex);
        BattleRole roleWillSwitch = _curTeamPos[curIndex];
        BattleRole roleWillBeSwitch = _curTeamPos[_targetSwitchPosIndex];
        _SetTeamPosShow(roleWillBeSwitch, curIndex);
        _SetTeamPosShow(roleWillSwitch, _targetSwitchPosIndex);

        _curTeamPos[_targetSwitchPosIndex] = roleWillSwitch;
        _curTeamPos[curIndex] = roleWillBeSwitch;
        
        UpdataKeyTip(_targetSwitchPosIndex);
    }

    /// <summary>
    /// Shows the team panel explanation text through the confirm panel, keyed by the localization
    /// key below.
    /// </summary>
    public async void OnClickExplain()
    {
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowExplain("队伍界面说明提示", String.Empty);
    }
    /// <summary>
    /// Writes the slot order in _curTeamPos to TeamPosTable and redraws the slots. After arrow
    /// swaps, focus already equals the target, so the swap block is skipped. When no swap happened
    /// since _ExitPositionSelectState, the target is -1 and the method returns with nothing
    /// written.
    /// </summary>
    void _ConfirmSwitchTeamPosition()
    {
        if (_isInSwitchPos == false)
        {
            return;
        }

        if (_curSwitchPosIndex < 0 || _targetSwitchPosIndex <0)
        {
            return;
        }

        if (_curSwitchPosIndex != _targetSwitchPosIndex)
        {
            BattleRole curPosRole = _curTeamPos[_curSwitchPosIndex];
            BattleRole targetPosRole = _curTeamPos[_targetSwitchPosIndex];
            
            //具体位置
            _curTeamPos[_curSwitchPosIndex] = targetPosRole;
            _curTeamPos[_targetSwitchPosIndex] = curPosRole;
        }

        // The counter, not the slot key, becomes the stored position, and roles without a key are
        // skipped. Example: with entries enumerated 0, 1, 2 as hero, keyless role, B, the table
        // becomes hero 0 and B 1.
        int key = 0;
        BattleHelper.SceneHeroData.TeamPosTable.Clear();
        foreach (var tmpPair in _curTeamPos)
        {
            BattleRole bRole = tmpPair.Value;
            string roleKey = "";
            if (bRole.IsHero)
            {
                roleKey = "hero";
            }
            else
            {
                if (bRole.Model != null && bRole.Model.MapModel != null)
                {
                    roleKey = bRole.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
                }
            }

            if (!string.IsNullOrEmpty(roleKey))
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so two entries must
                // never resolve to the same role key.
                BattleHelper.SceneHeroData.TeamPosTable.Add(roleKey, key);
                key++;
            }
        }
        
        _CancelSwitchTeamPosition();
    }

    /// <summary>
    /// Redraws every slot from _curTeamPos and then leaves switch mode.
    /// </summary>
    void _CancelSwitchTeamPosition()
    {
        foreach (var tPair in _curTeamPos)
        {
            _SetTeamPosShow(tPair.Value, tPair.Key);
        }
        _ExitPositionSelectState();
    }

    /// <summary>
    /// Shows an arrow only where a swap is possible: slot one's Left needs two or more roles, slot
    /// two's Left and slot three's Right need three, and slot two's Right needs more than one. An
    /// index of -1 hides them all.
    /// </summary>
    void UpdataKeyTip(int index)
    {
        Button_PosOneLeft.gameObject.SetActive(index == 0 && _curTeamPos.Count > 1);
        Button_PosTwoLeft.gameObject.SetActive(index == 1 && _curTeamPos.Count == 3);
        Button_PosTwoRight.gameObject.SetActive(index == 1 && _curTeamPos.Count > 1);
        Button_PosThreeRight.gameObject.SetActive(index == 2 && _curTeamPos.Count == 3);
    }
    /// <summary>
    /// Returns early for an empty or hero slot; otherwise it only resolves the slot role's key.
    /// </summary>
    void _ShowExitBattleTeamSubMenu(int index)
    {
        BattleRole targetRole = null;
        if(_curTeamPos.ContainsKey(index))
            targetRole = _curTeamPos[index];
        if (targetRole == null || targetRole.IsHero)
        {
            return;
        }

        string npcKey = String.Empty;
        if (targetRole.Model != null && targetRole.Model.MapModel != null)
        {
            npcKey = targetRole.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
        }
    }

    /// <summary>
    /// Moves the shared highlight image onto the element and tells the element to select itself.
    /// Hiding only turns off the image, so callers that deselect also call the element's own
    /// SwitchSelectState(false).
    /// </summary>
    public void SwitchSelectState(bool isShow, UITeamRoleElement tarSelect)
    {
        if (!isShow || tarSelect == null)
        {
            Image_SelectImg.gameObject.SetActive(false);
            return;
        }
        Image_SelectImg.gameObject.transform.position = tarSelect.transform.position;
        Image_SelectImg.gameObject.SetActive(isShow);
        tarSelect.SwitchSelectState(isShow);
    }

    public void ClearAllBtnElement()
    {
        for (var i = 0; i < BtnElements.Count; i++)
        {
            Pool_SelectBtns.Recycle(BtnElements[i].transform);
        }
        BtnElements.Clear();
    }
    
    /// <summary>
    /// Returns an empty string when the role has no map model; the role itself must not be null.
    /// </summary>
    public string GetRoleKey(BattleRole role)
    {
        string returnKey = String.Empty;
        if (role.Model != null && role.Model.MapModel != null)
        {
            returnKey = role.Model.MapModel.Npc.GetNpcUnitData().RoleKey;
        }
        return returnKey;
    }

    public void ClearAllRoleElement()
    {
        for (var i = 0; i < RoleElements.Count; i++)
        {
            Pool_TeamRole.Recycle(RoleElements[i].transform);
        }
        RoleElements.Clear();
    }
    
    /// <summary>
    /// Takes an event id and arguments that it does not read, and otherwise does the same as the
    /// parameterless overload.
    /// </summary>
    public async Task UpdateAllShow(int eventId, params object[] objs)
    {
        _isWait = false;
        _curSwitchPosIndex = 0;
        _startEditorIndex = 0;
        _isInSwitchPos = false;
        
        ClearAllRoleElement();
        ClearAllBtnElement();
        UpdataKeyTip(-1);
        _UpdateTeammatePositionInfo();
        
        _UpdateBackUpTeammate();
    }

    /// <summary>
    /// Contains no await, so it runs to completion synchronously. Old rows are recycled before the
    /// rebuild so the list never holds duplicates. Unlike Open, it adds no team rows for a team
    /// larger than three.
    /// </summary>
    public async Task UpdateAllShow()
    {
        _isWait = false;
        _curSwitchPosIndex = 0;
        _startEditorIndex = 0;
        _isInSwitchPos = false;
        
        ClearAllRoleElement();
        ClearAllBtnElement();
        UpdataKeyTip(-1);
        _UpdateTeammatePositionInfo();
        
        _UpdateBackUpTeammate();
    }
    
    /// <summary>
    /// True while the sub menu is open; the arrow and space handlers check it so focus cannot move
    /// under an open menu.
    /// </summary>
    private bool _changePosMode => PrefabSingleton<UISubMenuPanel>.Instance.IsOpen;
}
