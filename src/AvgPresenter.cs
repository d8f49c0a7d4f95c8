/*
 * Drives a singleton text-and-option panel (PrefabSingleton<UIAvgPanel>) for the Text, Rule and
 * Exploration modules. The install methods destroy and rebuild the panel, show it, set its title
 * and then set IsRun. From then on Update polls every frame, and CheckNeedFreshPanel rebuilds the
 * room's option lists once refresh has been requested. Option lists come from the hero's current
 * room and are kept in CurrentRoomOptions; clicks go through OnClickBtnElement, which runs each
 * option's callback and then asks for another refresh. Most members reach the panel through
 * Instance without a HasInstance check, so they need an install first and must not run after
 * UnInstall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using GamePlayEvent;
using GamePlayEvent.NPC;
using MOD;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

/// <summary>
/// Shared presentation state lives in the public fields and flags below. It is read by Update and
/// changed by the install, click and refresh methods, so one method's flag often gates another's
/// behaviour.
/// </summary>
[AutoCreateSingletonAttribute]
public class AvgPresenter : MonoSingleton<AvgPresenter>
{
    /// <summary>
    /// Plot entries recorded so far. Reload fills it from the saved record, AddPlotData appends to
    /// it, and UnInstall clears it. ShowNarrCloseSprData passes positions in this list to the
    /// panel.
    /// </summary>
    public List<BasePlotViewData> HistoryDatas = new List<BasePlotViewData>();
    /// <summary>
    /// Node, NPC and door option groups for the current room. FreshRoomOptionDatas or
    /// ShowEnemyBattleOption replace the whole object, and GetShowAvgOptions reads from it.
    /// </summary>
    public AvgTextPanelOptionData CurrentRoomOptions = new AvgTextPanelOptionData();
    /// <summary>
    /// Update does nothing while this is false. Install and EditorInstall return at once while it
    /// is true, so a running panel is not rebuilt by them; OptionInstall has no such guard.
    /// </summary>
    public bool IsRun;
    /// <summary>
    /// Set by EnableContinueFlag and copied to the continue button on every Update.
    /// </summary>
    public bool IsNeedClickContiue;
    /// <summary>
    /// Set by SetActive to the opposite of its argument. While true, AddAndShowData only records,
    /// pointer-enter tips are skipped, CheckNeedFreshPanel keeps postponing the refresh, and Update
    /// forces both plot views off.
    /// </summary>
    public bool IsHidePanelState;
    /// <summary>
    /// Refresh request. CheckNeedFreshPanel consumes it after a short frame count and then calls
    /// FreshPanel.
    /// </summary>
    public bool isNeedFreshOption;
    /// <summary>
    /// True while OnClickBtnElement runs the callback of an option that lacks the SwitchScene flag;
    /// it makes IsNoControl true for that time.
    /// </summary>
    public bool IsActionOption;
    /// <summary>
    /// OpenChildMenu waits frame by frame while this stays true. OnClickBtnElement clears it, but
    /// only for a click that began while it was already true.
    /// </summary>
    public bool IsShowInsertBtn;
    /// <summary>
    /// Counts toward IsNoControl. AddAndShowData clears it whether or not it shows anything, except
    /// when the panel is hidden.
    /// </summary>
    public bool IsActionInsertEle;
    /// <summary>
    /// True for the duration of one OnClickBtnElement call; UnInstall resets it.
    /// </summary>
    public bool IsCloseMeshMapFresh;
    /// <summary>
    /// Only EditorInstall sets this to true.
    /// </summary>
    public bool IsEditorUse;
    /// <summary>
    /// While true, Update returns before any check. OptionInstall and OptionUnInstall hold it
    /// across their awaited panel steps.
    /// </summary>
    public bool IsBreakUpdateCheck;
    /// <summary>
    /// While true, IsEnterPlayPlot is false and Update leaves the plot state view untouched.
    /// </summary>
    public bool IsMoveToRoom;
    /// <summary>
    /// Chooses which panel view the install methods and EnterModule show, which option groups the
    /// All filter merges, and how scenario content is shown. UnInstall resets it to Text.
    /// </summary>
    public EModuleType ModuleType;
    /// <summary>
    /// Last option filter that was shown. ShowOptionList compares against it to toggle a repeated
    /// filter back to All.
    /// </summary>
    public EAvgPageSelectMode PageSelectMode;
    /// <summary>
    /// Last plot shown on the panel. It is cleared whenever the panel is cleared with its
    /// animation.
    /// </summary>
    public BasePlotViewData CurShowPlotData;
    /// <summary>
    /// Set only by EditorInstall, and only when the room config carries a full cover and name.
    /// </summary>
    public BaseRoomConfig EditorRoomConfig;
    /// <summary>
    /// True when there is no map hero. Otherwise it is true while an option action runs, an insert
    /// element acts, or the hero's control is disabled.
    /// </summary>
    public bool IsNoControl
    {
        get
        {
            if (BattleHelper.MapHero == null)
            {
                return true;
            }

            return IsActionOption ||
                   !BattleHelper.MapHero.IsEnableControl ||
                   IsActionInsertEle;
        }
    }

    /// <summary>
    /// Like IsNoControl, but also false while moving to a room or while the module menu panel is
    /// open. It reads that panel's Instance without a HasInstance check.
    /// </summary>
    public bool IsEnterPlayPlot
    {
        get { return IsNoControl && !IsMoveToRoom && !PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen; }
    }

    /// <summary>
    /// Frame counter for a pending refresh. With _maxCacheNum at 5 it goes 1, 2 … 6, and FreshPanel
    /// fires on the sixth counted frame (6 &gt; 5), after which it returns to 0.
    /// </summary>
    private int _cacheNum;
    private int _maxCacheNum = 5;
    public static int NarrShowLineNum = 2;
    public static int SpreadCount = 5;

    /// <summary>
    /// Order matters here: history is loaded from the record, the panel is rebuilt and shown, the
    /// title comes from the record, and only then is IsRun set, so Update starts polling against a
    /// finished panel. Rule shows the mesh map view; Exploration shows no view here.
    /// </summary>
    public async Task Install(EModuleType moduleType)
    {
        // The Text module is refused here with an assert and no further work.
        if (moduleType == EModuleType.Text)
        {
            GameHelper.Assert(false, "错误逻辑");
            return;
        }

        if (IsRun)
        {
            return;
        }

        IsEditorUse = false;
        EditorRoomConfig = null;
        PageSelectMode = EAvgPageSelectMode.All;
        ModuleType = moduleType;
        // Reload ignores a null or empty record list, so in that case the previous HistoryDatas
        // stays.
        Reload(BattleHelper.Record.TextRecordDatas);
        // Any existing panel is destroyed first, so CreateInstance always builds a fresh one.
        if (PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIAvgPanel>.DestroyInstance();
        }

        await PrefabSingleton<UIAvgPanel>.CreateInstance();
        await SetActive(true);
        await ReloadTitleInfo(BattleHelper.Record.CurTextRoomNameKeyData, BattleHelper.Record.CoverReference,
            BattleHelper.Record.CoverYOffest);
        IsRun = true;
        switch (moduleType)
        {
            case EModuleType.Text:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.TextContent, true);
                break;
            case EModuleType.Rule:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap, true);
                break;
            // No view is shown for Exploration; OptionInstall is the path that shows the Explore
            // view.
            case EModuleType.Exploration:
                break;
        }
    }

    /// <summary>
    /// Editor variant of Install. It loads no history, takes no title from the save record, and
    /// attaches the given camera to the panel's Canvas. The title is set only when the config is a
    /// TextRoomConfig that has a resource trigger, a default cover and a room name. IsRun is not
    /// set here.
    /// </summary>
    public async Task EditorInstall(EModuleType moduleType, Camera uiCamera, BaseRoomConfig roomConfig)
    {
        if (moduleType == EModuleType.Text || uiCamera == null)
        {
            GameHelper.Assert(false, "错误逻辑");
            return;
        }

        if (IsRun)
        {
            return;
        }

        PageSelectMode = EAvgPageSelectMode.All;
        ModuleType = moduleType;
        if (PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIAvgPanel>.DestroyInstance();
        }

        await PrefabSingleton<UIAvgPanel>.CreateInstance();
        // If creation produced no instance, UnInstall puts every field back to its defaults before
        // returning.
        if (uiCamera == null || PrefabSingleton<UIAvgPanel>.Instance == null)
        {
            UnInstall();
            return;
        }

        await SetActive(true);

        IsEditorUse = true;
        PrefabSingleton<UIAvgPanel>.Instance.GetComponent<Canvas>().worldCamera = uiCamera;
        // For any other config type the cast gives null, so no title is loaded and
        // EditorRoomConfig stays as it was.
        TextRoomConfig textRoomConfig = roomConfig as TextRoomConfig;
        if (textRoomConfig != null && textRoomConfig.ResTrigger != null &&
            textRoomConfig.ResTrigger.DefaultRoomCover != null
            && roomConfig.Localization_RoomName != null)
        {
            EditorRoomConfig = roomConfig;
            await ReloadTitleInfo(roomConfig.Localization_RoomName, textRoomConfig.ResTrigger.DefaultRoomCover,
                textRoomConfig.ResTrigger.CoverYOffest);
        }

        switch (moduleType)
        {
            case EModuleType.Text:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.TextContent, true);
                break;
            case EModuleType.Rule:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap, true);
                break;
        }
    }

    /// <summary>
    /// Always rebuilds the panel, without checking IsRun, and forces the Exploration module. The
    /// title is the given name; if that is null or has an empty key, the name comes from the
    /// current active room's explore config; if that is also missing, an empty LocalizationKeyData
    /// is used.
    /// </summary>
    public async Task OptionInstall(TextureResourceReference roomCover, float yOffest,
        LocalizationKeyData titleName)
    {
        if (PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIAvgPanel>.DestroyInstance();
        }

        // Update is paused while the panel is built and shown; the flag is lowered only after the
        // Explore view is up.
        IsBreakUpdateCheck = true;
        ModuleType = EModuleType.Exploration;
        await PrefabSingleton<UIAvgPanel>.CreateInstance();
        await SetActive(true);
        LocalizationKeyData titleKeyData = new LocalizationKeyData();
        if (titleName == null || string.IsNullOrEmpty(titleName.TargetKey))
        {
            BattleRoom room = BattleHelper.WorldContent.CurrentActiveRoom;
            if (room != null && room.RoomEntity != null && room.RoomEntity.ExploreRoom != null)
            {
                var config = room.RoomEntity.ExploreRoom.GetExploreConfig();
                if (config != null && config.Localization_RoomName != null)
                {
                    // A clone of the config's room name is used rather than the config's own
                    // object.
                    titleKeyData = GameHelper.Clone(config.Localization_RoomName);
                }
            }
        }
        else
        {
            titleKeyData = titleName;
        }

        await ReloadTitleInfo(titleKeyData, roomCover, yOffest);
        IsRun = true;
        await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.Explore, true);
        IsBreakUpdateCheck = false;
    }

    /// <summary>
    /// Same title resolution as OptionInstall, but it keeps the existing panel, does nothing when
    /// there is none, and touches no flags.
    /// </summary>
    public async Task SwitchRoomCover(TextureResourceReference roomCover, float yOffest,
        LocalizationKeyData titleName)
    {
        if (!PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            return;
        }

        LocalizationKeyData titleKeyData = new LocalizationKeyData();
        if (titleName == null || string.IsNullOrEmpty(titleName.TargetKey))
        {
            BattleRoom room = BattleHelper.WorldContent.CurrentActiveRoom;
            if (room != null && room.RoomEntity != null && room.RoomEntity.ExploreRoom != null)
            {
                var config = room.RoomEntity.ExploreRoom.GetExploreConfig();
                if (config != null && config.Localization_RoomName != null)
                {
                    titleKeyData = GameHelper.Clone(config.Localization_RoomName);
                }
            }
        }
        else
        {
            titleKeyData = titleName;
        }

        await ReloadTitleInfo(titleKeyData, roomCover, yOffest);
    }

    /// <summary>
    /// Does nothing when no panel exists.
    /// </summary>
    public void InitCamera(Camera uiCamera)
    {
        if (!PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            return;
        }

        PrefabSingleton<UIAvgPanel>.Instance.GetComponent<Canvas>().worldCamera = uiCamera;
    }

    /// <summary>
    /// Plays the panel's option hide step with Update paused, then does the full UnInstall. It
    /// assumes the panel exists.
    /// </summary>
    public async Task OptionUnInstall()
    {
        IsBreakUpdateCheck = true;
        await PrefabSingleton<UIAvgPanel>.Instance.OptionHidePanel();
        IsBreakUpdateCheck = false;
        UnInstall();
    }

    /// <summary>
    /// Removes the panel from the UIRoot close list when present, destroys it and resets module,
    /// options, history and flags. isNeedFreshOption, IsNeedClickContiue, IsActionInsertEle,
    /// IsMoveToRoom and IsActionOption's sibling counter _cacheNum keep their values.
    /// </summary>
    public void UnInstall()
    {
        if (PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(PrefabSingleton<UIAvgPanel>.Instance.gameObject);
        }

        PrefabSingleton<UIAvgPanel>.DestroyInstance();
        ModuleType = EModuleType.Text;
        IsBreakUpdateCheck = false;
        CurrentRoomOptions = new AvgTextPanelOptionData();
        HistoryDatas.Clear();
        PageSelectMode = EAvgPageSelectMode.None;
        EditorRoomConfig = null;
        IsRun = false;
        IsEditorUse = false;
        CurShowPlotData = null;
        IsActionOption = false;
        IsHidePanelState = false;
        IsShowInsertBtn = false;
        IsCloseMeshMapFresh = false;
    }

    /// <summary>
    /// Re-shows the view for the current module, passing false where the install methods pass true.
    /// Rule also awaits a mesh map refresh; Exploration does nothing.
    /// </summary>
    public async Task EnterModule()
    {
        switch (ModuleType)
        {
            case EModuleType.Text:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.TextContent, false);
                break;
            case EModuleType.Rule:
                await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.MeshMap, false);
                await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshMap();
                break;
            case EModuleType.Exploration:
                break;
        }
    }

    /// <summary>
    /// Shows a sub-list of options and does not return until IsShowInsertBtn goes false. If the
    /// panel is hidden the flag is not raised, so unless it was already true the wait ends at once.
    /// </summary>
    public async Task OpenChildMenu(List<OperationViewData.OptionViewData> optionDatas)
    {
        if (!IsHidePanelState)
        {
            IsShowInsertBtn = true;
        }

        SetAnimIsExitOptionState(true);
        await PrefabSingleton<UIAvgPanel>.Instance.ShowRoomOptions(optionDatas);
        while (IsShowInsertBtn)
        {
            // Yields one frame at a time; OnClickBtnElement for a child option clears the flag and
            // ends this loop.
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Replaces the history with the items of the given list. A null or empty list leaves the
    /// history as it is.
    /// </summary>
    public void Reload(List<BasePlotViewData> saveViewDatas)
    {
        if (saveViewDatas == null || saveViewDatas.Count <= 0)
        {
            return;
        }

        HistoryDatas.Clear();
        HistoryDatas.AddRange(saveViewDatas);
    }

    public async Task ReloadTitleInfo(LocalizationKeyData roomNameKey, TextureResourceReference coverRes, float yOffest)
    {
        await PrefabSingleton<UIAvgPanel>.Instance.ShowTitleKey(roomNameKey, coverRes, yOffest);
    }

    /// <summary>
    /// IsHidePanelState is set first so other methods see the new state during the awaits. Showing
    /// requests an option refresh; hiding drops the current plot and waits for the clear animation
    /// before the panel is deactivated.
    /// </summary>
    public async Task SetActive(bool active)
    {
        IsHidePanelState = !active;
        if (active)
        {
            isNeedFreshOption = true;
        }
        else
        {
            CurShowPlotData = null;
            await PrefabSingleton<UIAvgPanel>.Instance.ClearPanelWithAnim();
        }

        PrefabSingleton<UIAvgPanel>.Instance.SetActive(active);
    }

    public void ClearOption()
    {
        PrefabSingleton<UIAvgPanel>.Instance.ClearOptionBtns();
    }

    public void ClearAvgAllElement()
    {
        if (PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIAvgPanel>.Instance.ClearAllElement();
        }
    }

    /// <summary>
    /// Every entry goes both to the in-memory history and to AvgPresenterHelper's save, even when
    /// the panel is hidden.
    /// </summary>
    public void AddPlotData(BasePlotViewData showData)
    {
        HistoryDatas.Add(showData);
        AvgPresenterHelper.AddPlotDataSave(showData);
    }

    /// <summary>
    /// Does nothing without a game world instance. The room name key is written as given, even
    /// null. The cover's Key and ReferenceType are copied into the saved reference (created if
    /// missing), so the save never holds the caller's object; a null cover leaves the saved one
    /// unchanged.
    /// </summary>
    public void SetRoomHistoryInfo(LocalizationKeyData roomNameKey, TextureResourceReference coverReference)
    {
        if (!Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.GameInstance == null)
        {
            return;
        }

        var data = Singleton<GameWorld>.Instance.GameInstance.Data;
        if (data != null)
        {
            data.CurTextRoomNameKeyData = roomNameKey;
        }

        if (data != null && coverReference != null)
        {
            if (data.CoverReference == null)
            {
                TextureResourceReference textureResourceReference = new TextureResourceReference();
                textureResourceReference.Key = coverReference.Key;
                textureResourceReference.ReferenceType = coverReference.ReferenceType;
                data.CoverReference = textureResourceReference;
            }
            else
            {
                data.CoverReference.Key = coverReference.Key;
                data.CoverReference.ReferenceType = coverReference.ReferenceType;
            }
        }
    }

    /// <summary>
    /// The entry is always recorded first. It is shown only when the panel is visible, showUI is
    /// true and CheckShowUI finds no blocking panel. A shown entry switches the panel to the text
    /// view and becomes CurShowPlotData.
    /// </summary>
    public async Task AddAndShowData(BasePlotViewData showData, bool showUI = true)
    {
        AddPlotData(showData);
        if (IsHidePanelState)
        {
            return;
        }

        if (showUI && CheckShowUI())
        {
            await PrefabSingleton<UIAvgPanel>.Instance.ShowPanel(EAvgPanelShowType.TextContent, true);
            if (showData != null)
            {
                await showData.ShowUI(false);
            }

            CurShowPlotData = showData;
            IsActionInsertEle = false;
        }
        else if (IsActionInsertEle)
        {
            IsActionInsertEle = false;
        }
    }

    /// <summary>
    /// Records the image entry and then the text entry, and hands their history positions to the
    /// panel. Example: with 3 entries already stored, startIndex is 3 and endIndex is 4. Unlike
    /// AddAndShowData, it ignores IsHidePanelState and CheckShowUI.
    /// </summary>
    public async Task ShowNarrCloseSprData(TexturePlotViewData texturePlot, TextContentPlotViewData textPlot)
    {
        AddPlotData(texturePlot);
        var startIndex = HistoryDatas.Count - 1;
        AddPlotData(textPlot);
        var endIndex = HistoryDatas.Count - 1;
        await PrefabSingleton<UIAvgPanel>.Instance.AvgText.ShowDoubleElement(texturePlot, textPlot, startIndex,
            endIndex);
        CurShowPlotData = textPlot;
    }

    /// <summary>
    /// Asking again for the filter already shown toggles back to All. Example: PageSelectMode Door
    /// with mode Door gives All; Door with mode Npc gives Npc; All with All stays All.
    /// </summary>
    public async Task ShowOptionList(EAvgPageSelectMode mode = EAvgPageSelectMode.All)
    {
        if (PageSelectMode == mode && PageSelectMode != EAvgPageSelectMode.All)
        {
            mode = EAvgPageSelectMode.All;
        }

        var localDatas = GetShowAvgOptions(mode);
        PageSelectMode = mode;
        GameHelper.MyDebug("刷新文字团选项： " + localDatas.Count, 2);
        await PrefabSingleton<UIAvgPanel>.Instance.ShowRoomOptions(localDatas);
    }

    /// <summary>
    /// Clears the buttons, closes the operation panel and locks mesh elements. For NoFunction
    /// options it only clears the panel and runs the callback. Otherwise it marks the action
    /// (unless SwitchScene), shows the option title unless NoTitle, and runs the callback.
    /// Afterwards it requests a refresh and unlocks elements unless the room broke.
    /// </summary>
    public async Task OnClickBtnElement(OperationViewData.OptionViewData Data)
    {
        ClearOption();
        PrefabSingleton<UIOptionOperationPanel>.Instance.Close();
        IsCloseMeshMapFresh = true;
        // Captured before the callback runs. Example: clicking the search entry starts with false,
        // and its callback awaits OpenChildMenu, which raises the flag. A later click on a child
        // option starts with true, clears the flag after its own callback, and so lets the first
        // click's await finish.
        bool isShowInsert = IsShowInsertBtn;
        PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.AllEleEnableInteractable(false);
        SetAnimIsExitOptionState(false);
        if (Data.ActionType.HasFlag(EOperationActionType.NoFunction))
        {
            CurShowPlotData = null;
            await PrefabSingleton<UIAvgPanel>.Instance.ClearPanelWithAnim();
            // A null callback is replaced by an already finished task, so the await still
            // completes.
            await (Data.Callback?.Invoke() ?? Task.FromResult<object>(null));
        }
        else
        {
            if (Data.ActionType.HasFlag(EOperationActionType.SwitchScene) == false)
            {
                IsActionOption = true;
            }

            CurShowPlotData = null;
            await PrefabSingleton<UIAvgPanel>.Instance.ClearPanelWithAnim();
            if (!Data.ActionType.HasFlag(EOperationActionType.NoTitle))
            {
                await AvgPresenterHelper.ShowTitleToTextMode(Data.OptionNameKey, Data.ActionCost);
            }

            await (Data.Callback?.Invoke() ?? Task.FromResult<object>(null));
            IsActionOption = false;
        }

        isNeedFreshOption = true;
        if (isShowInsert)
        {
            IsShowInsertBtn = false;
        }

        // When AvgPresenterHelper reports the room broke, the search count and mesh elements are
        // left as they are, including still locked.
        if (!AvgPresenterHelper.IsAvgRoomBreak)
        {
            PrefabSingleton<UIAvgPanel>.Instance.UpdateSearchCountShow();
            PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.AllEleEnableInteractable(true);
        }

        IsCloseMeshMapFresh = false;
    }

    /// <summary>
    /// async void, so CheckNeedFreshPanel does not wait for it. It relies on that caller having
    /// checked that the hero exists. The current trigger element is kept only if it is in the
    /// hero's room, still has a valid option and its location is active. Scenario content and
    /// options come from that element if so, otherwise from the room.
    /// </summary>
    public async void FreshPanel()
    {
        MOD_Entity_Hero hero = BattleHelper.MapHero;
        CurShowPlotData = null;
        await PrefabSingleton<UIAvgPanel>.Instance.ClearPanelWithAnim();
        bool isExitTriggerElement = hero.CurrentTriggerElement != null && hero.CurrentTriggerElement.Room == hero.Room
                                                                       && hero.CurrentTriggerElement.IsExitValidOption
                                                                       && hero.CurrentTriggerElement.CurrentRecordData
                                                                           .Loaction
                                                                           .IsActive;

        TextScenarioContentViewData viewData = null;
        if (isExitTriggerElement)
        {
            viewData = hero.CurrentTriggerElement.GetScenarioContentViewData();
        }
        else
        {
            viewData = hero.Room.GetScenarioContentViewData();
        }

        if (viewData != null)
        {
            await ShowScenarioContent(viewData);
        }

        // In the Rule module, active enemies replace every other option with the single battle
        // option.
        if (ModuleType == EModuleType.Rule && hero.Room != null && hero.Room.HaveActiveEnemyInRoom)
        {
            await ShowEnemyBattleOption();
        }
        else if (isExitTriggerElement)
        {
            await hero.ShowElementOption(hero.CurrentTriggerElement);
        }
        else
        {
            // The stale trigger element is dropped before the room's options are rebuilt.
            hero.CurrentTriggerElement = null;
            await FreshRoomOptionDatas(hero);
        }
    }

    /// <summary>
    /// Null data is ignored, and nothing is shown for Exploration. In the Text module the plot
    /// shows itself. In the Rule module the room's tip text takes priority over the scenario, which
    /// is shown only when no room exists or no usable tip remains.
    /// </summary>
    public async Task ShowScenarioContent(TextScenarioContentViewData data)
    {
        if (data == null)
        {
            return;
        }

        switch (ModuleType)
        {
            case EModuleType.Text:
                await data.ShowUI(false);
                break;
            case EModuleType.Rule:
                BattleRoom room = BattleHelper.MapHero.Room;
                if (room != null)
                {
                    if (room.HaveActiveEnemyInRoom)
                    {
                        PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshRoomTipDesc(
                            MeshRoomConfig.EMeshRoomTipType.Enemy,
                            BattleHelper.GetLocalizationKeyData(MeshRoomConfig.EMeshRoomTipType.Enemy));
                    }
                    else
                    {
                        // Without a room entity or mesh room, nothing at all is shown.
                        if (room.RoomEntity != null && room.RoomEntity.MeshRoom != null)
                        {
                            LocalizationKeyData dess = new LocalizationKeyData();
                            MeshRoomConfig.EMeshRoomTipType type = MeshRoomConfig.EMeshRoomTipType.None;
                            MeshRoomConfig config = room.RoomEntity.MeshRoom.GetMeshMapConfig();
                            var tipSwitchData = room.RoomEntity.MeshRoom.GetValidTipSwitchData();
                            // The mesh room's tip switch data wins over the config's default tip
                            // settings.
                            if (tipSwitchData != null)
                            {
                                type = tipSwitchData.TipType;
                                if (tipSwitchData.UseDefaultDesc)
                                {
                                    dess = BattleHelper.GetLocalizationKeyData(tipSwitchData.TipType);
                                }
                                else
                                {
                                    // Here a non-null override is taken even with empty text. The
                                    // config branch below also requires text, but either way an
                                    // empty text falls back to the scenario further down.
                                    if (tipSwitchData.OverrideSceneDesc != null)
                                    {
                                        dess = tipSwitchData.OverrideSceneDesc;
                                    }
                                }
                            }
                            else if (config != null && config.RoomTipConfigData != null)
                            {
                                type = config.RoomTipConfigData.DefaultTipType;
                                if (config.RoomTipConfigData.UseDefaultDesc)
                                {
                                    dess = BattleHelper.GetLocalizationKeyData(config.RoomTipConfigData.DefaultTipType);
                                }
                                else
                                {
                                    if (config.RoomTipConfigData.OverrideSceneDesc != null &&
                                        !string.IsNullOrEmpty(config.RoomTipConfigData.OverrideSceneDesc.InputText))
                                    {
                                        dess = config.RoomTipConfigData.OverrideSceneDesc;
                                    }
                                }
                            }

                            // Example: a tip switch whose override has empty InputText leaves dess
                            // empty, so the scenario is shown instead of a tip. Type None does the
                            // same.
                            if (string.IsNullOrEmpty(dess.InputText) || type == MeshRoomConfig.EMeshRoomTipType.None)
                            {
                                await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshScenario(data);
                            }
                            else
                            {
                                PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshRoomTipDesc(type, dess);
                            }
                        }
                    }
                }
                else
                {
                    await PrefabSingleton<UIAvgPanel>.Instance.AvgMesh.FreshScenario(data);
                }

                break;
        }
    }

    /// <summary>
    /// Tips are shown only for options with no bound NPC key. CheckDes and OtherDes are joined by a
    /// newline only when both are present: "A" and "B" give "A\nB", and only "B" gives "B". With no
    /// text, no tip is shown. The tip is placed 25 units left of the element.
    /// </summary>
    public void OnBtnElementPointerEnter(UIAvgOptionElement element)
    {
        if (IsHidePanelState)
        {
            return;
        }

        if (element == null || element.Data == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(element.Data.BindNpcKey))
        {
            string des = "";
            if (element.Data.OptionDes != null)
            {
                if (!string.IsNullOrEmpty(element.Data.OptionDes.CheckDes))
                {
                    des += element.Data.OptionDes.CheckDes;
                }

                if (!string.IsNullOrEmpty(element.Data.OptionDes.OtherDes))
                {
                    if (!string.IsNullOrEmpty(des))
                    {
                        des += "\n";
                    }

                    des += element.Data.OptionDes.OtherDes;
                }
            }

            if (!string.IsNullOrEmpty(des))
            {
                string title = element.Data.OptionNameKey.GetValue();
                PrefabSingleton<UIAvgPanel>.Instance.ShowButtonDetailTipInfo(
                    element.transform.position + new Vector3(-25, 0, 0), title,
                    des, 0);
            }
        }
    }

    /// <summary>
    /// Charges the target door's action cost only when the map content allows it, and returns early
    /// if the game option broke after charging. The reverse door's cost key then gets one count in
    /// ActionCostRecords, either by incrementing its record or by adding one with Count 1. The
    /// enter-room text shows the cost actually charged, or 0 when nothing was charged.
    /// </summary>
    public async Task MoveActionCost(MOD_Entity_Door targetDoor, MOD_Entity_Door reverseDoor)
    {
        ActionCostLimitData enterRoomCost = null;
        ActionCostLimitData reverseEnterRoomCost = null;
        MOD_Data_Door enterRoomDoorConfig = targetDoor.GetDoorData();
        if (enterRoomDoorConfig != null)
        {
            enterRoomCost = enterRoomDoorConfig.ActionCostLimit;
        }

        if (reverseDoor != null && reverseDoor.GetDoorData() != null)
        {
            reverseEnterRoomCost = reverseDoor.GetDoorData().ActionCostLimit;
        }

        int actionCost = 0;
        if (enterRoomCost != null && BattleHelper.MapContent != null &&
            BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(enterRoomCost))
        {
            actionCost = enterRoomCost.ActionCost;
            await BattleHelper.MapContent.TriggerActionPointCostInRuleModule(enterRoomCost.ActionCost,
                enterRoomCost.Key);
            if (BattleHelper.GameOptionIsBreak)
            {
                return;
            }

            if (reverseEnterRoomCost != null && !string.IsNullOrEmpty(reverseEnterRoomCost.Key))
            {
                MapRecordValue loacRecord =
                    BattleHelper.Record.ActionCostRecords.Find(o => o.Key == reverseEnterRoomCost.Key);
                if (loacRecord != null)
                {
                    loacRecord.Count++;
                }
                else
                {
                    BattleHelper.Record.ActionCostRecords.Add(new MapRecordValue()
                        { Key = reverseEnterRoomCost.Key, Count = 1 });
                }
            }
        }

        await AvgPresenterHelper.ShowRuleModuleEnterRoomToTextMode(
            BattleHelper.SceneHeroData,
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Localization_RoomName,
            targetDoor.Room.RoomEntity.Config.Localization_RoomName, actionCost);
    }

    /// <summary>
    /// PageSelectMode is set to None before ShowOptionList, so the repeated-filter toggle cannot
    /// fire. Example: a previous mode of Door stays Door instead of turning into All.
    /// </summary>
    public async Task FreshRoomOptionDatas(MOD_Entity_Hero hero)
    {
        AvgTextPanelOptionData textPanelOptionData = new AvgTextPanelOptionData();
        textPanelOptionData.NodeData = GetTargetTypeOperationViewData(hero, EOperationType.Node);
        textPanelOptionData.NpcData = GetTargetTypeOperationViewData(hero, EOperationType.Npc);
        textPanelOptionData.DoorData = GetTargetTypeOperationViewData(hero, EOperationType.Door);
        CurrentRoomOptions = textPanelOptionData;
        var mode = PageSelectMode;
        PageSelectMode = EAvgPageSelectMode.None;
        await ShowOptionList(mode);
    }

    /// <summary>
    /// Collects the room's active units with valid options for one group and passes them to
    /// BattleHelper.FilterValidUnit. Each unit becomes one option: a fold entry when expanded,
    /// otherwise its single option, and units with no option are skipped. Each option's callback
    /// touches any bound NPC and triggers base content when IsExitSee is set.
    /// </summary>
    public OperationViewData GetTargetTypeOperationViewData(MOD_Entity_Hero hero, EOperationType type)
    {
        OperationViewData targetTypeViewData = new OperationViewData();
        List<MOD_Entity_BaseUnit> localUnits = new List<MOD_Entity_BaseUnit>();
        switch (type)
        {
            case EOperationType.Door:
                localUnits = hero.Room.Doors
                    .Where(o => o.CurrentRecordData.Loaction.IsActive && o.IsExitValidOption)
                    .ToList()
                    .Cast<MOD_Entity_BaseUnit>()
                    .ToList();
                break;
            // The NPC group holds non-enemy NPCs plus nodes bound to an NPC, and every collected
            // unit's bound NPC is marked visible in the rule module.
            case EOperationType.Npc:
                localUnits.AddRange(
                    hero.Room.Npcs.Where(o =>
                            o.CurrentRecordData.Loaction.IsActive && o.IsExitValidOption &&
                            o.GetNpcUnitData().Type != ENpcType.Enemey)
                        .ToList()
                        .Cast<MOD_Entity_BaseUnit>()
                        .ToList());
                localUnits.AddRange(
                    hero.Room.Nodes.Where(o => o.BindNpc != null)
                        .Where(o =>
                            o.CurrentRecordData.Loaction.IsActive && o.IsExitValidOption)
                        .ToList()
                        .Cast<MOD_Entity_BaseUnit>()
                        .ToList());
                for (int i = 0; i < localUnits.Count; i++)
                {
                    if (localUnits[i].BindNpc != null)
                    {
                        localUnits[i].BindNpc.CurrentRecordData.NpcRecord.IsNoVisibleInRuleModule = false;
                    }
                }

                break;
            // The node group holds nodes without a bound NPC that are not doors.
            case EOperationType.Node:
                localUnits = hero.Room.Nodes.Where(o => o.BindNpc == null)
                    .Where(o =>
                        o is not MOD_Entity_Door)
                    .Where(o =>
                        o.CurrentRecordData.Loaction.IsActive && o.IsExitValidOption)
                    .ToList()
                    .Cast<MOD_Entity_BaseUnit>()
                    .ToList();
                break;
            default:
                break;
        }

        BattleHelper.FilterValidUnit(localUnits);

        for (int i = 0; i < localUnits.Count; i++)
        {
            MOD_Entity_BaseUnit node = localUnits[i];
            // Captured by the callback, so the callback follows the expanded state at build time.
            // An expanded unit's callback leaves CurrentTriggerElement set, which lets FreshPanel
            // then show that element's own options.
            bool isExpand = node.IsExpandedOption();
            OperationViewData.OptionViewData option = null;
            if (isExpand)
            {
                option = new OperationViewData.OptionViewData();
                option.OptionNameKey = node.GetExpandOptionKey();
                option.OptionIcon.Key = "optionPanel_foldMark_common";
                option.ActionType |= EOperationActionType.RollSkill;
                option.ActionType |= EOperationActionType.NoTitle;
                option.ActionType |= EOperationActionType.NoFunction;
            }
            else
            {
                option = node.GetOnlyOneOption();
                if (option == null)
                {
                    Debug.Log(node.gameObject.name + "GetOnlyOneOption为空");
                    continue;
                }
            }

            // A unit with a bound NPC uses the role icon and role key instead, which also
            // suppresses the pointer-enter tip.
            option.BindNpcKey = node.BindNpc == null ? null : node.BindNpc.GetNpcUnitData().RoleKey;
            if (!string.IsNullOrEmpty(option.BindNpcKey))
            {
                option.OptionIcon.Key = "optionPanel_roleMark_fold";
            }

            option.Callback = async () =>
            {
                hero.CurrentTriggerElement = node;
                MOD_Entity_Npc npcEntity = node.BindNpc;
                if (npcEntity != null)
                {
                    await npcEntity.ActionRelationTouch(node);
                }
                
                if (node.IsExitSee)
                {
                    await BattleHelper.OnTriggerBaseContent(node);
                }
                
                if (!isExpand)
                {
                    // The option is fetched again when the callback runs rather than reusing the
                    // one built for the list.
                    OperationViewData.OptionViewData elementOption = node.GetOnlyOneOption();
                    if (elementOption != null)
                    {
                        await OptionOperationPresenter.Instance.OnActionOption(elementOption, node);
                        hero.CurrentTriggerElement = null;
                    }
                }
            };
            targetTypeViewData.Options.Add(option);
        }

        // Only for the Node group in the Rule module, and only when no SearchRoom option is
        // already present. The room's search options are sorted by priority and then given a
        // cancel entry at the front, so cancel always comes first. One SearchRoom entry opens them
        // through OpenChildMenu.
        if (targetTypeViewData.Options.Find(o => o.ActionType.HasFlag(EOperationActionType.SearchRoom)) == null &&
            type == EOperationType.Node && ModuleType == EModuleType.Rule)
        {
            List<OperationViewData.OptionViewData> searchOpts = hero.Room.GetSearchOptions();
            searchOpts.ForEach(o => o.OptionIcon.Key = "optionPanel_searchMark");
            searchOpts = searchOpts.OrderBy(o => o.ShowPriority).ToList();
            if (searchOpts.Count > 0)
            {
                OperationViewData.OptionViewData searchOpt = new OperationViewData.OptionViewData();
                searchOpt.OptionNameKey = new TextParamPlotViewData();
                searchOpt.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                {
                    InputText = "搜索场景"
                };
                searchOpt.OptionIcon.Key = "optionPanel_searchMark_fold";
                searchOpt.ActionType |= EOperationActionType.DoubleAction;
                searchOpt.ActionType |= EOperationActionType.NoTitle;
                searchOpt.ActionType |= EOperationActionType.NoFunction;
                searchOpt.ActionType |= EOperationActionType.SearchRoom;
                searchOpt.Callback += async () =>
                {
                    await OpenChildMenu(searchOpts);
                };
                OperationViewData.OptionViewData cancelOpt = new OperationViewData.OptionViewData();
                cancelOpt.OptionNameKey = new TextParamPlotViewData();
                cancelOpt.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
                {
                    InputText = "退出交互"
                };
                cancelOpt.OptionIcon.Key = "optionPanel_exitMark";
                cancelOpt.ActionType |= EOperationActionType.DoubleAction;
                cancelOpt.ActionType |= EOperationActionType.NoTitle;
                cancelOpt.ActionType |= EOperationActionType.NoFunction;
                // Cancel only clears the trigger element; as a NoFunction option, its click also
                // releases the OpenChildMenu wait.
                cancelOpt.Callback += async () => { hero.CurrentTriggerElement = null; };
                searchOpts.Insert(0, cancelOpt);
                targetTypeViewData.Options.Add(searchOpt);
            }
        }

        return targetTypeViewData;
    }

    public void OnBtnElementPointerExit(UIAvgOptionElement element)
    {
        PrefabSingleton<UIAvgPanel>.Instance.CloseDetailTipInfo();
    }

    /// <summary>
    /// Sets IsNeedClickContiue to true and hides the tip animation, because isWait is false.
    /// </summary>
    public void OnClickPanelContinue()
    {
        EnableContinueFlag(true, false);
    }

    public async Task FreshPanelInfo(TextRoomConfig config)
    {
        await PrefabSingleton<UIAvgPanel>.Instance.FreshPanelInfo(config);
    }

    /// <summary>
    /// Does nothing when map content or the record is missing.
    /// </summary>
    public void UpdateRuleModuleInfoDisplay()
    {
        if (BattleHelper.MapContent == null || BattleHelper.Record == null)
        {
            return;
        }

        PrefabSingleton<UIAvgPanel>.Instance.SetRuleModuleStage(
            BattleHelper.MapContent.GetRuleModuleStageLocKey(BattleHelper.Record.RuleModuleStageKey));
        PrefabSingleton<UIAvgPanel>.Instance.UpdateRuleModuleActionPointShow();
        PrefabSingleton<UIAvgPanel>.Instance.UpdateTimelineElementsShow();
    }

    public void UpdateContinueButtonDisplay(bool isShow)
    {
        PrefabSingleton<UIAvgPanel>.Instance.AvgText.SetContinueButtonDisplay(isShow);
    }

    /// <summary>
    /// The tip animation and its label appear only when both arguments are true; any other pair
    /// hides it. The non-short-circuit &amp; gives the same result as &amp;&amp; here.
    /// </summary>
    public void EnableContinueFlag(bool isEnable, bool isWait = false)
    {
        IsNeedClickContiue = isEnable;
        if (isEnable & isWait)
        {
            PrefabSingleton<UIAvgPanel>.Instance.AvgText.Trans_TipAnim.gameObject.SetActive(true);
            GameHelper.SetLocalization(PrefabSingleton<UIAvgPanel>.Instance.AvgText.Text_Continue, "点击继续");
        }
        else
        {
            PrefabSingleton<UIAvgPanel>.Instance.AvgText.Trans_TipAnim.gameObject.SetActive(false);
        }
    }

    public void SetAnimIsExitOptionState(bool tarState)
    {
        PrefabSingleton<UIAvgPanel>.Instance.SetPlotState_SelectView(tarState);
    }

    /// <summary>
    /// Only in the Rule module with a config. It can open the clue change panel, and a named clue
    /// adds a history line with the name as its parameter. That line is recorded but not shown, and
    /// the limit and search counts are then redrawn.
    /// </summary>
    public async Task ShowRuleModuleGetClueInfo(RuleModuleClueConfig config, bool showChangeInfo = true)
    {
        if (config == null || ModuleType != EModuleType.Rule)
        {
            return;
        }

        if (showChangeInfo)
        {
            ChangeInfoData clueInfoData = new ChangeInfoData();
            clueInfoData.SetDefaultTitleStr(EChangeType.Clue);
            clueInfoData.CreatRuleModuleClueData(config.Key);
            await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(clueInfoData, false, true);
        }

        if (config.Name != null && !string.IsNullOrEmpty(config.Name.InputText))
        {
            TextParamPlotViewData text = new TextParamPlotViewData();
            text.KeyData = new LocalizationGlobalKeyData()
            {
                InputText = "规则模组-获得线索"
            };
            text.Params = new List<object>();
            text.Params.Add(config.Name);
            AddPlotData(text);
        }

        PrefabSingleton<UIAvgPanel>.Instance.UpdateButtonElementOptLimitShow();
        PrefabSingleton<UIAvgPanel>.Instance.UpdateSearchCountShow();
    }

    /// <summary>
    /// In the Rule module, All merges node and NPC options and leaves out doors; other modules
    /// merge all three groups. None or any other mode gives an empty list. OrderBy is stable, so
    /// options with equal ShowPriority keep their group order.
    /// </summary>
    public List<OperationViewData.OptionViewData> GetShowAvgOptions(EAvgPageSelectMode selectMode)
    {
        List<OperationViewData.OptionViewData> dataList = new List<OperationViewData.OptionViewData>();
        switch (selectMode)
        {
            case EAvgPageSelectMode.Node:
                dataList.AddRange(CurrentRoomOptions.NodeData.Options);
                break;
            case EAvgPageSelectMode.Door:
                dataList.AddRange(CurrentRoomOptions.DoorData.Options);
                break;
            case EAvgPageSelectMode.Npc:
                dataList.AddRange(CurrentRoomOptions.NpcData.Options);
                break;
            case EAvgPageSelectMode.All:
                if (ModuleType == EModuleType.Rule)
                {
                    dataList.AddRange(CurrentRoomOptions.NodeData.Options);
                    dataList.AddRange(CurrentRoomOptions.NpcData.Options);
                }
                else
                {
                    dataList.AddRange(CurrentRoomOptions.NodeData.Options);
                    dataList.AddRange(CurrentRoomOptions.DoorData.Options);
                    dataList.AddRange(CurrentRoomOptions.NpcData.Options);
                }

                break;
        }

        dataList = dataList.OrderBy(o => o.ShowPriority).ToList();
        return dataList;
    }

    /// <summary>
    /// Replaces the current options with a single zero-cost battle option in the node group and
    /// shows it under All.
    /// </summary>
    public async Task ShowEnemyBattleOption()
    {
        OperationViewData.OptionViewData option = new OperationViewData.OptionViewData();
        option.OptionNameKey = new TextParamPlotViewData();
        option.OptionNameKey.KeyData = new LocalizationGlobalKeyData()
        {
            InputText = "攻击全部敌人"
        };
        option.ActionType |= EOperationActionType.DoubleAction;
        option.ActionType |= EOperationActionType.NoTitle;
        option.ActionType |= EOperationActionType.NoFunction;
        option.OptionIcon.Key = "optionPanel_warningMark";
        option.ActionCost = new ActionCostLimitData();
        option.ActionCost.ActionCost = 0;
        option.ActionCost.LimitCount = 0;
        // The callback gathers enemy NPCs that are alive and active, together with their override
        // fight settings. Pre-battle options run before the fight. Afterwards it runs escape or
        // success options on a win and fail options on a loss.
        option.Callback += async () =>
        {
            MOD_Entity_Hero hero = BattleHelper.MapHero;
            if (hero.Room != null)
            {
                List<BattleNpcRole> enemyList = new List<BattleNpcRole>();
                List<EnterFightOption> enterFightOpts = new List<EnterFightOption>();
                List<BaseOption> aftBfOpts = new List<BaseOption>();
                for (int i = 0; i < hero.Room.Npcs.Count; i++)
                {
                    MOD_Entity_Npc npcTemp = hero.Room.Npcs[i];
                    if (npcTemp.CurrentRecordData != null && npcTemp.CurrentRecordData.NpcRecord != null)
                    {
                        if (npcTemp.CurrentRecordData.NpcRecord.NpcType == ENpcType.Enemey)
                        {
                            if (npcTemp.BattleRole != null && !npcTemp.BattleRole.IsDeath &&
                                npcTemp.CurrentRecordData != null &&
                                npcTemp.CurrentRecordData.Loaction != null
                                && npcTemp.CurrentRecordData.Loaction.IsActive)
                            {
                                enemyList.Add(npcTemp.BattleRole);
                                if (npcTemp.GetNpcUnitData().OverrideFight != null)
                                {
                                    var opt = npcTemp.GetNpcUnitData().OverrideFight;
                                    enterFightOpts.Add(npcTemp.GetNpcUnitData().OverrideFight);
                                    if (opt.ConfigBeforeBattleOpts != null &&
                                        opt.ConfigBeforeBattleOpts.Count > 0)
                                    {
                                        for (int j = 0; j < opt.ConfigBeforeBattleOpts.Count; j++)
                                        {
                                            var tempOpt = opt.ConfigBeforeBattleOpts[j];
                                            if (tempOpt != null)
                                            {
                                                aftBfOpts.Add(tempOpt);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                BattleOverCheckData overCheck = new BattleOverCheckData();
                string battleSceneKey = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config
                    .GetBattleSceneKey(hero);
                // If any fight setting carries fail options, the last EnterBattle argument becomes
                // false.
                bool haveFailOpt = false;
                if (enterFightOpts.Count > 0)
                {
                    for (int i = 0; i < enterFightOpts.Count; i++)
                    {
                        var temp = enterFightOpts[i];
                        if (temp.Fail_Opt != null && temp.Fail_Opt.Count > 0)
                        {
                            haveFailOpt = true;
                            break;
                        }
                    }
                }

                if (aftBfOpts.Count > 0)
                {
                    await BattleHelper.TriggerOpts(aftBfOpts, hero);
                }

                await Singleton<GameWorld>.Instance.EnterBattle(battleSceneKey, BattleHelper.GetHeroTeamRoleList(),
                    enemyList,
                    overCheck, false, false, !haveFailOpt);
                // If the game world is gone after the battle, no result options are run.
                if (!Singleton<GameWorld>.HasInstance)
                {
                    return;
                }

                EFightResult result = Singleton<GameWorld>.Instance.FightResult;
                switch (result)
                {
                    case EFightResult.HeroWin:
                        if (Singleton<GameWorld>.Instance.IsAnyAllyEscape || Singleton<GameWorld>.Instance.IsAllEnemyEscape)
                        {
                            for (int i = 0; i < enterFightOpts.Count; i++)
                            {
                                EnterFightOption temp = enterFightOpts[i];
                                if (temp.Escape_Opt != null && temp.Escape_Opt.Count > 0)
                                {
                                    await BattleHelper.TriggerOpts(temp.Escape_Opt, hero);
                                }
                                else
                                {
                                    await BattleHelper.TriggerOpts(temp.Suc_Opt, hero);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < enterFightOpts.Count; i++)
                            {
                                EnterFightOption temp = enterFightOpts[i];
                                if (temp.Suc_Opt != null && temp.Suc_Opt.Count > 0)
                                {
                                    await BattleHelper.TriggerOpts(temp.Suc_Opt, hero);
                                }
                            }
                        }
                        break;
                    case EFightResult.EnemeyWin:
                        // A dead hero is set to severe wound, and the map hero is reactivated
                        // before fail options run.
                        if (BattleHelper.SceneHeroInfo.IsDeath)
                        {
                            await BattleHelper.SceneHeroInfo.SetLiftState(ELifeState.SevereWound, false, true);
                        }

                        await BattleHelper.MapHero.SetActive(true);
                        for (int i = 0; i < enterFightOpts.Count; i++)
                        {
                            EnterFightOption temp = enterFightOpts[i];
                            if (temp.Fail_Opt != null && temp.Fail_Opt.Count > 0)
                            {
                                await BattleHelper.TriggerOpts(temp.Fail_Opt, hero);
                            }
                        }

                        break;
                    default:
                        Debug.LogError("错误的战斗结果");
                        break;
                }
            }
        };
        AvgTextPanelOptionData panelOptionData = new AvgTextPanelOptionData();
        panelOptionData.NodeData = new OperationViewData();
        panelOptionData.NodeData.Options.Add(option);
        panelOptionData.NpcData = new OperationViewData();
        panelOptionData.DoorData = new OperationViewData();
        CurrentRoomOptions = panelOptionData;
        await ShowOptionList(EAvgPageSelectMode.All);
    }

    /// <summary>
    /// Skips when there is no hero or the hero's room is missing or inactive. While the panel is
    /// hidden or the hero lacks control, it re-arms the request without counting. Otherwise a
    /// pending request counts frames until _cacheNum passes _maxCacheNum and then calls FreshPanel.
    /// </summary>
    public void CheckNeedFreshPanel()
    {
        MOD_Entity_Hero hero = BattleHelper.MapHero;
        if (hero == null)
        {
            return;
        }

        if (hero.Room == null || hero.Room.RoomEntity == null || hero.Room.IsActive == false)
        {
            return;
        }

        if (IsHidePanelState)
        {
            isNeedFreshOption = true;
            return;
        }

        if (!hero.IsEnableControl)
        {
            isNeedFreshOption = true;
            return;
        }

        if (isNeedFreshOption)
        {
            _cacheNum++;
            if (_cacheNum > _maxCacheNum)
            {
                _cacheNum = 0;
                isNeedFreshOption = false;
                FreshPanel();
            }
        }
    }

    /// <summary>
    /// Runs only while installed, the world has finished initialising and update checks are not
    /// paused. It mirrors the continue button, handles a pending refresh, then drives the two plot
    /// views from IsNoControl and IsEnterPlayPlot. It forces both off while the panel is hidden.
    /// </summary>
    private void Update()
    {
        if (!IsRun)
        {
            return;
        }

        if (BattleHelper.World == null || !BattleHelper.World.IsInitOver || IsBreakUpdateCheck)
        {
            return;
        }

        UpdateContinueButtonDisplay(IsNeedClickContiue);
        CheckNeedFreshPanel();
        if (!IsHidePanelState)
        {
            if (!IsMoveToRoom)
            {
                PrefabSingleton<UIAvgPanel>.Instance.SetPlotStateView(IsNoControl);
            }

            PrefabSingleton<UIAvgPanel>.Instance.EnterPlayPlotView(IsEnterPlayPlot);
        }
        else
        {
            PrefabSingleton<UIAvgPanel>.Instance.SetPlotStateView(false);
            PrefabSingleton<UIAvgPanel>.Instance.EnterPlayPlotView(false);
        }
    }

    /// <summary>
    /// Returns false while any of five other panels is open, or running in the screen tip panel's
    /// case. HasInstance is checked before reading each one.
    /// </summary>
    public bool CheckShowUI()
    {
        if (PrefabSingleton<UIRoleChangeInfoTipPanel>.HasInstance
            && PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.IsOpen)
        {
            return false;
        }

        if (PrefabSingleton<UIStorySwitchPanel>.HasInstance
            && PrefabSingleton<UIStorySwitchPanel>.Instance.IsOpen)
        {
            return false;
        }

        if (PrefabSingleton<UIScreenTipPanel>.HasInstance
            && PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
        {
            return false;
        }

        if (PrefabSingleton<UIStoryTimePanel>.HasInstance
            && PrefabSingleton<UIStoryTimePanel>.Instance.IsOpen)
        {
            return false;
        }

        if (PrefabSingleton<UIShopPanel>.HasInstance
            && PrefabSingleton<UIShopPanel>.Instance.IsOpen)
        {
            return false;
        }

        return true;
    }
}
