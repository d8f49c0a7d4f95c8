/*
 * Drives one singleton adventure panel that cross-fades between a scrolling text view and a
 * mesh-map view, and shows the room title and cover, pooled option buttons, a hover tip and an
 * action-point timeline. Awake binds every child by path, Initialize allocates the two content
 * elements and the timeline markers from pools and subscribes to two game events, and Uninitialize
 * undoes each of those steps. ShowPanel and the two option builders each await frames or seconds,
 * so each captures a generation counter first and stops once a newer call has changed it. Option
 * buttons live in one list whose pool is chosen by `_isMapOptions`, and `ClearOptionBtns` empties
 * that list and bumps the option counter. The hover tip is placed at a world point, shifted left
 * by half its width and nudged back inside the panel's rectangle.
 */
using DG.Tweening;
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using static OperationViewData;
using MOD;

[ResourceConfig("UI/Prefabs/UIAvgPanel/UIAvgPanel", false)]
public class UIAvgPanel : PrefabSingleton<UIAvgPanel>
{
    /// <summary>
    /// Current view mode; ShowPanel returns at once when asked for this same mode, and Uninitialize
    /// sets it to None so the next ShowPanel call with a real mode always runs.
    /// </summary>
    public EAvgPanelShowType ShowPanelType;
    /// <summary>
    /// Allocated from `Pool_MapContent` in Initialize and set to null in Uninitialize, so every
    /// caller after teardown must check it for null.
    /// </summary>
    public UIAvgMeshMapElement AvgMesh;
    public UIAvgTextContentElement AvgText;
    /// <summary>
    /// Last value passed to EnterPlayPlotView, used only to skip a repeated request to enter plot
    /// view.
    /// </summary>
    public bool IsPlayPlot;
    public CanvasGroup BgCanvasGroup;
    public CanvasGroup SceneBgGroup;

    /// <summary>
    /// Buttons currently shown, in display order; all of them come from the one pool that
    /// `_isMapOptions` names at the time they are cleared.
    /// </summary>
    private List<UIAvgOptionElement> _avgRuleBtnEles = new List<UIAvgOptionElement>();
    private UIAvgOptionElement _curOptionElement;

    /// <summary>
    /// Generation counter for ShowPanel; each call bumps it, and an awaiting call that finds a
    /// different value gives up its remaining steps.
    /// </summary>
    private int _timeKey;
    private Tween _meshContentAnim;
    private Tween _textContentAnim;
    /// <summary>
    /// Generation counter for option lists, bumped by each Show*Options call and by
    /// ClearOptionBtns, so a list still being built stops adding buttons.
    /// </summary>
    private int _optTimeKey;
    /// <summary>
    /// Tells ClearOptionBtns which pool the current buttons must go back to; set only after the
    /// previous buttons have been cleared.
    /// </summary>
    private bool _isMapOptions;
    /// <summary>
    /// Cost icons inside the hover tip, recycled into `Pool_ActionCostElement` each time the tip is
    /// rebuilt or closed.
    /// </summary>
    private List<Image> _actionCostElements = new List<Image>();
    private List<UITimelineElement> _upperTimelineElement = new List<UITimelineElement>();
    private List<UITimelineElement> _lowerTimelineElement = new List<UITimelineElement>();
    /// <summary>
    /// Filled by _GenerateGroup with the non-empty lines of a localized value; each call replaces
    /// the whole list.
    /// </summary>
    private List<string> _groupArr = new List<string>();

    public FastPrefabPool Pool_AvgTextContent;
    public FastPrefabPool Pool_MapContent;
    public FastPrefabPool Pool_ActionCostElement;
    public FastPrefabPool Pool_UpperTimelineElement;
    public FastPrefabPool Pool_LowerTimelineElement;
    public Animator Anim_Content;
    public Transform Trans_SceneMaskBottom;
    public Image Image_SceneCoverBg;
    public Image Image_SceneCoverBg_Transition;
    public Transform Trans_SceneMaskTop;
    public Transform Trans_SceneInfo;
    public Image Image_SceneTitleBg;
    public Image Image_SceneBg;
    public Image Image_SceneMask;
    public Image Image_SceneImg;
    public Image Image_SceneImg_Transition;
    public Text Text_SceneName;
    public Transform Trans_TimeLine;
    public Text Text_TimeTxt;
    public Text Text_TimeNumTxt;
    public CanvasGroup CanvasGroup_TextContent;
    public CanvasGroup CanvasGroup_MeshContent;
    public Transform Trans_AvgInput;
    public Transform Trans_InputRule;
    public Transform Trans_InputNpc;
    public Transform Trans_RoomSelect;
    public FastPrefabPool Pool_RoomOptionElement;
    public ScrollRect ScrollView_RuleTxtBtns;
    public Transform Trans_MapSelect;
    public FastPrefabPool Pool_MapOptionElement;
    public ScrollRect ScrollView_MapBtns;
    public Transform Trans_DetailTip;
    public Text Text_DetailTipInfo;
    public Text Text_DetailTipName;
    public Transform Trans_AvatarRoot;
    public Transform Trans_Avatar;
    public Image Image_HeadIcon;
    public UIImageSwitch ImageSwitch_StateImg;
    public Transform Trans_ActionCost;
    public Animator Anim_Swtich;
    public Transform Trans_Curtain;

    /// <summary>
    /// The pools read here are bound in Awake, so this must run after Awake; one text element and
    /// one mesh element are taken from their pools and kept until Uninitialize.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        AvgText = Pool_AvgTextContent.Alloc<UIAvgTextContentElement>();
        AvgText.Initialize();

        AvgMesh = Pool_MapContent.Alloc<UIAvgMeshMapElement>();
        AvgMesh.Initialize();

        // The content root starts hidden and is shown only through SetActive, while the switch
        // animator starts active so its state bools can be set at once.
        Anim_Content.gameObject.SetActive(false);
        Anim_Swtich.gameObject.SetActive(true);
        GameHelper.MyDebug("实例化AvgPanel");

