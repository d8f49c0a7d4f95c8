/*
 * Drives a two-tab panel: one tab pages through collected clues grouped by stage, and the other
 * lists task chains with a detail pane for the chosen chain's nodes. Open sets the mode and the
 * data source. FreshClue then joins the player's clue records with the config lists into ShowData
 * groups, ConvertData sorts them by config order, and FreshView renders the current page of groups
 * from pooled elements. FreshTaskChain builds the chain list separately, and the arrow buttons
 * move _currentGroupIndex and re-render. Close recycles the pooled views, empties every per-open
 * list and resets the page, so each Open rebuilds from scratch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MOD;

[ResourceConfig("UI/Prefabs/UICluePanel/UICluePanel")]
[AsyncLoadEnable(false)]
public class UICluePanel : PrefabSingleton<UICluePanel>
{
    /// <summary>
    /// Guards Open and Close so that each runs its body only once per open/close cycle. It is set
    /// at the end of Open, only after a current module was found.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// 是否展示全部数据
    /// </summary>
    public bool IsAll;

    /// <summary>
    /// Copied from the world's RecordSign during a Rule-mode FreshClue and cleared in Close.
    /// FreshClue appends with AddRange, so the list only stays free of duplicates if Close runs
    /// between two fills.
    /// </summary>
    public List<RuleModuleClueConfig> RuleModuleClueConfigs = new List<RuleModuleClueConfig>();

    public List<RuleModuleClueClassify> RuleModuleClueClassifyConfigs = new List<RuleModuleClueClassify>();

    /// <summary>
    /// Chapter-mode stage configs, filled and cleared like the Rule lists. ConvertData may write a
    /// placeholder key into entries that have an empty ClassifyKey.
    /// </summary>
    public List<RuleModuleClueClassify> ChaptClueClassifies = new List<RuleModuleClueClassify>();

    public List<TrackClueConfig> ChaptClueConfigs = new List<TrackClueConfig>();
    /// <summary>
    /// One horizontal group per clue stage, each holding that stage's vertical clue entries.
    /// ConvertData replaces this list with a sorted copy, and FreshView reads its IsActive flags to
    /// decide which groups to draw.
    /// </summary>
    public List<UIClueHorizontalElementData> ShowData = new List<UIClueHorizontalElementData>();


    /// <summary>
    /// Zero-based page number into ShowData. With 3 groups per page, index 1 covers groups 3 to 5.
    /// </summary>
    private int                              _currentGroupIndex = 0;
    
    /// <summary>
    /// Horizontal elements taken from Pool_HorizontalPool for the page now shown. ClearElementCache
    /// resets them and hands them back before each redraw.
    /// </summary>
    private List<UIClueHorizontalElement> _cacheList = new();

    /// <summary>
    /// Navigation area whose selection OnTaskChainSwitch clears before it flips the filter.
    /// </summary>
    public UINavArea TaskNavArea;

    public FastPrefabPool Pool_HorizontalPool;
    public FastPrefabPool Pool_Task;
    public FastPrefabPool Pool_TaskDes;

    public Animator Anim_Content;
    public Image Image_BG_Common;
    public Transform Trans_Clue;
    public Transform Trans_Content;
    public Transform Trans_Arrows;
    public Button Button_LeftArrow;
    public Image Image_LeftArrowFrame;
    public Button Button_RightArrow;
    public Image Image_RightArrowFrame;


    public Transform Trans_TaskChain;

    public ScrollRect ScrollView_TaskChain;

    public Toggle Toggle_Filter;

    public Text Text_TaskTitle;

    public ScrollRect ScrollView_TaskDes;

    public Button Button_Close;

    public Button Button_Menu;

    public Button Button_TaskChain;

    public Transform Trans_TaskChainSelected;

    public Transform Trans_TaskChainUnSelected;

    public Button Button_Clue;

    public Transform Trans_ClueSelected;

    public Transform Trans_ClueUnSelected;

    public List<UITaskChainElement>   TaskChainElementList   = new();

    public List<UITaskDetailsElement> TaskDetailsElementList = new();


    /// <summary>
    /// Chooses the data path in FreshClue and ConvertData. Rule reads the module's rule clue
    /// records, and every other value reads chapter ClueRecords.
    /// </summary>
    private EModuleType _eModuleType = EModuleType.Rule;

    /// <summary>
    /// 每组显示的item数量
    /// </summary>
    private int _itemsPerGroup = 3;

    protected override void Awake()
    {
        // Every path here must exist in the prefab hierarchy. Transform.Find returns null for a
        // missing child, and the GetComponent call chained onto it then throws.
        Pool_HorizontalPool       = gameObject.transform.Find("Pool_HorizontalPool").GetComponent<FastPrefabPool>();
        Pool_Task                 = gameObject.transform.Find("Pool_Task").GetComponent<FastPrefabPool>();
        Pool_TaskDes              = gameObject.transform.Find("Pool_TaskDes").GetComponent<FastPrefabPool>();
        Anim_Content              = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Common           = gameObject.transform.Find("Anim_Content/Image_BG_Common").GetComponent<Image>();
        Trans_Clue                = gameObject.transform.Find("Anim_Content/Trans_Clue").GetComponent<Transform>();
        Trans_Content             = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Content").GetComponent<Transform>();
        Trans_Arrows              = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Arrows").GetComponent<Transform>();
        Button_LeftArrow          = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Arrows/Button_LeftArrow").GetComponent<Button>();
        Image_LeftArrowFrame      = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Arrows/Button_LeftArrow/Image_LeftArrowFrame").GetComponent<Image>();
        Button_RightArrow         = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Arrows/Button_RightArrow").GetComponent<Button>();
        Image_RightArrowFrame     = gameObject.transform.Find("Anim_Content/Trans_Clue/Trans_Arrows/Button_RightArrow/Image_RightArrowFrame").GetComponent<Image>();
        Trans_TaskChain           = gameObject.transform.Find("Anim_Content/Trans_TaskChain").GetComponent<Transform>();
        ScrollView_TaskChain      = gameObject.transform.Find("Anim_Content/Trans_TaskChain/Left/ScrollView_TaskChain").GetComponent<ScrollRect>();
        Toggle_Filter             = gameObject.transform.Find("Anim_Content/Trans_TaskChain/Left/Filter/Toggle_Filter").GetComponent<Toggle>();
        Text_TaskTitle            = gameObject.transform.Find("Anim_Content/Trans_TaskChain/Right/Text_TaskTitle").GetComponent<Text>();
        ScrollView_TaskDes        = gameObject.transform.Find("Anim_Content/Trans_TaskChain/Right/ScrollView_TaskDes").GetComponent<ScrollRect>();
        Button_Close              = gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
        Button_Menu               = gameObject.transform.Find("Anim_Content/Button_Menu").GetComponent<Button>();
        Button_TaskChain          = gameObject.transform.Find("Anim_Content/SwitchButton/Button_TaskChain").GetComponent<Button>();
        Trans_TaskChainSelected   = gameObject.transform.Find("Anim_Content/SwitchButton/Button_TaskChain/Trans_TaskChainSelected").GetComponent<Transform>();
        Trans_TaskChainUnSelected = gameObject.transform.Find("Anim_Content/SwitchButton/Button_TaskChain/Trans_TaskChainUnSelected").GetComponent<Transform>();
        Button_Clue               = gameObject.transform.Find("Anim_Content/SwitchButton/Button_Clue").GetComponent<Button>();
        Trans_ClueSelected        = gameObject.transform.Find("Anim_Content/SwitchButton/Button_Clue/Trans_ClueSelected").GetComponent<Transform>();
        Trans_ClueUnSelected      = gameObject.transform.Find("Anim_Content/SwitchButton/Button_Clue/Trans_ClueUnSelected").GetComponent<Transform>();
        base.Awake();
    }

    protected override void Initialize()
    {
        // Each button is cleared before a listener is added, so running Initialize again leaves
        // one handler per event instead of stacking copies. The close button plays no click sound;
        // the menu and arrow buttons do.
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
                                         {
                                             OnKeyDownEscape();
                                         });

        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(() =>
                                        {
                                            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                                            OpenMenuPanel();
                                        });
        Button_LeftArrow.onClick.RemoveAllListeners();
        Button_LeftArrow.onClick.AddListener(() =>
                                             {
                                                 PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                                                 PrevGroup();
                                             });
        Button_RightArrow.onClick.RemoveAllListeners();
        Button_RightArrow.onClick.AddListener(() =>
                                              {
                                                  PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                                                  NextGroup();
                                              });
        Button_Clue.onClick.RemoveAllListeners();
        // The clue tab button passes true, which shows the clue view; the task chain button passes
        // false.
        Button_Clue.onClick.AddListener(() =>
                                        {
                                            SwitchButtonState(true);
                                        });
        Button_TaskChain.onClick.RemoveAllListeners();
        Button_TaskChain.onClick.AddListener(() =>
                                             {
                                                 SwitchButtonState(false);
                                             });

        Toggle_Filter.onValueChanged.RemoveAllListeners();
        // Forwards the toggle state to OnToggleChange, which rebuilds the chain list only while
        // the panel is open.
        Toggle_Filter.onValueChanged.AddListener(o =>
                                                 {
                                                     OnToggleChange(o);
                                                 });
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// 监听ESC事件
    /// </summary>
    public void OnKeyDownEscape()
    {
        // Close runs first, then the task detail rows are handed back to their pool and cleared.
        // This second step runs even if the panel was already closed, because Close only returns
        // early.
        Close();

        TaskDetailsElementList.ForEach(o =>
                                       {
                                           Pool_TaskDes.Recycle(o.transform);
                                           o.Clear();
                                       });
        TaskDetailsElementList.Clear();
    }

    /// <summary>
    /// 打开线索面板
    /// </summary>
    public void Open(EModuleType moduleType, bool isAll = false)
    {
        // 如果面板已经打开，直接返回
        if (IsOpen)
            return;

        // Starts on the clue tab when the hero has no task chain records, and on the task chain
        // tab otherwise.
        SwitchButtonState(BattleHelper.SceneHeroData.Info.TaskChainRecords.Count == 0);

        StoryModuleData module = BattleHelper.CurModule;

        // IsAll and _eModuleType must be set before FreshClue, because FreshClue reads both to
        // pick its record source and branch.
        IsAll        = isAll;
        _eModuleType = moduleType;

        FreshClue(BattleHelper.CurModule);

        // Builds the chain list with the filter's current state; OnToggleChange ignores changes
        // while the panel is closed, so this call is the one that fills it on open.
        FreshTaskChain(Toggle_Filter.isOn);

        bool clueCompelete = BattleHelper.SceneHeroData.Info.TaskChainRecords.Count == 0;

        // Repeats the tab choice from above for the two content roots, using the same record-count
        // test.
        Trans_Clue.gameObject.SetActive(clueCompelete);
        Trans_TaskChain.gameObject.SetActive(!clueCompelete);

        // With no current module, the content has been rebuilt but the panel is neither marked
        // open, registered with UIRoot nor shown.
        if (module == null)
            return;

        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);

        // The menu button shows only when UIRoot reports that panels may be opened by key;
        // OpenMenuPanel checks the same flag again.
        Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel);
        Anim_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭线索面板
    /// </summary>
    public void Close()
    {
        // 如果面板已经关闭，直接返回
        if (!IsOpen)
            return;

        Anim_Content.gameObject.SetActive(false);

        // Pooled horizontal elements are recycled before the data lists are cleared, so no element
        // is left pointing at emptied groups.
        ClearElementCache();

        RuleModuleClueConfigs.Clear();
        RuleModuleClueClassifyConfigs.Clear();
        ChaptClueConfigs.Clear();
        ChaptClueClassifies.Clear();
        ShowData.Clear();

        // Resetting the page means the next Open always starts on the first group of stages.
        _currentGroupIndex = 0;

        // 关闭详细信息面板
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        IsOpen = false;
    }


    /// <summary>
    /// 点击线索
    /// </summary>
    public void OnClueClick()
    {
        // Shows the task chain view, since SwitchButtonState(false) selects that tab.
        SwitchButtonState(false);
    }

    /// <summary>
    /// 点击任务
    /// </summary>
    public void OnTaskChainClick()
    {
        // Shows the clue view. This parameterless overload is separate from the two-argument
        // OnTaskChainClick below, which handles a chosen chain.
        SwitchButtonState(true);
    }

    /// <summary>
    /// 刷新线索
    /// </summary>
    /// <param name="curModule"></param>
    public void FreshClue(StoryModuleData curModule)
    {
        // Rule mode needs a current module because records are matched by that module's key.
        // Without a module the panel closes.
        if (_eModuleType == EModuleType.Rule)
        {
            if (curModule == null)
            {
                Close();
                return;
            }

            List<RuleModuleClueRecord> clueList = new List<RuleModuleClueRecord>();

            RuleModuleClueConfigs.AddRange(Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs);
            RuleModuleClueClassifyConfigs.AddRange(Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueClassifies);

            #region 数据整理

            clueList.Clear();

            // IsAll takes the records from hall-wide data, and otherwise from the current scene
            // hero. In both cases only records whose ModuleKey equals the current module's Key are
            // kept, and null entries are skipped.
            if (IsAll)
            {
                foreach (var data in Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas)
                {
                    //找到打开模块下的所有已得线索
                    if (data != null && curModule.Key.Equals(data.ModuleKey))
                    {
                        clueList.Add(data);
                    }
                }
            }
            else
            {
                foreach (var data in BattleHelper.SceneHeroData.Info.RuleModuleClueDatas)
                {
                    if (data != null && curModule.Key.Equals(data.ModuleKey))
                    {
                        clueList.Add(data);
                    }
                }
            }

            #endregion

            // classifyList holds stage keys that already have a group in ShowData. The first
            // record of a stage creates its group, and later records of that stage go to the else
            // branch and are appended to it.
            List<string> classifyList = new List<string>();
            foreach (var recordData in clueList)
            {
                //在已得线索下寻找线索配置
                foreach (var dataConfig in RuleModuleClueConfigs)
                {
                    //如果两者有一致，那么表示可以对应了
                    if (dataConfig.Key.Equals(recordData.Key))
                    {
                        if (!classifyList.Contains(dataConfig.StageKey))
                        {
                            //通过线索配置种的阶段Key对应查找阶段配置
                            var classify = RuleModuleClueClassifyConfigs.Find(o => o.ClassifyKey.Equals(dataConfig.StageKey));
                            // If no stage config has this StageKey, the key is not recorded, so
                            // each later record of that stage repeats the lookup and is dropped
                            // the same way.
                            if (classify != null)
                            {
                                // In this Rule branch the stage is marked as seen before the
                                // converted entry is checked. The chapter branch below marks it
                                // only after a non-null entry is added.
                                classifyList.Add(dataConfig.StageKey);
                                UIClueHorizontalElementData _cacheData = new UIClueHorizontalElementData();
                                _cacheData.ClueClassify = classify;
                                UIClueVerticalElementData v = new();
                                v = ConvertRuleModuleClueData(recordData);
                                if (v != null)
                                {
                                    v.ClueStage = _cacheData.ClueClassify.Name;
                                    _cacheData.VerticalViewData.Add(v);
                                    ShowData.Add(_cacheData);
                                }
                            }
                        }
                        else
                        {
                            //通过线索配置种的阶段Key对应查找阶段配置
                            var _cacheData = ShowData.Find(o => o.ClueClassify.ClassifyKey.Equals(dataConfig.StageKey));
                            // Appends to the group created for this stage. ShowData.Find returns
                            // the same group object, so adding to its VerticalViewData changes the
                            // entry already in ShowData.
                            var              v = ConvertRuleModuleClueData(recordData);
                            if (v != null)
                            {
                                v.ClueStage = _cacheData.ClueClassify.Name;
                                _cacheData.VerticalViewData.Add(v);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Chapter mode reads the hero's ClueRecords, with no module filter and no IsAll
            // choice.
            ChaptClueClassifies.AddRange(Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueClassifies);
            ChaptClueConfigs.AddRange(Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs);

            List<string> classifyList = new List<string>();
            foreach (var recordData in BattleHelper.SceneHeroData.Info.ClueRecords)
            {
                //在已得线索下寻找线索配置
                foreach (var dataConfig in ChaptClueConfigs)
                {
                    //如果两者有一致，那么表示可以对应了
                    if (!string.IsNullOrEmpty(dataConfig.ClueKey) && dataConfig.ClueKey.Equals(recordData.ClueKey))
                    {
                        if (!classifyList.Contains(dataConfig.StageKey))
                        {
                            //通过线索配置种的阶段Key对应查找阶段配置
                            var classify = ChaptClueClassifies.Find(o => o.ClassifyKey.Equals(dataConfig.StageKey));
                            if (classify != null)
                            {
                                UIClueHorizontalElementData _cacheData = new UIClueHorizontalElementData();
                                _cacheData.ClueClassify = classify;
                                UIClueVerticalElementData v = new();
                                v = ConvertClueData(recordData);
                                if (v != null)
                                {
                                    // The stage is marked as seen only when the clue converts to a
                                    // non-null entry. If the first record of a stage has no
                                    // localized name, a later record of the same stage can still
                                    // create the group.
                                    classifyList.Add(dataConfig.StageKey);
                                    v.ClueStage = _cacheData.ClueClassify.Name;
                                    _cacheData.VerticalViewData.Add(v);
                                    ShowData.Add(_cacheData);
                                }
                            }
                        }
                        else
                        {
                            //通过线索配置种的阶段Key对应查找阶段配置
                            var _cacheData = ShowData.Find(o => o.ClueClassify.ClassifyKey.Equals(dataConfig.StageKey));
                            //这段代码是引用传值，所以可以直接找到对应数据
                            
                            var v = ConvertClueData(recordData);
                            if (v != null)
                            {
                                v.ClueStage = _cacheData.ClueClassify.Name;
                                _cacheData.VerticalViewData.Add(v);
                            }
                        }
                    }
                }
            }
        }

        // If no stage group was built, the panel closes instead of drawing an empty page; sorting
        // and drawing are skipped.
        if (ShowData.Count < 1)
        {
            Debug.LogError("没有可显示线索");
            Close();
            return;
        }

        // Sorting must come before FreshView, because paging and visibility are computed from
        // ShowData's final order.
        ConvertData();

        FreshView();
    }

    /// <summary>
    /// 切换任务链筛选
    /// </summary>
    public void OnTaskChainSwitch()
    {
        // Inverts the toggle. Assigning Toggle.isOn with a new value raises onValueChanged, which
        // reaches OnToggleChange and rebuilds the list.
        bool isOn = false;
        TaskNavArea.SetSelectedObject(null);
        if (!Toggle_Filter.isOn)
        {
            isOn = true;
        }
        else
        {
            isOn = false;
        }

        Toggle_Filter.isOn = isOn;
    }


    /// <summary>
    /// 刷新任务链
    /// </summary>
    public void FreshTaskChain(bool isCompelete = false)
    {
        // Clears the title and recycles both the chain rows and the detail rows, so a rebuild
        // never shows details of a chain that is no longer selected.
        Text_TaskTitle.text = "";
        TaskChainElementList.ForEach(o =>
                                     {
                                         o.Clear();
                                         Pool_Task.Recycle(o.transform);
                                     });
        TaskChainElementList.Clear();
        
        TaskDetailsElementList.ForEach(o => { Pool_TaskDes.Recycle(o.transform); });
        TaskDetailsElementList.Clear();

        List<TaskChainRecord> completeList = new List<TaskChainRecord>();
        List<TaskChainRecord> closePeopleList = new List<TaskChainRecord>();
        // Records are walked from last to first, and only those with a matching chain config are
        // kept. Chains that are neither Completed nor Closed are added right away, newest first;
        // Completed and Closed chains are put aside.
        for (int i = BattleHelper.SceneHeroData.Info.TaskChainRecords.Count - 1; i >= 0; i--)
        {
            TaskChainRecord chainRecord = BattleHelper.SceneHeroData.Info.TaskChainRecords[i];
            TaskChainConfig config = BattleHelper.WorldContent.RecordSign.TaskChainConfigs.Find(o => o.ChainKey == chainRecord.ChainKey);
            if (config != null)
            {
                if (chainRecord.ChainStatus == ETaskChainStatus.Completed)
                {
                    completeList.Add(chainRecord);
                }
                else if (chainRecord.ChainStatus == ETaskChainStatus.Closed)
                {
                    closePeopleList.Add(chainRecord);
                }
                else
                {
                    UITaskChainElement item = Pool_Task.Alloc<UITaskChainElement>();
                    item.Fresh(chainRecord, OnTaskChainClick);

                    TaskChainElementList.Add(item);
                }
            }
        }

        // The filter flag appends completed chains, then closed ones, after the active chains.
        // Each put-aside list is walked in reverse, which undoes the reverse collection: records
        // [r0, r1, r2], all completed, are collected as [r2, r1, r0] and shown as r0, r1, r2.
        if (isCompelete)
        {
            for (int i = completeList.Count -1; i >= 0; i--)
            {
                TaskChainRecord chainRecord = completeList[i];
                UITaskChainElement item = Pool_Task.Alloc<UITaskChainElement>();
                item.Fresh(chainRecord, OnTaskChainClick);

                TaskChainElementList.Add(item);
            }
            
            for (int i = closePeopleList.Count -1; i >= 0; i--)
            {
                TaskChainRecord chainRecord = closePeopleList[i];
                UITaskChainElement item = Pool_Task.Alloc<UITaskChainElement>();
                item.Fresh(chainRecord, OnTaskChainClick);

                TaskChainElementList.Add(item);
            }
        }
    }

    /// <summary>
    /// 开关切换
    /// </summary>
    /// <param name="on"></param>
    public void OnToggleChange(bool on)
    {
        //面板没有打开
        if (!IsOpen)
        {
            return;
        }

        // Rebuilds the chain list with the new filter state.
        FreshTaskChain(on);
    }

    /// <summary>
    /// 切换按钮状态
    /// </summary>
    /// <param name="clue"></param>
    public void SwitchButtonState(bool clue)
    {
        // true selects the clue tab and false selects the task chain tab. Each selected/unselected
        // marker pair stays complementary, and exactly one content root is active.
        Trans_ClueSelected.gameObject.SetActive(clue);
        Trans_ClueUnSelected.gameObject.SetActive(!clue);

        Trans_TaskChainSelected.gameObject.SetActive(!clue);
        Trans_TaskChainUnSelected.gameObject.SetActive(clue);

        Trans_Clue.gameObject.SetActive(clue);
        Trans_TaskChain.gameObject.SetActive(!clue);
    }

    /// <summary>
    /// 点击任务
    /// </summary>
    /// <param name="data"></param>
    /// <param name="config"></param>
    public void OnTaskChainClick(TaskChainRecord data, TaskChainConfig config)
    {
        // Marks only the row whose Data is this record as selected and unmarks the others. If no
        // row holds the record, the selection marks are left as they are.
        UITaskChainElement selectedElement = TaskChainElementList.Find(o => o.Data == data);

        if (selectedElement != null)
        {
            // 更新所有行项目的选择状态
            for (int i = 0; i < TaskChainElementList.Count; i++)
            {
                TaskChainElementList[i].ActiveSelect(TaskChainElementList[i] == selectedElement);
            }
        }

        // The title uses the chain config found again by ChainKey. The node rows below use the
        // config passed in as a parameter.
        TaskChainConfig chainConfig = BattleHelper.WorldContent.RecordSign.TaskChainConfigs.Find(o => o.ChainKey == data.ChainKey);
        if (chainConfig != null)
        {
            if (chainConfig.ChainName != null)
            {
                GameHelper.SetLocalization(Text_TaskTitle, chainConfig.ChainName);
            }
        }

        TaskDetailsElementList.ForEach(o =>
                                       {
                                           Pool_TaskDes.Recycle(o.transform);
                                           o.Clear();
                                       });
        TaskDetailsElementList.Clear();

        // Node records are walked from last to first. Each row is built from the config node with
        // the same NodeKey, together with whether CheckNodeRun reports that node as run; records
        // with no matching node are skipped.
        for (int i = data.NodeRecords.Count - 1; i >= 0; i--)
        {
            TaskNodeRecord record = data.NodeRecords[i];
            TaskNodeConfig node = config.Nodes.Find(o => o.NodeKey == record.NodeKey);
            if (node != null)
            {
                UITaskDetailsElement item = Pool_TaskDes.Alloc<UITaskDetailsElement>();
                item.Fresh(node, data.CheckNodeRun(node.NodeKey));

                TaskDetailsElementList.Add(item);
            }
        }
    }
    
    /// <summary>
    /// 清理元素缓存
    /// </summary>
    public void ClearElementCache()
    {
        _cacheList.ForEach(element =>
                           {
                               // Each element is reset before it goes back to the pool, so a later
                               // Alloc does not get stale vertical entries.
                               element.Reset();
                               Pool_HorizontalPool.Recycle(element.transform);
                           });
        _cacheList.Clear();
    }
    
    /// <summary>
    /// 转换召回关线索数据
    /// </summary>
    /// <returns></returns>
    public UIClueVerticalElementData ConvertRuleModuleClueData(RuleModuleClueRecord recordData)
    {
        // Every config whose Key matches fills the entry, so with duplicate keys the last match
        // wins. An entry is always returned, even when nothing matched, and OnSelect is wired to
        // OnSelectElement only on a match.
        UIClueVerticalElementData data = new UIClueVerticalElementData();
        foreach (var dataConfig in RuleModuleClueConfigs)
        {
            if (dataConfig.Key.Equals(recordData.Key))
            {
                data.OnSelect        = OnSelectElement;
                data.IsRuleModuleClue = true;
                data.Key             = dataConfig.Key;
                data.ClueName        = dataConfig.Name;
                data.ClueDes         = dataConfig.Desc;
                data.IsUrgent        = dataConfig.IsUrgent;
                data.IsActive        = recordData.Active;
                // IsAll, State and Active are copied onto the entry along with the config text, so
                // each entry carries the data source it came from and the record's state.
                data.IsAll = IsAll;
                data.State           = recordData.State;
            }
        }

        return data;
    }
    
    /// <summary>
    /// 转换线索数据
    /// </summary>
    /// <returns></returns>
    public UIClueVerticalElementData ConvertClueData(ClueRecord clueRecord)
    {
        // A null record gives null, which FreshClue treats as "add nothing for this record".
        if (clueRecord == null)
        {
            return null;
        }

        UIClueVerticalElementData data = new UIClueVerticalElementData();
        foreach (var dataConfig in ChaptClueConfigs)
        {
            // As in the Rule conversion, the last config with a matching ClueKey wins.
            if (dataConfig != null && !string.IsNullOrEmpty(dataConfig.ClueKey) && dataConfig.ClueKey.Equals(clueRecord.ClueKey))
            {
                data.OnSelect        = OnSelectElement;
                data.IsRuleModuleClue = false;
                data.Key             = dataConfig.ClueKey;
                data.IsAchievement   = dataConfig.IsAchievement;
                data.ClueName        = dataConfig.Localization_Name;
                data.ClueDes         = dataConfig.Localization_Des;
            }
        }

        // Entries whose localized name resolves to an empty string are dropped by returning null.
        if(string.IsNullOrEmpty(data.ClueName.GetValue()))
        {
            return null;
        }
        
        return data;
    }

    /// <summary>
    /// 转换数据
    /// </summary>
    public void ConvertData()
    {
        // Rebuilds ShowData in config order. Groups without a classify or with an empty
        // ClassifyKey are filtered out. Enumerable.OrderBy is stable, so groups with equal ranks
        // keep their relative order.
        List<UIClueHorizontalElementData> newlist = new List<UIClueHorizontalElementData>();
        switch (_eModuleType)
        {
            default: // chapter mode: every type but Rule, as in FreshClue
            {
                // 查找数据
                Dictionary<string, int> indexClassifyMap = new Dictionary<string, int>();
                for (int j = 0; j < ChaptClueClassifies.Count; j++)
                {
                    // An empty key is replaced on the shared classify object itself. Groups that
                    // reference that object then carry the placeholder key and pass the empty-key
                    // filter below.
                    if (string.IsNullOrEmpty(ChaptClueClassifies[j].ClassifyKey))
                    {
                        ChaptClueClassifies[j].ClassifyKey = "未定义";
                    }

                    // Dictionary.Add throws on a repeated key, so the chapter stage keys must be
                    // unique after the placeholder is applied.
                    indexClassifyMap.Add(ChaptClueClassifies[j].ClassifyKey, j);
                }

                newlist = ShowData.Where(o =>
                                         {
                                             return o.ClueClassify != null && !string.IsNullOrEmpty(o.ClueClassify.ClassifyKey);
                                         }).OrderBy(b =>
                                                    {
                                                        // Each surviving group's classify came from
                                                        // ChaptClueClassifies in FreshClue, so its key is
                                                        // present in the map.
                                                        return indexClassifyMap[b.ClueClassify.ClassifyKey];
                                                    })
                                  .ToList();
                break;
            }
            case EModuleType.Rule:
            {
                Dictionary<string, int> indexClassifyMap = new Dictionary<string, int>();
                for (int j = 0; j < RuleModuleClueClassifyConfigs.Count; j++)
                {
                    // The indexer is used here, so when a stage key appears twice the later
                    // position overwrites the earlier one.
                    indexClassifyMap[RuleModuleClueClassifyConfigs[j].ClassifyKey] = j;
                }

                newlist = ShowData.Where(o =>
                                         {
                                             return o.ClueClassify != null && !string.IsNullOrEmpty(o.ClueClassify.ClassifyKey);
                                         }).OrderBy(b =>
                                                    {
                                                        return indexClassifyMap[b.ClueClassify.ClassifyKey];
                                                    })
                                  .ToList();


                //细分排列之后的数据
                //根据配置中的顺序来修正位置

                Dictionary<string, int> indexConfigMap = new Dictionary<string, int>();
                for (int j = 0; j < RuleModuleClueConfigs.Count; j++)
                {
                    indexConfigMap[RuleModuleClueConfigs[j].Key] = j;
                }


                // Within each stage, urgent clues come first, then the rest, and each half is
                // sorted by its config position. Example: configs A(0, not urgent), B(1, urgent),
                // C(2, urgent) with entries [A, C, B] give urgent [B, C] and other [A], so the
                // result is [B, C, A].
                for (int i = 0; i < newlist.Count; i++)
                {
                    List<UIClueVerticalElementData> urgentList      = new List<UIClueVerticalElementData>();
                    List<UIClueVerticalElementData> noneUrgentList  = new List<UIClueVerticalElementData>();
                    List<UIClueVerticalElementData> cacheElementLit = newlist[i].VerticalViewData;

                    // 将内容进行分类
                    for (int j = 0; j < cacheElementLit.Count; j++)
                    {
                        //这里对于某一个单体的线索配置查找，有可能为空
                        if (RuleModuleClueConfigs.Find(o => o.Key.Equals(cacheElementLit[j].Key)).IsUrgent)
                        {
                            urgentList.Add(cacheElementLit[j]);
                        }
                        else
                        {
                            noneUrgentList.Add(cacheElementLit[j]);
                        }
                    }

                    //分类完成后，需要重新进行排序
                    List<UIClueVerticalElementData> cluesUrgentSortResult = urgentList.OrderBy(b =>
                                                                                               {
                                                                                                   return indexConfigMap[b.Key];
                                                                                               })
                                                                                       .ToList();
                    List<UIClueVerticalElementData> cluesNoneUrgentSortResult = noneUrgentList.OrderBy(b =>
                                                          {
                                                              return indexConfigMap[b.Key];
                                                          })
                                                  .ToList();


                    List<UIClueVerticalElementData> _cacheVerticalList = new List<UIClueVerticalElementData>();
                    _cacheVerticalList.AddRange(cluesUrgentSortResult);
                    _cacheVerticalList.AddRange(cluesNoneUrgentSortResult);
                    newlist[i].VerticalViewData = _cacheVerticalList;
                }

                break;
            }
        }



        // Only groups that passed the filter remain, so paging counts only sortable groups.
        ShowData = newlist;
    }
    
    /// <summary>
    /// 刷新视图
    /// </summary>
    public async void FreshView()
    {
        // 清理当前缓存的元素
        ClearElementCache();

        // 更新按钮状态
        UpdateButtons();

        // 获取并清空导航区域
        UINavArea navArea = Trans_Clue.GetComponent<UINavArea>();
        // The navigation area is emptied first and refilled in drawing order: visible groups, then
        // the arrows last.
        navArea.Clear();

        // 更新项目可见性
        UpdateItemsVisibility();

        // 遍历数据列表，创建并配置UI元素
        for (int i = 0; i < ShowData.Count; i++)
        {
            // 仅处理活跃的数据项
            if (!ShowData[i].IsActive)
            {
                continue;
            }

            // 创建新的UI元素并填充数据
            var element = Pool_HorizontalPool.Alloc<UIClueHorizontalElement>();
            // Each element is filled and awaited before its content is registered, so the
            // navigation order follows ShowData order.
            await element.FreshView(ShowData[i]);

            // 将元素添加到导航区域
            navArea.AddContent(element.Trans_Content);
            _cacheList.Add(element);
        }

        // 将箭头添加到导航区域
        navArea.AddContent(Trans_Arrows);

        // 等待一帧确保所有UI元素正确渲染
        await new WaitForEndOfFrame();
    }

    /// <summary>
    /// 向前翻页
    /// </summary>
    public void PrevGroup()
    {
        // The index is clamped at 0, so pressing left on the first page redraws the same page.
        _currentGroupIndex--;
        if (_currentGroupIndex < 0)
        {
            _currentGroupIndex = 0;
        }

        UpdateButtons();
        FreshView();
    }

    /// <summary>
    /// 向后翻页
    /// </summary>
    public void NextGroup()
    {
        _currentGroupIndex++;
        // The index is clamped to the last page. With 7 groups the total is 3 pages, so index 3
        // falls back to 2.
        if (_currentGroupIndex >= _GetTotalGroups())
        {
            _currentGroupIndex = _GetTotalGroups() - 1;
        }

        UpdateButtons();
        FreshView();
    }

    /// <summary>
    /// 更新按钮状态
    /// </summary>
    private void UpdateButtons()
    {
        // The left arrow shows only after the first page, and the right arrow only before the
        // last. With 3 pages, index 0 shows only the right arrow and index 2 only the left.
        Button_LeftArrow.gameObject.SetActive(_currentGroupIndex > 0);
        Button_RightArrow.gameObject.SetActive(_currentGroupIndex < _GetTotalGroups() - 1);
    }

    /// <summary>
    /// 更新每个项目的可见性
    /// </summary>
    private void UpdateItemsVisibility()
    {
        for (int i = 0; i < ShowData.Count ; i++)
        {
            ShowData[i].IsActive = IsItemVisible(i);
        }
    }

    /// <summary>
    /// 检查项目是否可见
    /// </summary>
    /// <param name="index">项目索引</param>
    /// <returns>项目是否可见</returns>
    private bool IsItemVisible(int index)
    {
        // The page covers the inclusive index range from start to end. With 3 per page, page 2
        // covers 6 to 8, and the Count check cuts it to 6 alone when there are 7 groups.
        int startIndex = _currentGroupIndex * _itemsPerGroup;
        int endIndex = startIndex + _itemsPerGroup - 1;

        return index >= startIndex && index <= endIndex && index < ShowData.Count;
    }

    /// <summary>
    /// 获取总组数
    /// </summary>
    private int _GetTotalGroups()
    {
        // The float division keeps a partial last page. For 4 groups, 4/3 gives 1.33, which rounds
        // up to 2 pages.
        return Mathf.CeilToInt((float)ShowData.Count / _itemsPerGroup);
    }

    /// <summary>
    /// 检查是否拥有线索
    /// </summary>
    public bool CheckCanShowCluePanel(RoleData Data)
    {
        // Only a HeroRoleData with Info can pass; any other role type gives false.
        HeroRoleData roleData = Data as HeroRoleData;
        if (roleData == null || roleData.Info == null)
        {
            return false;
        }

        List<ClueRecord>      clueRecordsList = roleData.Info.ClueRecords;
        List<TaskChainRecord> taskRecordsList = roleData.Info.TaskChainRecords;
        // Returns false only when both clue records and task chain records are null or empty;
        // either list having an item is enough to show the panel.
        if (clueRecordsList == null || clueRecordsList.Count == 0)
        {
            if (taskRecordsList == null || taskRecordsList.Count == 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 发送打开面板请求
    /// </summary>
    public void OpenMenuPanel()
    {
        // Does nothing unless UIRoot allows opening panels by key. If the menu panel is already
        // open, the same button closes it.
        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel)
            return;

        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
            return;
        }

        PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.Clue);
    }
    
    /// <summary>
    /// 选择元素
    /// </summary>
    public void OnSelectElement()
    {
        // Set as OnSelect on each clue entry. Selecting a clue hides both arrow highlight frames
        // and every entry's frame.
        SelectLeftArrow(false);
        SelectRightArrow(false);
    }
    
    /// <summary>
    /// 选择左箭头
    /// </summary>
    public void SelectLeftArrow(bool isSelect)
    {
        // Hides the frame of every vertical entry in every drawn group before showing or hiding
        // the left arrow frame. The right arrow frame is left as it is.
        foreach (var element in _cacheList)
        {
            foreach (var item in element._cacheVerticalElementList)
            {
                item.ActiveFrame(false);
            }
        }

        Image_LeftArrowFrame.gameObject.SetActive(isSelect);
    }

    /// <summary>
    /// 选择右箭头
    /// </summary>
    /// <param name="isSelect"></param>
    public void SelectRightArrow(bool isSelect)
    {
        // Mirror of SelectLeftArrow: clears every entry frame, then sets only the right arrow
        // frame.
        foreach (var element in _cacheList)
        {
            foreach (var item in element._cacheVerticalElementList)
            {
                item.ActiveFrame(false);
            }
        }

        Image_RightArrowFrame.gameObject.SetActive(isSelect);
    }
    
    private void Update()
    {
    }
}
