/*
 * Runs a panel singleton with two tabs: ending details ("通玄真解") and a history of plot entries
 * ("历史推演"). The Open overloads register the panel with UIRoot and decide which tab buttons show,
 * then fill a list of ending elements. Selecting an ending makes ShowEndingInfo build headings,
 * text and grids from pools. The history tab builds only the newest MaxShowEleCount entries and
 * loads older pages as the user scrolls near the top. Elements go into per-kind lists so that
 * ClearEndingElements and ClearRecordElements can return them to their pools, and Close resets all
 * paging state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIAvgRecordPanel/UIAvgRecordPanel", false)]
[AsyncLoadEnableAttribute(false)]
public class UIAvgRecordPanel : PrefabSingleton<UIAvgRecordPanel>
{
    /// <summary>
    /// Page size for the history view. With more entries than this, only the newest page is built
    /// at first, and each scroll to the top adds up to this many older entries.
    /// </summary>
    public int MaxShowEleCount = 100;

    public bool IsOpen;
    /// <summary>
    /// These four lists hold the ending-detail elements built by the ShowAvg* methods.
    /// ClearEndingElements recycles each of them into its matching pool.
    /// </summary>
    private List<UIAvgRecordTitleElement> _titEles = new List<UIAvgRecordTitleElement>();
    private List<UIAvgRecordTxtElement> _txtEles = new List<UIAvgRecordTxtElement>();
    private List<UIAvgRecordItemGridElement> _itemGirdEles = new List<UIAvgRecordItemGridElement>();
    private List<UIAvgRecordTipGirdElement> _tipGirdEles = new List<UIAvgRecordTipGirdElement>();
    
    /// <summary>
    /// These hold the history elements built by the Show*Element methods. ClearRecordElements
    /// recycles them into their pools.
    /// </summary>
    private List<UIAvgRecordViewTitleElement> _viewTitEles = new List<UIAvgRecordViewTitleElement>();
    private List<UIAvgRecordViewTxtElement> _viewTxtEles = new List<UIAvgRecordViewTxtElement>();
    private List<UIAvgRecordTextureElement> _textureEles = new List<UIAvgRecordTextureElement>();

    /// <summary>
    /// _endingElements has one entry per ending in the left-hand list. _endings is this panel's own
    /// copy of the list given to Open, which OnModuleEndingClick uses to rebuild the tab.
    /// </summary>
    private List<UIModuleEndingElement> _endingElements = new List<UIModuleEndingElement>();
    private List<ModuleEndingData> _endings = new List<ModuleEndingData>();
    // Bumped whenever the ending detail elements are cleared, so an older fill stops adding.
    private int _endingInfoVersion;
    // True while an older history page is being built from a scroll.
    private bool _isLoadingRecordPage;
    /// <summary>
    /// Index of the oldest history entry already built. Entries below it are not shown yet, and 0
    /// means everything is built.
    /// </summary>
    public int UpCreatIndex;
    /// <summary>
    /// True while older history pages remain. While it is true, every Show* method also moves its
    /// new element to first sibling, so new elements stack above the existing ones.
    /// </summary>
    private bool updateShowRecordEnable = false;
    private UIImageSwitch _endingSwitch;   // 通玄真解
    private UIImageSwitch _recordSwitch;    // 历史推演
    private UIImageSwitch _curBtnSwitch; // 当前开启的按钮

    private List<UISelectableLink> _endingLinks = new List<UISelectableLink>();
    public ScrollViewNevigation ModuleNavigation;

    public UINavArea NavArea;
    /// <summary>
    /// When this holds entries, OnClickRecord builds the history from it instead of asking
    /// AvgRecordPresenter. Close sets it back to null.
    /// </summary>
    private List<BasePlotViewData> _plotViewDatas = null;
    /// <summary>
    /// Kept so that OnModuleEndingClick can rebuild the ending tab when _endings is empty.
    /// </summary>
    private List<ModuleExperienceData> _experienceData;

    #region 预设路径 Path: UI/Prefabs/UIAvgRecordPanel/UIAvgRecordPanel.prefab
	/// <summary>
	/// Awake fills these by child path. Renaming or moving a child in the prefab makes
	/// Transform.Find return null, and the GetComponent call then throws.
	/// </summary>
	public FastPrefabPool Pool_Title;
	public FastPrefabPool Pool_Dec;
	public FastPrefabPool Pool_ItemGrid;
	public FastPrefabPool Pool_TipGird;
	public FastPrefabPool Pool_RecordHeroSpeak;
	public FastPrefabPool Pool_RecordNpcSpeak;
	public FastPrefabPool Pool_RecordNormalSpeak;
	public FastPrefabPool Pool_RecordTitle;
	public FastPrefabPool Pool_RecordTxt;
	public FastPrefabPool Pool_RecordTexture;
	public FastPrefabPool Pool_EndingElement;
	public Animator Anim_Content;
	public Transform Trans_Switch;
	public Button Button_MouldeClear;
	public Text Text_ClearTip;
	public Button Button_Record;
	public Text Text_RecordTip;
	public ScrollRect ScrollView_ClearView;
	public ScrollRect ScrollView_RecordView;
	public Button Button_CloseBtn;
	public ScrollRect ScrollView_Ending;

    protected override void Awake()
    {
        Pool_Title = transform.Find("Pool_Title").GetComponent<FastPrefabPool>();
        Pool_Dec = transform.Find("Pool_Dec").GetComponent<FastPrefabPool>();
        Pool_ItemGrid = transform.Find("Pool_ItemGrid").GetComponent<FastPrefabPool>();
        Pool_TipGird = transform.Find("Pool_TipGird").GetComponent<FastPrefabPool>();
        Pool_RecordHeroSpeak = transform.Find("Pool_RecordHeroSpeak").GetComponent<FastPrefabPool>();
        Pool_RecordNpcSpeak = transform.Find("Pool_RecordNpcSpeak").GetComponent<FastPrefabPool>();
        Pool_RecordNormalSpeak = transform.Find("Pool_RecordNormalSpeak").GetComponent<FastPrefabPool>();
        Pool_RecordTitle = transform.Find("Pool_RecordTitle").GetComponent<FastPrefabPool>();
        Pool_RecordTxt = transform.Find("Pool_RecordTxt").GetComponent<FastPrefabPool>();
        Pool_RecordTexture = transform.Find("Pool_RecordTexture").GetComponent<FastPrefabPool>();
        Pool_EndingElement = transform.Find("Pool_EndingElement").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Switch = transform.Find("Anim_Content/Trans_Switch").GetComponent<Transform>();
        Button_MouldeClear = transform.Find("Anim_Content/Button_MouldeClear").GetComponent<Button>();
        Text_ClearTip = transform.Find("Anim_Content/Button_MouldeClear/Text_ClearTip").GetComponent<Text>();
        Button_Record = transform.Find("Anim_Content/Button_Record").GetComponent<Button>();
        Text_RecordTip = transform.Find("Anim_Content/Button_Record/Text_RecordTip").GetComponent<Text>();
        ScrollView_ClearView = transform.Find("Anim_Content/ScrollView_ClearView").GetComponent<ScrollRect>();
        ScrollView_RecordView = transform.Find("Anim_Content/ScrollView_RecordView").GetComponent<ScrollRect>();
        Button_CloseBtn = transform.Find("Anim_Content/Button_CloseBtn").GetComponent<Button>();
        ScrollView_Ending = transform.Find("Anim_Content/ScrollView_Ending").GetComponent<ScrollRect>();
        base.Awake();
    }
    #endregion

    /// <summary>
    /// Hides the content until one of the Open overloads runs, then wires the tab buttons, the
    /// close button and the history scroll listener.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        // 不进行通玄真解及历史推演的初始化
        Anim_Content.gameObject.SetActive(false);
        _endingSwitch = Button_MouldeClear.GetComponent<UIImageSwitch>();
        _recordSwitch = Button_Record.GetComponent<UIImageSwitch>();
        Button_MouldeClear.onClick.AddListener(() =>
        {
            OnModuleEndingClick();
        });
       
        // Every scroll of the history view calls OnScrollValueChange, which loads older pages.
        ScrollView_RecordView.onValueChanged.AddListener(OnScrollValueChange);
        Button_Record.onClick.AddListener(OnClickRecord);
        Button_CloseBtn.onClick.AddListener(OnClickClose);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }

    /// <summary>
    /// Closes the detail tip panel as well, so no tip stays on screen after this panel closes.
    /// </summary>
    public void OnKeyDownEscape()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        Close();
    }

    /// <summary>
    /// Ending-only mode, with both tab buttons hidden. The entries are copied into _endings, so
    /// later changes to the caller's list do not reach this panel.
    /// </summary>
    public void Open(List<ModuleEndingData> endings)
    {
        IsOpen = true;
        Button_MouldeClear.gameObject.SetActive(false);
        Button_Record.gameObject.SetActive(false);
        // 添加置顶处理
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        _endings.Clear();
        _endings.AddRange(endings);
        
        InitEndingsInfo(endings);
    }
    /// <summary>
    /// Experience mode. The tab buttons stay visible only when there are history entries. With an
    /// empty or null historyDatas, _plotViewDatas keeps its previous value, which is null after a
    /// Close.
    /// </summary>
    public void Open(List<ModuleExperienceData> endings, List<BasePlotViewData> historyDatas)
    {
        IsOpen = true;
        Button_MouldeClear.gameObject.SetActive(true);
        Button_Record.gameObject.SetActive(true);
        // 添加置顶处理
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        if (historyDatas != null && historyDatas.Count > 0)
        {
            _plotViewDatas = historyDatas;
        }
        else
        {
            Button_MouldeClear.gameObject.SetActive(false);
            Button_Record.gameObject.SetActive(false);
        }
        _experienceData = endings;
        // The experience overload of InitEndingsInfo clears _endings, so OnModuleEndingClick falls
        // back to _experienceData.
        InitEndingsInfo(endings);
    }
    /// <summary>
    /// Shows the panel without touching the ending list or the detail area.
    /// </summary>
    public void Open()
    {
        IsOpen = true;
        // 添加置顶处理，模组通关界面只有通玄真解
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Button_MouldeClear.gameObject.SetActive(false);
        Button_Record.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(true);
    }
    /// <summary>
    /// Resets the paging fields, so a new Open starts from the newest page. ClearEndingElements
    /// also bumps _endingInfoVersion, which stops any ShowEndingInfo still awaiting.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        updateShowRecordEnable = false;
        _isLoadingRecordPage = false;
        UpCreatIndex = 0;
        _plotViewDatas = null;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
        _experienceData = null;
        ClearEndingElements();
        ClearRecordElements();
    }

    /// <summary>
    /// Clears the history elements and switches back to the ending tab. It then rebuilds the list
    /// from _endings when that has entries, and from _experienceData otherwise.
    /// </summary>
    public void OnModuleEndingClick()
    {
        ClearRecordElements();
        _ActiveEndingInfo();
        if (_endings != null && _endings.Count > 0)
        {
            InitEndingsInfo(_endings);
        }
        else if (_experienceData!= null)
        {  
            InitEndingsInfo(_experienceData);
        }
    }

    /// <summary>
    /// Swaps the tab highlight: the previous button's image goes back to 0 and the ending button
    /// gets image 1. The label colours swap, and only the ending scroll view stays active.
    /// </summary>
    private void _ActiveEndingInfo()
    {
        if (_curBtnSwitch != null)
        {
            _curBtnSwitch.SetImage(0);
        }
        _curBtnSwitch = _endingSwitch;
        _curBtnSwitch.SetImage(1);
        Text_ClearTip.color = Color.black;
        Text_RecordTip.color = Color.white;
        ScrollView_ClearView.gameObject.SetActive(true);
        ScrollView_RecordView.gameObject.SetActive(false);
    }
    /// <summary>
    /// Mirror of _ActiveEndingInfo for the history tab.
    /// </summary>
    private void _ActiveRecordInfo()
    {
        if (_curBtnSwitch != null)
        {
            _curBtnSwitch.SetImage(0);
        }
        _curBtnSwitch = _recordSwitch;
        _curBtnSwitch.SetImage(1);
        Text_ClearTip.color = Color.white;
        Text_RecordTip.color = Color.black;
        ScrollView_ClearView.gameObject.SetActive(false);
        ScrollView_RecordView.gameObject.SetActive(true);
    }
    #region 页签状态点击

    // 结局分支界面点击
    public void OnClickEnding(List<ModuleEndingData> list)
    {
        _ActiveEndingInfo();
        Open(list);
    }
    // 体验场
    public void OnClickEnding(List<ModuleExperienceData> list, List<BasePlotViewData> historyDatas)
    {
        _ActiveEndingInfo();
        Open(list,historyDatas);
    }
    // 历史推演
    public async void OnClickRecord()
    {
        if (BattleHelper.MapContent == null)
        {
            return; 
        }
        if (!Singleton<GameWorld>.HasInstance)
        {
            if (_plotViewDatas == null || _plotViewDatas.Count <=0)
            {
                return;
            }
        }
        ClearRecordElements();
        _ActiveRecordInfo();

        if (_plotViewDatas != null && _plotViewDatas.Count > 0)
        {
            await ShowRecordInfo(_plotViewDatas);
        }
        else
        {
           await AvgRecordPresenter.Instance.ShowRecordInfo();
        }
        // 强制定位底端
        ScrollView_RecordView.DOVerticalNormalizedPos(0, 0);
    }

    public void OnClickClose()
    {
        // 没有通关的时候点击关闭按钮直接回到游戏内
        AvgRecordPresenter.Instance.Close();
    }

    /// <summary>
    /// Leaves an empty list rather than null. OnClickRecord then uses AvgRecordPresenter (when a
    /// GameWorld exists), and CheckCanCreatNewPage returns false.
    /// </summary>
    public void ClearPlotViewDats()
    {
        _plotViewDatas = new List<BasePlotViewData>();
    }

    #endregion
    #region 通玄推演展示

    // 通玄真解结局展示动态设置
    public async void ShowEndingInfo(ModuleEndingData clearData)
    {
        ModuleNavigation.ClearLink();
        ClearEndingElements();
        int version = _endingInfoVersion;
        if (clearData.NameKeyData != null && !string.IsNullOrEmpty(clearData.NameKeyData.InputText))
        {
            await ShowAvgRecordTitEle(clearData.NameKeyData);
            if (version != _endingInfoVersion) return;
        }
        // The localized key list takes priority. The plain string list is used only when the key
        // list is null.
        if (clearData.DesKeyDataList != null)
        {
            await ShowAvgRecordTxtEle(clearData.DesKeyDataList);
            if (version != _endingInfoVersion) return;
        }
        else if (clearData.DesList != null)
        {
            await ShowAvgRecordTxtEle(clearData.DesList);
            if (version != _endingInfoVersion) return;
        }
        if (clearData.MythologiyList != null && clearData.MythologiyList.Count > 0)
        {
            // Each section heading is a literal passed as InputText, and a section appears only
            // when its list has at least one entry.
            await ShowAvgRecordTitEle(new LocalizationGlobalKeyData() { InputText = "获取神话物品" });
            if (version != _endingInfoVersion) return;
            await ShowAvgRecordItemGird(clearData.MythologiyList);
            if (version != _endingInfoVersion) return;
        }

        if (clearData.TraitList != null && clearData.TraitList.Count > 0)
        {
            await ShowAvgRecordTitEle(new LocalizationGlobalKeyData() { InputText = "获取特质" });
            if (version != _endingInfoVersion) return;
            await ShowAvgTipGird(clearData.TraitList, EAvgRecordTipMode.Trait);
            if (version != _endingInfoVersion) return;
        }

        if (clearData.HighLightList != null && clearData.HighLightList.Count > 0)
        {
            await ShowAvgRecordTitEle(new LocalizationGlobalKeyData() { InputText = "高光时刻" });
            if (version != _endingInfoVersion) return;
            await ShowAvgTipGird(clearData.HighLightList, EAvgRecordTipMode.Achieve);
            if (version != _endingInfoVersion) return;
        }
        if (clearData.ClueList != null && clearData.ClueList.Count > 0)
        {
            await ShowAvgRecordTitEle(new LocalizationGlobalKeyData(){InputText = "获取成就"});
            if (version != _endingInfoVersion) return;
            await ShowAvgClueGird(clearData.ClueList);
            if (version != _endingInfoVersion) return;
        }

        if (clearData.GetMagicList != null && clearData.GetMagicList.Count > 0)
        {
            await ShowAvgRecordTitEle(new LocalizationGlobalKeyData(){InputText = "获得法术"});
            if (version != _endingInfoVersion) return;
            await ShowAvgMagicGird(clearData.GetMagicList);
        }
    }

    /// <summary>
    /// 结局分支展示
    /// </summary>
    /// <param name="moduleEndings"></param>
    public void InitEndingsInfo(List<ModuleEndingData> moduleEndings)
    {
        NavArea.Clear();
        _endingLinks.Clear();
        _endingElements.ForEach(o => Pool_EndingElement.Recycle(o.transform));
        _endingElements.Clear();
        for (int i = 0; i < moduleEndings.Count; i++)
        {
            UIModuleEndingElement tmpEle = Pool_EndingElement.Alloc<UIModuleEndingElement>();
            var link = tmpEle.GetComponent<UISelectableLink>();
            tmpEle.Fresh(moduleEndings[i], ActiveEndingElmentFrame, (o) =>
            {
                ShowEndingInfo(o);
            }, ScrollView_Ending);
            _endingLinks.Add(link);
            _endingElements.Add(tmpEle);
            _AddNavLink(tmpEle.gameObject);
        }

        // 默认初始状态
        if (moduleEndings.Count != 0)
        {
            // The first ending is selected by default and its details are built right away.
            _endingElements[0].Select();
            ShowEndingInfo(moduleEndings[0]);
        }
    }
    /// <summary>
    /// for游戏通关数据结局分界面初始展示
    /// </summary>
    /// <param name="roleEndings"></param>
    public void InitEndingsInfo(List<ModuleExperienceData> roleEndings)
    {
        _endings.Clear();
        List<ModuleEndingData> moduleEndings = new List<ModuleEndingData>();
        for (int b = 0; b < roleEndings.Count; b++)
        {
            var clearData = roleEndings[b];
            var data = new ModuleEndingData();
            data.Create(clearData.Data.EndingKey, clearData.Data.NameKeyData, clearData.Data.DesKeyDataList, clearData.Data.SpacePoint
            , clearData.Data.MythologiyList, clearData.Data.ItemPoint, clearData.Data.ClueList
            , clearData.Data.HighLightList, clearData.Data.TraitList, clearData.ModuleKey, 0, clearData.Data.GreatOldOnesList
            , clearData.Data.IsReal, clearData.Data.GetMagicList);
            moduleEndings.Add(data);
        }
        InitEndingsInfo(moduleEndings);
    }
    #endregion
    
    #region 历史推演展示

    //游戏通关数据历史推演初始展示
    public async Task ShowRecordInfo(List<BasePlotViewData> viewDatas)
    {
        if (viewDatas == null || viewDatas.Count <=0)
        {
            return; 
        }
        
        _endingElements.ForEach(o => Pool_EndingElement.Recycle(o.transform));
        _endingElements.Clear();
        
        _plotViewDatas = viewDatas;
        updateShowRecordEnable = false;
        
        // A count of exactly MaxShowEleCount is not paged.
        if (viewDatas.Count > MaxShowEleCount)
        {
            updateShowRecordEnable = true;
            // 倒序展示剧情 用于初始化view
            for (int i = viewDatas.Count - 1; i >= viewDatas.Count - MaxShowEleCount; i--)
            {
                var tmpMapPlotData = viewDatas[i];
                if (tmpMapPlotData != null)
                {
                    await _ShowDataToUI(tmpMapPlotData);
                }
            }
            UpCreatIndex = viewDatas.Count - MaxShowEleCount;
        }
        else
        {
            // Paging is off, so elements are appended in data order, oldest at the top.
            for (int i = 0; i < viewDatas.Count; i++)
            {
                var tmpMapPlotData = viewDatas[i];
                if (tmpMapPlotData != null)
                {
                    await _ShowDataToUI(tmpMapPlotData);
                }
            }
            updateShowRecordEnable = false;
        }
    }

    /// <summary>
    /// The type checks run in order and the first match wins, so a value matching several patterns
    /// takes the earliest branch. Data of none of these types adds no element.
    /// </summary>
    private async Task _ShowDataToUI(BasePlotViewData showData)
    {
        if (showData is RoleDialogData roleSpeak)
        {
            await ShowRoleSpeakEle(roleSpeak);
        }
        else if (showData is TextContentNarratorPlotViewData narrator)
        {
            await ShowTxtElement(narrator);
        }
        else if (showData is TextContentOtherPlotViewData other)
        {
            await ShowOtherTxtElement(other);
        }
        else if (showData is TextContentPlotViewData content)
        {
            await ShowTxtElement(content);
        }
        else if (showData is TextParamTitlePlotViewData titleParam)
        {
            await ShowTitleElement(titleParam);
        }
        else if (showData is TextParamPlotViewData textParam)
        {
            await ShowTxtElement(textParam);
        }
    }

    /// <summary>
    /// Loads an older page once the view is scrolled above 0.95, near the top. _isLoadingRecordPage
    /// blocks re-entry, because this async handler keeps getting scroll events while the page
    /// builds.
    /// </summary>
    public async void OnScrollValueChange(Vector2 scrollNormal)
    {
        if (updateShowRecordEnable)
        {
            if (scrollNormal.y > 0.95f)
            {
                if (!_isLoadingRecordPage && CheckCanCreatNewPage())
                {
                    _isLoadingRecordPage = true;
                    // 底部展示区域高度
                    var endViewHeight = ScrollView_RecordView.viewport.rect.height;
                    // 内容区域高度
                    var endHeight = ScrollView_RecordView.content.rect.height;
                    // Measured before the new elements are added. It is the content-height offset
                    // of the current position, used afterwards to compute the new scroll position.
                    var endPos = endHeight * scrollNormal.y;
                    // With UpCreatIndex 150 and a page of 100, this builds 149 down to 50 and sets
                    // UpCreatIndex to 50. On the next call 50 - 100 is not positive, so the else
                    // branch builds 49 down to 0.
                    if (UpCreatIndex - MaxShowEleCount > 0)
                    {
                        int temp = UpCreatIndex - MaxShowEleCount;
                        for (int i = UpCreatIndex - 1; i >= temp; i--)
                        {
                            var tmpMapPlotData = _plotViewDatas[i];
                            if (tmpMapPlotData != null)
                            {
                                await _ShowDataToUI(tmpMapPlotData);
                            }
                        }
                        
                        UpCreatIndex = temp;
                    }
                    else
                    {
                        for (int i = UpCreatIndex - 1; i >= 0; i--)
                        {
                            var tmpMapPlotData = _plotViewDatas[i];
                            if (tmpMapPlotData != null)
                            {
                                await _ShowDataToUI(tmpMapPlotData);
                            }
                        }
                        UpCreatIndex = 0;
                        // Cleared only after the loop, so the last page is still inserted above
                        // the existing elements.
                        updateShowRecordEnable = false;
                    }
                    
                    // Waits for the end of the frame so the content height reflects the new
                    // elements.
                    await new WaitForEndOfFrame();
                    // 强制定位 保持结尾位置不变
                    endHeight = ScrollView_RecordView.content.rect.height;
                    // Example: viewport 500, old height 3000, y 0.96 gives endPos 2880. With a new
                    // height of 6000 the position becomes 1 - (6000 - 2880) / (6000 - 500), about
                    // 0.43.
                    var endHeightScroll = 1 - (endHeight - endPos) / (endHeight - endViewHeight);
                    ScrollView_RecordView.DOVerticalNormalizedPos(endHeightScroll, 0); 
                    _isLoadingRecordPage = false;
                }
            }
        }
    }
    
    /// <summary>
    /// True only when history entries exist and some older ones are not built yet.
    /// </summary>
    public bool CheckCanCreatNewPage()
    {
        if (_plotViewDatas == null || _plotViewDatas.Count <= 0)
        {
            return false;
        }
        if (UpCreatIndex > 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 通关推演动态创建 ***

    /// <summary>
    /// Paging is off while ending details are built, so headings and text are appended in call
    /// order. These awaits complete at once because the body awaits nothing.
    /// </summary>
    public async Task ShowAvgRecordTitEle(LocalizationKeyData titleKey)
    {
        var tmpTitEle = Pool_Title.Alloc<UIAvgRecordTitleElement>();
        if (updateShowRecordEnable)
        {
            tmpTitEle.transform.SetAsFirstSibling();
        }
        tmpTitEle.Fresh(titleKey);
        _titEles.Add(tmpTitEle);
    }

    public async Task ShowAvgRecordTitEle(string titleKey)
    {
        var tmpTitEle = Pool_Title.Alloc<UIAvgRecordTitleElement>();
        if (updateShowRecordEnable)
        {
            tmpTitEle.transform.SetAsFirstSibling();
        }
        tmpTitEle.Fresh(titleKey);
        _titEles.Add(tmpTitEle);
    }

    /// <summary>
    /// Receives _AddNavLink so that links inside the text register with ModuleNavigation.
    /// </summary>
    public async Task ShowAvgRecordTxtEle(List<LocalizationKeyData> desList)
    {
        var tmpTxtEle = Pool_Dec.Alloc<UIAvgRecordTxtElement>();
        if (updateShowRecordEnable)
        {
            tmpTxtEle.transform.SetAsFirstSibling();
        }
        tmpTxtEle.Fresh(desList, _AddNavLink);
        _txtEles.Add(tmpTxtEle);
    }

    public async Task ShowAvgRecordTxtEle(List<string> desList)
    {
        var tmpTxtEle = Pool_Dec.Alloc<UIAvgRecordTxtElement>();
        if (updateShowRecordEnable)
        {
            tmpTxtEle.transform.SetAsFirstSibling();
        }
        tmpTxtEle.Fresh(desList, _AddNavLink);
        _txtEles.Add(tmpTxtEle);
    }

    /// <summary>
    /// Callback handed to elements so that their selectable objects join ModuleNavigation, which
    /// ShowEndingInfo clears before each rebuild.
    /// </summary>
    private void _AddNavLink(GameObject gameObject)
    {
        ModuleNavigation.AddLink(gameObject);
    }

    /// <summary>
    /// The grid is added to _itemGirdEles only after its Fresh completes.
    /// </summary>
    public async Task ShowAvgRecordItemGird(List<int> itemData)
    {
        var tmpItemGirdEle = Pool_ItemGrid.Alloc<UIAvgRecordItemGridElement>();
        if (updateShowRecordEnable)
        {
            tmpItemGirdEle.transform.SetAsFirstSibling();
        }
        await tmpItemGirdEle.Fresh(itemData, _AddNavLink);
        _itemGirdEles.Add(tmpItemGirdEle);
    }

    /// <summary>
    /// Traits and highlights share the tip grid pool, told apart by recordTipMode. Clue and magic
    /// grids below use the same pool and list.
    /// </summary>
    public async Task ShowAvgTipGird(List<int> dataIds, EAvgRecordTipMode recordTipMode)
    {
        var tmpTipGird = Pool_TipGird.Alloc<UIAvgRecordTipGirdElement>();
        if (updateShowRecordEnable)
        {
            tmpTipGird.transform.SetAsFirstSibling();
        }
        await tmpTipGird.Fresh(dataIds, recordTipMode, _AddNavLink);
        _tipGirdEles.Add(tmpTipGird);
    }
    public async Task ShowAvgClueGird(List<GetClueRecord> clueRecords)
    {
        var tmpTipGird = Pool_TipGird.Alloc<UIAvgRecordTipGirdElement>();
        if (updateShowRecordEnable)
        {
            tmpTipGird.transform.SetAsFirstSibling();
        }
        await tmpTipGird.Fresh(clueRecords, _AddNavLink);
        _tipGirdEles.Add(tmpTipGird);
    }
    
    public async Task ShowAvgMagicGird(List<int> magics)
    {
        var tmpTipGird = Pool_TipGird.Alloc<UIAvgRecordTipGirdElement>();
        if (updateShowRecordEnable)
        {
            tmpTipGird.transform.SetAsFirstSibling();
        }
        await tmpTipGird.Fresh(magics, _AddNavLink);
        _tipGirdEles.Add(tmpTipGird);
    }
    #endregion

    #region 历史推演动态创建 ***

    /// <summary>
    /// Formats the entry as "name:" then a line break and the spoken text. The element is added to
    /// _viewTxtEles before Fresh is awaited, so ClearRecordElements can recycle it even while it is
    /// still filling.
    /// </summary>
    public async Task ShowRoleSpeakEle(RoleDialogData roleDialog)
    {
        string value = $"{roleDialog.GetNameValue()}:\n{roleDialog.GetValue()}";
        var txtEle = Pool_RecordTxt.Alloc<UIAvgRecordViewTxtElement>();
        if (updateShowRecordEnable)
        {
            txtEle.transform.SetAsFirstSibling();
        }
        _viewTxtEles.Add(txtEle);
        await txtEle.Fresh(value);
    }
    public async Task ShowTitleElement(TextParamTitlePlotViewData textParamData)
    {
        var titleEle = Pool_RecordTitle.Alloc<UIAvgRecordViewTitleElement>();
        if (updateShowRecordEnable)
        {
            titleEle.transform.SetAsFirstSibling();
        }
        string content = textParamData.GetValue();
        _viewTitEles.Add(titleEle);
        await titleEle.Fresh(content);
    }
    /// <summary>
    /// Prefixes the localized narrator label. The "|" replacement runs on the whole string, label
    /// included.
    /// </summary>
    public async Task ShowTxtElement(TextParamPlotViewData textParamData)
    {
        var txtEle = Pool_RecordTxt.Alloc<UIAvgRecordViewTxtElement>();
        if (updateShowRecordEnable)
        {
            txtEle.transform.SetAsFirstSibling();
        }
        string content = textParamData.GetValue();
        
        string value = Singleton<LocalizationHandler>.Instance.GetGlobalValue("文字团记录旁白") + ":\n" + content;
        _viewTxtEles.Add(txtEle);
        value = value.Replace("|","\n");
        await txtEle.Fresh(value);
    }
    /// <summary>
    /// Same layout as the TextParamPlotViewData overload, for content-based plot entries.
    /// </summary>
    public async Task ShowTxtElement(TextContentPlotViewData textContentPlot)
    {
        var txtEle = Pool_RecordTxt.Alloc<UIAvgRecordViewTxtElement>();
        if (updateShowRecordEnable)
        {
            txtEle.transform.SetAsFirstSibling();
        }
        string content = textContentPlot.GetValue();
        string value = Singleton<LocalizationHandler>.Instance.GetGlobalValue("文字团记录旁白") + ":\n" + content;
        _viewTxtEles.Add(txtEle);
        value = value.Replace("|","\n");
        await txtEle.Fresh(value);
    }

    /// <summary>
    /// The switch picks a label and decides convertChar. Only the default case sets convertChar, so
    /// "|" becomes a line break only for plot types other than the three listed.
    /// </summary>
    public async Task ShowOtherTxtElement(TextContentOtherPlotViewData otherPlot)
    {
        var txtEle = Pool_RecordTxt.Alloc<UIAvgRecordViewTxtElement>();
        if (updateShowRecordEnable)
        {
            txtEle.transform.SetAsFirstSibling();
        }
        string content = otherPlot.GetValue();
        string recordWho = string.Empty;
        bool convertChar = false;
        switch (otherPlot.PlotType)
        {
            case ETextPlotType.BlackScreen:
                recordWho = "全屏信息";
                break;
            case ETextPlotType.StorySwitch:
                recordWho = "剧情过渡";
                break;
            case ETextPlotType.MapEvent:
                recordWho = "事件选择";
                break;
            default:
                recordWho = "文字团记录旁白";
                convertChar = true;
                break;
        }

        // The label is reassigned here, so every plot type shows the narrator label.
        recordWho = "文字团记录旁白";
        string value = Singleton<LocalizationHandler>.Instance.GetGlobalValue(recordWho) + ":\n" + content;
        _viewTxtEles.Add(txtEle);
        if (convertChar)
        {
            value = value.Replace("|","\n");
        }
        await txtEle.Fresh(value);
    }
    #endregion

    /// <summary>
    /// 清除模组内部底端动态UI
    /// </summary>
    public void ClearEndingElements()
    {
        _endingInfoVersion++;
        for (int i = 0; i < _titEles.Count; i++)
        {
            Pool_Title.Recycle(_titEles[i].transform);
        }
        _titEles.Clear();
		
        for (int i = 0; i < _txtEles.Count; i++)
        {
            _txtEles[i].Clear();
            Pool_Dec.Recycle(_txtEles[i].transform);
        }
        _txtEles.Clear();
		
        for (int i = 0; i < _itemGirdEles.Count; i++)
        {
            Pool_ItemGrid.Recycle(_itemGirdEles[i].transform);
        }
        _itemGirdEles.Clear();
        
        for (int i = 0; i < _tipGirdEles.Count; i++)
        {
            Pool_TipGird.Recycle(_tipGirdEles[i].transform);
        }
        _tipGirdEles.Clear();

    }
    /// <summary>
    /// Only returns the elements to their pools. The paging fields stay as they are; Close and
    /// ShowRecordInfo reset them.
    /// </summary>
    public void ClearRecordElements()
    {
        for (int i = 0; i < _viewTitEles.Count; i++)
        {
            Pool_RecordTitle.Recycle(_viewTitEles[i].transform);
        }
        _viewTitEles.Clear();
		
        for (int i = 0; i < _viewTxtEles.Count; i++)
        {
            Pool_RecordTxt.Recycle(_viewTxtEles[i].transform);
        }
        _viewTxtEles.Clear();
        
        for (int i = 0; i < _textureEles.Count; i++)
        {
            Pool_RecordTexture.Recycle(_textureEles[i].transform);
        }
        _textureEles.Clear();

    }

    /// <summary>
    /// Compares by reference, so exactly the given element shows its frame and all others hide
    /// theirs.
    /// </summary>
    public void ActiveEndingElmentFrame(UIModuleEndingElement element)
    {
        for (int i = 0; i < _endingElements.Count; i++)
        {
            _endingElements[i].ActiveFrame(_endingElements[i] == element);
        }
    }
	
    #region ScrollView的滚轮定位切换

    public void ScrollUp()
    {
        _OnScrollMove(true);
    }

    public void ScrollDown()
    {
        _OnScrollMove(false);
    }

    /// <summary>
    /// Steps of ±0.2 are passed to UIHelper.OnScrollRectMove, and only the history view moves.
    /// </summary>
    private void _OnScrollMove(bool up)
    {
        float y = up ? 0.2f : -0.2f;
        UIHelper.OnScrollRectMove(ScrollView_RecordView, y);
    }

    #endregion
    /// <summary>
    /// Runs every frame. The switch area shows only while both tab buttons are active in the
    /// hierarchy.
    /// </summary>
    private void Update()
    {
        Trans_Switch.gameObject.SetActive(Button_MouldeClear.gameObject.activeInHierarchy && Button_Record.gameObject.activeInHierarchy);
    }
}
