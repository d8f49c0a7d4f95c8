/*
 * Runs the in-game settings panel, a pooled UI with three layers: a menu of actions, a tabbed info
 * area (video, audio, help, key setting) and a Rewired rebinding list. Open picks the starting
 * layer: the menu, a fixed page, or the help page. OnCloseClick steps back from the rebinding list
 * to the tabs, then to the menu, then closes. Option rows are pooled elements whose callbacks call
 * the public Set* methods, which convert UI indices or slider values and pass them to private
 * _Set* methods. Those apply the value to Screen, QualitySettings, AudioManager,
 * LocalizationHandler or an event, and most also write PlayerPrefs. SetValue restores the stored
 * values, while InitData and ResetCurrentButton apply defaults through the same _Set* path.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game;

/// <summary>
/// 游戏内设置面板逻辑类
/// </summary>
[ResourceConfig("UI/Prefabs/UIGameSetPanel/UIGameSetPanel", false)]
[AsyncLoadEnable(false)]
public class UIGameSetPanel : PrefabSingleton<UIGameSetPanel>
{
    /// <summary>
    /// Filled by FreshInputAction with one entry per rebindable row; it is disabled while the list
    /// is rebuilt.
    /// </summary>
    public ScrollViewNevigation ScrollNevigation;
    public UINavArea NavArea;
    /// <summary>
    /// Set only after Open has built its first layer and cleared by Close; a second Open call while
    /// it is true does nothing, and FreshInputAction also refuses to run while it is false.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Current lighting state; PlayerPrefs "LightOn" stores it inverted, so 0 means lighting is on.
    /// </summary>
    public bool IsLightEffectOn;

    /// <summary>
    /// Backing value for TextSpeed. The text-speed slider shows it inverted and scaled, so 0.05
    /// displays as 95.
    /// </summary>
    private float _textSpeed = 0.05f;
    private float _battleAnimSpeed = 1f;
    private float _diceAnimSpeed = 1f;
    /// <summary>
    /// Mirror of the last applied full-screen state; it preselects the row option and is passed to
    /// every Screen.SetResolution call.
    /// </summary>
    private bool _IsFullScreen;
    /// <summary>
    /// Mirror of the last applied vsync state, used only to preselect the option row.
    /// </summary>
    private bool _IsVsyncActive;
    /// <summary>
    /// Mirror of the last applied key-tip state, used only to preselect the option row.
    /// </summary>
    private bool _IsKeyTipActive;
    /// <summary>
    /// Assigning this property writes PlayerPrefs at once, so _SetTextSpeed persists the value
    /// without a separate save.
    /// </summary>
    public float TextSpeed
    {
        get { return _textSpeed; }
        set
        {
            _textSpeed = value;
            PlayerPrefs.SetFloat("TextSpeed", value);
        }
    }
    /// <summary>
    /// Writes PlayerPrefs "BattleAnimSpeed" on every assignment; the UI row offers whole values 1
    /// to 4.
    /// </summary>
    public float BattleAnimSpeed
    {
        get { return _battleAnimSpeed; }
        set
        {
            _battleAnimSpeed = value;
            PlayerPrefs.SetFloat("BattleAnimSpeed", value);
        }
    }
    /// <summary>
    /// Writes PlayerPrefs "DiceAnimSpeed" on every assignment; the UI row offers whole values 1 to
    /// 4.
    /// </summary>
    public float DiceAnimSpeed
    {
        get { return _diceAnimSpeed; }
        set
        {
            _diceAnimSpeed = value;
            PlayerPrefs.SetFloat("DiceAnimSpeed", value);
        }
    }
    public UnityAction LanguageChangeEven;

    /// <summary>
    /// Index of the help page on screen. It tracks how far TurnPage has rotated _CurrentData and
    /// selects the active dot in PointList.
    /// </summary>
    private int _Page = 0;
    /// <summary>
    /// Rebuilt on every Open by _InitDictionary. Each key is a help topic title and each value is
    /// that topic's non-empty page list; FreshHelp makes one topic button per entry.
    /// </summary>
    public Dictionary<LocalizationKeyData, List<HelpSystemSubData>> ExplainDictionary = new Dictionary<LocalizationKeyData, List<HelpSystemSubData>>();
    /// <summary>
    /// One dot element per page of the selected help topic; _ActivePagePoint lights the one
    /// matching _Page.
    /// </summary>
    public List<UIPagePointElement> PointList = new List<UIPagePointElement>();
    /// <summary>
    /// Cloned pages of the selected topic. TurnPage rotates this list so that index 0 is always the
    /// page on screen.
    /// </summary>
    private List<HelpSystemSubData> _CurrentData = new List<HelpSystemSubData>();
    /// <summary>
    /// Each list here records the elements its pool has handed out, so the next refresh can Recycle
    /// them before allocating new ones.
    /// </summary>
    public List<UISetMenuElement> MenuElements = new List<UISetMenuElement>();
    public List<UIGameSetPageElement> PageElements = new List<UIGameSetPageElement>();
    public List<UIGameSetButtonElement> SetButtonElements = new List<UIGameSetButtonElement>();
    public List<UIGameSetTeachElement> HelpButtonElments = new List<UIGameSetTeachElement>();
    public List<UIInputSetElement> InputElements = new List<UIInputSetElement>();

    //保存一点点修改之前的世界数据
    public float AdaptationValue;
    /// <summary>
    /// Invoked by _SetAdjust with the value it also stores under PlayerPrefs "ScreenAdjust".
    /// </summary>
    public UnityAction<float> SetScreenAdaptation;
    /// <summary>
    /// Receives the new state each time _SetLight runs, including the calls made from SetValue,
    /// InitData and the reset button.
    /// </summary>
    public UnityAction<bool> OnLightEffectChange;
    /// <summary>
    /// Multicast delegate managed by RegisterGameLanguageEven and UnRegisterGameLanguageEven, and
    /// invoked after every language change.
    /// </summary>
    public UnityAction LanguageEven;
    public UIGameSetTeachElement CurTeachElement = null;
    /// <summary>
    /// True when Open was asked to skip the menu; OnCloseClick then closes from the info area
    /// instead of returning to the menu.
    /// </summary>
    bool _isDirectEnter;
    /// <summary>
    /// Page type last passed to OnPageClick; ResetCurrentButton decides which group of settings to
    /// reset from it.
    /// </summary>
    private EGameSetType _curType;

    /// <summary>
    /// The pools and UI references below are assigned in Awake by path lookup, not through
    /// serialized values.
    /// </summary>
    public FastPrefabPool Pool_Menu;
    public FastPrefabPool Pool_Page;
    public FastPrefabPool Pool_Buttons;
    public FastPrefabPool Pool_HelpButton;
    public FastPrefabPool Pool_Point;
    public FastPrefabPool Pool_Input;
    public Animator Anim_Content;
    public Transform Trans_Menu;
    public Transform Trans_Info;
    public ScrollRect ScrollView_Page;
    public Button Button_MenuLeft;
    public Button Button_MenuRight;
    public Transform Trans_SetContent;
    public Transform Trans_HelpSystem;
    public Transform Trans_Des;
    public Text Text_HelpTitle;
    public Transform Trans_Point;
    public Button Button_Left;
    public Button Button_Right;
    public Transform Trans_HelpMedium;
    public Image Image_Help;
    public ScrollRect ScrollView_Help;
    public Transform Trans_HelpEmpty;
    public Text Text_Explain;
    public Transform Trans_HelpButton;
    public Transform Trans_InputSet;
    public ScrollRect ScrollView_Input;
    public Transform Trans_Replace;
    public Text Text_ElementName;
    public Button Button_Return;

    /// <summary>
    /// Each lookup uses a fixed hierarchy path. If the prefab is renamed or restructured,
    /// transform.Find returns null and the GetComponent call throws, so these paths must follow the
    /// prefab. The lookups run before base.Awake so the references are set by the time it runs.
    /// </summary>
    protected override void Awake()
    {
        Pool_Menu = transform.Find("Pool_Menu").GetComponent<FastPrefabPool>();
        Pool_Page = transform.Find("Pool_Page").GetComponent<FastPrefabPool>();
        Pool_Buttons = transform.Find("Pool_Buttons").GetComponent<FastPrefabPool>();
        Pool_HelpButton = transform.Find("Pool_HelpButton").GetComponent<FastPrefabPool>();
        Pool_Point = transform.Find("Pool_Point").GetComponent<FastPrefabPool>();
        Pool_Input = transform.Find("Pool_Input").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Menu = transform.Find("Anim_Content/Trans_Menu").GetComponent<Transform>();
        Trans_Info = transform.Find("Anim_Content/Trans_Info").GetComponent<Transform>();
        ScrollView_Page = transform.Find("Anim_Content/Trans_Info/Info/top/ScrollView_Page").GetComponent<ScrollRect>();
        Button_MenuLeft = transform.Find("Anim_Content/Trans_Info/Info/top/Button/Button_MenuLeft").GetComponent<Button>();
        Button_MenuRight = transform.Find("Anim_Content/Trans_Info/Info/top/Button/Button_MenuRight").GetComponent<Button>();
        Trans_SetContent = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_SetContent").GetComponent<Transform>();
        Trans_HelpSystem = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem").GetComponent<Transform>();
        Trans_Des = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des").GetComponent<Transform>();
        Text_HelpTitle = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/top/Text_HelpTitle").GetComponent<Text>();
        Trans_Point = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/top/Trans_Point").GetComponent<Transform>();
        Button_Left = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/top/Trans_Point/Button_Left").GetComponent<Button>();
        Button_Right = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/top/Trans_Point/Button_Right").GetComponent<Button>();
        Trans_HelpMedium = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/bottom/Trans_HelpMedium").GetComponent<Transform>();
        Image_Help = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/bottom/Trans_HelpMedium/BG/Image_Help").GetComponent<Image>();
        ScrollView_Help = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/bottom/ScrollView_Help").GetComponent<ScrollRect>();
        Trans_HelpEmpty = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/bottom/ScrollView_Help/Trans_HelpEmpty").GetComponent<Transform>();
        Text_Explain = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_Des/bottom/ScrollView_Help/Viewport/Text_Explain").GetComponent<Text>();
        Trans_HelpButton = transform.Find("Anim_Content/Trans_Info/Info/bottom/Trans_HelpSystem/Trans_HelpButton").GetComponent<Transform>();
        Trans_InputSet = transform.Find("Anim_Content/Trans_InputSet").GetComponent<Transform>();
        ScrollView_Input = transform.Find("Anim_Content/Trans_InputSet/ScrollView_Input").GetComponent<ScrollRect>();
        Trans_Replace = transform.Find("Anim_Content/Trans_InputSet/Trans_Replace").GetComponent<Transform>();
        Text_ElementName = transform.Find("Anim_Content/Trans_InputSet/Trans_Replace/Text_ElementName").GetComponent<Text>();
        Button_Return = transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        base.Awake();
    }

    /// <summary>
    /// Each button's listeners are removed before one is added, so calling Initialize again does
    /// not stack duplicate handlers. The Rewired controller subscriptions must stay paired with the
    /// removals in Uninitialize.
    /// </summary>
    protected override void Initialize()
    {
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(() =>
        {
            OnCloseClick();
        });
        Button_Right.onClick.RemoveAllListeners();
        Button_Right.onClick.AddListener(() =>
        {
            TurnPage(true);
        });
        Button_Left.onClick.RemoveAllListeners();
        Button_Left.onClick.AddListener(() =>
        {
            TurnPage(false);
        });
        ReInput.ControllerConnectedEvent += OnControllerChanged;
        ReInput.ControllerDisconnectedEvent += OnControllerChanged;
    }

    protected override void Uninitialize()
    {
        ReInput.ControllerConnectedEvent -= OnControllerChanged;
        ReInput.ControllerDisconnectedEvent -= OnControllerChanged;
    }

    public void RegisterGameLanguageEven(UnityAction action)
    {
        // Delegate.Combine accepts the same action twice, and it is then invoked twice per change;
        // Delegate.Remove takes out only the last matching occurrence.
        LanguageEven = (UnityAction)Delegate.Combine(LanguageEven, action);
    }

    public void UnRegisterGameLanguageEven(UnityAction action)
    {
        LanguageEven = (UnityAction)Delegate.Remove(LanguageEven, action);
    }
    /// <summary>
    /// One reentrancy flag shared by RestartBattle and GiveUpBattle, so only one of them can run at
    /// a time; IsResetHall plays the same role for _ResetMainHall.
    /// </summary>
    public bool IsRestartBattle;
    public bool IsResetHall;
    /// <summary>
    /// Builds the first layer: FreshMenu by default, the Audio page when directEnter is set, or the
    /// Help page when openHelp is set. It then registers the panel with UIRoot and fires the open
    /// event. Calls made while the panel is open return without doing anything.
    /// </summary>
    public async Task Open(bool openHelp = false,bool directEnter = false,int index = 0)
    {
        if (IsOpen == true)
        {
            return;
        }

        _isDirectEnter = directEnter;
        // Refreshes the help data before any page is built, so FreshHelp always reads the current
        // ExplainDictionary.
        _InitDictionary();
        if (!openHelp)
        {
            if (!directEnter)
            {
                FreshMenu();
            }
            else
            {
                FreshPage(EGameSetType.Audio);
            }
        }
        else
        {
            FreshPage(EGameSetType.Help);
            //等两帧，让UI布局正确
            await new WaitForEndOfFrame();
        }


        // The page dots stay hidden until a help topic with more than one page calls
        // _FreshExplainDes.
        IsOpen = true;
        Trans_Point.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        Anim_Content.gameObject.SetActive(true);
        // In help mode the tab strip's UIMultipleOptionSwitch is advanced twice, a frame apart.
        // Help is third in the order FreshPage creates tabs (Video, Audio, Help, KeySetting), so
        // two steps from the first reach it.
        if (openHelp)
        {
            UIMultipleOptionSwitch optionSwitch = ScrollView_Page.content.GetComponent<UIMultipleOptionSwitch>();

            if (optionSwitch != null)
            {
                for (int i = 0; i < 2; i++)
                {
                    optionSwitch.ChangeIndex(true);
                    //等两帧，让UI布局正确
                    await new WaitForEndOfFrame();
                }
            }
        }
        // Awaited, so an awaiting caller of Open resumes only after the open-event handlers have
        // finished.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SettingPanelOpen, BattleHelper.SceneHeroInfo);

    }

    /// <summary>
    /// Hides all three layers, so the next Open shows only what it activates itself. The close
    /// event is fired without being awaited.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        Trans_InputSet.gameObject.SetActive(false);
        Trans_Menu.gameObject.SetActive(false);
        Trans_Info.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);

        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.SettingPanelClose, BattleHelper.SceneHeroInfo);
    }

    /// <summary>
    /// Recycles the previous entries, then adds new ones in a fixed order. Battle restart and
    /// give-up come first, and only while a battle is running and not over. Module restart, return
    /// to hall or quit tutorial appear only inside GameWorld. Reset hall and back-to-login appear
    /// only outside a creator project. Settings and Bug feedback are always added last.
    /// </summary>
    public void FreshMenu()
    {
        Trans_Menu.gameObject.SetActive(true);
        Trans_Info.gameObject.SetActive(false);
        Trans_InputSet.gameObject.SetActive(false);

        MenuElements.ForEach(o =>
        {
            Pool_Menu.Recycle(o.transform);
        });
        MenuElements.Clear();
        // Both battle entries need an unfinished fight, so they vanish once
        // FightContent.IsFightOver is set.
        if (BattleHelper.IsInBattle&&(!BattleHelper.FightContent.IsFightOver))
        {
            UISetMenuElement restart = Pool_Menu.Alloc<UISetMenuElement>();
            restart.Fresh(RestartBattle, "重开战斗", true);
            MenuElements.Add(restart);
            UISetMenuElement giveUp = Pool_Menu.Alloc<UISetMenuElement>();
            giveUp.Fresh(GiveUpBattle, "放弃战斗", true);
            MenuElements.Add(giveUp);
        }
        if (Singleton<GameWorld>.HasInstance)
        {
            if (!BattleHelper.CurModule.IsTutorial)
            {
                UISetMenuElement restartGame = Pool_Menu.Alloc<UISetMenuElement>();
                restartGame.Fresh(_RestartGameClick, "重新开始模组", false);
                MenuElements.Add(restartGame);
            }


            // Outside a creator project, a non-tutorial module offers the return to the hall only
            // after the guide module is complete and while the relation-select panel is closed; a
            // tutorial module offers quit tutorial instead.
            if (!MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                if (!BattleHelper.CurModule.IsTutorial)
                {
                    if (Singleton<HallWorld>.Instance.GuideModuleCompleteCheck() && !PrefabSingleton<UIRelationSelectPanel>.Instance.IsOpen)
                    {
                        UISetMenuElement back = Pool_Menu.Alloc<UISetMenuElement>();
                        back.Fresh(Back, "返回大厅", false);
                        MenuElements.Add(back);
                    }
                }
                else
                {
                    UISetMenuElement back = Pool_Menu.Alloc<UISetMenuElement>();
                    back.Fresh(QuitTurorialModule, "退出教程", false);
                    MenuElements.Add(back);
                }
            }
        }

        if (!MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            // Reset hall is offered only outside GameWorld, and only while none of the login,
            // module-select or save panels is open.
            if (!Singleton<GameWorld>.HasInstance && !PrefabSingleton<UILoginPanel>.Instance.IsOpen && !PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen && !PrefabSingleton<UISavePanel>.Instance.IsOpen)
            {
                UISetMenuElement restart = Pool_Menu.Alloc<UISetMenuElement>();
                restart.Fresh(_ResetMainHall, "重置大厅", false);
                MenuElements.Add(restart);
            }

            // The back-to-login entry is suppressed only while a tutorial module is loaded in
            // GameWorld.
            var activeLogin = true;
            if (Singleton<GameWorld>.HasInstance && BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
            {
                activeLogin = false;
            }

            if (activeLogin)
            {
                UISetMenuElement back = Pool_Menu.Alloc<UISetMenuElement>();
                back.Fresh(Launcher.Instance.BackToLogin, "返回登录界面", false);
                MenuElements.Add(back);
            }
        }



        // The Settings entry always opens the tab view on the Video page.
        var setMenu = Pool_Menu.Alloc<UISetMenuElement>();
        setMenu.Fresh(() =>
        {
            FreshPage(EGameSetType.Video);
        }, "设置", false);
        MenuElements.Add(setMenu);
        UISetMenuElement bugBack = Pool_Menu.Alloc<UISetMenuElement>();
        bugBack.Fresh(() =>
        {
            // Opens the configured BugLink through Application.OpenURL.
            Application.OpenURL(GameHelpConfig.Instance.BugLink);
        }, "Bug反馈", true);
        MenuElements.Add(bugBack);

    }
    /// <summary>
    /// None names no page; OnPageClick builds nothing for it and hides both content areas.
    /// </summary>
    public enum EGameSetType
    {
        None,
        Video,
        Audio,
        Help,
        KeySetting,
    }
    /// <summary>
    /// Rebuilds the four tabs in fixed order and shows the info area. It marks the Video tab
    /// element selected, then builds the content for the requested type. For a type other than
    /// Video, the marked tab and the built content therefore differ.
    /// </summary>
    public void FreshPage(EGameSetType type = EGameSetType.Video)
    {
        PageElements.ForEach(o =>
        {
            Pool_Page.Recycle(o.transform);
        });
        PageElements.Clear();

        UIGameSetPageElement video = Pool_Page.Alloc<UIGameSetPageElement>();
        video.Fresh(OnPageClick, EGameSetType.Video, "视频选项");
        PageElements.Add(video);

        UIGameSetPageElement audio = Pool_Page.Alloc<UIGameSetPageElement>();
        audio.Fresh(OnPageClick, EGameSetType.Audio, "音频选项");
        PageElements.Add(audio);

        UIGameSetPageElement help = Pool_Page.Alloc<UIGameSetPageElement>();
        help.Fresh(OnPageClick, EGameSetType.Help, "操作说明");
        PageElements.Add(help);

        UIGameSetPageElement keySetting = Pool_Page.Alloc<UIGameSetPageElement>();
        keySetting.Fresh(OnPageClick, EGameSetType.KeySetting, "按键设置");
        PageElements.Add(keySetting);

        Trans_InputSet.gameObject.SetActive(false);
        Trans_Menu.gameObject.SetActive(false);
        Trans_Info.gameObject.SetActive(true);
        for (int i = 0; i < PageElements.Count; i++)
        {
            if (PageElements[i].SetType == EGameSetType.Video)
            {
                OnPageClick(PageElements[i]);
                break;
            }
        }

        OnPageClick(type);
    }

    /// <summary>
    /// Rebuilds the rebinding list from every Rewired action that UIHelper does not mark as hidden.
    /// It groups actions by the prefix of descriptiveName and adds a title row per group.
    /// Navigation components are disabled and cleared first, then re-enabled once every row is
    /// registered.
    /// </summary>
    public void FreshInputAction()
    {
        if (IsOpen==false)
        {
            return;
        }

        ScrollNevigation.enabled = false;
        NavArea.enabled = false;
        ScrollNevigation.Clear();
        NavArea.Clear();
        Trans_InputSet.gameObject.SetActive(true);
        Trans_Menu.gameObject.SetActive(false);
        Trans_Info.gameObject.SetActive(false);
        //清空数据
        InputElements.ForEach(o => { Pool_Input.Recycle(o.transform); });
        InputElements.Clear();
        List<InputAction> list = UIHelper.GetAllActions();//获得所有行为
        Dictionary<string, List<RewiredActionData>> ContainsGroup = new Dictionary<string, List<RewiredActionData>>();
        List<RewiredActionData> handlerList = new List<RewiredActionData>();
        for (int i = 0; i < list.Count; i++)
        {
            InputAction action = list[i];
            if (UIHelper.IsNoDisPlay(action.id)) continue;//屏蔽不要显示的行为
            // A group key exists only when the name splits into exactly two parts with a non-empty
            // first part. For example, "Battle_Attack" goes to group "Battle", while "Attack" or
            // "A_B_C" have no key.
            string[] keyList = action.descriptiveName.Split('_');
            string key = "";
            if (keyList.Length == 2 && !string.IsNullOrEmpty(keyList[0]))
            {
                key = keyList[0];
            }
            // A button action gives one Full-range entry. An axis gives a Full entry, skipped for
            // "Option Switch" and "Common_Switch", plus separate Positive and Negative entries, so
            // each direction can be rebound on its own.
            if (action.type == InputActionType.Button)
            {
                RewiredActionData data = new RewiredActionData(action, AxisRange.Full);
                if (!string.IsNullOrEmpty(key))
                {
                    if (!ContainsGroup.ContainsKey(key))
                    {
                        List<RewiredActionData> dataList = new List<RewiredActionData>();
                        dataList.Add(data);
                        ContainsGroup.Add(key, dataList);
                    }
                    else
                    {
                        ContainsGroup[key].Add(data);
                    }
                }
                else
                {
                    handlerList.Add(data);
                }

            }
            else//轴需要分开按钮添加
            {
                if (action.name != "Option Switch" && action.name != "Common_Switch")
                {
                    RewiredActionData fullData = new RewiredActionData(action, AxisRange.Full);
                    if (!string.IsNullOrEmpty(key))
                    {
                        if (!ContainsGroup.ContainsKey(key))
                        {
                            List<RewiredActionData> dataList = new List<RewiredActionData>();
                            dataList.Add(fullData);
                            ContainsGroup.Add(key, dataList);
                        }
                        else
                        {
                            ContainsGroup[key].Add(fullData);
                        }
                    }
                    else
                    {
                        handlerList.Add(fullData);
                    }
                }
                RewiredActionData positiveData = new RewiredActionData(action, AxisRange.Positive);
                RewiredActionData negativeData = new RewiredActionData(action, AxisRange.Negative);
                if (!string.IsNullOrEmpty(key))
                {
                    if (!ContainsGroup.ContainsKey(key))
                    {
                        List<RewiredActionData> dataList = new List<RewiredActionData>();
                        dataList.Add(positiveData);
                        dataList.Add(negativeData);
                        ContainsGroup.Add(key, dataList);
                    }
                    else
                    {
                        ContainsGroup[key].Add(positiveData);
                        ContainsGroup[key].Add(negativeData);
                    }
                }
                else
                {
                    handlerList.Add(positiveData);
                    handlerList.Add(negativeData);
                }
            }
        }

        // Each group first gets a title row and then one row per entry. Only entry rows are added
        // to ScrollNevigation and NavArea, so title rows cannot take focus.
        foreach (KeyValuePair<string, List<RewiredActionData>> item in ContainsGroup)
        {
            UIInputSetElement titleEle = Pool_Input.Alloc<UIInputSetElement>();
            titleEle.SetTitle(item.Key);
            InputElements.Add(titleEle);
            for (int i = 0; i < item.Value.Count; i++)
            {
                RewiredActionData data = item.Value[i];
                UIInputSetElement ele = Pool_Input.Alloc<UIInputSetElement>();
                ele.Fresh(data.Self, data.ActionRange);
                ScrollNevigation.AddContent(ele.Trans_Button);
                NavArea.AddContent(ele.Trans_Button);
                InputElements.Add(ele);
            }
        }
        //加载操作行为
        ScrollNevigation.enabled = true;
        NavArea.enabled = true;
    }


    /// <summary>
    /// Rebuilds the list only while the rebinding view is visible, so connecting or removing a
    /// controller updates the rows on screen without touching hidden UI.
    /// </summary>
    public void OnControllerChanged(ControllerStatusChangedEventArgs args)
    {
        if (!Trans_InputSet.gameObject.activeInHierarchy)
        {
            return;
        }

        FreshInputAction();
    }

    /// <summary>
    /// Toggles both navigation and interactable on every button of every row; OnElementReplace uses
    /// it to lock the list while it waits for input.
    /// </summary>
    private void _ActiveInputButton(bool active)
    {
        for (int i = 0; i < InputElements.Count; i++)
        {
            InputElements[i].Elements.ForEach(o =>
            {
                BattleHelper.EnableNavigation(o.Button_Click, active);
                o.Button_Click.interactable = active;
            });
        }
    }


    /// <summary>
    /// Captures one new input and binds it to the action. It shows the replace prompt, waits for
    /// the next element pressed on the row's controller, builds an ElementAssignment, replaces or
    /// creates the map entry, reports the result through the callback and saves Rewired user data.
    /// There is no timeout: the method waits until an element is pressed.
    /// </summary>
    public async Task OnElementReplace(string name, ControllerMap controllerMap, int actionId, AxisRange axisRange, ActionElementMap map,UnityAction<ActionElementMap,ControllerType,AxisRange> action)
    {
        //上个tf置灰
        _ActiveInputButton(false);
        Player player = MonoSingleton<KeyboardEventManager>.Instance.CurPlayer;

        await new WaitForEndOfFrame();
        Trans_Replace.gameObject.SetActive(true);
        Text_ElementName.text = name;
        ControllerPollingInfo pollingInfo = ReInput.controllers.polling.PollControllerForFirstElementDown(controllerMap.controllerType, controllerMap.controller.id);
        // First waits until nothing is held and no button was released this frame. This drains the
        // press that started the rebind, so the confirm key is not captured as the new binding.
        while (pollingInfo.success == true || ReInput.controllers.GetAnyButtonUp() == true)
        {
            await new WaitForEndOfFrame();
            pollingInfo = ReInput.controllers.polling.PollControllerForFirstElementDown(controllerMap.controllerType, controllerMap.controller.id);

        }

        while (pollingInfo.success == false)
        {
            await new WaitForEndOfFrame();
            pollingInfo = ReInput.controllers.polling.PollControllerForFirstElementDown(controllerMap.controllerType, controllerMap.controller.id);

        }

        // If the keyboard is disabled, or no joystick is connected, the prompt is hidden and the
        // method returns without assigning anything.
        switch (controllerMap.controllerType)
        {
            case ControllerType.Keyboard:
                if (ReInput.controllers.Keyboard.enabled == false)
                {
                    Trans_Replace.gameObject.SetActive(false);
                    return;
                }
                break;
            case ControllerType.Joystick:
                if (ReInput.controllers.joystickCount == 0)
                {
                    Trans_Replace.gameObject.SetActive(false);
                    return;
                }
                break;
        }

        // An elementMapID of 0 is used when the row had no existing map; otherwise the existing
        // map's id is passed to ReplaceOrCreateElementMap.
        int elementMapID = 0;
        if (map != null) elementMapID = map.id;
        // Only a Negative range produces the Negative pole; Full and Positive both produce
        // Positive.
        Pole actionC = axisRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
        Trans_Replace.gameObject.SetActive(false);
        _ActiveInputButton(true);
        ElementAssignment ea = new ElementAssignment(controllerMap.controllerType, pollingInfo.elementType, pollingInfo.elementIdentifierId, axisRange, pollingInfo.keyboardKey, Rewired.Keyboard.KeyCodeToModifierKeyFlags(pollingInfo.keyboardKey), actionId, actionC, false, elementMapID);
        // When the captured element makes a full-axis assignment, the range is forced to Full,
        // whatever half-range the row asked for.
        if (ea.type == ElementAssignmentType.FullAxis)
        {
            ea.axisRange = AxisRange.Full;
        }

        controllerMap.ReplaceOrCreateElementMap(ea, out ActionElementMap outMap);
        action?.Invoke(outMap, controllerMap.controllerType, axisRange);
        ReInput.userDataStore.Save();
    }

    /// <summary>
    /// Reloads the default keyboard and joystick maps for the current player, resets UIRoot's
    /// Rewired prefs, then saves, so the defaults survive a restart.
    /// </summary>
    public void ResetUserInputData()
    {
        MonoSingleton<KeyboardEventManager>.Instance.CurPlayer.controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
        MonoSingleton<KeyboardEventManager>.Instance.CurPlayer.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);

        PrefabSingleton<UIRoot>.Instance.ResetRewiredPrefs();
        ReInput.userDataStore.Save();
    }

    /// <summary>
    /// Hides both content areas, records the type for ResetCurrentButton, then builds the content.
    /// Video, Audio and KeySetting show Trans_SetContent here. Help is shown by FreshHelp itself
    /// once its asynchronous build finishes.
    /// </summary>
    public void OnPageClick(EGameSetType type)
    {
        Trans_SetContent.gameObject.SetActive(false);
        Trans_HelpSystem.gameObject.SetActive(false);
        _curType = type;
        switch (type)
        {
            case EGameSetType.Video:
            case EGameSetType.Audio:
            case EGameSetType.KeySetting:
                FreshSetButton(type);
                break;
            case EGameSetType.Help:
                FreshHelp();
                break;
            default:
                break;
        }

        Trans_SetContent.gameObject.SetActive(type == EGameSetType.Audio|| type == EGameSetType.Video || type == EGameSetType.KeySetting);
    }
    /// <summary>
    /// Gives each row its Clear call before recycling it; the caller then empties
    /// SetButtonElements.
    /// </summary>
    private void _ClearSetButton()
    {
        SetButtonElements.ForEach(o => { o.Clear(); Pool_Buttons.Recycle(o.transform); });
    }

    /// <summary>
    /// Recycles the old rows, then builds the rows for one page type. Every row gets the same
    /// ScrollRect and frame callbacks. A reset row is appended last for every type, including
    /// KeySetting.
    /// </summary>
    public void FreshSetButton(EGameSetType type)
    {
        _ClearSetButton();
        SetButtonElements.Clear();
        List<string> voicTypeList = new List<string>();
        // Shared two-option list with 0 meaning off and 1 meaning on, matching the int overloads
        // of SetVsync, ActiveKeyTip and SetFullScreen.
        voicTypeList.Add("关闭");
        voicTypeList.Add("开启");
        UIGameSetButtonElement closeElement;
        switch (type)
        {
            case EGameSetType.Video:
                List<string> languList = new List<string>();
                int index = 0;
                // index is the position in the filtered languList. SetLauguage uses the same
                // filtered order.
                for (int i = 0; i < Singleton<LocalizationHandler>.Instance.LanguageTypes.Count; i++)
                {
                    var item = Singleton<LocalizationHandler>.Instance.LanguageTypes[i];
                    // For example, with LanguageTypes ["Remark", "中文", "English"] and current
                    // language "English", languList becomes ["中文", "English"] and index becomes 1.
                    if (string.IsNullOrEmpty(item) || item == "Remark") continue;
                    languList.Add(item);
                    if (Singleton<LocalizationHandler>.Instance.CurrentLanguage == item)
                    {
                        index = languList.Count - 1;
                    }
                }
                var languSet = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                languSet.Fresh(languList.Count, languList, "多语言设置", SetLauguage, index ,Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, true);
                SetButtonElements.Add(languSet);
                // 游戏文字显示速度
                UIGameSetButtonElement textSpeedElement = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                List<string> StatusStr = new List<string>();
                for (int i = 0; i <= 100; i++)
                {
                    StatusStr.Add(i.ToString());
                }
                // The slider shows the inverse of TextSpeed scaled to 0..100. Example: TextSpeed
                // 0.05 gives (1 - 0.05) * 100 = 95, and SetTextSpeed maps 95 back to 0.05.
                int _textSliderValue = Mathf.RoundToInt((1f - TextSpeed)*100);
                textSpeedElement.FreshSlider("文字显示速度", _textSliderValue, 0, 100, SetTextSpeed, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(textSpeedElement);

                UIGameSetButtonElement battleAnimSpeed = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                // The battle animation row takes a whole value from 1 to 4, and the cast
                // truncates, so a stored 1.5 shows as 1.
                battleAnimSpeed.FreshSlider("战斗内动画速度", (int)BattleAnimSpeed, 1, 4, _SetBattleAnimSpeed, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(battleAnimSpeed);

                UIGameSetButtonElement diceAnimSpeed = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                diceAnimSpeed.FreshSlider("骰子动画速度", (int)DiceAnimSpeed, 1, 4, _SetDiceAnimSpeed, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(diceAnimSpeed);

                //是否开启垂直同步
                UIGameSetButtonElement vsync = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                vsync.Fresh(voicTypeList.Count, voicTypeList, "垂直同步", SetVsync, _IsVsyncActive?1:0, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, false);
                SetButtonElements.Add(vsync);

                UIGameSetButtonElement keyTip = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                keyTip.Fresh(voicTypeList.Count, voicTypeList, "按键提示", ActiveKeyTip, _IsKeyTipActive ? 1 : 0, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, false);
                SetButtonElements.Add(keyTip);
                //光照
                List<string> StatusLightStr = new List<string>();
                StatusLightStr.Add("开启");
                StatusLightStr.Add("关闭");
                // This list is ordered on-then-off, the reverse of voicTypeList, so index 0 means
                // lighting on, matching SetLight.
                UIGameSetButtonElement lights = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                lights.Fresh(StatusLightStr.Count, StatusLightStr, "光照开关", SetLight, IsLightEffectOn ? 0 : 1, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, false);
                SetButtonElements.Add(lights);
                // 游戏是否全屏
                UIGameSetButtonElement fullScreenElement = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                fullScreenElement.Fresh(voicTypeList.Count, voicTypeList, "全屏开关", SetFullScreen, _IsFullScreen?1:0, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, false);
                SetButtonElements.Add(fullScreenElement);
                //屏幕分辨率
                List<string> ResolutionScreenStr = new List<string>();
                ResolutionScreenStr.Add("1366 X 768");
                ResolutionScreenStr.Add("1600 X 900");
                ResolutionScreenStr.Add("1920 X 1080");
                ResolutionScreenStr.Add("2560 X 1440");
                ResolutionScreenStr.Add("2880 X 1800");
                ResolutionScreenStr.Add("3840 X 2160");
                UIGameSetButtonElement resolutionScreenElement = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                // A missing "ScreenResolution" pref selects index 2 (1920 X 1080). The label order
                // matches the EScreenResolution values, so SetScreenResolution can cast the index
                // directly. If Fresh throws, the row is recycled and left out instead of breaking
                // the page.
                try
                {
                    int id = PlayerPrefs.HasKey("ScreenResolution") ? PlayerPrefs.GetInt("ScreenResolution") : 2;
                    resolutionScreenElement.Fresh(ResolutionScreenStr.Count, ResolutionScreenStr, "屏幕分辨率", SetScreenResolution, id, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame, true);
                    SetButtonElements.Add(resolutionScreenElement);
                }
                catch (Exception)
                {
                    Pool_Buttons.Recycle(resolutionScreenElement.transform);
                    SetButtonElements.Remove(resolutionScreenElement);
                }

                
                break;
            case EGameSetType.KeySetting:
                // The key setting page has one row, which opens the rebinding list through
                // FreshInputAction.
                UIGameSetButtonElement keySetting = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                keySetting.Fresh(FreshInputAction, "按键修改", Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(keySetting);
                break;
            case EGameSetType.Audio:
                List<string> statusStr = new List<string>();
                for (int i = 0; i <= 100; i++)
                {
                    statusStr.Add(i.ToString());
                }
                UIGameSetButtonElement bgmSlider = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                // AudioManager keeps volumes from 0 to 1 and the slider shows 0 to 100. For
                // example, BgmVolume 0.6 displays as 60, and SetBgmVolume divides by 100 on the
                // way back.
                float _bgmSliderValue = PrefabSingleton<AudioManager>.Instance.BgmVolume * 100;
                bgmSlider.FreshSlider("背景音量", Mathf.RoundToInt(_bgmSliderValue), 0, 100, SetBgmVolume, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(bgmSlider);

                List<string> effectStatusStr = new List<string>();
                for (int i = 0; i <= 100; i++)
                {
                    effectStatusStr.Add(i.ToString());
                }
                UIGameSetButtonElement effctSlider = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                float _effectSliderValue = PrefabSingleton<AudioManager>.Instance.SoundVolume*100;
                effctSlider.FreshSlider("音效音量", Mathf.RoundToInt(_effectSliderValue), 0, 100, SetEffectVolume, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(effctSlider);


                // Option 0 is none, option 1 is electronic, and options 2 and up are real-person
                // names from VoiceManager. Options 0 and 1 equal the EVoiveType values None and
                // Electronic, while RealPerson stands for whichever named pack is chosen.
                voicTypeList = new List<string>();
                voicTypeList.Add("无发音人");
                voicTypeList.Add("电子发音人");
                if (Singleton<VoiceManager>.HasInstance)
                {
                    var list = Singleton<VoiceManager>.Instance.GetAllRealPersonName();
                    voicTypeList.AddRange(list);
                }

                //配置当前选项
                var selectIndex = 0;
                var curVoiceType = _GetVoiceType();
                // For RealPerson, the stored pack name is searched in the list from index 1. If
                // there is no stored name, or it is not in the list, the selection falls back to 0
                // and SetVoiceType(0) stores None.
                if (curVoiceType != EVoiveType.RealPerson)
                {
                    selectIndex = (int)curVoiceType;
                }
                else
                {
                    //优先选择真人语音包
                    var realPersonName = Singleton<VoiceManager>.Instance.GetRealPersonPrefs();
                    //如果找不到真人语音包就修改为关闭
                    if (string.IsNullOrEmpty(realPersonName))
                    {
                        selectIndex = 0;
                        SetVoiceType(selectIndex);
                    }
                    else
                    {
                        var hasFind = false;
                        for (int i = 1; i < voicTypeList.Count; i++)
                        {
                            if (voicTypeList[i] == realPersonName)
                            {
                                selectIndex = i;
                                hasFind = true;
                                break;
                            }
                        }

                        if (!hasFind)
                        {
                            Debug.LogError("未找到对应的真人语音包： " + realPersonName);
                            selectIndex = 0;
                            SetVoiceType(selectIndex);
                        }
                    }
                }



                UIGameSetButtonElement voiceType = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                // An option above 1 stores RealPerson (2) together with the chosen name. For
                // example, picking index 2 of ["无发音人", "电子发音人", "A"] plays pack "A". Lower options
                // store their own index as the type and clear the pack name.
                voiceType.Fresh(voicTypeList.Count, voicTypeList, "语音类型", (int optionIndex) =>
                {
                    if (optionIndex > 1)
                    {
                        SetVoiceType(2);
                        var realPersonName = voicTypeList[optionIndex];
                        Singleton<VoiceManager>.Instance.SetRealPersonPlay(realPersonName);
                    }
                    else
                    {
                        SetVoiceType(optionIndex);
                        Singleton<VoiceManager>.Instance.SetRealPersonPlay(string.Empty);
                    }
                }, selectIndex, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame,false);
                SetButtonElements.Add(voiceType);


                List<string> voicStatusStr = new List<string>();
                for (int i = 0; i <= 100; i++)
                {
                    voicStatusStr.Add(i.ToString());
                }
                UIGameSetButtonElement voiceSlider = Pool_Buttons.Alloc<UIGameSetButtonElement>();
                float voiceValue = PrefabSingleton<AudioManager>.Instance.VoiceVolume*100;
                voiceSlider.FreshSlider("语音音量", Mathf.RoundToInt(voiceValue), 0, 100, SetVoiceVolume, Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
                SetButtonElements.Add(voiceSlider);

                break;
            default:
                break;
        }
        // Appended after every page's rows so the reset row is always last; it resets the group
        // that _curType names.
        closeElement = Pool_Buttons.Alloc<UIGameSetButtonElement>();
        closeElement.Fresh(ResetCurrentButton, "设置初始化", Trans_SetContent.GetComponent<ScrollRect>(), ActiveSetButtonFrame, ActiveSetButtonFrame);
        SetButtonElements.Add(closeElement);
    }

    /// <summary>
    /// Applies the defaults for the current page. For Video and Audio it rebuilds the rows so they
    /// show the new values; KeySetting only reloads the input maps. The popup is awaited after
    /// every branch, including None. Video resets the language to "中文", while InitData uses
    /// LocalizationHandler.DefaultLanguage.
    /// </summary>
    public async void ResetCurrentButton()
    {
        switch (_curType)
        {
            case EGameSetType.Video:
                _SetLight(true);
                _SetTextSpeed(BattleConfig.Instance.TextSpeed);
                _SetBattleAnimSpeed(1f);
                _SetDiceAnimSpeed(1f);
                SetVsync(true);
                ActiveKeyTip(true);
                SetFullScreen(true);
                _SetScreenResolution(EScreenResolution.SR2);
                _SetLanguege("中文");
                FreshSetButton(_curType);
                break;
            case EGameSetType.Audio:
                _SetBgmVolume(0.6f);
                _SetEffectVolume(1f);
                _SetVoiceVolume(1f);
                _SetVoiceType(EVoiveType.Electronic);
                FreshSetButton(_curType);
                break;
            case EGameSetType.KeySetting:
                ResetUserInputData();
                break;
            default:
                break;
        }
        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("初始化完成", true);
    }

    /// <summary>
    /// Recycles the topic buttons, then allocates one per ExplainDictionary entry, awaiting a frame
    /// after each. Trans_HelpSystem is therefore shown only after one frame per topic. As async
    /// void, the method returns to OnPageClick at the first await.
    /// </summary>
    public async void FreshHelp() 
    {
        
        Trans_HelpButton.gameObject.SetActive(true);
        HelpButtonElments.ForEach(o =>
        {
            Pool_HelpButton.Recycle(o.transform);
        });
        HelpButtonElments.Clear();

        foreach (var item in ExplainDictionary)
        {
            UIGameSetTeachElement ele = Pool_HelpButton.Alloc<UIGameSetTeachElement>();
            ele.Fresh(item.Key, item.Value);
            HelpButtonElments.Add(ele);
            await new WaitForEndOfFrame();
        }

        Trans_SetContent.gameObject.SetActive(false);
        Trans_HelpSystem.gameObject.SetActive(true);
    }


    /// <summary>
    /// Closes the panel first. In the result stage it only sets IsRestartBattleBreak. Otherwise it
    /// ends the fight as an enemy win with the result display off, leaves the room, polls each
    /// frame until the fight stops running, then asks UIBattleOverPanel to restart. Any exception
    /// is swallowed and only clears the guard flag.
    /// </summary>
    public async void RestartBattle()
    {
        if (IsRestartBattle)
        {
            return;
        }
        IsRestartBattle = true;
        try
        {
            Close();
            if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage)
            {
                BattleHelper.FightContent.IsRestartBattleBreak = true;
            }
            else
            {
                BattleHelper.FightContent.EnableBattleOverShow = false;
                BattleHelper.FightContent.CurrentResult = EFightResult.EnemeyWin;
                BattleHelper.FightContent.IsFightOver = true;
                await UISwitchPanel.Instance.LeaveRoom();

                while (BattleHelper.FightContent.IsRunning)
                {
                    await new WaitForEndOfFrame();
                }
                await UIBattleOverPanel.Instance.RestartBattle(false);
            }
            IsRestartBattle = false;
        }
        catch (Exception)
        {
            IsRestartBattle = false;
        }
    }
    /// <summary>
    /// Shares the IsRestartBattle guard with RestartBattle. Unlike restart, it leaves the result
    /// display on, so the loss is shown, and waits 0.5 s before clearing the flag.
    /// </summary>
    public async void GiveUpBattle()
    {
        if (IsRestartBattle)
        {
            return;
        }
        IsRestartBattle = true;
        try
        {
            Close();
            if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage)
            {
                BattleHelper.FightContent.IsGiveUpBattleBreak = true;
            }
            else
            {
                BattleHelper.FightContent.EnableBattleOverShow = true;
                BattleHelper.FightContent.CurrentResult = EFightResult.EnemeyWin;
                BattleHelper.FightContent.IsFightOver = true;
                await new WaitForSeconds(0.5f);
            }
            IsRestartBattle = false;
        }
        catch (Exception)
        {
            IsRestartBattle = false;
        }
        
    }

    /// <summary>
    /// Steps back one layer. It does nothing while the replace prompt is up. From the rebinding
    /// list it rebuilds the tabs and re-clicks the KeySetting tab, then selects that tab a frame
    /// later so focus lands there. From the info area reached through the menu it returns to the
    /// menu. Otherwise it closes.
    /// </summary>
    public async void OnCloseClick()
    {
        if (Trans_Replace.gameObject.activeInHierarchy)
        {
            return;
        }

        if (Trans_InputSet.gameObject.activeInHierarchy)
        {
            FreshPage();
            foreach (var item in PageElements)
            {
                if (item.SetType == EGameSetType.KeySetting)
                {
                    item.LimitedButton_Click?.onClick?.Invoke();
                    await new WaitForEndOfFrame();
                    item.LimitedButton_Click.Select();
                    break;
                }
            }
            return;
        }

        if (!_isDirectEnter && Trans_Info.gameObject.activeInHierarchy)
        {
            FreshMenu();
            return;
        }
        Close();
    }
    /// <summary>
    /// Escape follows the same back-stepping as the return button.
    /// </summary>
    public void OnKeyDownEscape()
    {
        OnCloseClick();
    }
    /// <summary>
    /// The panel closes before the confirmation opens; confirming quits the application and
    /// cancelling only closes the confirmation.
    /// </summary>
    public async void OnQuitGame()
    {
        Close();
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("退出游戏提示", "确定", "取消", () =>
         {
             Application.Quit();
         }, () =>
         {
             PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
         }, true);

    }

    public void RestartGame()
    {
        Singleton<HallWorld>.Instance.RestartGame(false);
    }

    /// <summary>
    /// When the current module is an unfinished guide module, it first asks whether to skip the
    /// prologue. Confirming marks the module Finish and returns to the hall without restarting. If
    /// the prompt is declined, quit stays false and the module restarts as any other would.
    /// </summary>
    private async void _RestartGameClick()
    {
        var curModule = Singleton<HallWorld>.Instance.GetCurrentModule();
        if (curModule != null)
        {
            bool quit = false;
            if (curModule.IsGuide &&
                !Singleton<HallWorld>.Instance.GuideModuleCompleteCheck())
            {
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("跳过序章提示", "确认", "取消", () =>
                 {
                     quit = true;
                 }, null, true);
            }

            if (quit)
            {
                curModule.ModuleProgress = EModuleProgressState.Finish;
                await Launcher.Instance.BackToHall(false);
                return;
            }
        }

        RestartGame();
    }

    //创建帮助界面数据
    private void _InitDictionary()
    {
        // Replaces ExplainDictionary with a new instance on each call. A null entry ends the build
        // at once and keeps the topics added so far. Topics with no sub-pages are skipped, and for
        // a repeated title only the first occurrence is kept.
        List<HelpSystemData> data = Singleton<ResManager>.Instance.HelpSystemResFactory.ProcessDatas;

        ExplainDictionary = new Dictionary<LocalizationKeyData, List<HelpSystemSubData>>();
        for (int i = 0; i < data.Count; i++)
        {
            HelpSystemData item = data[i];
            if (item == null)
            {
                return;
            }

            List<HelpSystemSubData> ss = new List<HelpSystemSubData>();
            ss.AddRange(item.SubDatas);
            if (ss.Count == 0)
            {
                continue;
            }

            if (!ExplainDictionary.ContainsKey(item.Title))
            {
                ExplainDictionary.Add(item.Title, ss);
            }
        }
    }

    /// <summary>
    /// Selecting a topic resets to page 0, recycles the old dots and clones every page, so
    /// TurnPage's rotation never reorders the shared data. It shows page 0 and makes one dot per
    /// page. data must hold at least one page, because the first page is read by index 0.
    /// </summary>
    public void SetCurrentTeachData(List<HelpSystemSubData> data, LocalizationKeyData name)
    {
        _Page = 0;
        PointList.ForEach(o => {
            Pool_Point.Recycle(o.transform);
            o.Fresh(false);
        });
        PointList.Clear();
        
        _CurrentData = new List<HelpSystemSubData>();
        for (int i = 0; i < data.Count; i++)
        {
            _CurrentData.Add(GameHelper.Clone(data[i]));
        }
        //贴上详细信息
        GameHelper.SetLocalization(Text_HelpTitle, name);
        _FreshExplainDes(_CurrentData[0]);

        for (int i = 0; i < data.Count; i++)
        {
            UIPagePointElement ele = Pool_Point.Alloc<UIPagePointElement>();
            PointList.Add(ele);
        }
        _ActivePagePoint(_Page);
    }

    /// <summary>
    /// 简易翻页方法
    /// </summary>
    /// <param name="turnRight"></param>
    public void TurnPage(bool turnRight)
    {
        if (this._CurrentData == null)
        {
            return;
        }

        int count = _CurrentData.Count;
        if (turnRight)
        {
            var first = _CurrentData[0];
            _CurrentData.RemoveAt(0);
            _CurrentData.Add(first);
            _Page++;
            _Page = _Page % count;
        }
        else
        {
            int last = _CurrentData.Count - 1;
            var target = _CurrentData[last];
            _CurrentData.Remove(target);
            _CurrentData.Insert(0, target);
            int page = _Page - 1;
            if (page < 0)
            {
                _Page = page + count;
            }
            else
            {
                _Page = page % count;
            }
        }
        _ActivePagePoint(_Page);
        _FreshExplainDes(_CurrentData[0]);
    }

    /// <summary>
    /// Lights only the dot whose index equals index; an index outside the list lights none.
    /// </summary>
    private void _ActivePagePoint(int index)
    {
        for (int i = 0; i < PointList.Count; i++)
        {
            PointList[i].Fresh(index == i);
        }

    }

    /// <summary>
    /// Page dots appear only when the topic has more than one page. The image area is hidden when
    /// both icon paths are empty. Otherwise the CN or EN path is chosen by IsChineseLanguage, and
    /// the Image is disabled when the chosen path loads no sprite.
    /// </summary>
    private void _FreshExplainDes(HelpSystemSubData data)
    {
        Trans_Point.gameObject.SetActive(_CurrentData != null && _CurrentData.Count > 1);

        if (data == null)
            return;

        if (string.IsNullOrEmpty(data.IconPath_CN) && string.IsNullOrEmpty(data.IconPath_EN))
        {
            Trans_HelpMedium.gameObject.SetActive(false);
        }
        else
        {
            Trans_HelpMedium.gameObject.SetActive(true);
            Sprite spr = null;
            if (Singleton<LocalizationHandler>.Instance.IsChineseLanguage)
            {
                spr = GameHelper.LoadRes<Sprite>(data.IconPath_CN);
                Image_Help.enabled = spr != null;
                Image_Help.sprite = spr;
            }
            else
            {
                spr = GameHelper.LoadRes<Sprite>(data.IconPath_EN);
                Image_Help.enabled = spr != null;
                Image_Help.sprite = spr;
            }
            Image_Help.SetNativeSize();
        }

        GameHelper.SetLocalization(Text_Explain, data.Des);
    }

    /// <summary>
    /// Guarded by IsResetHall. After confirmation it opens the loading screen and closes the panel.
    /// If the map hero exists and its room is inactive, it leaves the person room. It then
    /// uninstalls and restarts the hall world and closes the loading screen. Any exception clears
    /// the flag silently.
    /// </summary>
    private async void _ResetMainHall()
    {
        if(IsResetHall)
        {
            return;
        }
        IsResetHall = true;
        try
        {
            bool reStart = false;
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("重置大厅提示", "确定", "取消", () =>
            {
               reStart = true;
            }, null, true);

            if (reStart)
            {
                await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();
                Close();
                if (BattleHelper.MapHero != null&&BattleHelper.MapHero.Room.IsActive==false)
                {
                    await PrefabSingleton<UIPersonRoomPanel>.Instance.LeaveRoom(false);
                }
                //重置大厅，需要先卸载大厅实例
                Singleton<HallWorld>.Instance.UnInstall();
                await Singleton<SaveManager>.Instance.RestartHallWorld();
                await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
            }
            IsResetHall = false;
        }
        catch
        {
            IsResetHall = false;
        }

    }

    /// <summary>
    /// Applies the default for every setting through the same _Set* methods the UI uses, so each
    /// default is also written to PlayerPrefs.
    /// </summary>
    public void InitData()
    {
        _SetLight(true);
        _SetTextSpeed(BattleConfig.Instance.TextSpeed);
        _SetBattleAnimSpeed(1f);
        _SetDiceAnimSpeed(1f);
        SetVsync(true);
        ActiveKeyTip(true);
        SetFullScreen(true);
        _SetScreenResolution(EScreenResolution.SR2);
        _SetLanguege(Singleton<LocalizationHandler>.Instance.DefaultLanguage);
        _SetBgmVolume(0.6f);
        _SetEffectVolume(1f);
        _SetVoiceVolume(1f);
        _SetVoiceType(EVoiveType.Electronic);
    }

    /// <summary>
    /// Restores every setting from PlayerPrefs and falls back to a default when a key is missing.
    /// Volumes are read from AudioManager and written back to reapply them. Full screen is applied
    /// before the resolution, because _SetScreenResolution passes _IsFullScreen to
    /// Screen.SetResolution.
    /// </summary>
    public void SetValue()
    {
        // A missing "LightOn" reads as 0, which in the inverted storage means lighting on.
        int light = PlayerPrefs.HasKey("LightOn") ? PlayerPrefs.GetInt("LightOn") : 0;
        _SetLight(light == 0);
        float textSpeed = PlayerPrefs.HasKey("TextSpeed") ? PlayerPrefs.GetFloat("TextSpeed") : BattleConfig.Instance.TextSpeed;
        _SetTextSpeed(textSpeed);

        float bgmValue = PrefabSingleton<AudioManager>.Instance.BgmVolume;
        _SetBgmVolume(bgmValue);

        float soundVaule = PrefabSingleton<AudioManager>.Instance.SoundVolume;
        _SetEffectVolume(soundVaule);

        float voiceValue = PrefabSingleton<AudioManager>.Instance.VoiceVolume;
        _SetVoiceVolume(voiceValue);

        int fullscreen = PlayerPrefs.HasKey("FullScreen") ? PlayerPrefs.GetInt("FullScreen") : 1;
        SetFullScreen(fullscreen != 0);

        int vsync = PlayerPrefs.HasKey("VSyncOpen") ? PlayerPrefs.GetInt("VSyncOpen") : 1;
        SetVsync(vsync != 0);

        int keytip = PlayerPrefs.HasKey("KeyTipOpen") ? PlayerPrefs.GetInt("KeyTipOpen") : 1;
        ActiveKeyTip(keytip);

        float battleAnimSpeed = PlayerPrefs.HasKey("BattleAnimSpeed") ? PlayerPrefs.GetFloat("BattleAnimSpeed") : 1f;
        _SetBattleAnimSpeed(battleAnimSpeed);

        float diceAnimSpeed = PlayerPrefs.HasKey("DiceAnimSpeed") ? PlayerPrefs.GetFloat("DiceAnimSpeed") : 1f;
        _SetDiceAnimSpeed(diceAnimSpeed);
        _SetTextSpeed(textSpeed);
        _SetLanguege(Singleton<LocalizationHandler>.Instance.CurrentLanguage);

        int screenIndex = PlayerPrefs.HasKey("ScreenResolution") ? PlayerPrefs.GetInt("ScreenResolution") : 2;
        _SetScreenResolution((EScreenResolution)screenIndex);

        // When "SpeakVoiceType" is missing, Electronic (1) is applied; _GetVoiceType alone would
        // give None in that case.
        int voiceType = PlayerPrefs.HasKey("SpeakVoiceType") ? (int)_GetVoiceType() : 1;
        _SetVoiceType((EVoiveType)voiceType);
        float adaption = PlayerPrefs.HasKey("ScreenAdjust") ? PlayerPrefs.GetFloat("ScreenAdjust") : 0;
        _SetAdjust(adaption);

        // Writes "ActiveMapTip" = 1 only when the key is absent, so a stored choice is never
        // overwritten.
        if (!PlayerPrefs.HasKey("ActiveMapTip"))
        {
            PlayerPrefs.SetInt("ActiveMapTip", 1);
        }
    }

    public void BackToEditor()
    {
        Close();
        GameHelper.BackToEditor();
    }

    /// <summary>
    /// The return to the hall runs only from the confirm callback; cancelling does nothing.
    /// </summary>
    public async void Back()
    {
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("返回主神空间提示", "确定", "取消", () =>
        {
            _Back();
        }, null, true);
    }

    /// <summary>
    /// Closing the panel and leaving the tutorial both happen only when the confirmation is
    /// accepted.
    /// </summary>
    public async void QuitTurorialModule()
    {
        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("是否退出教程?", "确定", "取消", () =>
        {
            Close();
            Singleton<HallWorld>.Instance.QuitFromTutorialModule();
        }, null, true);
    }

    /// <summary>
    /// Closes the panel and starts the music fade-out before awaiting the return to the hall.
    /// </summary>
    private async void _Back()
    {
        Close();
        PrefabSingleton<AudioManager>.Instance.SetBgmFadeOut(1);
        await Launcher.Instance.BackToHall(false);
    }

    public void SetLauguage(int index)
    {
        // LanguageTypes holds no empty or "Remark" entry (FreshLanguageType strips them), so it is
        // in the order of the option list built in FreshSetButton.
        var type = Singleton<LocalizationHandler>.Instance.LanguageTypes[index];
        _SetLanguege(type);
    }

    /// <summary>
    /// Switches the language and then notifies every LanguageEven subscriber.
    /// </summary>
    private void _SetLanguege(string type)
    {
        Singleton<LocalizationHandler>.Instance.ChangeLanguege(type);
        LanguageEven?.Invoke();
    }
    public void SetVoiceType(int index)
    {
        _SetVoiceType((EVoiveType)index);
    }

    /// <summary>
    /// None turns voice off, and Electronic or RealPerson turn it on. Any other value leaves
    /// VoiceEnable unchanged but is still written to "SpeakVoiceType".
    /// </summary>
    private void _SetVoiceType(EVoiveType type)
    {
        switch (type)
        {
            case EVoiveType.None:
                PrefabSingleton<AudioManager>.Instance.VoiceEnable = false;
                break;
            case EVoiveType.Electronic:
            case EVoiveType.RealPerson:
                PrefabSingleton<AudioManager>.Instance.VoiceEnable = true;
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("SpeakVoiceType", (int)type);
    }

    /// <summary>
    /// A missing key reads as 0, which is None.
    /// </summary>
    private EVoiveType _GetVoiceType()
    {
      return  (EVoiveType)PlayerPrefs.GetInt("SpeakVoiceType",0);
    }


    /// <summary>
    /// Any nonzero option index counts as full screen.
    /// </summary>
    public void SetFullScreen(int index)
    {
        SetFullScreen(index != 0);
    }
    public void SetFullScreen(bool isFull)
    {
        _IsFullScreen = isFull;
        Screen.fullScreen = isFull;
        PlayerPrefs.SetInt("FullScreen", isFull ? 1 : 0);
    }

    public void SetVsync(int index)
    {
        if (index != 0)
        {
            SetVsync(true);
        }
        else
        {
            SetVsync(false);
        }
    }

    /// <summary>
    /// vSyncCount 1 waits for every vertical blank, and 0 turns vsync off.
    /// </summary>
    public void SetVsync(bool active)
    {
        _IsVsyncActive = active;
        if (!_IsVsyncActive)
        {
            QualitySettings.vSyncCount = 0;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
        }
        PlayerPrefs.SetInt("VSyncOpen", active?1:0);
    }

    public void ActiveKeyTip(int index)
    {
        ActiveKeyTip(index != 0);
    }

    /// <summary>
    /// If UIBottomTipPanel does not exist yet, only the field and the pref change.
    /// </summary>
    public void ActiveKeyTip(bool active)
    {
        _IsKeyTipActive = active;
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
        {
            PrefabSingleton<UIBottomTipPanel>.Instance.HidePanel(_IsKeyTipActive);
        }
        PlayerPrefs.SetInt("KeyTipOpen", active?1:0);
    }


    /// <summary>
    /// Index 0 means on, matching the on-then-off order of the lighting row.
    /// </summary>
    public void SetLight(int index)
    {
        if (index == 0)
        {
            _SetLight(true);
        }
        else
        {
            _SetLight(false);
        }
    }

    /// <summary>
    /// Stores the state inverted: on is written as 0 and off as 1.
    /// </summary>
    public void _SetLight(bool acitve)
    {
        IsLightEffectOn = acitve;
        OnLightEffectChange?.Invoke(IsLightEffectOn);
        PlayerPrefs.SetInt("LightOn", acitve?0:1);
    }

    /// <summary>
    /// Converts the 0 to 100 slider value to a 0 to 1 volume, so 60 becomes 0.6; the effect and
    /// voice volume methods below work the same way.
    /// </summary>
    public void SetBgmVolume(float index)
    {
        float value = index / 100;
        _SetBgmVolume(value);
    }

    private void _SetBgmVolume(float value)
    {
        PrefabSingleton<AudioManager>.Instance.BgmVolume = value;
    }

    public void SetEffectVolume(float index)
    {
        float value = index / 100;
        _SetEffectVolume(value);
    }

    private void _SetEffectVolume(float value)
    {
        PrefabSingleton<AudioManager>.Instance.SoundVolume = value;
    }

    private void SetVoiceVolume(float index)
    {
        float value = index / 100;
        _SetVoiceVolume(value);
    }

    private void _SetVoiceVolume(float value)
    {
        PrefabSingleton<AudioManager>.Instance.VoiceVolume = value;
    }

    /// <summary>
    /// Looks up the slider value in a 0 to 100 table, so the result is 1 - value / 100; for
    /// example, 95 gives 0.05. The cast truncates fractions, and a value outside 0 to 100 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void SetTextSpeed(float index)
    {
        List<float> StatusStr = new List<float>();
        for (int i = 0; i <= 100; i++)
        {
            StatusStr.Add(i);
        }
        float value = 1f - (StatusStr[(int)index] / 100);
        _SetTextSpeed(value);
    }

    private void _SetTextSpeed(float value)
    {
        TextSpeed = value;
    }


    /// <summary>
    /// Stores the adjustment, notifies SetScreenAdaptation and persists it under "ScreenAdjust".
    /// </summary>
    private void _SetAdjust(float value)
    {
        AdaptationValue = value;
        SetScreenAdaptation?.Invoke(AdaptationValue);
        PlayerPrefs.SetFloat("ScreenAdjust", AdaptationValue);
    }


    public void SetScreenResolution(int index)
    {
        _SetScreenResolution((EScreenResolution)index);
    }

    /// <summary>
    /// Applies the resolution with the current full-screen flag. An unknown value changes nothing
    /// on screen but is still stored.
    /// </summary>
    private void _SetScreenResolution(EScreenResolution eScreen)
    {
        switch (eScreen)
        {
            case EScreenResolution.None:
                Screen.SetResolution(1366, 768, _IsFullScreen);
                break;
            case EScreenResolution.SR1:
                Screen.SetResolution(1600, 900, _IsFullScreen);
                break;
            case EScreenResolution.SR2:
                Screen.SetResolution(1920, 1080, _IsFullScreen);
                break;
            case EScreenResolution.SR3:
                Screen.SetResolution(2560, 1440, _IsFullScreen);
                break;
            case EScreenResolution.SR4:
                Screen.SetResolution(2880, 1800, _IsFullScreen);
                break;
            case EScreenResolution.SR5:
                Screen.SetResolution(3840, 2160, _IsFullScreen);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("ScreenResolution", (int)eScreen);
    }

    /// <summary>
    /// The values 0 to 5 follow the resolution labels in FreshSetButton and the stored
    /// "ScreenResolution" int; the default index 2 is SR2, 1920 by 1080.
    /// </summary>
    public enum EScreenResolution
    {
        None,
        SR1,
        SR2,
        SR3,
        SR4,
        SR5,
    }

    /// <summary>
    /// The values 0 and 1 equal the first two voice options in the Audio page; 2 stands for any
    /// named real-person pack.
    /// </summary>
    public enum EVoiveType
    {
        None,
        Electronic,
        RealPerson
    }

    private void _SetBattleAnimSpeed(float speed)
    {
        BattleAnimSpeed = speed;
    }

    private void _SetDiceAnimSpeed(float speed)
    {
        DiceAnimSpeed = speed;
    }

    /// <summary>
    /// Turns on the frame of the given element only; an element not in the list leaves every frame
    /// off. The three methods below follow the same pattern for their own lists.
    /// </summary>
    public void ActiveMenuFrame(UISetMenuElement element)
    {
        for (int i = 0; i < MenuElements.Count; i++)
        {
            if (MenuElements[i] != element)
            {
                MenuElements[i].ActiveFrame(false);
            }
            else
            {
                MenuElements[i].ActiveFrame(true);
            }
        }
    }

    public void ActivePageFrame(UIGameSetPageElement element)
    {
        for (int i = 0; i < PageElements.Count; i++)
        {
            var ele = PageElements[i];
            if (ele != element)
            {
                ele.ActiveFrame(false);
            }
            else
            {
                ele.ActiveFrame(true);
            }
        }
    }

    public void ActiveSetButtonFrame(UIGameSetButtonElement element)
    {
        for (int i = 0; i < SetButtonElements.Count; i++)
        {
            UIGameSetButtonElement ele = SetButtonElements[i];
            if (ele != element)
            {
                ele.ActiveFrame(false);
            }
            else
            {
                ele.ActiveFrame(true);
            }
        }
    }

    public void ActiveTeachFrame(UIGameSetTeachElement element)
    {
        for (int i = 0; i < HelpButtonElments.Count; i++)
        {
            UIGameSetTeachElement ele = HelpButtonElments[i];
            if (ele != element)
            {
                ele.ActiveFrame(false);
            }
            else
            {
                ele.ActiveFrame(true);
            }
        }
    }

    /// <summary>
    /// Changes only the selected look of the tabs; the overload taking an EGameSetType builds the
    /// content.
    /// </summary>
    public void OnPageClick(UIGameSetPageElement element)
    {
        for (var i = 0; i < PageElements.Count; i++)
        {
            var ele = PageElements[i];
            if (ele != element)
            {
                ele.SetSelect(false);
            }
            else
            {
                ele.SetSelect(true);
            }
        }
    }

    public void ActiveKeyMapper()
    {
        PrefabSingleton<UIRoot>.Instance.ActiveKeyMapper();
    }

    #region 滚轴
    public void ScrollUp()
    {
        _OnScrollMove(true);
    }

    public void ScrollDown()
    {
        _OnScrollMove(false);
    }

    private void _OnScrollMove(bool up)
    {
        // Each call moves the help scroll view by a fixed step, 3 up or -3 down.
        float Speed = up ? 3f : -3f;
        UIHelper.OnScrollRectMove(ScrollView_Help, Speed);
    }
    #endregion

}
