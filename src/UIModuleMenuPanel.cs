/*
 * A prefab-singleton menu that, when opened for a role, builds one button per panel type from two
 * row pools and, on a click, hides itself and opens the chosen sub-panel. While the map view panel
 * is open, Open raises every child canvas's sorting order by the gap between MapShowMenuTarOrder
 * and the root canvas's starting order. ShowInfoPanel carries that offset across its own Close and
 * applies it to the opened sub-panel's canvases, recording each shift in _orderChangeDatas.
 * CloseInfoPanel closes every sub-panel and then RestPanelCanvesSortOrder subtracts each recorded
 * shift and empties the list, so shifts never stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIModuleMenuPanel/UIModuleMenuPanel")]
[AsyncLoadEnable(false)]
public class UIModuleMenuPanel : PrefabSingleton<UIModuleMenuPanel>
{
    /// <summary>
    /// _InitButtonElements casts its loop index 1..TotalButtonsCount straight to this enum, so the
    /// values must stay contiguous from 1 and in button order; None (0) never gets a button.
    /// </summary>
    public enum EInfoPanelType
    {
        None = 0,
        [LabelText("角色信息")] NewCharacterInfo = 1,
        [LabelText("道具面板")] ItemInfo = 2,
        [LabelText("加工以及附魔面板")] ItemMachining = 3,
        [LabelText("法术面板")] Magic = 4,
        [LabelText("队伍面板")] Team = 5,
        [LabelText("主动技能")] ExploreSkill = 6,
        [LabelText("线索面板")] Clue = 7,
        [LabelText("历史记录")] HistoryRecords = 8,
        [LabelText("存档面板")] Record = 9,
    }

    /// <summary>
    /// Must equal the number of non-None enum values, since every index up to it is cast to a panel
    /// type.
    /// </summary>
    public int TotalButtonsCount = 9;
    /// <summary>
    /// Indices 1..TopRowButtonsCount go to row 1 and the rest to row 2; with 5 and 9,
    /// NewCharacterInfo..Team fill row 1 and ExploreSkill..Record fill row 2.
    /// </summary>
    public int TopRowButtonsCount = 5;
    [LabelText("大地图打开菜单时菜单的默认层级")]
    public int MapShowMenuTarOrder = 11;

    /// <summary>
    /// Set from Open's argument; clicking the button of this same type closes the menu instead of
    /// opening a panel.
    /// </summary>
    public EInfoPanelType CurPanelType;
    public CanvasScaler Scaler;
    public BattleRole DisplayRole;
    public RoleData Data;
    public bool IsOpen;
    public bool IsEnterGame;
    
    private List<UIModuleMenuButtonElement> _ButtonElementsRow1 = new List<UIModuleMenuButtonElement>();
    private List<UIModuleMenuButtonElement> _ButtonElementsRow2 = new List<UIModuleMenuButtonElement>();
    public UITeammateInfoElement _teammateInfoEle;
    Canvas _panelCanves;
    int _defaultSortOrder;
    /// <summary>
    /// Sorting-order shift added to the menu's canvases while it sits over the map view; zero
    /// otherwise, and reset to zero at the end of Close and ShowInfoPanel.
    /// </summary>
    int _orderOffest;

    /// <summary>
    /// One entry per sub-panel whose canvases were shifted, holding the amount to subtract later;
    /// emptied by RestPanelCanvesSortOrder.
    /// </summary>
    List<OrderChangeData> _orderChangeDatas=new();

    /// <summary>
    /// True from the start of a button click until ShowInfoPanel finishes or the click closes the
    /// menu.
    /// </summary>
    public bool IsOpenningPanels;//标识正在打开子panel
    /// <summary>
    /// Hint flags passed to the buttons as needActive; they take effect only when the buttons are
    /// next built in Open.
    /// </summary>
    bool _activeMagicTip;
    bool _activeClueTip;

    public FastPrefabPool Pool_ButtonElementRow1;
    public FastPrefabPool Pool_ButtonElementRow2;
    public Animator Anim_Content;
    public Transform Trans_MenuGroups;
    public Transform Trans_MenuGroup_Row1;
    public Transform Trans_MenuGroup_Row2;
    public Transform Trans_Bg;
    public Transform Trans_MenuGroupBg_Row1;
    public Image Image_menuButton_bg;
    public Image Image_menuButton_bg_01;
    public Image Image_menuButton_bg_02;
    public Image Image_menuButton_bg_03;
    public Image Image_menuButton_bg_04;
    public Transform Trans_MenuGroupBg_Row2;
    public Image Image_menuButton_bg_05;
    public Image Image_menuButton_bg_06;
    public Image Image_menuButton_bg_07;
    public Image Image_menuButton_bg_08;
    public Button Button_ExitBtn;
    public Mask Mask_01;
    
    public class OrderChangeData
    {
        public EInfoPanelType PanelType;
        public int ChangeValue;
    }

    protected override void Awake()
    {
        // Every reference is resolved by hierarchy path before base.Awake, because Initialize
        // reads Anim_Content and Button_ExitBtn and Open reads the pools.
        var root = gameObject.transform;
        const string groupsPath = "Anim_Content/Trans_MenuGroups";
        const string bgPath = groupsPath + "/Trans_Bg";
        const string bgRow1Path = bgPath + "/Trans_MenuGroupBg_Row1";
        const string bgRow2Path = bgPath + "/Trans_MenuGroupBg_Row2";

        Pool_ButtonElementRow1 = root.Find("Pool_ButtonElementRow1").GetComponent<FastPrefabPool>();
        Pool_ButtonElementRow2 = root.Find("Pool_ButtonElementRow2").GetComponent<FastPrefabPool>();
        Anim_Content = root.Find("Anim_Content").GetComponent<Animator>();
        Trans_MenuGroups = root.Find(groupsPath).GetComponent<Transform>();
        Trans_MenuGroup_Row1 = root.Find(groupsPath + "/Trans_MenuGroup_Row1").GetComponent<Transform>();
        Trans_MenuGroup_Row2 = root.Find(groupsPath + "/Trans_MenuGroup_Row2").GetComponent<Transform>();
        Trans_Bg = root.Find(bgPath).GetComponent<Transform>();
        Trans_MenuGroupBg_Row1 = root.Find(bgRow1Path).GetComponent<Transform>();
        Image_menuButton_bg = root.Find(bgRow1Path + "/Image_menuButton_bg").GetComponent<Image>();
        Image_menuButton_bg_01 = root.Find(bgRow1Path + "/Image_menuButton_bg_01").GetComponent<Image>();
        Image_menuButton_bg_02 = root.Find(bgRow1Path + "/Image_menuButton_bg_02").GetComponent<Image>();
        Image_menuButton_bg_03 = root.Find(bgRow1Path + "/Image_menuButton_bg_03").GetComponent<Image>();
        Image_menuButton_bg_04 = root.Find(bgRow1Path + "/Image_menuButton_bg_04").GetComponent<Image>();
        Trans_MenuGroupBg_Row2 = root.Find(bgRow2Path).GetComponent<Transform>();
        Image_menuButton_bg_05 = root.Find(bgRow2Path + "/Image_menuButton_bg_05").GetComponent<Image>();
        Image_menuButton_bg_06 = root.Find(bgRow2Path + "/Image_menuButton_bg_06").GetComponent<Image>();
        Image_menuButton_bg_07 = root.Find(bgRow2Path + "/Image_menuButton_bg_07").GetComponent<Image>();
        Image_menuButton_bg_08 = root.Find(bgRow2Path + "/Image_menuButton_bg_08").GetComponent<Image>();
        Button_ExitBtn = root.Find("Anim_Content/Button_ExitBtn").GetComponent<Button>();
        Mask_01 = root.Find("Anim_Content/Mask_01").GetComponent<Mask>();

        base.Awake();
    }

    protected override void Initialize()
    {
        IsOpen = false;
        // Fresh lists and a hidden content root mean the menu always starts closed with no
        // buttons.
        _ButtonElementsRow1 = new List<UIModuleMenuButtonElement>();
        _ButtonElementsRow2 = new List<UIModuleMenuButtonElement>();
        Anim_Content.gameObject.SetActive(false);

        // Removing existing listeners first keeps a repeated Initialize from wiring the exit
        // button twice.
        Button_ExitBtn.onClick.RemoveAllListeners();
        Button_ExitBtn.onClick.AddListener(OnKeyDownEscape);

        _panelCanves=transform.GetComponent<Canvas>();
        // Read once here; Open always computes its offset from this starting value, not from the
        // current order.
        _defaultSortOrder = _panelCanves.sortingOrder;

        
    }

    protected override void Uninitialize()
    {
        // Returns any live button elements to their pools.
        Clear();
    }
    
    public void OnKeyDownEscape()
    {
        Close();
    }

    public void Open(BattleRole role,
        EInfoPanelType curInfoPanelType = EInfoPanelType.None)
    {
        // A second Open while open is ignored, so the canvas shift is never applied twice.
        if (IsOpen) return;
        if (role == null) return;

        if (role !=null) DisplayRole = role;

        // Puts the map hero into Idle before the menu takes over.
        if (BattleHelper.MapHero != null)
            BattleHelper.MapHero.EnterState(EMapRoleState.Idle);

        if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
        {
            // Example: a default order of 5 and MapShowMenuTarOrder of 11 give an offset of 6, so
            // each canvas under this object, the root included, rises by 6; Close takes the same 6
            // off.
            _orderOffest = MapShowMenuTarOrder - _defaultSortOrder;
            var canvesArray=transform.GetComponentsInChildren<Canvas>(true); 
                foreach (Canvas canvesItem in canvesArray)
                {
                    canvesItem.sortingOrder+= _orderOffest;
                }
        }
        

        IsOpen = true;
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        // Registers the menu with UIRoot; Close removes it with RemoveClosePanel.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);

        Data = role.Data;
        
        CurPanelType = curInfoPanelType;

        Anim_Content.gameObject.SetActive(true);
        
        // Buttons are built last, after Data is set, because the clue check reads Data.
        _InitButtonElements();
    }

    public void Close()
    {
        // Closing an already closed menu does nothing, so the offset is subtracted at most once
        // per Open.
        if (!IsOpen) return;

        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);

        if (Singleton<GameWorld>.HasInstance)
        {
            // Re-enables the map panel's info display, but only when a GameWorld instance exists.
            PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);
        }

        // Subtracts the same offset Open added, using inactive canvases too, so the menu's orders
        // return to their defaults.
        var canvesArray=transform.GetComponentsInChildren<Canvas>(true); 
        foreach (Canvas canvesItem in canvesArray)
        {
            canvesItem.sortingOrder-= _orderOffest;
        }
        _orderOffest=0;
        // The sub-panel shifts are kept; CloseInfoPanel reverts them through
        // RestPanelCanvesSortOrder before the next sub-panel opens.
        
        Clear();
    }

    void Clear()
    {
        _ClearButtonElements();
    }

    public void ActiveClueTip(bool active)
    {
        // Only stores the flag; the Clue button shows it the next time Open builds the buttons,
        // and ShowInfoPanel clears it once the clue panel is shown.
        _activeClueTip = active; 
    }

    public void ActiveMagicTip(bool active)
    {
        _activeMagicTip = active;
    }

    #region ButtonElements

    void _InitButtonElements()
    {
        // Recycles any buttons left from before, so reopening never duplicates them.
        _ClearButtonElements();

        for (var i = 1; i < TotalButtonsCount + 1; i++)
        {
            // Types without a case below stay usable with no hint.
            var canUse = true;
            var needActive = false;
            var type = (EInfoPanelType) i;

            switch (type)
            {
                case EInfoPanelType.Magic:
                    canUse = _CheckCanOpenMagicPanel();
                    needActive = _activeMagicTip;
                    break;
                case EInfoPanelType.Clue:
                    // On a map with a Rule module, availability depends on an active rule clue;
                    // otherwise the clue panel decides from Data.
                    if (BattleHelper.MapContent != null &&
                        BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                        canUse = BattleHelper.MapContent.HaveActiveRuleModuleClue();
                    else
                        canUse = PrefabSingleton<UICluePanel>.Instance.CheckCanShowCluePanel(Data);
                    
                    needActive = _activeClueTip;
                    if (!canUse)
                        canUse = BattleHelper.SceneHeroData.Info.TaskChainRecords.Count!=0;
                    break;
                case EInfoPanelType.Record:
                    // Saving is disabled while the map view panel is open.
                    canUse = !PrefabSingleton<UIMapViewPanel>.Instance.IsOpen;
                    break;
            }

            if (i < TopRowButtonsCount + 1)
            {
                var element = Pool_ButtonElementRow1.Alloc<UIModuleMenuButtonElement>();
                element.SetElement(type,canUse,needActive);
                _ButtonElementsRow1.Add(element);
            }
            else
            {
                var element = Pool_ButtonElementRow2.Alloc<UIModuleMenuButtonElement>();
                element.SetElement(type,canUse,needActive);
                _ButtonElementsRow2.Add(element);
            }
        }

        // Gives focus to the first top-row button; it assumes row 1 holds at least one element,
        // which holds while TopRowButtonsCount and TotalButtonsCount are at least 1.
        _ButtonElementsRow1[0].LimitedButton_PanelBtn.Select();
    }

    void _ClearButtonElements()
    {
        if (_ButtonElementsRow1 != null)
        {
            // Each element goes back to the pool it was allocated from, so the two rows must stay
            // on their own pools.
            _ButtonElementsRow1.ForEach(o => { Pool_ButtonElementRow1.Recycle(o.transform); });
            _ButtonElementsRow1.Clear();
        }

        if (_ButtonElementsRow2 != null)
        {
            _ButtonElementsRow2.ForEach(o => { Pool_ButtonElementRow2.Recycle(o.transform); });
            _ButtonElementsRow2.Clear();
        }
    }

    public async Task OnClickButtonElement(UIModuleMenuButtonElement btnElement)
    {
        IsOpenningPanels = true;
        var type = btnElement.BtnType;

        // The click sound plays only when the panel can open; for Clue this check omits the
        // task-chain fallback, so that case opens silently.
        if (_CheckPanelCanOpen(type))
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        // Clicking the type given to Open acts as a toggle and only closes the menu.
        if (CurPanelType == type)
        {
            Close();
            IsOpenningPanels = false;
            return;
        }

        await ShowInfoPanel(type, btnElement);
    }
    #endregion

    /// <summary>
    /// Decides only whether the click sound plays; ShowInfoPanel repeats its own checks per type
    /// before opening anything.
    /// </summary>
    bool _CheckPanelCanOpen(EInfoPanelType panelType)
    {
        switch (panelType)
        {
            case EInfoPanelType.NewCharacterInfo:
            case EInfoPanelType.ItemInfo:
            case EInfoPanelType.ItemMachining:
            case EInfoPanelType.Team:
            case EInfoPanelType.ExploreSkill:
            case EInfoPanelType.HistoryRecords:
                return true;
            case EInfoPanelType.Magic:
                return _CheckCanOpenMagicPanel();
            case EInfoPanelType.Clue:
                // On a Rule-module map Clue is always treated as openable here, without the
                // active-clue check the button uses.
                if (BattleHelper.MapContent != null &&
                    BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                    return true;
                return PrefabSingleton<UICluePanel>.Instance.CheckCanShowCluePanel(Data);
            case EInfoPanelType.Record:
                if (PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                    return false;
                
                return true;
        }

        // Reached only for None or an unlisted value.
        return false;
    }

    public async Task ShowInfoPanel(EInfoPanelType panelType,UIModuleMenuButtonElement btnElement)
    {
        // Close resets _orderOffest to 0, so the offset is kept here and put back after Close for
        // the _orderOffest > 0 checks below.
        var orderOffest = _orderOffest;
        Close();
        _orderOffest = orderOffest;
        Canvas[] panelAllCanvas=null;
        switch (panelType)
        {
            case EInfoPanelType.NewCharacterInfo:
                // Leaves with nothing opened when there is no GameWorld, no scene hero info, no
                // character panel instance, or while the item storage panel is open; the offset
                // and busy flag are reset on this path too.
                if (!Singleton<GameWorld>.HasInstance || BattleHelper.SceneHeroInfo == null ||
                    !PrefabSingleton<UINewCharacterInfoPanel>.HasInstance||PrefabSingleton<UIItemStoragePanel>.Instance.IsOpen)
                {
                    _orderOffest = 0;
                    IsOpenningPanels = false;
                    return;
                }
                    // Each case calls CloseInfoPanel first, which reverts earlier sub-panel
                    // shifts, so at most one recorded shift exists after the new panel opens.
                    CloseInfoPanel();
                    await PrefabSingleton<UINewCharacterInfoPanel>.Instance.
                        Open(DisplayRole, null, ENewCharacterInfoPanelShowType.None,
                            true);

                    // Canvases are collected only when the menu was shifted over the map view;
                    // otherwise the sub-panel keeps its own orders.
                    if (_orderOffest > 0)
                    {
                        panelAllCanvas = PrefabSingleton<UINewCharacterInfoPanel>.Instance.
                            GetComponentsInChildren<Canvas>(true);
                    }

                break;
            case EInfoPanelType.ItemInfo:
                CloseInfoPanel();
                    await PrefabSingleton<UIItemManagementPanel>.Instance.
                        Open(BattleHelper.SceneHeroInfo, EItemManagementPanelMode.Common);

                    if (_orderOffest > 0)
                    {
                        panelAllCanvas = PrefabSingleton<UIItemManagementPanel>.Instance.
                            GetComponentsInChildren<Canvas>(true);
                    }

                break;
            case EInfoPanelType.ItemMachining:
                CloseInfoPanel();
                await PrefabSingleton<UIItemProcessPanel3>.Instance.Open();
                if (_orderOffest > 0)
                {
                    panelAllCanvas = PrefabSingleton<UIItemProcessPanel3>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                }

                break;
            case EInfoPanelType.Magic:
                if (_CheckCanOpenMagicPanel())
                {
                    CloseInfoPanel();

                    BattleRole targetRole = null;
                    // Prefers the displayed role if it has magic skills or unlock records,
                    // otherwise the first other team member that does; targetRole stays null if
                    // none qualifies.
                    if (DisplayRole != null &&
                        DisplayRole.Data != null &&
                        (DisplayRole.Data.MagicSkills != null && DisplayRole.Data.MagicSkills.Count > 0 ||
                         DisplayRole.Data.MagicUnlockRecord.Count > 0))
                    {
                        targetRole = DisplayRole;
                    }
                    else
                    {
                        var roles = BattleHelper.GetHeroTeamRoleList()
                            .Where(o => o != DisplayRole && o.Data != null && (o.Data.MagicSkills != null && o.Data.MagicSkills.Count > 0 ||
                                                                               o.Data.MagicUnlockRecord.Count > 0)).ToList();
                        if (roles.Count > 0)
                        {
                            targetRole = roles[0];
                        }
                    }
                    
                        await PrefabSingleton<UIMagicInfoPanel>.Instance.Open(targetRole,
                            true);

                        if (_orderOffest > 0)
                        {
                            panelAllCanvas = PrefabSingleton<UIMagicInfoPanel>.Instance.
                                GetComponentsInChildren<Canvas>(true);
                        }
                    // Clears the magic hint, which the button shows on the next Open.
                    ActiveMagicTip(false);
                }
                break;
            case EInfoPanelType.Clue:
                // The same Rule or Exploration split as the button setup, selecting which module
                // type the clue panel opens with.
                if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                {
                        CloseInfoPanel();
                        PrefabSingleton<UICluePanel>.Instance.
                            Open(EModuleType.Rule,false);

                        if (_orderOffest > 0)
                        {
                            panelAllCanvas = PrefabSingleton<UICluePanel>.Instance.
                                GetComponentsInChildren<Canvas>(true);
                        }
                }
                else if (PrefabSingleton<UICluePanel>.Instance.CheckCanShowCluePanel(Data) ||
                         BattleHelper.SceneHeroData.Info.TaskChainRecords.Count!=0)
                {
                        CloseInfoPanel();

                        PrefabSingleton<UICluePanel>.Instance.
                            Open(EModuleType.Exploration,false);
                        if (_orderOffest > 0)
                        {
                            panelAllCanvas = PrefabSingleton<UICluePanel>.Instance.
                                GetComponentsInChildren<Canvas>(true);
                        }
                }

                // The clue hint is cleared even when neither branch opened the panel.
                ActiveClueTip(false);
                break;
            case EInfoPanelType.Team:
                CloseInfoPanel();
                await PrefabSingleton<UITeamInfoPanel>.Instance.Open();

                if (_orderOffest > 0)
                {
                    panelAllCanvas = PrefabSingleton<UITeamInfoPanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                }
                break;
            case EInfoPanelType.Record:
                if (!PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                {
                    CloseInfoPanel();
                    // Opened without await, like the clue panel, so its canvases are gathered
                    // right after the call.
                    PrefabSingleton<UISavePanel>.Instance.Open(false,true);

                    if (_orderOffest > 0)
                    {
                        panelAllCanvas = PrefabSingleton<UISavePanel>.Instance.
                            GetComponentsInChildren<Canvas>(true);
                    }
                }

                break;

            case EInfoPanelType.ExploreSkill:
                // This case and HistoryRecords leave panelAllCanvas null, so they are never
                // shifted or recorded.
                CloseInfoPanel();
                Close();
                var option=BattleHelper.MapHero.GetInitiativeOption();
                await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(BattleHelper.MapHero
                    , null ,option, true,false,false,true);
                break;
            case EInfoPanelType.HistoryRecords:
                CloseInfoPanel();
                Close();
                await Singleton<AvgRecordPresenter>.Instance.Open();
                break;
        }

        // Example: with an offset of 6, a sub-panel canvas at order 20 moves to 26 and an entry of
        // 6 is recorded.
        if (panelAllCanvas != null)
        {
            SetPanelCanvasSortOrder(panelAllCanvas, panelType);
        }

        // Zeroed here because the menu's own canvases were already restored by Close; the next
        // Open recomputes it.
        _orderOffest = 0;
        IsOpenningPanels = false;
    }

    public void CloseInfoPanel()
    {
        // Every sub-panel is closed regardless of which one is showing, then their recorded shifts
        // are reverted.
        PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        PrefabSingleton<UIItemProcessPanel3>.Instance.Close();
        PrefabSingleton<UIMagicInfoPanel>.Instance.Close();
        PrefabSingleton<UICluePanel>.Instance.Close();
        PrefabSingleton<UITeamInfoPanel>.Instance.Close();
        PrefabSingleton<UISavePanel>.Instance.Close();
        Singleton<AvgRecordPresenter>.Instance.Close();
        
        RestPanelCanvesSortOrder();
    }

    /// <summary>
    /// Shifts a sub-panel's canvases by the current offset and records the change under that
    /// panel's type. A type already recorded is skipped, so one panel is never shifted twice.
    /// </summary>
    public void SetPanelCanvasSortOrder(Canvas[] canvasArray, EInfoPanelType panelType)
    {
        if (_orderChangeDatas.Count>0)
        {
            for (var i=0;i< _orderChangeDatas.Count;i++)
            {
                if (_orderChangeDatas[i].PanelType == panelType)
                {
                    return;
                }
            }
        }

        var changeData = new OrderChangeData();
        changeData.PanelType = panelType;
        // The amount is stored now because _orderOffest is zeroed once ShowInfoPanel ends.
        changeData.ChangeValue= _orderOffest;
        
        for (var i = 0; i < canvasArray.Length; i++)
        {
            canvasArray[i].sortingOrder+= _orderOffest;
        }
        
        _orderChangeDatas.Add(changeData);
        
    }

    public void RestPanelCanvesSortOrder()
    {
        // Canvases are looked up again at revert time, inactive ones included, and each has its
        // entry's ChangeValue subtracted; entries exist only for the seven types with a case here,
        // since ShowInfoPanel records nothing for ExploreSkill or HistoryRecords.
        for (var i = 0; i < _orderChangeDatas.Count; i++)
        {
            var data = _orderChangeDatas[i];
            
            Canvas[] panelAllCanvas=null;
            switch (data.PanelType)
            {
                case EInfoPanelType.NewCharacterInfo:
                    panelAllCanvas = PrefabSingleton<UINewCharacterInfoPanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.ItemInfo:
                    panelAllCanvas = PrefabSingleton<UIItemManagementPanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.Team:
                    panelAllCanvas = PrefabSingleton<UITeamInfoPanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.ItemMachining:
                    panelAllCanvas = PrefabSingleton<UIItemProcessPanel3>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.Magic:
                    panelAllCanvas = PrefabSingleton<UIMagicInfoPanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.Clue:
                    panelAllCanvas = PrefabSingleton<UICluePanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
                case EInfoPanelType.Record:
                    panelAllCanvas = PrefabSingleton<UISavePanel>.Instance.
                        GetComponentsInChildren<Canvas>(true);
                    break;
            }
            
            for (var j = 0; j < panelAllCanvas.Length; j++)
            {
                panelAllCanvas[j].sortingOrder-= data.ChangeValue;
            }
        }
        
        // Emptying the list makes a second call a no-op, so an order is never lowered twice.
        _orderChangeDatas.Clear();
    }

    bool _CheckCanOpenMagicPanel()
    {
        // Magic is never available outside module exploration.
        if (!BattleHelper.IsInModuleExplore) return false;
        // True when any team role has a non-empty MagicSkills list or at least one magic unlock
        // record.
        var roles = BattleHelper.GetHeroTeamRoleList().Where(o => o.Data != null && (o.Data.MagicSkills != null && o.Data.MagicSkills.Count > 0 ||
                                                               o.Data.MagicUnlockRecord.Count > 0)).ToList();
        if (roles.Count > 0)
        {
            return true;
        }

        return false;
    }
}
