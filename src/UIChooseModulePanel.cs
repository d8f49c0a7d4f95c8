/*
 * Drives the module-selection screen. It builds the list of selectable story modules from the hall
 * data and filters it by toggle choices. It shows one module at a time with its cover, tags and
 * page counter, then starts, loads or reviews the chosen module. Open fills _allModules and runs
 * the sift and refresh chain, and each toggle change edits one of six int lists and re-sifts at
 * once into ActiveModules, whose element 0 is the module on display. Page turning rotates
 * ActiveModules rather than moving an index. IsControlled gates most input while overlay panels or
 * the filter screen are up, and IsEnter keeps module entry from running twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIChooseModulePanel/UIChooseModulePanel", false)]
[AsyncLoadEnable(false)]
public class UIChooseModulePanel : PrefabSingleton<UIChooseModulePanel>
{
    /// <summary>
    /// Tag widgets placed in both the upper and lower tag rows; each FreshModuleMessage recycles
    /// all of them into Pool_Tag before building new ones.
    /// </summary>
    public List<UIChooseModuleTagElement> TagElements = new List<UIChooseModuleTagElement>();

    /// <summary>
    /// 当前界面显示的模组数据
    /// </summary>
    public List<StoryModuleData> ActiveModules = new List<StoryModuleData>();

    /// <summary>
    /// 当前持有的模组数据
    /// </summary>
    private List<StoryModuleData> _allModules = new List<StoryModuleData>();

    /// <summary>
    /// Holds four digit widgets: the tens and units of CurrentPage, then of ActiveModules.Count.
    /// CurrentPage only feeds this display; the module shown is whichever sits at index 0 of
    /// ActiveModules.
    /// </summary>
    public List<UIPageNumElement> PageNumList = new List<UIPageNumElement>();
    /// <summary>
    /// One toggle group per EChooseModuleType member, built by _RegisterToggles and recycled by
    /// Close. The six int lists above hold each group's checked values as enum ints.
    /// </summary>
    public List<UIChooseModuleTypeElement> TypeList = new List<UIChooseModuleTypeElement>();

    /// <summary>
    /// 当前页码
    /// </summary>
    public int CurrentPage = 0;

    /// <summary>
    /// Hall music that fades back in when the panel is left through Escape or the return button.
    /// </summary>
    public AudioClipData Bgm;

    //下拉菜单的规则
    /// <summary>
    /// 进度状态
    /// </summary>
    public List<int> ProgressStates = new List<int>();  //EModuleProgressState

    /// <summary>
    /// 调查员年代
    /// </summary>
    public List<int> Years = new List<int>();   //EModuleYear
    /// <summary>
    /// 调查员限制
    /// </summary>
    public List<int> Freedoms = new List<int>();    //EModuleLimit
    /// <summary>
    /// 游戏时长
    /// </summary>
    public List<int> Durations = new List<int>();    //EModuleDuration
    /// <summary>
    /// 模组类型
    /// </summary>
    public List<int> ModuleTypes = new List<int>();    //EModuleType
    /// <summary>
    /// 模组来源
    /// </summary>
    public List<int> ModuleOrigins = new List<int>();    //ModuleOrigin

    /// <summary>
    /// Pool_Tag's Content is reassigned between the upper and lower tag rows while tags are built,
    /// so the allocation order decides each tag's parent.
    /// </summary>
    public FastPrefabPool Pool_State;
    public FastPrefabPool Pool_PageNum;
    public FastPrefabPool Pool_Tag;

    /// <summary>
    /// Set by Open after the first build and cleared by Close. It gates _FreshCondition and any
    /// FreshModuleMessage call made without init.
    /// </summary>
    public bool IsOpen;

    //是否首次进入
    private bool _isFirstEnter = false;
    /// <summary>
    /// Re-entry guard for _EnterModule, cleared on every path out of it.
    /// </summary>
    public bool IsEnter;

    /// <summary>
    /// All of these references are filled in Awake by their child path.
    /// </summary>
    public Animator Anim_Content;
    public Transform Trans_LibRoot;
    public Button Button_Return;
    public Transform Trans_Top;
    public Button Button_EnterScreen;
    public Image Image_ScreenFrame;
    public Transform Trans_Message;
    public Text Text_ScreeningCondition;
    public Transform Trans_Center;
    public Image Image_Frame;
    public Transform Trans_Page;
    public Transform Trans_ModuleDetailContent;
    public Transform Trans_ModuleImage;
    public Image Image_ModuleAvatar;
    public Image Image_Lock;
    public Transform Trans_ModuleInfoContent;
    public Text Text_ModuleName;
    public ScrollRect ScrollView_ModuleDes;
    public Transform Trans_SwitchDes;
    public RectTransform Rect_Content;
    public Text Text_ModuleDesc;
    public Transform Trans_UpArrow;
    public Transform Trans_DownArrow;
    public Transform Trans_ModuleMessage;
    public Transform Trans_UpBg;
    public Transform Trans_UPContent;
    public Transform Trans_DownBg;
    public Transform Trans_DownContent;
    public Transform Trans_Down;
    public LimitedButton LimitedButton_ModuleEnding;
    public Text Text_ModuleEndingText;
    public LimitedButton LimitedButton_Enter;
    public Text Text_EnterText;
    public LimitedButton LimitedButton_LoadSave;
    public Transform Trans_Switch;
    public Button Button_Left;
    public Image Image_LeftFrame;
    public Button Button_Right;
    public Image Image_RightFrame;
    public Transform Trans_Screen;
    public Transform Trans_TrueScreen;
    public Transform Trans_ScrollViewToggles;
    public Button Button_ScreenDetermine;
    public Image Image_SelectScreenDetermine;
    public Text Text_ModuleNum;
    public Transform Trans_Des;
    public Text Text_Des;

    /// <summary>
    /// Builds the filter toggles and button listeners. When a settings panel exists, it also
    /// subscribes two language-change callbacks so the condition summary and the module details get
    /// re-localized in place.
    /// </summary>
    protected override void Initialize()
    {
        _RegisterToggles();
        _RegisterButtons();

        if (PrefabSingleton<UIGameSetPanel>.HasInstance==true)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshCondition);
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(() =>
            {
                FreshModuleMessage(false);
            });
        }
    }

    /// <summary>
    /// The unregistration runs only when the settings panel singleton still has an instance.
    /// </summary>
    protected override void Uninitialize()
    {
        if (PrefabSingleton<UIGameSetPanel>.HasInstance==true)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshCondition);
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(() =>
            {
                FreshModuleMessage(false);
            });
        }
    }

    /// <summary>
    /// Each toggle element calls this with its group, its enum value as an int and the new on/off
    /// state. An on appends the value to that group's list and an off removes one occurrence, so a
    /// list mirrors the checked toggles only while every on is paired with one off. Any other type
    /// leaves all lists untouched. Every call re-sifts through _FreshModulesNum, so ActiveModules
    /// and the count text follow each click before the filter is confirmed.
    /// </summary>
    public void OnToggleValueChanged(EChooseModuleType type, int state, bool o)
    {
        switch (type)
        {
            case EChooseModuleType.ProgressStates:
                if (o == true)
                {
                    ProgressStates.Add(state);
                }
                else
                {
                    ProgressStates.Remove(state);
                }
                break;
            case EChooseModuleType.Years:
                if (o == true)
                {
                    Years.Add(state);
                }
                else
                {
                    Years.Remove(state);
                }
                break;
            case EChooseModuleType.Freedoms:
                if (o == true)
                {
                    Freedoms.Add(state);
                }
                else
                {
                    Freedoms.Remove(state);
                }

                break;
            case EChooseModuleType.Durations:
                if (o == true)
                {
                    Durations.Add(state);
                }
                else
                {
                    Durations.Remove(state);
                }

                break;
            case EChooseModuleType.ModuleTypes:
                if (o == true)
                {
                    ModuleTypes.Add(state);
                }
                else
                {
                    ModuleTypes.Remove(state);
                }

                break;
            case EChooseModuleType.Origin:
                if (o == true)
                {
                    ModuleOrigins.Add(state);
                }
                else
                {
                    ModuleOrigins.Remove(state);
                }

                break;
        }
        _FreshModulesNum();
    }
    private void _RegisterToggles()
    {
        // Returns the previous toggle groups to the pool first, because this runs again every time
        // the filter screen opens.
        TypeList.ForEach(o => { Pool_State.Recycle(o.transform); });
        TypeList.Clear();
        // Counts the enum's public static fields, which are its members, and casts each index
        // 0..len-1 back to EChooseModuleType. The enum values must therefore run from 0 without
        // gaps for every group to get a toggle element.
        int len = typeof(EChooseModuleType).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Length;
        for (int i = 0; i < len; i++)
        {
            UIChooseModuleTypeElement state = Pool_State.Alloc<UIChooseModuleTypeElement>();
            EChooseModuleType stateEnum = (EChooseModuleType)i;
            state.Fresh(stateEnum, OnToggleValueChanged);
            TypeList.Add(state);
        }


        // Sets the controller navigation order: each group's toggle container in enum order, then
        // the filter screen root itself last. Both navigation components are optional and skipped
        // when absent.
        UINavArea UINavArea = Trans_TrueScreen.GetComponent<UINavArea>();
        if (null != UINavArea)
        {
            UINavArea.Clear();
            foreach(UIChooseModuleTypeElement type in TypeList)
            {
                UINavArea.AddContent(type.Trans_StateToggles);
            }

            UINavArea.AddContent(Trans_TrueScreen);
        }

        // The scroll view's navigation list gets the same toggle containers but not the screen
        // root.
        ScrollViewNevigation NavContent = Trans_ScrollViewToggles.GetComponent<ScrollViewNevigation>();
        if (null != NavContent)
        {
            NavContent.Clear();
            foreach (UIChooseModuleTypeElement type in TypeList)
            {
                NavContent.AddContent(type.Trans_StateToggles);
            }
        }
    }


    #region Button
    /// <summary>
    /// 播放音效
    /// </summary>
    private void _PlaySound()
    {
        // Every button-driven action plays the same normal-button sound from the battle config's
        // sound settings.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }
    /// <summary>
    /// 绑定Button
    /// </summary>
    private void _RegisterButtons()
    {
        //结局
        LimitedButton_ModuleEnding.onClick.RemoveAllListeners();
        // Each button clears its listeners before adding one, so calling this again doesn't stack
        // duplicate handlers.
        LimitedButton_ModuleEnding.onClick.AddListener(() =>
        {
            ActiveEndingPanel();
        });

        Button_EnterScreen.onClick.RemoveAllListeners();
        Button_EnterScreen.onClick.AddListener(() =>
        {
            OpenTransScreen();
        });

        Button_ScreenDetermine.onClick.RemoveAllListeners();
        Button_ScreenDetermine.onClick.AddListener(() =>
        {
            ScreenDetermine();
        });

        // Right advances to the next module and left goes back; both go through the IsControlled
        // gate in OnSwtichButtonClick.
        Button_Right.onClick.RemoveAllListeners();
        Button_Right.onClick.AddListener(() =>
        {
            OnSwtichButtonClick(true);
        });

        Button_Left.onClick.RemoveAllListeners();
        Button_Left.onClick.AddListener(() =>
        {
            OnSwtichButtonClick(false);
        });

        //开始游戏
        LimitedButton_Enter.onClick.RemoveAllListeners();
        // The start button plays no sound here; _CompletenteSelectBook plays it after its own
        // IsControlled check.
        LimitedButton_Enter.onClick.AddListener(() =>
        {
            _CompletenteSelectBook();
        });


        //读取
        LimitedButton_LoadSave.onClick.RemoveAllListeners();
        // Load plays the sound and opens the save panel with no control gate and no module check.
        LimitedButton_LoadSave.onClick.AddListener(() =>
        {
            _PlaySound();
            OnLoadClick();
        });

        // Return shares the Escape-key path, which closes the filter screen first if it's open.
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            OnKeyDownEscape();
        });
    }
    #endregion

    #region Button Click
    /// <summary>
    /// 切换上一个或下一个模组的按钮
    /// </summary>
    public void OnSwtichButtonClick(bool right)
    {
        // Ignored while the filter screen or an overlay panel is up. Otherwise it rotates
        // ActiveModules one step and rebuilds the display for the new element 0.
        if (IsControlled == false)
        {
            return;
        }

        _PlaySound();
        _TurnThePage(right);
        FreshModule();
        FreshModuleMessage();
    }

    /// <summary>
    /// Confirms the filter screen. Each toggle change has already applied the selections to
    /// ActiveModules, so this only hides the screen and refreshes the display, summary and page.
    /// The page switcher shows only with two or more matches, and with none the module music fades
    /// out.
    /// </summary>
    public void ScreenDetermine()
    {
        _PlaySound();
        Trans_Switch.gameObject.SetActive(ActiveModules.Count>1);
        _ActiveTransScreen(false);
        FreshModule();
        FreshModuleMessage();
        _FreshCondition();
        if (ActiveModules.Count == 0)
        {
            PlayOffModuleBgm(null, false);
        }
    }
    #endregion

    /// <summary>
    /// 根据筛选条件刷新
    /// </summary>
    private void _FreshCondition()
    {
        // Skipped while the panel is closed, since language changes can fire this at any time.
        if (IsOpen == false)
        {
            return;
        }

        // The summary strip is visible when any of the four groups below has a choice. Type and
        // origin selections neither appear in the text nor affect this test.
        Trans_Message.gameObject.SetActive(ProgressStates.Count != 0 || Durations.Count != 0 || Freedoms.Count != 0 || Years.Count != 0);
        // Groups are joined by a coloured " / " and values within a group by "+", in the order the
        // toggles were switched on. For example, ProgressStates {InProgress, Finish} and Durations
        // {Short} give the localized "模组状态1+模组状态3 / 模组时长1".
        string spacing = "<color=#684F29>" + "  /  " + "</color>";
        string str = "";
        string strProgressState = "";
        for (int n = 0; n < ProgressStates.Count; n++)
        {
            switch ((EModuleProgressState)ProgressStates[n])
            {
                case EModuleProgressState.InProgress:
                    strProgressState += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态1") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态1");
                    break;
                case EModuleProgressState.UnProgress:
                    strProgressState += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态2") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态2");
                    break;
                case EModuleProgressState.Finish:
                    strProgressState += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态3") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组状态3");
                    break;
            }
        }
        str += strProgressState;

        // A separator goes in front only if an earlier group has entries, judged by the list
        // counts.
        if (Freedoms.Count != 0)
        {
            if(ProgressStates.Count != 0)
            {
                str += spacing;
            }
            string strFreedom = "";
            for (int n = 0; n < Freedoms.Count; n++)
            {
                switch ((EModuleLimit)Freedoms[n])
                {
                    case EModuleLimit.Prefab:
                        strFreedom += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("调查员限制1") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("调查员限制1");
                        break;
                    case EModuleLimit.Custom:
                        strFreedom += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("调查员限制2") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("调查员限制2");
                        break;
                }
            }
            str += strFreedom;
        }
        if (Years.Count != 0)
        { 
            if (Freedoms.Count != 0 || ProgressStates.Count != 0)
            {
                str += spacing;
            }
            string strYear = "";
            for (int n = 0; n < Years.Count; n++)
            {
                switch ((EModuleYear)Years[n])
                {
                    case EModuleYear.Ancient:
                        strYear += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代1") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代1");
                        break;
                    case EModuleYear.Modern:
                        strYear += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代2") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代2");
                        break;
                    case EModuleYear.Contemporary:
                        strYear += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代3") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组年代3");
                        break;
                }
            }
            str += strYear;
        }

        if (Durations.Count != 0)
        {
            if (Years.Count != 0 || Freedoms.Count != 0 || ProgressStates.Count != 0)
            {
                str += spacing;
            }
            string strDuration = "";
            for (int n = 0; n < Durations.Count; n++)
            {
                switch ((EModuleDuration)Durations[n])
                {
                    case EModuleDuration.Short:
                        strDuration += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长1") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长1");
                        break;
                    case EModuleDuration.Medium:
                        strDuration += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长2") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长2");
                        break;
                    case EModuleDuration.Long:
                        strDuration += n == 0 ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长3") : "+" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("模组时长3");
                        break;
                }
            }
            str += strDuration;
        }
        Text_ScreeningCondition.text = str;

        // Rebuilds the page digits, and hides the page counter when no module matched.
        FreshPage();
        Trans_Page.gameObject.SetActive(ActiveModules.Count != 0);
    }

    /// <summary>
    /// 对在库所有模组进行筛选
    /// </summary>
    public void SiftActiceModules()
    {
        // Starts from a fresh copy of every held module, so each sift is independent of the
        // previous one and of any page rotation.
        ActiveModules.Clear();
        for (int i = 0; i < _allModules.Count; i++)
        {
            var module = _allModules[i];
            ActiveModules.Add(module);
        }

        // Groups combine with AND and the values inside a group with OR; an empty group applies no
        // filter. For example, Years {Modern} with Durations {Short, Long} keeps only modern
        // modules whose duration is short or long.
        if (ProgressStates.Count != 0)
        {
            // Walks backwards so removals don't shift the indices still to be visited.
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = false;

                ProgressStates.ForEach(o =>
                {
                    if ((int)module.ModuleProgress == o)
                    {
                        IsAccord = true;
                    }
                });
                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }

        if (Years.Count != 0)
        {
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = false;
                Years.ForEach(o =>
                    {
                        if ((int)module.ModuleYear == o)
                        {
                            IsAccord = true;
                        }
                    });
                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }

        if (Freedoms.Count != 0)
        {
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = false;
                Freedoms.ForEach(o =>
                    {
                        if ((int)module.ModuleLimit == o)
                        {
                            IsAccord = true;
                        }
                    });
                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }

        if (Durations.Count != 0)
        {
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = false;
                Durations.ForEach(o =>
                    {
                        if ((int)module.ModuleDuration == o)
                        {
                            IsAccord = true;
                        }
                    });
                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }
        if (ModuleTypes.Count != 0)
        {
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = false;
                ModuleTypes.ForEach(o =>
                {
                    if ((int)module.Config.Type == o)
                    {
                        IsAccord = true;
                    }
                });
                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }
        if (ModuleOrigins.Count != 0)
        {
            for (int j = ActiveModules.Count - 1; j >= 0; j--)
            {
                var module = ActiveModules[j];
                bool IsAccord = true;
                // Origin value 0 accepts modules for which GetInterPackage returns a package, and
                // 1 those for which GetUGCPackages does. A module stays when any selected origin
                // matches, so with both selected only one lookup needs to succeed.
                if (!ModuleOrigins.Contains(0) || Singleton<ModuleManager>.Instance.GetInterPackage(module.Key) == null)
                {
                    if (!ModuleOrigins.Contains(1) || Singleton<ModuleManager>.Instance.GetUGCPackages(module.Key) == null)
                    {
                        IsAccord = false;
                    }
                }

                if (false == IsAccord)
                {
                    ActiveModules.Remove(module);
                }
            }
        }

        // The display counter restarts at 1 because index 0 is the module shown after any sift.
        CurrentPage = 1;
    }

    /// <summary>
    /// 按钮翻页功能
    /// </summary>
    private void _TurnThePage(bool right)
    {
        // Page turns rotate the list so the shown module stays at index 0. With no matches nothing
        // happens.
        int count = ActiveModules.Count;
        if (count == 0) {  
            return; 
        }
        //计算剩余
        if (!right)
        {

            //删除最后一个插入第一个
            StoryModuleData data = ActiveModules[ActiveModules.Count - 1];
            // Left moves the last module to the front, and CurrentPage steps back, wrapping from 1
            // to count. With count 3, page 1 → 0 % 3 = 0 → 3, and page 2 → 1.
            ActiveModules.Remove(data);
            ActiveModules.Insert(0, data);
            CurrentPage = ((CurrentPage - 1) % count);
            if (CurrentPage == 0)
            {
                CurrentPage = count;
            }
        }
        else
        {
            //删除第一个插入最后一个
            StoryModuleData data = ActiveModules[0];
            // Right moves the front module to the end. With count 3, page 2 → 3 % 3 = 0 → 3, and
            // page 3 → 4 % 3 = 1.
            ActiveModules.Remove(data);
            ActiveModules.Add(data);
            CurrentPage = ((CurrentPage + 1) % count); 
            if (CurrentPage == 0)
            {
                CurrentPage = count;
            }
        }
        // Only the digits are redrawn here; callers refresh the module content themselves.
        FreshPage();
    }

    /// <summary>
    /// 刷新当前展示的模组
    /// </summary>
    public void FreshModule()
    {
        // Shows or hides the detail areas and the start button by whether any module matched. With
        // none it shows a hint popup and leaves the switcher as it was.
        int count = ActiveModules.Count;
        Trans_ModuleInfoContent.gameObject.SetActive(count!=0);
        Trans_ModuleMessage.gameObject.SetActive(count!=0);
        Trans_ModuleImage.gameObject.SetActive(count!=0);
        LimitedButton_Enter.gameObject.SetActive(count != 0);
        if (count == 0)
        {
            string str = Singleton<LocalizationHandler>.Instance.GetGlobalValue("无符合条件的模组");
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(str);
            return;
        }

        // The arrows only make sense with at least two modules to rotate.
        Trans_Switch.gameObject.SetActive(ActiveModules.Count > 1);
    }

    /// <summary>
    /// Toggles the whole centre area. FreshModuleMessage hides it when the shown module has nothing
    /// to display.
    /// </summary>
    public void ActiveModuleMessageInfo(bool active)
    {
        Trans_Center.gameObject.SetActive(active);
    }


    /// <summary>
    /// 计算当前页码
    /// </summary>
    /// <returns></returns>
    private List<int> _CalculatePage()
    {
        // Splits the current page and the match count into tens and units for the four digit
        // widgets. Page 7 of 12 gives {0, 7, 1, 2}; a value of 100 or more gives a tens entry of
        // 10 or more.
        int firstPageNum = CurrentPage / 10;
        int secondPageNum = CurrentPage % 10;
        int thirdPageNum = ActiveModules.Count / 10;
        int fourthPageNum = ActiveModules.Count % 10;
        List<int> calculatList = new List<int>() { firstPageNum, secondPageNum, thirdPageNum,fourthPageNum };
        return calculatList;
    }

    /// <summary>
    /// 刷新页码
    /// </summary>
    public void FreshPage()
    {
        // Recycles all previous digit widgets and allocates one per entry of _CalculatePage, in
        // list order.
        PageNumList.ForEach(o => { Pool_PageNum.Recycle(o.transform); });
        PageNumList.Clear();

        List<int> list =  _CalculatePage();
        for (int i = 0; i < list.Count; i++)
        {
            UIPageNumElement num = Pool_PageNum.Alloc<UIPageNumElement>();
            num.Fresh(list[i]);
            PageNumList.Add(num);
        }
    }

    /// <summary>
    /// 刷新当前模组的UI信息
    /// </summary>
    public async void FreshModuleMessage(bool init = false)
    {
        // Without init, this is skipped while the panel is closed. Open's first refresh passes
        // init=true because IsOpen is set only afterwards.
        if (init == false)
        {
            if (IsOpen == false)
            {
                return;
            }
        }
       
        // With no matches, the data used is a blank module rather than an element of
        // ActiveModules.
        StoryModuleData module = new StoryModuleData();
        if (ActiveModules.Count!=0)
        {
            module = ActiveModules[0];
        }
        // A null element 0 hides the ending and load buttons and the centre area.
        if(module==null)
        {
            LimitedButton_ModuleEnding.gameObject.SetActive(false);
            LimitedButton_LoadSave.gameObject.SetActive(false);
            ActiveModuleMessageInfo(false);
            return;
        }
        // A module with config plays its own background music. One without config fades the music
        // out and hides the centre area before anything else is drawn.
        if (module.Config != null)
        {
            AudioClipData asset = new AudioClipData() { AudioReference = module.ModuleBGM };
            PlayOffModuleBgm(asset, true);
        }
        else
        {
            PlayOffModuleBgm(null, false);
            ActiveModuleMessageInfo(false);
            return;
        }
        //模组详情
     

        LimitedButton_ModuleEnding.gameObject.SetActive(module != null && module.Endings != null && module.Endings.Count > 0);      
        // The load button shows only when the hall's current module key equals this module's key
        // and the save manager reports a save for it.
        bool suspend = false;
        if (module != null && Singleton<HallWorld>.Instance.CurrentModuleKey == module.Key && Singleton<SaveManager>.Instance.CheackMoudleSave(module.Key))
        {
            suspend = true;
        }
        LimitedButton_LoadSave.gameObject.SetActive(suspend);
        // Button_Left gets explicit navigation: right and down go to the endings button when the
        // module has endings, otherwise to the start button.
        Navigation Nav = new Navigation();
        Nav.mode = Navigation.Mode.Explicit;

        if (module != null && module.Endings != null && module.Endings.Count > 0)
        {
            Nav.selectOnRight = LimitedButton_ModuleEnding;
            Nav.selectOnDown = LimitedButton_ModuleEnding;
        }
        else
        {
            Nav.selectOnRight = LimitedButton_Enter;
            Nav.selectOnDown = LimitedButton_Enter;
        }
        Button_Left.navigation = Nav;

        // The centre area is switched on before the cover load, so the panel is visible while the
        // await runs.
        ActiveModuleMessageInfo(true);
        Sprite coverSpr = null;
        // Awaits the cover sprite; a null result disables the avatar image instead of showing an
        // empty one.
        await ResourceLibraryHelper.GetResLoad(module.Config.IntroduceConfig.ModuleCoverReference,(o)=> { coverSpr = o; });
        Image_ModuleAvatar.sprite = coverSpr;
        Image_ModuleAvatar.enabled = (coverSpr != null);
        if (module.Config.IntroduceConfig.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_ModuleName, module.Config.IntroduceConfig.Localization_Name);
        }
        if (module.Config.IntroduceConfig.Localization_Name != null)
        {
            GameHelper.SetLocalization(Text_ModuleDesc, module.Config.IntroduceConfig.Localization_Des);
        }

        // Recycles the old tags from both rows, then points the pool at the upper row. Tags
        // allocated from here until _FreshRecommend land there.
        TagElements.ForEach(o => { Pool_Tag.Recycle(o.transform); });
        TagElements.Clear();
        Pool_Tag.Content = Trans_UPContent;

        // The type tag's key is the prefix plus the enum's int value, so type 2 gives "模组类型2".
        string key = "模组类型" + ((int)module.Config.Type).ToString();
        string typeStr = new LocalizationKeyData() { TarKey = key, InputText = key }.GetValue();
        UIChooseModuleTagElement type = Pool_Tag.Alloc<UIChooseModuleTagElement>();
        type.Fresh(typeStr, true);
        TagElements.Add(type);
        if (module.Config!=null)
        {
            //游戏人数  游戏时长
            string str = new LocalizationKeyData() { TarKey = "人数:{0}", InputText = "人数:{0}" }.GetValue();
            // The team-size tag formats the config's TeamLimit into the localized "人数:{0}"
            // pattern.
            UIChooseModuleTagElement tag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
            tag.Fresh(string.Format(str, module.Config.TeamLimit));
            TagElements.Add(tag);
        }   

        string strLimit = "";
        // A limit of 0 uses the key for limit 2. A module with ModuleLimit 1 therefore shows
        // "调查员限制1", while both 0 and 2 show "调查员限制2".
        if (module.ModuleLimit != 0)
        {
            strLimit = "调查员限制" + ((int)module.ModuleLimit).ToString();
        }
        else
        {
            strLimit = "调查员限制" + (2).ToString();
        }
        string limit = new LocalizationKeyData() { TarKey = strLimit, InputText = strLimit }.GetValue();
        UIChooseModuleTagElement limitTag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
        limitTag.Fresh(limit);
        TagElements.Add(limitTag);

        // The duration and year tags follow the same prefix-plus-int key scheme, with no special
        // case for 0.
        string strDuration = "模组时长" + ((int)module.ModuleDuration).ToString();
        string duration = new LocalizationKeyData() { TarKey = strDuration, InputText = strDuration }.GetValue();
        UIChooseModuleTagElement durationTag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
        durationTag.Fresh(duration);
        TagElements.Add(durationTag);

        string strYear = "模组年代" + ((int)module.ModuleYear).ToString();
        string year = new LocalizationKeyData() { TarKey = strYear, InputText = strYear }.GetValue();
        UIChooseModuleTagElement yearTag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
        yearTag.Fresh(year);
        TagElements.Add(yearTag);

        //推荐
        _FreshRecommend();
    }

    /// <summary>
    /// Adds the lower-row tags for the shown module: a joined recommendation list, the source name,
    /// and a special-rules tag with a hover description. The lower background shows only when at
    /// least one of these three was added.
    /// </summary>
    private void _FreshRecommend()
    {
        if (ActiveModules.Count > 0)
        {
            StoryModuleData module = ActiveModules[0];
            System.Text.StringBuilder recommend = new System.Text.StringBuilder();
            // Each recommendation enum maps to a localization key, and entries that localize to
            // nothing are skipped. For example, {Fight, Occult} gives the localized "战斗" and "神秘学"
            // joined by "/", with the slash appended after every index but the last.
            for (int i = 0; i < module.Recommends.Count; i++)
            {
                EModuleRecommend recommendType = module.Recommends[i];
                string localKey = "";
                switch (recommendType)
                {
                    case EModuleRecommend.Fight:
                        localKey = "战斗";
                        break;
                    case EModuleRecommend.Investigation:
                        localKey = "调查";
                        break;
                    case EModuleRecommend.SocialInteraction:
                        localKey = "社交";
                        break;
                    case EModuleRecommend.Occult:
                        localKey = "神秘学";
                        break;
                    case EModuleRecommend.Processing:
                        localKey = "菜单道具加工";
                        break;
                }
                string str = Singleton<LocalizationHandler>.Instance.GetValue(localKey);
                if (!string.IsNullOrEmpty(str))
                {
                    recommend.Append(str);
                    if (i != module.Recommends.Count - 1)
                    {
                        recommend.Append("/");
                    }
                }
            }
            // Switches the pool's parent to the lower row before any allocation here; the upper
            // row was filled in FreshModuleMessage.
            Pool_Tag.Content = Trans_DownContent;
            bool showTag=false;
            string recommendStr = recommend.ToString();
            if (!string.IsNullOrEmpty(recommendStr))
            {
                //推荐
                showTag = true;
                UIChooseModuleTagElement tag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
                tag.Fresh(recommendStr);
                TagElements.Add(tag);
            }

            //原著
            if (module.Config != null && !string.IsNullOrEmpty(module.Config.SourceName))
            {
                showTag = true;
                UIChooseModuleTagElement tag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
                tag.Fresh(module.Config.SourceName,true);
                TagElements.Add(tag);
            }
            //规则
            if (module.Config != null 
                && module.Config.IntroduceConfig!=null 
                && module.Config.IntroduceConfig.RuleDes!=null 
                && !string.IsNullOrEmpty(module.Config.IntroduceConfig.RuleDes.InputText))
            {
                showTag = true;
                string des = module.Config.IntroduceConfig.RuleDes.GetValue();
                UIChooseModuleTagElement tag = Pool_Tag.Alloc<UIChooseModuleTagElement>();
                string innerDes=new LocalizationKeyData() { TarKey = "特殊规则", InputText = "特殊规则" }.GetValue();
                // The rules tag carries the rule description and gets _OpenTagDes and _CloseTagDes
                // as both of its open/close callback pairs. Its label comes from the "特殊规则" key,
                // not from the description.
                tag.Fresh(innerDes,true,module.Config.IntroduceConfig.RuleDes,_OpenTagDes,_CloseTagDes, _OpenTagDes, _CloseTagDes);
                TagElements.Add(tag);
            }
            Trans_DownBg.gameObject.SetActive(showTag);
        }
    }
    /// <summary>
    /// Shows the floating description box with the given text, placed 2.5 world units left of the
    /// tag's transform at the same height and depth.
    /// </summary>
    private void _OpenTagDes(string str, Transform trans)
    {
        Text_Des.text = str;
        Trans_Des.gameObject.SetActive(true);
        Trans_Des.position= new Vector3(trans.position.x-2.5f, trans.position.y, trans.position.z);
    }
    /// <summary>
    /// Hides the floating box; its text stays until the next open.
    /// </summary>
    private void _CloseTagDes()
    {
        Trans_Des.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新当前还剩多少模组的Text
    /// </summary>
    private void _FreshModulesNum()
    {
        // Re-sifts on every toggle change so the count reflects the pending selection; the sift
        // also resets CurrentPage to 1.
        SiftActiceModules();
        GameHelper.SetLocalization(Text_ModuleNum, "符合条件模组提示", ActiveModules.Count);
    }

    /// <summary>
    /// 重置下拉列表
    /// </summary>
    public  void ResetDropValue()
    {
        // Empties all six filter lists and resets every toggle element, so the next sift returns
        // every held module.
        ProgressStates.Clear();
        Years.Clear();
        Durations.Clear();
        Freedoms.Clear();
        ModuleTypes.Clear();
        ModuleOrigins.Clear();

        foreach (UIChooseModuleTypeElement toggle in TypeList)
        {
            toggle.ResetElement();
        }
    }

    /// <summary>
    /// 控制模组的显示与隐藏
    /// </summary>
    public void ModulesDisplayControl()
    {
        // The order matters: sift first, then show or hide areas by the result, then fill in
        // details with init=true so that step runs even while IsOpen is still false.
        SiftActiceModules();
        FreshModule();
        FreshModuleMessage(true);
    }

    /// <summary>
    /// Fades to the given clip when play is true; otherwise fades the current music out and ignores
    /// bgm.
    /// </summary>
    public void PlayOffModuleBgm(AudioClipData bgm, bool play)
    {
        if (play)
        {
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(bgm);
        }
        else
        {
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut();
        }
    }
    /// <summary>
    /// 打开藏书界面
    /// </summary>
    public void Open(bool isFirstEnter = false)
    {
        // On first entry, the filter and return buttons are hidden, the library root is shown, and
        // only guide modules are listed; Escape then does nothing.
        Button_EnterScreen.gameObject.SetActive(!isFirstEnter);
        Button_Return.gameObject.SetActive(!isFirstEnter);
        if (isFirstEnter == true)
        {
            Trans_LibRoot.gameObject.SetActive(true);
        }
        
        _isFirstEnter = isFirstEnter;
        string btnStr = "故事开始";
        // Registers with the UI root before any state is built; Close removes it again.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        if (_isFirstEnter==false)
        {
            btnStr = "开始旅程";

        }
        GameHelper.SetLocalization(Text_EnterText, btnStr);
        // Clears the map hero's current nest element when a hero exists.
        if (BattleHelper.MapHero != null)
        {
            BattleHelper.MapHero.CurrentNestElement = null;
        }
        // Builds the module list and the first display before IsOpen becomes true. That is why
        // ModulesDisplayControl passes init=true and why the _FreshCondition call inside returns
        // at once, leaving FreshPage to be called below.
        _InitModules(isFirstEnter);
        IsOpen = true;

        Trans_Page.gameObject.SetActive(true);
        ActiveUI(false);
        Anim_Content.gameObject.SetActive(true);
        FreshPage();
        // The switcher shows only with two or more modules and never on first entry. This
        // overrides the ActiveUI(false) call above.
        Trans_Switch.gameObject.SetActive(ActiveModules.Count > 1 && !_isFirstEnter);
        GameHelper.SetLocalization(Text_ModuleNum, "符合条件模组提示", ActiveModules.Count);
        // All three focus frames start off.
        ActiveScreenFrame(false);
        ActiveLeftButtonFrame(false);
        ActiveRightButtonFrame(false);
    }

    /// <summary>
    /// 关闭藏书界面
    /// </summary>
    public void Close()
    {
        // Hides the panel, then clears and recycles every toggle element; _RegisterToggles
        // rebuilds them when the filter screen next opens. The filter lists stay as they are until
        // the next Open resets them.
        Trans_LibRoot.gameObject.SetActive(false);
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        foreach (UIChooseModuleTypeElement toggle in TypeList)
        {
            toggle.Clear();
        }

        TypeList.ForEach(o => { Pool_State.Recycle(o.transform); });
        TypeList.Clear();
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
    }

    /// <summary>
    /// Also restores the filter button's visibility from _isFirstEnter and scrolls the description
    /// to the top, since a normalized position of 1 is the top of a ScrollRect.
    /// </summary>
    public void ActiveUI(bool active)
    {
        Trans_Switch.gameObject.SetActive(active);
        Button_EnterScreen.gameObject.SetActive(!_isFirstEnter);
        ScrollView_ModuleDes.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// 初始化模组
    /// </summary>
    private void _InitModules(bool firstEnter)
    {
        // Builds a new list on each open from the hall's story modules, leaving out tutorials,
        // modules without config and locked ones; on first entry only guide modules remain. It
        // then resets the filters, sifts and refreshes, in that order.
        _allModules = new List<StoryModuleData>();
        for (int i = 0; i < Singleton<HallWorld>.Instance.HallData.HallModule.StoryModules.Count; i++)
        {
            var module = Singleton<HallWorld>.Instance.HallData.HallModule.StoryModules[i];
            if (!module.IsTutorial)
            {
                if (module.Config != null && !module.Config.IsLock)
                {
                    if (!firstEnter)
                    {
                        _allModules.Add(module);
                    }
                    else
                    {
                        if (module.IsGuide)
                        {
                            _allModules.Add(module);
                        }
                    }
                }
            }
        }
        ResetDropValue();
        ModulesDisplayControl();
        _FreshCondition();
    }

    /// <summary>
    /// True when input may reach this panel. It is false while the filter screen is active in the
    /// hierarchy, or while any of the settings, record, confirm or hint panels reports IsOpen.
    /// </summary>
    public bool IsControlled
    {
        get
        {
            if (Trans_Screen.gameObject.activeInHierarchy == true || PrefabSingleton<UIGameSetPanel>.Instance.IsOpen == true 
                || PrefabSingleton<UIAvgRecordPanel>.Instance.IsOpen == true || PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen == true
                || PrefabSingleton<UIMsgHintPanel>.Instance.IsOpen == true)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 打开存档界面
    /// </summary>
    public void OnLoadClick()
    {
        // Opens the save panel with the flags false and true.
        PrefabSingleton<UISavePanel>.Instance.Open(false, true);
    }

    /// <summary>
    /// 选择模组
    /// </summary>
    private async void _CompletenteSelectBook()
    {
        // Start button handler. With no module save data it enters straight away, but only when at
        // least one module matched.
        if (IsControlled == false)
        {
            return;
        }

        bool enter = false;
        _PlaySound();
        if (Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(false) == false)
        {
            if (ActiveModules.Count != 0)
            {
                enter = true;
            }
        }
        else
        {
            // With existing save data, a confirmation asks before starting anew. enter becomes
            // true only if the confirm callback has run by the time the awaited dialog returns;
            // cancelling closes the dialog.
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("开始新旅程提示", "确定", "取消", () =>
            {
                enter = true;
            }, () =>
            {
                PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
            });
        }

        if (enter == true)
        {
            _EnterModule();
        }
    }

    /// <summary>
    /// IsEnter blocks re-entry while an entry is in progress. It is cleared on every path out,
    /// including the catch, so a thrown exception doesn't leave entry blocked.
    /// </summary>
    private async void _EnterModule(string key = "")
    {
        if (IsEnter == true)
        {
            return;
        }

        IsEnter = true;
        try
        {
            // Clears the hall's module save data first. The key defaults to the shown module's key
            // when none is passed.
            Singleton<HallWorld>.Instance.ClearModuleSaveData();
            if (ActiveModules.Count != 0)
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = ActiveModules[0].Key;
                }

                Singleton<HallWorld>.Instance.SetModuleKey(key);
            }
            StoryModuleData data = ActiveModules[0];

            // Prefab modules enter through the hall directly, with the panel closed first.
            if (data.IsPrefab == true)
            {
                Close();
                bool quit = false;
                // For a guide module whose completion check fails, the player is asked about
                // skipping. Confirming marks the module finished and returns to the hall;
                // otherwise it enters the module and saves the hall data.
                if (data.IsGuide && Singleton<HallWorld>.Instance.GuideModuleCompleteCheck() == false)
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("跳过序章提示", "确认", "取消", () =>
                    {
                        quit = true;
                    }, null);
                }

                if (quit == false)
                {
                    Singleton<HallWorld>.Instance.EnterModule(true);
                    Singleton<SaveManager>.Instance.SaveHallData();
                }
                else
                {
                    data.ModuleProgress = EModuleProgressState.Finish;
                    await MonoSingleton<Launcher>.Instance.BackToHall();
                }
                IsEnter = false;
                return;
            }

            // Other modules read their pre-start setup from BattleHelper.CurModule rather than
            // from ActiveModules.
            bool isEnterPlot = false;
            StoryModuleData moduleData = BattleHelper.CurModule;
            if (moduleData != null && moduleData.Config.IntroduceConfig.BeforeStartConfig != null 
                && moduleData.Config.IntroduceConfig.BeforeStartConfig.Opts != null && moduleData.Config.IntroduceConfig.BeforeStartConfig.Opts.Count > 0)
            {
                // The player is asked whether to play the opening plot only when that setup has
                // options. Choosing it adds the "ModuleStart" plot key; skipping does nothing.
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("是否进入开团剧情", "进入", "跳过", async () =>
                {
                    await Singleton<HallWorld>.Instance.HallInstance.AddPlotKey("ModuleStart");
                    isEnterPlot = true;
                },
                () =>
                {
                    
                });
            }

            if (isEnterPlot == true)
            {
                // Plot path: close the panel, leave the room, and show a 0.2 s black screen that
                // can't be clicked away. Then run every configured option in order and offer a
                // single choice that moves the hero to the "穷极之门_出生点" node, followed by any
                // configured after-options.
                Close();
                await PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom();
                GamePlayEvent.TimeLine.ShowBlackScreenOption showBlackData = new GamePlayEvent.TimeLine.ShowBlackScreenOption();
                showBlackData.DelayTime = 0.2f;
                showBlackData.IsClickBack = false;
                await showBlackData.Run(BattleHelper.MapHero);
                for (int i = 0; i < moduleData.Config.IntroduceConfig.BeforeStartConfig.ConfigOpts.Count; i++)
                {
                    await moduleData.Config.IntroduceConfig.BeforeStartConfig.ConfigOpts[i].Enter(BattleHelper.MapHero, true);
                }

                GamePlayEvent.ShowEventSelectOption selectData = new GamePlayEvent.ShowEventSelectOption();
                selectData.Localization_Name = new LocalizationGlobalKeyData() { InputText = "穷极之门开启提示" };
                GamePlayEvent.OptionData enterOpt = new GamePlayEvent.OptionData();

                enterOpt.Localization_Description = new LocalizationGlobalKeyData() { InputText = "立即前往" };
                GamePlayEvent.Transfer.EnterRoomOption option = new GamePlayEvent.Transfer.EnterRoomOption();
                option.Target_Role.IsHero = true;
                option.Target_Node.TargetNodeKey = "穷极之门_出生点";
                enterOpt.ConfigFuncs.Add(option);
                if (moduleData.Config.IntroduceConfig.BeforeStartConfig.ConfigAfterOpts != null)
                {
                    enterOpt.ConfigFuncs.AddRange(moduleData.Config.IntroduceConfig.BeforeStartConfig.ConfigAfterOpts);
                }
                selectData.Options = new List<GamePlayEvent.OptionData>();
                selectData.Options.Add(enterOpt);
                await selectData.Enter(BattleHelper.MapHero, true);
            }
            else
            {
                // Without the plot, the hero is moved straight to the same spawn node.
                Close();
                GamePlayEvent.Transfer.EnterRoomOption nodeData = new GamePlayEvent.Transfer.EnterRoomOption();
                nodeData.Target_Role.IsHero = true;
                nodeData.Target_Node.TargetNodeKey = "穷极之门_出生点";
                await nodeData.Enter(BattleHelper.MapHero, true);
            }

            // The "ModuleStart" key is removed again in both branches. The role-selection panel
            // opens only when the login panel isn't open.
            if (PrefabSingleton<UILoginPanel>.Instance.IsOpen == true)
            {
                if (isEnterPlot == true)
                {
                    await Singleton<HallWorld>.Instance.HallInstance.RemovePlotKey("ModuleStart");
                }
            }
            else
            {
                PrefabSingleton<UIRoleSelectPanel>.Instance.Open();
                if (isEnterPlot == true)
                {
                    await Singleton<HallWorld>.Instance.HallInstance.RemovePlotKey("ModuleStart");
                }
            }

            IsEnter = false;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e);
            IsEnter = false;
        }        
    }

    /// <summary>
    /// 激活结局界面
    /// </summary>
    public async void  ActiveEndingPanel()
    {
        // Gated by IsControlled. Opens the record presenter with the endings of the shown module,
        // and does nothing when no module matched.
        if (IsControlled == false)
        {
            return;
        }

        _PlaySound();
        //打开结局界面
        if (ActiveModules!=null 
            && ActiveModules.Count>0)
        {
            StoryModuleData module = ActiveModules[0];
            await Singleton<AvgRecordPresenter>.Instance.Open(module.Endings);
        }
    }

    /// <summary>
    /// Handles Escape and the return button. An open filter screen is closed without refreshing the
    /// display. Otherwise, unless this is the first entry, the panel closes, the hall music in Bgm
    /// fades back in, and the player leaves the room without the call being awaited.
    /// </summary>
    public void OnKeyDownEscape()
    {
        _PlaySound();

        if(Trans_Screen.gameObject.activeSelf==true)
        {
            _ActiveTransScreen(false);
        }
        else
        {
            if (_isFirstEnter)
            {
                return;
            }
            Close();
            PlayOffModuleBgm(Bgm, true);
            PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom();
        }
    }
    /// <summary>
    /// Opens the filter screen unless it is already active.
    /// </summary>
    public void OnKeyDown()
    {
        if(Trans_Screen.gameObject.activeSelf==true)
        {
            return;
        }
        _ActiveTransScreen(true);
    }
    #region 筛选
    /// <summary>
    /// 打开筛选界面
    /// </summary>
    public void OpenTransScreen()
    {
        // Clears the confirm-button highlight, plays the sound and opens the filter screen.
        ActiveDetermineScreenButtonSelect(false);
        _PlaySound();
        _ActiveTransScreen(true);
    }

    /// <summary>
    /// Opening rebuilds the toggle elements and shows the current match count. Closing only hides
    /// the screen, leaving the filters and ActiveModules as they are.
    /// </summary>
    public void _ActiveTransScreen(bool active)
    {
        Trans_Screen.gameObject.SetActive(active);
        if (active == true)
        {
            ActiveDetermineScreenButtonSelect(false);
            _RegisterToggles();
            GameHelper.SetLocalization(Text_ModuleNum, "符合条件模组提示", ActiveModules.Count);
        }
    }

    public void ActiveDetermineScreenButtonSelect(bool active)
    {
        Image_SelectScreenDetermine.gameObject.SetActive(active);
    }

    /// <summary>
    /// Removes the focus frames from every toggle group and from the confirm button; the parameter
    /// isn't read.
    /// </summary>
    public void ActiveToggleSelect(UIChooseModuleToggleElement elemnt=null)
    {
        foreach(UIChooseModuleTypeElement type in TypeList)
        {
            type.DeActiveFrames();
        }
        ActiveDetermineScreenButtonSelect(false);
    }

    #endregion

    #region 向上或向下滚动
    /// <summary>
    /// 向上滚动
    /// </summary>
    public void ScrollUp()
    {
        // Scrolls the description by +5 for up; ScrollDown passes -5.
        _OnScrollMove(true);
    }
    public void ScrollDown()
    {
        _OnScrollMove(false);
    }
    /// <summary>
    /// Ignored while the panel isn't controllable; UIHelper applies the signed step to the
    /// description ScrollRect.
    /// </summary>
    private void _OnScrollMove( bool up)
    {
        if (IsControlled == false)
        {
            return;
        }
        float deltaMove = up ? 5 : -5;

        UIHelper.OnScrollRectMove(ScrollView_ModuleDes, deltaMove); 
    }
    #endregion

    /// <summary>
    /// Focus frames for the filter button and the two switch arrows, turned on and off by outside
    /// callers.
    /// </summary>
    public void ActiveScreenFrame(bool active)
    {
        Image_ScreenFrame.gameObject.SetActive(active);
    }
    public void ActiveLeftButtonFrame(bool active)
    {
        Image_LeftFrame.gameObject.SetActive(active);
    }
    public void ActiveRightButtonFrame(bool active)
    {
        Image_RightFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Every frame, shows the description's scroll hint whenever either arrow is active in the
    /// hierarchy.
    /// </summary>
    private void Update()
    {
        Trans_SwitchDes.gameObject.SetActive(Trans_UpArrow.gameObject.activeInHierarchy == true|| Trans_DownArrow.gameObject.activeInHierarchy == true);
    }

    #region ScrollRect拖动、下滑
    /// <summary>
    /// These forward drag and scroll events from child buttons to the description ScrollRect, so it
    /// still scrolls when the pointer starts on a button. An event that isn't pointer data arrives
    /// as null after the cast.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        ScrollView_ModuleDes.OnBeginDrag(eventData as PointerEventData);
    }
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        ScrollView_ModuleDes.OnEndDrag(eventData as PointerEventData);
    }
    public void OnButtonScroll(BaseEventData eventData)
    {
        ScrollView_ModuleDes.OnScroll(eventData as PointerEventData);
    }
    public void OnButtonDrag(BaseEventData eventData)
    {
        ScrollView_ModuleDes.OnDrag(eventData as PointerEventData);
    }
    #endregion

    /// <summary>
    /// Resolves every UI reference by path under this object, so each path must match the prefab: a
    /// missing child makes Find return null and the chained GetComponent call fail. base.Awake runs
    /// last so the fields are set before it.
    /// </summary>
    protected override void Awake()
    {
        Pool_State = gameObject.transform.Find("Pool_State").GetComponent<FastPrefabPool>();
        Pool_PageNum = gameObject.transform.Find("Pool_PageNum").GetComponent<FastPrefabPool>();
        Pool_Tag = gameObject.transform.Find("Pool_Tag").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_LibRoot = gameObject.transform.Find("Anim_Content/Trans_LibRoot").GetComponent<Transform>();
        Button_Return = gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        Trans_Top = gameObject.transform.Find("Anim_Content/Trans_Top").GetComponent<Transform>();
        Button_EnterScreen = gameObject.transform.Find("Anim_Content/Trans_Top/Button_EnterScreen").GetComponent<Button>();
        Image_ScreenFrame = gameObject.transform.Find("Anim_Content/Trans_Top/Button_EnterScreen/Image_ScreenFrame").GetComponent<Image>();
        Trans_Message = gameObject.transform.Find("Anim_Content/Trans_Top/Screen/Trans_Message").GetComponent<Transform>();
        Text_ScreeningCondition = gameObject.transform.Find("Anim_Content/Trans_Top/Screen/Trans_Message/BG/Text_ScreeningCondition").GetComponent<Text>();
        Trans_Center = gameObject.transform.Find("Anim_Content/Trans_Center").GetComponent<Transform>();
        Image_Frame = gameObject.transform.Find("Anim_Content/Trans_Center/Bg/Image_Frame").GetComponent<Image>();
        Trans_Page = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_Page").GetComponent<Transform>();
        Trans_ModuleDetailContent = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent").GetComponent<Transform>();
        Trans_ModuleImage = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleImage").GetComponent<Transform>();
        Image_ModuleAvatar = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleImage/Image_ModuleAvatar").GetComponent<Image>();
        Image_Lock = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleImage/Image_Lock").GetComponent<Image>();
        Trans_ModuleInfoContent = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent").GetComponent<Transform>();
        Text_ModuleName = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/Text_ModuleName").GetComponent<Text>();
        ScrollView_ModuleDes = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/ScrollView_ModuleDes").GetComponent<ScrollRect>();
        Trans_SwitchDes = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/ScrollView_ModuleDes/Trans_SwitchDes").GetComponent<Transform>();
        Rect_Content = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/ScrollView_ModuleDes/Viewport/Rect_Content").GetComponent<RectTransform>();
        Text_ModuleDesc = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/ScrollView_ModuleDes/Viewport/Rect_Content/Text_ModuleDesc").GetComponent<Text>();
        Trans_UpArrow = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/Trans_UpArrow").GetComponent<Transform>();
        Trans_DownArrow = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleInfoContent/Trans_DownArrow").GetComponent<Transform>();
        Trans_ModuleMessage = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleMessage").GetComponent<Transform>();
        Trans_UpBg = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleMessage/Trans_UpBg").GetComponent<Transform>();
        Trans_UPContent = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleMessage/Trans_UpBg/Trans_UPContent").GetComponent<Transform>();
        Trans_DownBg = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleMessage/Trans_DownBg").GetComponent<Transform>();
        Trans_DownContent = gameObject.transform.Find("Anim_Content/Trans_Center/Trans_ModuleDetailContent/Trans_ModuleMessage/Trans_DownBg/Trans_DownContent").GetComponent<Transform>();
        Trans_Down = gameObject.transform.Find("Anim_Content/Trans_Down").GetComponent<Transform>();
        LimitedButton_ModuleEnding = gameObject.transform.Find("Anim_Content/Trans_Down/LimitedButton_ModuleEnding").GetComponent<LimitedButton>();
        Text_ModuleEndingText = gameObject.transform.Find("Anim_Content/Trans_Down/LimitedButton_ModuleEnding/Text_ModuleEndingText").GetComponent<Text>();
        LimitedButton_Enter = gameObject.transform.Find("Anim_Content/Trans_Down/LimitedButton_Enter").GetComponent<LimitedButton>();
        Text_EnterText = gameObject.transform.Find("Anim_Content/Trans_Down/LimitedButton_Enter/Text_EnterText").GetComponent<Text>();
        LimitedButton_LoadSave = gameObject.transform.Find("Anim_Content/Trans_Down/LimitedButton_LoadSave").GetComponent<LimitedButton>();
        Trans_Switch = gameObject.transform.Find("Anim_Content/Trans_Switch").GetComponent<Transform>();
        Button_Left = gameObject.transform.Find("Anim_Content/Trans_Switch/Button_Left").GetComponent<Button>();
        Image_LeftFrame = gameObject.transform.Find("Anim_Content/Trans_Switch/Button_Left/Image_LeftFrame").GetComponent<Image>();
        Button_Right = gameObject.transform.Find("Anim_Content/Trans_Switch/Button_Right").GetComponent<Button>();
        Image_RightFrame = gameObject.transform.Find("Anim_Content/Trans_Switch/Button_Right/Image_RightFrame").GetComponent<Image>();
        Trans_Screen = gameObject.transform.Find("Anim_Content/Trans_Screen").GetComponent<Transform>();
        Trans_TrueScreen = gameObject.transform.Find("Anim_Content/Trans_Screen/Trans_TrueScreen").GetComponent<Transform>();
        Trans_ScrollViewToggles = gameObject.transform.Find("Anim_Content/Trans_Screen/Trans_TrueScreen/Trans_ScrollViewToggles").GetComponent<Transform>();
        Button_ScreenDetermine = gameObject.transform.Find("Anim_Content/Trans_Screen/Trans_TrueScreen/Button_ScreenDetermine").GetComponent<Button>();
        Image_SelectScreenDetermine = gameObject.transform.Find("Anim_Content/Trans_Screen/Trans_TrueScreen/Button_ScreenDetermine/Image_SelectScreenDetermine").GetComponent<Image>();
        Text_ModuleNum = gameObject.transform.Find("Anim_Content/Trans_Screen/Trans_TrueScreen/Text_ModuleNum").GetComponent<Text>();
        Trans_Des = gameObject.transform.Find("Anim_Content/Trans_Des").GetComponent<Transform>();
        Text_Des = gameObject.transform.Find("Anim_Content/Trans_Des/Text_Des").GetComponent<Text>();
        base.Awake();
    }
}