        InitTimelineElements();

        BgCanvasGroup.alpha = 1f;
        SceneBgGroup.alpha = 1f;
        // These two subscriptions are removed in Uninitialize with the same handlers; adding a
        // listener here without a matching removal there would keep events reaching a torn-down
        // panel.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(OnRoleItemChanged);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_RuleModeTrigger>(OnActionCostChanged);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();

        // Runs before AvgText is recycled below, because ClearAllElement calls into AvgText.
        ClearAllElement();
        // Without this reset, reopening the panel with its previous mode would be ignored by
        // ShowPanel's early return.
        ShowPanelType = EAvgPanelShowType.None;

        Anim_Content.gameObject.SetActive(false);
        Anim_Swtich.gameObject.SetActive(false);
        CloseDetailTipInfo();

        if (AvgText != null)
        {
            AvgText.Uninitialize();
            Pool_AvgTextContent.Recycle(AvgText.transform);
        }
        AvgText = null;

        if (AvgMesh != null)
        {
            AvgMesh.Uninitialize();
            Pool_MapContent.Recycle(AvgMesh.transform);
        }
        AvgMesh = null;

        ClearTimelineElements();
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(OnRoleItemChanged);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_RuleModeTrigger>(OnActionCostChanged);
    }

    /// <summary>
    /// Also returns early when either canvas group is gone, which Unity reports as equal to null
    /// for destroyed objects.
    /// </summary>
    public async Task ShowPanel(EAvgPanelShowType type, bool isAnim = true)
    {
        if (type == ShowPanelType || CanvasGroup_TextContent == null || CanvasGroup_MeshContent == null)
        {
            return;
        }
        ShowPanelType = type;
        float fadeTime = 1f;
        // Example: TextContent is requested (key becomes 1), and half a second later MeshMap is
        // requested (key becomes 2). When the first call wakes, it sees 1 != 2 and skips hiding
        // the mesh group, which the second call needs visible.
        _timeKey++;
        var timeKey = _timeKey;
        // Kills the tweens of an earlier call so they do not keep fading a group toward the old
        // target.
        _StopContentAnim();
        switch (type)
        {
            case EAvgPanelShowType.TextContent:
                // Activated before the fade starts so that the fade-in can be seen; the other
                // group is deactivated only after its fade-out has finished.
                CanvasGroup_TextContent.gameObject.SetActive(true);
                if (isAnim)
                {
                    _meshContentAnim = CanvasGroup_MeshContent.DOFade(0f, fadeTime);
                    _textContentAnim = CanvasGroup_TextContent.DOFade(1f, fadeTime);
                    await new WaitForSeconds(fadeTime);
                    if (timeKey != _timeKey)
                    {
                        break;
                    }
                }
                else
                {
                    CanvasGroup_MeshContent.alpha = 0f;
                    CanvasGroup_TextContent.alpha = 1f;
                }
                // Checked again because the one-second wait may outlast these objects.
                if (CanvasGroup_TextContent != null && CanvasGroup_MeshContent != null)
                {
                    CanvasGroup_MeshContent.gameObject.SetActive(false);
                }
                break;
            case EAvgPanelShowType.MeshMap:
                CanvasGroup_MeshContent.gameObject.SetActive(true);
                if (isAnim)
                {
                    _meshContentAnim = CanvasGroup_MeshContent.DOFade(1f, fadeTime);
                    _textContentAnim = CanvasGroup_TextContent.DOFade(0f, fadeTime);
                    await new WaitForSeconds(fadeTime);
                    if (timeKey != _timeKey)
                    {
                        break;
                    }
                }
                else
                {
                    CanvasGroup_MeshContent.alpha = 1f;
                    CanvasGroup_TextContent.alpha = 0f;
                }

                if (CanvasGroup_TextContent != null && CanvasGroup_MeshContent != null)
                {
                    CanvasGroup_TextContent.gameObject.SetActive(false);
                    // The rule info and the map are refreshed only once the mesh view has fully
                    // replaced the text view.
                    MonoSingleton<AvgPresenter>.Instance.UpdateRuleModuleInfoDisplay();
                    await AvgMesh.Open();
                }
                break;
            case EAvgPanelShowType.Explore:
                {
                    // Unlike the other modes, the text group and both backgrounds restart from
                    // zero alpha and fade in together; with `isAnim` false, their current alphas
                    // are left unchanged.
                    CanvasGroup_MeshContent.gameObject.SetActive(false);
                    CanvasGroup_TextContent.gameObject.SetActive(true);
                    if (isAnim)
                    {
                        CanvasGroup_TextContent.alpha = 0f;
                        BgCanvasGroup.alpha = 0f;
                        SceneBgGroup.alpha = 0f;
                        SetPlotStateView(true);
                        _textContentAnim = CanvasGroup_TextContent.DOFade(1f, fadeTime);
                        // These background tweens are not stored, so _StopContentAnim cannot kill
                        // them when a later ShowPanel call starts.
                        BgCanvasGroup.DOFade(1f, fadeTime);
                        SceneBgGroup.DOFade(1f, fadeTime);
                        await new WaitForSeconds(fadeTime);
                        if (timeKey != _timeKey)
                        {
                            break;
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fades the text group and both backgrounds out and clears the plot animator flag. It neither
    /// changes ShowPanelType nor bumps `_timeKey`, so a later ShowPanel for the same mode still
    /// returns early.
    /// </summary>
    public async Task OptionHidePanel()
    {
        float fadeTime = 1f;
        {
            CanvasGroup_TextContent.DOFade(0f, fadeTime);
            BgCanvasGroup.DOFade(0f, fadeTime);
            SceneBgGroup.DOFade(0f, fadeTime);
            SetPlotStateView(false);
            await new WaitForSeconds(fadeTime);
        }
    }

    /// <summary>
    /// DOTween's Kill stops each tween where it currently is without completing it, so alphas can
    /// stay at partial values until the next fade sets them.
    /// </summary>
    private void _StopContentAnim()
    {
        if (_meshContentAnim != null)
        {
            _meshContentAnim.Kill();
            _meshContentAnim = null;
        }

        if (_textContentAnim != null)
        {
            _textContentAnim.Kill();
            _textContentAnim = null;
        }
    }

    /// <summary>
    /// Returns a new list each call, holding each shown button's data in display order, including
    /// null data.
    /// </summary>
    public List<OptionViewData> GetOpts()
    {
        List<OptionViewData> list = new List<OptionViewData>();
        for (int i = 0; i < _avgRuleBtnEles.Count; i++)
        {
            var element = _avgRuleBtnEles[i];
            list.Add(element.Data);
        }
        return list;
    }

    /// <summary>
    /// Acts only on event id 106 when the first parameter is a BattleRole equal to the scene hero.
    /// A missing parameter, or one of another type (which `as` turns into null), is ignored. The
    /// body has no await and so completes synchronously.
    /// </summary>
    public async Task OnRoleItemChanged(int eventId, params object[] param)
    {
        if (eventId == 106)
        {
            BattleRole item = null;
            if (param.Length != 0)
            {
                item = param[0] as BattleRole;
            }

            if (item != null)
            {
                if (item == BattleHelper.SceneHeroInfo)
                {
                    UpdateButtonElementOptLimitShow();
                }
            }
        }
    }

    /// <summary>
    /// Unlike the Npc and Node handlers, this one has no map-select or hero-control guard.
    /// </summary>
    public async void OnClickTextDoor()
    {
        await MonoSingleton<AvgPresenter>.Instance.ShowOptionList(EAvgPageSelectMode.Door);
    }

    public async void OnClickTextNpc()
    {
        // Ignored while the map option list is open over the mesh view, and also when a map hero
        // exists but cannot currently be controlled.
        if (Trans_MapSelect.gameObject.activeSelf && ShowPanelType == EAvgPanelShowType.MeshMap)
        {
            return;
        }
        if (BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl)
        {
            return;
        }
        await MonoSingleton<AvgPresenter>.Instance.ShowOptionList(EAvgPageSelectMode.Npc);
    }

    public async void OnClickTextNode()
    {
        if (Trans_MapSelect.gameObject.activeSelf && ShowPanelType == EAvgPanelShowType.MeshMap)
        {
            return;
        }
        if (BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl)
        {
            return;
        }
        await MonoSingleton<AvgPresenter>.Instance.ShowOptionList(EAvgPageSelectMode.Node);
    }

    /// <summary>
    /// Checks in order: while the insert button is shown, it triggers the option whose key text
    /// matches the literal below and stops whether or not one is found; in a Text module it does
    /// nothing; otherwise it closes the option list and gives control back to the mesh area.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (MonoSingleton<AvgPresenter>.Instance.IsShowInsertBtn)
        {
            var exit = _avgRuleBtnEles.Find(o => o.Data != null && o.Data.OptionNameKey != null && o.Data.OptionNameKey.KeyData.InputText == "退出交互");
            if (exit != null)
            {
                MonoSingleton<AvgPresenter>.Instance.OnClickBtnElement(exit.Data);
            }
            return;
        }

        if (BattleHelper.MapContent.CheckModuleType(EModuleType.Text))
        {
            return;
        }

        if (MonoSingleton<AvgPresenter>.Instance.IsCloseMeshMapFresh)
        {
            MonoSingleton<AvgPresenter>.Instance.IsCloseMeshMapFresh = false;
        }

        // Closing the options also removes this panel from UIRoot's open list, which undoes the
        // registration made in _DefaultSelect.
        ClearOptionBtns();
        if (AvgMesh != null)
        {
            AvgMesh.ScenarioContentElement.gameObject.SetActive(false);
            AvgMesh.ActiveArea(true);
        }
    }

    /// <summary>
    /// Builds the room option list one button at a time, awaiting each button's data refresh before
    /// its show animation plays.
    /// </summary>
    public async Task ShowRoomOptions(List<OptionViewData> viewDatas)
    {
        PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);
        ClearOptionBtns();
        _isMapOptions = false;
        // Reading `_optTimeKey + 1` and then incrementing gives the same value as incrementing
        // first; ClearOptionBtns has already bumped the counter once above.
        int optKey = _optTimeKey + 1;
        _optTimeKey += 1;

        // Waits a frame before hiding the mesh area and showing the list.
        await new WaitForEndOfFrame();
        AvgMesh.ActiveArea(false);
        ScrollView_RuleTxtBtns.gameObject.SetActive(true);
        for (int i = 0; i < viewDatas.Count; i++)
        {
            // Example with five options: if Escape clears the list while the second button is
            // refreshing, the counter changes and the loop stops before allocating the third
            // button.
            if (optKey != _optTimeKey)
            {
                break;
            }
            var element = Pool_RoomOptionElement.Alloc<UIAvgOptionElement>();
            _avgRuleBtnEles.Add(element);
            await element.FreshData(viewDatas[i]);
            // 播放动画
            element.Anim_Self.Play("show");
            element = null;
        }
        // Another frame passes so the layout exists before the first button gets focus.
        await new WaitForEndOfFrame();

        var nav = ScrollView_RuleTxtBtns.content.GetComponent<UINavArea>();
        _DefaultSelect(nav);
    }

    /// <summary>
    /// Same flow as ShowRoomOptions, but FreshData is not awaited, so every button is allocated in
    /// the same frame. The key can therefore change only during the first frame wait, not between
    /// buttons.
    /// </summary>
    public async Task ShowMapOptions(List<OptionViewData> viewDatas)
    {
        PrefabSingleton<UIMapPanel>.Instance.ActiveInfoDisplay(true);
        ClearOptionBtns();
        _isMapOptions = true;
        int optKey = _optTimeKey + 1;
        _optTimeKey += 1;

        await new WaitForEndOfFrame();
        AvgMesh.ActiveArea(false);
        ScrollView_MapBtns.gameObject.SetActive(true);
        for (int i = 0; i < viewDatas.Count; i++)
        {
            if (optKey != _optTimeKey)
            {
                break;
            }
            var element = Pool_MapOptionElement.Alloc<UIAvgOptionElement>();
            _avgRuleBtnEles.Add(element);
            element.FreshData(viewDatas[i]);
            element.Anim_Self.Play("show");
        }
        await new WaitForEndOfFrame();

        var nav = ScrollView_MapBtns.content.GetComponent<UINavArea>();
        _DefaultSelect(nav);
    }

    /// <summary>
    /// Skipped while the settings panel or the character info panel is open, so those panels keep
    /// input focus. Otherwise the first button is selected and the panel is registered with UIRoot.
    /// </summary>
    private void _DefaultSelect(UINavArea navArea)
    {
        if (PrefabSingleton<UIGameSetPanel>.Instance.IsOpen || PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            return;
        }
        navArea.ActiveSelect(true);
        if (_avgRuleBtnEles.Count != 0)
        {
            _avgRuleBtnEles[0].Button_Click.Select();
        }
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
    }

    /// <summary>
    /// The title and cover always update; the mesh area also updates only in the Rule module.
    /// </summary>
    public async Task FreshPanelInfo(TextRoomConfig config)
    {
        await ShowTitleKey(config.Localization_RoomName, config.ResTrigger.GetCoverRerference(), config.ResTrigger.CoverYOffest);
        if (MonoSingleton<AvgPresenter>.Instance.ModuleType == EModuleType.Rule)
        {
            await AvgMesh.UpdatePanelShow();
        }
    }

    /// <summary>
    /// The name is set only when non-empty. The cover is loaded and cross-faded into both the scene
    /// image and the background cover. The room is then recorded in history, but the early returns
    /// for an unchanged sprite or a missing mask skip that record, while a null texture reference
    /// still reaches it.
    /// </summary>
    public async Task ShowTitleKey(LocalizationKeyData roomName, TextureResourceReference textureResource, float yOffest)
    {
        if (roomName != null && !string.IsNullOrEmpty(roomName.InputText))
        {
            GameHelper.SetLocalization(Text_SceneName, roomName);
        }

        if (textureResource != null)
        {
            Sprite cover = null;
            if (textureResource != null)
            {
                // The callback writes `cover`, so the comparison below depends on the load having
                // finished when this await returns.
                await ResourceLibraryHelper.GetResLoad(textureResource, o => cover = o);
            }
            if (Image_SceneImg.sprite == cover)
            {
                return;
            }
            float fadeTime = 0.5f;
            // The first cover ever shown appears with zero fade, because the transition image has
            // not yet held a sprite.
            if (Image_SceneImg_Transition.sprite == null)
            {
                fadeTime = 0f;
            }
            if (Image_SceneMask == null)
            {
                return;
            }
            // The scene image is fitted to the mask's size at full alpha, while the background
            // cover below is fitted to a fixed 202 by 360 at 0.3 alpha.
            CoverFadeAnim(cover, Image_SceneImg_Transition, Image_SceneImg, fadeTime, 1f, Image_SceneMask.rectTransform.sizeDelta);
            var pos = Image_SceneCoverBg.transform.localPosition;
            // The configured vertical offset is applied to both background cover images, so the
            // transition image lines up with the final one.
            pos.y = yOffest;
            Image_SceneCoverBg.transform.localPosition = pos;
            Image_SceneCoverBg_Transition.transform.localPosition = pos;
            CoverFadeAnim(cover, Image_SceneCoverBg_Transition, Image_SceneCoverBg, fadeTime, 0.3f, new Vector2(202, 360));
            // CoverFadeAnim is async void and cannot be awaited, so this waits the same duration
            // before toggling the bottom mask.
            await new WaitForSeconds(fadeTime);

            if (Trans_SceneMaskBottom != null)
            {
                bool isCoverNull = cover == null;
                // The bottom mask is hidden when the loaded cover is null.
                Trans_SceneMaskBottom.gameObject.SetActive(!isCoverNull);
            }
            cover = null;
        }

        MonoSingleton<AvgPresenter>.Instance.SetRoomHistoryInfo(roomName, textureResource);
    }

    /// <summary>
    /// Cross-fades by fading `transition` in with the new sprite while `finalShow` fades out, then
    /// hands the sprite to `finalShow` and clears `transition`. Example: with targetFade 0.3 and
    /// duration 0.5, after half a second `transition` has alpha 0, and `finalShow` shows the new
    /// sprite at alpha 0.3, sized to `adjuest`.
    /// </summary>
    public async void CoverFadeAnim(Sprite cover, Image transition, Image finalShow, float duartion, float targetFade, Vector2 adjuest)
    {
        transition.sprite = cover;
        transition.SetNativeSize();
        GameHelper.AdjustImage(transition, adjuest);
        transition.color = new Color32(255, 255, 255, 0);
        transition.DOFade(targetFade, duartion);
        finalShow.DOFade(0f, duartion);

        await new WaitForSeconds(duartion);
        // Unity's null check here also catches an image destroyed during the wait.
        if (transition == null)
        {
            return;
        }
        transition.color = new Color32(255, 255, 255, 0);
        var tempColor = Color.white;
        tempColor.a = targetFade;
        finalShow.color = tempColor;
        finalShow.sprite = cover;
        finalShow.SetNativeSize();
        GameHelper.AdjustImage(finalShow, adjuest);
    }

    /// <summary>
    /// Shows a localized stage label on the timeline.
    /// </summary>
    public void SetRuleModuleStage(LocalizationKeyData key)
    {
        GameHelper.SetLocalization(Text_TimeTxt, key);
    }

    /// <summary>
    /// Scans only non-default stage triggers in list order. `preIndex` takes the cost of the first
    /// untriggered stage the current points have reached, and the scan stops there. `nextIndex`
    /// takes the cost of the last triggered stage, seen before that, whose cost is not below the
    /// current points.
    /// </summary>
    public void UpdateRuleModuleActionPointShow()
    {
        int preIndex = 0;
        int nextIndex = 0;
        var timeline = BattleHelper.RuleModuleTimelineTriggers;
        for (int i = 0; i < timeline.Count; i++)
        {
            var time = timeline[i];
            if (time is RuleModuleStageTriggerData stage && !stage.IsDefaultStage)
            {
                if ((!BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Contains(time.BaseKey)) 
                    && BattleHelper.Record.CurActionPoint >= time.TriggerActionCost)
                {
                    preIndex = time.TriggerActionCost;
                    break;
                }
                else if (BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Contains(time.BaseKey)
                    && BattleHelper.Record.CurActionPoint <= time.TriggerActionCost)
                {
                    nextIndex = time.TriggerActionCost;
                }
            }
        }

        // Example: with 7 current points, 20 total and only an untriggered stage at cost 5,
        // preIndex is 5 and nextIndex is 0, giving "2/15". With stages [10 triggered, 5
        // untriggered], nextIndex is 10 and then preIndex is 5, giving "2/5". When neither branch
        // applies, the previous text stays.
        if (nextIndex == 0)
        {
            Text_TimeNumTxt.text = $"{BattleHelper.Record.CurActionPoint - preIndex}/{BattleHelper.Record.TotalActionPoint - preIndex}";
        }
        else if (preIndex >= 0 && nextIndex > preIndex)
        {
            Text_TimeNumTxt.text = $"{BattleHelper.Record.CurActionPoint - preIndex}/{nextIndex - preIndex}";
        }
    }

    /// <summary>
    /// Toggles only the content root; the switch animator object is controlled separately.
    /// </summary>
    public void SetActive(bool isShow)
    {
        Anim_Content.gameObject.SetActive(isShow);
    }

    public void UpdateSearchCountShow()
    {
        if (AvgMesh != null)
        {
            AvgMesh.UpdateNodeElementSearchCount();
        }
    }

    public void UpdateButtonElementOptLimitShow()
    {
        if (_avgRuleBtnEles != null)
        {
            // Each button recomputes its own limit display, for example after the scene hero
            // changes.
            _avgRuleBtnEles.ForEach(o => o.FreshOptLimitShow());
        }
    }

    public async Task FreshPanelShow()
    {
        // A mesh room takes precedence over a text room; with no active room or no room entity,
        // nothing is refreshed.
        BattleRoom room = BattleHelper.WorldContent.CurrentActiveRoom;
        if (room != null && room.RoomEntity != null)
        {
            if (room.RoomEntity.MeshRoom != null)
            {
                await FreshPanelInfo(room.RoomEntity.MeshRoom.GetMeshMapConfig());
            }
            else if (room.RoomEntity.TextRoom != null)
            {
                await FreshPanelInfo(room.RoomEntity.TextRoom.GetTextConfig());
            }
        }
    }

    /// <summary>
    /// Only a repeated `true` is skipped; `false` always runs. ShowPanel is not awaited, and it
    /// still ignores a mode equal to the current one.
    /// </summary>
    public void EnterPlayPlotView(bool isPlayPlot)
    {
        if (isPlayPlot && this.IsPlayPlot == isPlayPlot)
        {
            return;
        }
        this.IsPlayPlot = isPlayPlot;
        if (isPlayPlot)
        {
            ShowPanel(EAvgPanelShowType.TextContent);
        }
        else
        {

            // Leaving plot view switches back to the mesh view only in the Rule module; otherwise
            // the panel keeps its current mode.
            if (MonoSingleton<AvgPresenter>.Instance.ModuleType == EModuleType.Rule)
            {
                ShowPanel(EAvgPanelShowType.MeshMap);
            }
        }
    }

    /// <summary>
    /// Each of these three setters writes its animator bool only when the value differs from the
    /// current one.
    /// </summary>
    public void SetPlotState_SelectView(bool isOpen)
    {
        if (Anim_Swtich.GetBool("IsExitOption") != isOpen)
        {
            Anim_Swtich.SetBool("IsExitOption", isOpen);
        }
    }

    public void SetPlotStateView(bool isOpen)
    {
        if (Anim_Swtich.GetBool("IsPlot") != isOpen)
        {
            Anim_Swtich.SetBool("IsPlot", isOpen);
        }
    }

    public void SetSwitchStateView(bool isOpen)
    {
        if (Anim_Swtich.GetBool("IsSwitch") != isOpen)
        {
            Anim_Swtich.SetBool("IsSwitch", isOpen);
        }
    }

    /// <summary>
    /// Fades the text list out only when it has an element, clears it, and then restores full alpha
    /// instantly through a zero-length fade; without that restore, the next content would stay
    /// invisible.
    /// </summary>
    public async Task ClearPanelWithAnim()
    {
        CanvasGroup group = AvgText.ScrollView_Content.GetComponent<CanvasGroup>();
        if (AvgText.IsExitElement)
        {
            group.DOFade(0f, 0.5f);
            await new WaitForSeconds(0.5f);
        }
        ClearAllElement();
        group.DOFade(1f, 0f);
    }

    /// <summary>
    /// Also works after Uninitialize, when AvgText is null, because the tip and the options are
    /// cleared independently of it.
    /// </summary>
    public void ClearAllElement()
    {
        if (AvgText != null)
        {
            AvgText.ClearNowShowTrsInfo();
            AvgText.ClearAllElement();
        }
        CloseDetailTipInfo();
        ClearOptionBtns();
    }

    /// <summary>
    /// Every button goes back to the pool it was allocated from.
    /// </summary>
    public void ClearOptionBtns()
    {
        // The HasInstance check lets this run during teardown, after UIRoot may already be gone.
        if (PrefabSingleton<UIRoot>.HasInstance)
        {
            PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        }
        ScrollView_RuleTxtBtns.gameObject.SetActive(false);
        ScrollView_MapBtns.gameObject.SetActive(false);
        Trans_DetailTip.gameObject.SetActive(false);
        for (int i = 0; i < _avgRuleBtnEles.Count; i++)
        {
            (_isMapOptions ? Pool_MapOptionElement : Pool_RoomOptionElement).Recycle(_avgRuleBtnEles[i].transform);
        }
        _avgRuleBtnEles.Clear();
        // Bumping the counter makes any Show*Options loop still running stop adding buttons.
        _optTimeKey++;
    }

    public void OnOptionClick()
    {
        // Does nothing when no element is held.
        if (_curOptionElement != null)
        {
            _curOptionElement.OnClickElement();
        }
    }

    /// <summary>
    /// Splits a localized global value on '\n' and keeps the non-empty lines; for example
    /// "a\n\nb\n" becomes ["a", "b"]. A '\r' before each '\n' would stay in the kept lines.
    /// </summary>
    private void _GenerateGroup(string contentKey)
    {
        var key = Singleton<LocalizationHandler>.Instance.GetGlobalValue(contentKey, "");
        var lines = key.Split('\n');
        _groupArr.Clear();
        for (int i = 0; i < lines.Length; i++)
        {
            var id = lines[i];
            if (!string.IsNullOrEmpty(id))
            {
                _groupArr.Add(id);
            }
        }
    }

    /// <summary>
    /// Only the matching button is marked selected; passing null deselects them all.
    /// </summary>
    public void ActiveOptElmentSelect(UIAvgOptionElement element)
    {
        for (int i = 0; i < _avgRuleBtnEles.Count; i++)
        {
            _avgRuleBtnEles[i].SetSelectState(_avgRuleBtnEles[i] == element);
        }
    }

    /// <summary>
    /// Cost icons from the previous tip are recycled first. With a null role the tip opens empty
    /// and its position is not updated.
    /// </summary>
    public void ShowNpcDetailTipInfo(Vector3 pos, RoleData role, ERelationState relation)
    {
        // 清空行动力提示
        _actionCostElements.ForEach(o => {
            Pool_ActionCostElement.Recycle(o.transform);
        });
        _actionCostElements.Clear();

        Text_DetailTipName.text = "";
        Text_DetailTipInfo.text = "";
        Trans_DetailTip.gameObject.SetActive(true);
        Trans_AvatarRoot.gameObject.SetActive(true);
        Trans_ActionCost.gameObject.SetActive(false);
        Text_DetailTipInfo.gameObject.SetActive(true);
        if (role != null)
        {
            Text_DetailTipName.text = role.Name;
            Text_DetailTipInfo.text = role.Des;
            Trans_Avatar.gameObject.SetActive(role.HeadIcon != null);
            if (role.HeadIcon != null)
            {
                // Not awaited; the head icon sprite is assigned whenever loading completes.
                ResourceLibraryHelper.GetResLoad(role.HeadIcon, o => Image_HeadIcon.sprite = o);
            }
            ImageSwitch_StateImg.gameObject.SetActive(true);
            // Maps each relation to an image index (Normal 0, Trust 1, Fear 2, Hatred 3); any
            // other value keeps the previously shown image.
            switch (relation)
            {
                case ERelationState.Trust:
                    ImageSwitch_StateImg.SetImage(1);
                    break;
                case ERelationState.Normal:
                    ImageSwitch_StateImg.SetImage(0);
                    break;
                case ERelationState.Fear:
                    ImageSwitch_StateImg.SetImage(2);
                    break;
                case ERelationState.Hatred:
                    ImageSwitch_StateImg.SetImage(3);
                    break;
            }
            FreshDetailTipPos(pos);
        }
    }

    /// <summary>
    /// The info text is hidden when `content` is empty. One cost icon is allocated per action
    /// point, so 3 gives three icons and zero or a negative value gives none and hides the cost
    /// row.
    /// </summary>
    public void ShowButtonDetailTipInfo(Vector3 pos, string name, string content, int actionCost)
    {
        // 清空行动力提示
        _actionCostElements.ForEach(o => {
            Pool_ActionCostElement.Recycle(o.transform);
        });
        _actionCostElements.Clear();

        Text_DetailTipName.text = "";
        Text_DetailTipInfo.text = "";
        Trans_DetailTip.gameObject.SetActive(true);
        Trans_AvatarRoot.gameObject.SetActive(false);
        Text_DetailTipInfo.gameObject.SetActive(!string.IsNullOrEmpty(content));
            
        Text_DetailTipName.text = name;
        Text_DetailTipInfo.text = content;
        Trans_ActionCost.gameObject.SetActive(actionCost > 0);
        if(actionCost > 0)
        {
            for (int i = 0; i < actionCost; i++)
            {
                Image ele = Pool_ActionCostElement.Alloc<Image>();
                _actionCostElements.Add(ele);
            }
        }

        FreshDetailTipPos(pos);
    }

    /// <summary>
    /// Hides the tip and returns its cost icons to their pool.
    /// </summary>
    public void CloseDetailTipInfo()
    {
        Trans_DetailTip.gameObject.SetActive(false);
        _actionCostElements.ForEach(o => {
            Pool_ActionCostElement.Recycle(o.transform);
        });
        _actionCostElements.Clear();
    }

    /// <summary>
    /// The layout is rebuilt at once so that `sizeDelta` reflects the new text and icons before the
    /// size is used.
    /// </summary>
    public void FreshDetailTipPos(Vector3 pos)
    {
        Trans_DetailTip.position = pos;
        RectTransform rect = Trans_DetailTip.GetComponent<RectTransform>();
        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);

        var imageSize = rect.sizeDelta;

        var localAnchor = Vector2.zero;
        // Shifts the tip left by half its width and adds minus its local z, which sets local z to
        // 0; for example, a 300-wide tip moves 150 units left.
        localAnchor.x = imageSize.x * 0.5f * -1;
        Vector3 localPos = Trans_DetailTip.localPosition + new Vector3(localAnchor.x, localAnchor.y, Trans_DetailTip.localPosition.z * -1);
        Trans_DetailTip.localPosition = localPos; 

        // The clamp is applied only when an edge falls outside; otherwise the shifted position
        // stands.
        if (!CheckPosCanDisplay(imageSize, localPos))
        {
            var offset = GetDisplayOffset(imageSize, localPos);
            Trans_DetailTip.localPosition = localPos + offset;
        }
    }

    /// <summary>
    /// Compares the tip's edges, taken as its local position plus or minus half its size, against
    /// plus or minus half of this panel's size. Example: with a 1920 by 1080 panel and a 400-wide
    /// tip at x 800, the right edge is 1000, which is past 960, so this returns false.
    /// </summary>
    public bool CheckPosCanDisplay(Vector2 imageSize, Vector3 localPos)
    {
        RectTransform parentRect = transform as RectTransform;
        var parentSize = parentRect.sizeDelta;
        float parentLeft = parentSize.x * 0.5f * -1;
        float parentRight = parentSize.x * 0.5f;
        float parentUp = parentSize.y * 0.5f;
        float parentDown = parentSize.y * 0.5f * -1;

        float left = localPos.x - imageSize.x * 0.5f;
        float right = localPos.x + imageSize.x * 0.5f;
        float up = localPos.y + imageSize.y * 0.5f;
        float down = localPos.y - imageSize.y * 0.5f;

        if (left < parentLeft)
        {
            return false;
        }
        if (right > parentRight)
        {
            return false;
        }
        if (up > parentUp)
        {
            return false;
        }
        if (down < parentDown)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the shift that brings the offending edge back onto the bound. In the example above,
    /// x is -40. Left takes precedence over right and top over bottom, so a tip larger than the
    /// panel is aligned to the left and top bounds.
    /// </summary>
    public Vector3 GetDisplayOffset(Vector2 imageSize, Vector3 localPos)
    {
        RectTransform parentRect = transform as RectTransform;
        var parentSize = parentRect.sizeDelta;
        float parentLeft = parentSize.x * 0.5f * -1;
        float parentRight = parentSize.x * 0.5f;
        float parentUp = parentSize.y * 0.5f;
        float parentDown = parentSize.y * 0.5f * -1;

        float left = localPos.x - imageSize.x * 0.5f;
        float right = localPos.x + imageSize.x * 0.5f;
        float up = localPos.y + imageSize.y * 0.5f;
        float down = localPos.y - imageSize.y * 0.5f;

        Vector3 offset = Vector3.zero;
        if (left < parentLeft)
        {
            offset.x = Mathf.Abs(left - parentLeft);
        }
        else if (right > parentRight)
        {
            offset.x = -Mathf.Abs(right - parentRight);
        }

        if (up > parentUp)
        {
            offset.y = -Mathf.Abs(up - parentUp);
        }
        else if (down < parentDown)
        {
            offset.y = Mathf.Abs(down - parentDown);
        }
        return offset;
    }

    /// <summary>
    /// Refreshes the timeline markers only for event id 600; other ids are ignored.
    /// </summary>
    public async Task OnActionCostChanged(int eventId, params object[] param)
    {
        if (600 == eventId)
        {
            UpdateTimelineElementsShow();
        }
    }

    /// <summary>
    /// Clears first so a repeated call does not stack markers. The counts come from each pool's
    /// preload amount. Example: with 3 preloaded in each pool, upper markers get 20, 1, 2 and lower
    /// markers get 10, 11, 12.
    /// </summary>
    private void InitTimelineElements()
    {
        ClearTimelineElements();
        for (int i = 0; i < Pool_UpperTimelineElement.PreloadAmount; i++)
        {
            var element = Pool_UpperTimelineElement.Alloc<UITimelineElement>();
            element.Reset();
            if (i == 0)
            {
                element.SetElement(20);
            }
            else
            {
                element.SetElement(i);
            }
            _upperTimelineElement.Add(element);
        }

        for (int i = 0; i < Pool_LowerTimelineElement.PreloadAmount; i++)
        {
            var element = Pool_LowerTimelineElement.Alloc<UITimelineElement>();
            element.Reset();
            element.SetElement(i + 10);
            _lowerTimelineElement.Add(element);
        }
    }

    /// <summary>
    /// Each marker is reset before it goes back to its pool, so a reused marker starts clean.
    /// </summary>
    private void ClearTimelineElements()
    {
        if (_upperTimelineElement != null)
        {
            _upperTimelineElement.ForEach(o => {
                o.Reset();
                Pool_UpperTimelineElement.Recycle(o.transform);
            });
            _upperTimelineElement.Clear();
        }

        if (_lowerTimelineElement != null)
        {
            _lowerTimelineElement.ForEach(o => {
                o.Reset();
                Pool_LowerTimelineElement.Recycle(o.transform);
            });
            _lowerTimelineElement.Clear();
        }
    }

    public void UpdateTimelineElementsShow()
    {
        if (_upperTimelineElement != null)
        {
            _upperTimelineElement.ForEach(o => o.UpdateElementShow());
        }

        if (_lowerTimelineElement != null)
        {
            _lowerTimelineElement.ForEach(o => o.UpdateElementShow());
        }
    }

    /// <summary>
    /// Runs each frame only while the presenter exists and is running, and only in the Rule module:
    /// the timeline is hidden while the plot-state button is shown and shown otherwise. While an
    /// ancestor is inactive, activeInHierarchy stays false, so SetActive(true) is repeated each
    /// frame.
    /// </summary>
    private void Update()
    {
        if (!MonoSingleton<AvgPresenter>.HasInstance || !MonoSingleton<AvgPresenter>.Instance.IsRun)
        {
            return;
        }
        if (MonoSingleton<AvgPresenter>.Instance.ModuleType == EModuleType.Rule)
        {
            if (PrefabSingleton<UISetAndTimeCtrlPanel>.HasInstance && PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.IsShowPlotStateBtn)
            {
                if (Trans_TimeLine.gameObject.activeInHierarchy)
                {
                    Trans_TimeLine.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!Trans_TimeLine.gameObject.activeInHierarchy)
                {
                    Trans_TimeLine.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Binds every reference by its path in the prefab; renaming or moving a child makes Find
    /// return null and the following GetComponent call throw. base.Awake runs last, so all
    /// references are set before it.
    /// </summary>
    protected override void Awake()
    {
        Pool_AvgTextContent = gameObject.transform.Find("Pool_AvgTextContent").GetComponent<FastPrefabPool>();
        Pool_MapContent = gameObject.transform.Find("Pool_MapContent").GetComponent<FastPrefabPool>();
        Pool_ActionCostElement = gameObject.transform.Find("Pool_ActionCostElement").GetComponent<FastPrefabPool>();
        Pool_UpperTimelineElement = gameObject.transform.Find("Pool_UpperTimelineElement").GetComponent<FastPrefabPool>();
        Pool_LowerTimelineElement = gameObject.transform.Find("Pool_LowerTimelineElement").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_SceneMaskBottom = gameObject.transform.Find("Anim_Content/ImageBg/Trans_SceneMaskBottom").GetComponent<Transform>();
        Image_SceneCoverBg = gameObject.transform.Find("Anim_Content/ImageBg/Trans_SceneMaskBottom/Image_SceneCoverBg").GetComponent<Image>();
        Image_SceneCoverBg_Transition = gameObject.transform.Find("Anim_Content/ImageBg/Trans_SceneMaskBottom/Image_SceneCoverBg_Transition").GetComponent<Image>();
        Trans_SceneMaskTop = gameObject.transform.Find("Anim_Content/ImageBg/Trans_SceneMaskBottom/Trans_SceneMaskTop").GetComponent<Transform>();
        Trans_SceneInfo = gameObject.transform.Find("Anim_Content/Trans_SceneInfo").GetComponent<Transform>();
        Image_SceneTitleBg = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Image_SceneTitleBg").GetComponent<Image>();
        Image_SceneBg = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Image_SceneBg").GetComponent<Image>();
        Image_SceneMask = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Image_SceneMask").GetComponent<Image>();
        Image_SceneImg = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Image_SceneMask/Image_SceneImg").GetComponent<Image>();
        Image_SceneImg_Transition = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Image_SceneMask/Image_SceneImg_Transition").GetComponent<Image>();
        Text_SceneName = gameObject.transform.Find("Anim_Content/Trans_SceneInfo/Text_SceneName").GetComponent<Text>();
        Trans_TimeLine = gameObject.transform.Find("Anim_Content/Trans_TimeLine").GetComponent<Transform>();
        Text_TimeTxt = gameObject.transform.Find("Anim_Content/Trans_TimeLine/StagePoint/Text_TimeTxt").GetComponent<Text>();
        Text_TimeNumTxt = gameObject.transform.Find("Anim_Content/Trans_TimeLine/StagePoint/ActionPoint/Text_TimeNumTxt").GetComponent<Text>();
        CanvasGroup_TextContent = gameObject.transform.Find("Anim_Content/CanvasGroup_TextContent").GetComponent<CanvasGroup>();
        CanvasGroup_MeshContent = gameObject.transform.Find("Anim_Content/CanvasGroup_MeshContent").GetComponent<CanvasGroup>();
        Trans_AvgInput = gameObject.transform.Find("Anim_Content/CanvasGroup_MeshContent/Trans_AvgInput").GetComponent<Transform>();
        Trans_InputRule = gameObject.transform.Find("Anim_Content/CanvasGroup_MeshContent/Trans_AvgInput/Trans_InputRule").GetComponent<Transform>();
        Trans_InputNpc = gameObject.transform.Find("Anim_Content/CanvasGroup_MeshContent/Trans_AvgInput/Trans_InputNpc").GetComponent<Transform>();
        Trans_RoomSelect = gameObject.transform.Find("Anim_Content/SelectContent/Trans_RoomSelect").GetComponent<Transform>();
        Pool_RoomOptionElement = gameObject.transform.Find("Anim_Content/SelectContent/Trans_RoomSelect/Pool_RoomOptionElement").GetComponent<FastPrefabPool>();
        ScrollView_RuleTxtBtns = gameObject.transform.Find("Anim_Content/SelectContent/Trans_RoomSelect/ScrollView_RuleTxtBtns").GetComponent<ScrollRect>();
        Trans_MapSelect = gameObject.transform.Find("Anim_Content/SelectContent/Trans_MapSelect").GetComponent<Transform>();
        Pool_MapOptionElement = gameObject.transform.Find("Anim_Content/SelectContent/Trans_MapSelect/Pool_MapOptionElement").GetComponent<FastPrefabPool>();
        ScrollView_MapBtns = gameObject.transform.Find("Anim_Content/SelectContent/Trans_MapSelect/ScrollView_MapBtns").GetComponent<ScrollRect>();
        Trans_DetailTip = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip").GetComponent<Transform>();
        Text_DetailTipInfo = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/Text_DetailTipInfo").GetComponent<Text>();
        Text_DetailTipName = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/NameRoot/Text_DetailTipName").GetComponent<Text>();
        Trans_AvatarRoot = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/Trans_AvatarRoot").GetComponent<Transform>();
        Trans_Avatar = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/Trans_AvatarRoot/Trans_Avatar").GetComponent<Transform>();
        Image_HeadIcon = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/Trans_AvatarRoot/Trans_Avatar/Image_HeadIcon").GetComponent<Image>();
        ImageSwitch_StateImg = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/Trans_AvatarRoot/ImageSwitch_StateImg").GetComponent<UIImageSwitch>();
        Trans_ActionCost = gameObject.transform.Find("Anim_Content/SelectContent/Trans_DetailTip/BG/TitleRoot/Trans_ActionCost").GetComponent<Transform>();
        Anim_Swtich = gameObject.transform.Find("Anim_Swtich").GetComponent<Animator>();
        Trans_Curtain = gameObject.transform.Find("Anim_Swtich/Trans_Curtain").GetComponent<Transform>();
        base.Awake();
    }
}
