/*
 * Drives an in-battle option panel with two rows, a horizontal row of system or skill entries and
 * a vertical list of option entries, both built from pooled prefabs. A caller opens it with view
 * data. FreshData then builds the skill row and the option list frame by frame, auto-selects the
 * first entry, unlocks navigation and polls each frame until SetActionData records a choice or the
 * panel closes. It then passes the result to OptionOperationPresenter. Selection handlers keep one
 * framed entry across both rows and show its description. _ClosePanel returns every pooled entry
 * and resets the shared flags.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选项操作界面
/// </summary>
[ResourceConfig("UI/Prefabs/UIOptionOperationPanel/UIOptionOperationPanel", false)]
[AsyncLoadEnable(false)]
public class UIOptionOperationPanel : PrefabSingleton<UIOptionOperationPanel>
{
    #region Properties

    /// <summary>
    /// 是否开启
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Pool that supplies the vertical option entries kept in CacheElements; _CloseOptionElement
    /// returns them here.
    /// </summary>
    public FastPrefabPool Pool_Select;

    /// <summary>
    /// Pool for the horizontal skill entries kept in SkillElements.
    /// </summary>
    public FastPrefabPool Pool_Skill;
    /// <summary>
    /// Pool for the action-cost icons that FreshCommonDes lists in _actionCostElements.
    /// </summary>
    public FastPrefabPool Pool_ActionCost;

    /// <summary>
    /// Option entries currently on screen, in creation order; FreshData auto-selects index 0 first.
    /// </summary>
    public List<UIOptionOperationElement> CacheElements = new List<UIOptionOperationElement>();

    // 当前选项
    public UIOptionOperationElement CurrentSelectElement;

    // 当前主动技能
    public UIInteractiveSkillElement CurrentSelectSkillElement;

    // 当前选中操作
    public OperationViewData.OptionViewData CurrentActionData;

    // 是否已经选择
    public bool IsSelect;

    // 是否使用点击
    public bool UseTouchClick;

    // 按键区域
    public UINavArea HorArea;

    // 列表等级按键区域
    public UINavArea VerArea;

    /// <summary>
    /// Set by each Open call; OnKeyDownEscape checks it together with AVG mode to close directly.
    /// </summary>
    public bool IsExplore;

    /// <summary>
    /// True while _AddOptionData is creating entries; a second call that finds it set gives up
    /// instead of building a parallel list.
    /// </summary>
    private bool _isCreatOpt;

    /// <summary>
    /// Stop request polled by a running _AddOptionData loop; set by a new _AddOptionData call and
    /// by _ClosePanel, and reset to false by the loop when it exits.
    /// </summary>
    private bool _isEndCreat;

    #endregion

    public Animator Anim_Content;
    public Transform Trans_Right;
    public ScrollRect ScrollView_Vertical;
    public Transform Trans_Down;
    public Transform Trans_Arrow;
    public Button Button_Up;
    public Button Button_Down;
    public Transform Trans_Button;
    public Button Button_Back;
    public Transform Trans_Des;
    public Transform Trans_OptContent;
    public Transform Trans_First;
    public Text Text_FirstDes;
    public Transform Trans_Second;
    public Text Text_Second;
    public Transform Trans_Normal;
    public Text Text_Normal;
    public Transform Trans_BottomLine;
    public Transform Trans_System;
    public Text Text_SkillTitle;
    public ScrollRect ScrollView_Skill;
    public Transform Trans_SkillArrow;
    public Button Button_Left;
    public Button Button_Right;
    public Transform Trans_SkillDes;
    public Text Text_SkillName;
    public Text Text_SkillDes;

    public Transform Trans_ActionCost;

    /// <summary>
    /// Action-cost icons borrowed from Pool_ActionCost; they are recycled before each refresh and
    /// whenever the skill description hides.
    /// </summary>
    private List<Image> _actionCostElements = new List<Image>();

    public List<UIInteractiveSkillElement> SkillElements = new List<UIInteractiveSkillElement>();

    /// <summary>
    /// Option data accumulated by FreshData; it is cleared only in _ClosePanel, so repeated
    /// FreshData calls while open append to it.
    /// </summary>
    private List<OperationViewData.OptionViewData> _opts = new List<OperationViewData.OptionViewData>();

    #region Override

    /// <summary>
    /// Keeps the system row and the content hidden until Open shows them. RemoveAllListeners first,
    /// so that repeated initialisation leaves exactly one back-button handler.
    /// </summary>
    protected override void Initialize()
    {
        Trans_System.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);

        Button_Back.onClick.RemoveAllListeners();
        Button_Back.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnCloseClick();
        });
    }

    protected override void Uninitialize()
    {
    }

    #endregion

    /// <summary>
    /// Does not hide the panel itself; it sets the AVG wait-list flags and asks the presenter to
    /// close the option panel.
    /// </summary>
    public void OnCloseClick()
    {
        AvgPresenterHelper.IsClearWaitList = true;
        AvgPresenterHelper.EnterWaitList = false;
        OptionOperationPresenter.Instance.CloseOptionPanel();
    }

    /// <summary>
    /// Ignored while closed or while the plot state is Play. In explore mode under AVG it calls
    /// Close directly and skips the presenter path; otherwise it goes through OnCloseClick.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (!IsOpen)
        {
            return;
        }

        // 判断是否在剧情演出阶段
        if (GameWorld.HasInstance && GameWorld.Instance.GameInstance != null &&
            GameWorld.Instance.GameInstance.PlotState == GameWorldInstance.EPlotState.Play)
        {
            return;
        }

        if (IsExplore && AvgPresenterHelper.IsAvgMode)
        {
            Close();
            return;
        }

        KeyDownClose();
    }

    public void KeyDownClose()
    {
        if (!IsOpen)
        {
            return;
        }

        OnCloseClick();
    }

    /// <summary>
    /// Skipped while keyboard text entry is active, so typing a key does not close the panel.
    /// </summary>
    public void OnKeyDownInteractiveCode()
    {
        // 处于字符输入状态
        if (KeyboardEventManager.Instance.IsEntryInput)
        {
            return;
        }

        KeyDownClose();
    }

    /// <summary>
    /// Selecting an option clears any selected skill, so at most one entry across both rows holds
    /// the select state.
    /// </summary>
    public void OnSelectElement(UIOptionOperationElement element)
    {
        // 清除主动技能软选
        if (CurrentSelectSkillElement != null)
        {
            CurrentSelectSkillElement.SetSelectState(false);
            CurrentSelectSkillElement = null;
        }

        if (CurrentSelectElement != null)
        {
            CurrentSelectElement.SetSelectState(false);
        }

        CurrentSelectElement = element;

        ActiveOptionFrame(element);

        CurrentSelectElement.SetSelectState(true);
    }

    /// <summary>
    /// The cost passed on stays 0 unless MapContent exists and accepts the element's rule-module
    /// action cost. The description is filled before the old selection is cleared.
    /// </summary>
    public void OnSelectElement(UIInteractiveSkillElement element)
    {
        ActiveSkillDes(true);

        int actionCost = 0;
        if (BattleHelper.MapContent != null &&
            BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(element.Data.ActionCost))
        {
            actionCost = element.Data.ActionCost.ActionCost;
        }

        FreshCommonDes(element.Data.SkillData.Name, element.Data.SkillData.Des, actionCost);

        if (CurrentSelectElement != null)
        {
            CurrentSelectElement.SetSelectState(false);
            CurrentSelectElement = null;
        }

        if (CurrentSelectSkillElement != null)
        {
            CurrentSelectSkillElement.SetSelectState(false);
        }

        ActiveSkillFrame(element);

        CurrentSelectSkillElement = element;
        CurrentSelectSkillElement.SetSelectState(true);
    }

    /// <summary>
    /// Hides the option description always, but clears CurrentSelectElement only when the element
    /// leaving is the current one; deselecting another element keeps it.
    /// </summary>
    public void OnDeselectElement(UIOptionOperationElement element)
    {
        element.SetSelectState(false);

        ActiveDes(false);

        if (CurrentSelectElement != null && CurrentSelectElement == element)
        {
            CurrentSelectElement = null;
        }
    }

    public void OnDeselectElement(UIInteractiveSkillElement element)
    {
        element.SetSelectState(false);

        ActiveSkillDes(false);

        if (CurrentSelectSkillElement != null && CurrentSelectSkillElement == element)
        {
            CurrentSelectSkillElement = null;
        }
    }

    /// <summary>
    /// Awaitable open: resets navigation and touch, marks the panel open, registers it with UIRoot,
    /// then awaits FreshData. The task therefore finishes only after a choice is made or the panel
    /// closes.
    /// </summary>
    public async Task Open(OperationViewData data, OperationViewData normalData, bool isForce = false,
        bool isPerson = false, bool closeRight = false, bool isExplore = false)
    {
        IsExplore = isExplore;
        _ActiveInfo(isForce, isPerson, closeRight, isExplore);

        HorArea.enabled = false;
        VerArea.enabled = false;

        UseTouchClick = false;
        IsOpen = true;

        // 加入到关闭列表中
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        Anim_Content.gameObject.SetActive(true);

        await FreshData(data, normalData);
    }

    /// <summary>
    /// Fire-and-forget variant that takes only the system-row data and gives FreshData a new, empty
    /// OperationViewData for the option list.
    /// </summary>
    public async void Open(OperationViewData normalData, bool isForce = false, bool isPerson = false,
        bool closeRight = false, bool isExplore = false)
    {
        IsExplore = isExplore;
        _ActiveInfo(isForce, isPerson, closeRight, isExplore);

        HorArea.enabled = false;
        VerArea.enabled = false;
        UseTouchClick = false;
        IsOpen = true;

        // 加入到关闭列表中
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        Anim_Content.gameObject.SetActive(true);

        await FreshData(new OperationViewData(), normalData);
    }

    /// <summary>
    /// When isForce is set, the hero's element triggering turns off; _ClosePanel turns it back on.
    /// The back button shows only for isPerson, and the title key depends on isExplore.
    /// </summary>
    private void _ActiveInfo(bool isForce = false, bool isPerson = false, bool closeRight = false,
        bool isExplore = false)
    {
        if (isForce)
        {
            BattleHelper.MapHero.IsTriggerElement = false;
        }

        Trans_Button.gameObject.SetActive(isPerson);
        Trans_Right.gameObject.SetActive(!closeRight);
        var titleString = isExplore ? "选择主动行动" : "对该角色采取行动";
        GameHelper.SetLocalization(Text_SkillTitle, titleString);
    }

    /// <summary>
    /// The IsOpen guard makes repeated calls harmless; after _ClosePanel the current selections and
    /// action data are dropped.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }

        Trans_Button.gameObject.SetActive(false);
        _ClosePanel();

        CurrentActionData = null;
        CurrentSelectElement = null;
        CurrentSelectSkillElement = null;
    }

    /// <summary>
    /// Order matters: the skill row is awaited to completion before the option list starts. Input
    /// stays locked (areas disabled, UseTouchClick false) until both delays pass. For example,
    /// three skill entries take about 0.6 s before any option appears.
    /// </summary>
    public async Task FreshData(OperationViewData data, OperationViewData normalData)
    {
        _CloseOptionElement();

        // 创建固定的系统选项模块
        Trans_System.gameObject.SetActive(normalData != null && normalData.Options.Count != 0);
        if (normalData != null && normalData.Options.Count != 0)
        {
            await _AddSystemOptionData(normalData.Options);
        }

        Trans_Arrow.gameObject.SetActive(data != null && data.Options.Count != 0);

        if (data != null && data.Options.Count != 0)
        {
            _opts.AddRange(data.Options);
        }

        // Builds from the whole _opts, not just data.Options, so entries appended earlier while
        // open are rebuilt too.
        await _AddOptionData(_opts);

        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.OptionPanelSelectDelayTime);

        // 检测自动选择第一个
        if (CheckAutoSelect())
        {
            if (CacheElements.Count != 0)
            {
                CacheElements[0].LimitedButton_Click.Select();
            }
            else if (SkillElements.Count != 0)
            {
                SkillElements[0].LimitedButton_Click.Select();
            }
        }

        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.OptionPanelOnClickDelayTime);

        UseTouchClick = true;
        HorArea.enabled = true;
        VerArea.enabled = true;

        // Cleared here so that a leftover action from an earlier round cannot be reported.
        CurrentActionData = null;
        IsSelect = false;

        // 挂起等待操作
        while (!IsSelect)
        {
            // 等待程序每次加载
            await new WaitForEndOfFrame();
            if (IsOpen == false)
            {
                break;
            }
        }

        await Singleton<OptionOperationPresenter>.Instance.OnActionOption(CurrentActionData,
            Singleton<OptionOperationPresenter>.Instance.Element);
    }

    /// <summary>
    /// Returns without showing anything when both texts are empty. With both texts present,
    /// CheckDes goes to the first row and OtherDes to the second. With one present, that text goes
    /// to the first row and the second row hides. The box moves to the selected option's position
    /// plus delta only if CurrentSelectElement is set.
    /// </summary>
    private void _FreshDes(OperationViewData.OptionViewData data, Vector3 delta)
    {
        if (data == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(data.OptionDes.CheckDes) && string.IsNullOrEmpty(data.OptionDes.OtherDes))
        {
            return;
        }

        ActiveDes(true);

        if (CurrentSelectElement != null)
        {
            Trans_Des.position = CurrentSelectElement.transform.position + delta;
        }

        if (!string.IsNullOrEmpty(data.OptionDes.CheckDes) && !string.IsNullOrEmpty(data.OptionDes.OtherDes))
        {
            Trans_First.gameObject.SetActive(true);
            Trans_Second.gameObject.SetActive(true);

            GameHelper.SetLocalization(Text_FirstDes, data.OptionDes.CheckDes);
            GameHelper.SetLocalization(Text_Second, data.OptionDes.OtherDes);
        }

        if (!string.IsNullOrEmpty(data.OptionDes.CheckDes) && string.IsNullOrEmpty(data.OptionDes.OtherDes))
        {
            Trans_First.gameObject.SetActive(true);
            Trans_Second.gameObject.SetActive(false);

            GameHelper.SetLocalization(Text_FirstDes, data.OptionDes.CheckDes);
        }

        if (string.IsNullOrEmpty(data.OptionDes.CheckDes) && !string.IsNullOrEmpty(data.OptionDes.OtherDes))
        {
            Trans_First.gameObject.SetActive(true);
            Trans_Second.gameObject.SetActive(false);

            GameHelper.SetLocalization(Text_FirstDes, data.OptionDes.OtherDes);
        }
    }

    /// <summary>
    /// Each element is cleared before it returns to Pool_Select, so a reused prefab starts without
    /// old data.
    /// </summary>
    private void _CloseOptionElement()
    {
        if (CacheElements == null)
        {
            return;
        }

        for (int i = 0; i < CacheElements.Count; i++)
        {
            CacheElements[i].Clear();
            Pool_Select.Recycle(CacheElements[i].transform);
        }

        CacheElements.Clear();
    }

    private void _ClearOptionSkillElement()
    {
        for (int i = 0; i < SkillElements.Count; i++)
        {
            UIInteractiveSkillElement skillElement = SkillElements[i];
            skillElement.Clear();
            Pool_Skill.Recycle(skillElement.transform);
        }

        SkillElements.Clear();
    }

    /// <summary>
    /// Raises _isEndCreat and waits one frame, so a loop already running sees the request and
    /// exits. If that loop already stopped, _isCreatOpt is false and this call rebuilds; if not,
    /// this call drops its flag and returns without building.
    /// </summary>
    private async Task _AddOptionData(List<OperationViewData.OptionViewData> options)
    {
        _isEndCreat = true;
        await new WaitForEndOfFrame();

        if (_isCreatOpt)
        {
            _isEndCreat = false;
            return;
        }

        _CloseOptionElement();
        _isCreatOpt = true;
        _isEndCreat = false;

        // Entries appear one at a time. After each, the loop adds Time.deltaTime per frame until
        // OptionPanelDelayTime is reached, then waits one more frame. For example, a 0.1 s delay
        // at about 60 fps is roughly six frames plus one.
        for (int i = 0; i < options.Count; i++)
        {
            var data = options[i];

            var element = Pool_Select.Alloc<UIOptionOperationElement>();
            await element.FreshData(data);

            CacheElements.Add(element);

            // 创建第一个后会进行隐藏界面，创建剩下的界面除非监听到退出
            float time = 0;
            while (time < BattleConfig.Instance.UIPanelDelayConfig.OptionPanelDelayTime)
            {
                time += Time.deltaTime;
                // 如果存在强制关闭界面或者是需要中断的状态时，强制结束
                if (IsOpen == false || _isEndCreat)
                {
                    _isCreatOpt = false;
                    _isEndCreat = false;
                    return;
                }

                await new WaitForEndOfFrame();
            }

            await new WaitForEndOfFrame();
        }

        _isEndCreat = false;
        _isCreatOpt = false;
    }

    /// <summary>
    /// Has no stop check: each skill entry is followed by a 0.2 s wait measured the same way,
    /// whether or not the panel is still open.
    /// </summary>
    private async Task _AddSystemOptionData(List<OperationViewData.OptionViewData> options)
    {
        _ClearOptionSkillElement();

        for (int i = 0; i < options.Count; i++)
        {
            var data = options[i];
            var skillElement = Pool_Skill.Alloc<UIInteractiveSkillElement>();
            skillElement.Fresh(data);
            SkillElements.Add(skillElement);

            float time = 0;
            while (time < 0.2f)
            {
                time += Time.deltaTime;
                await new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Recycling and UIRoot removal happen before the IsOpen check, so they run even when the panel
    /// is already closed. _isEndCreat stops a running option-creation loop, which also sees IsOpen
    /// go false.
    /// </summary>
    private void _ClosePanel()
    {
        ActiveSkillDes(false);
        ActiveDes(false);

        _isEndCreat = true;
        _CloseOptionElement();
        _ClearOptionSkillElement();

        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);

        if (!IsOpen)
        {
            return;
        }

        IsSelect = false;
        IsOpen = false;
        // Touch is left enabled for the next Open, which sets it false again during building.
        UseTouchClick = true;

        Text_FirstDes.text = "";
        Text_Second.text = "";

        Trans_First.gameObject.SetActive(false);
        Trans_Second.gameObject.SetActive(false);

        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        // Restores the hero triggering that _ActiveInfo may have turned off for a forced open.
        if (BattleHelper.MapHero != null)
        {
            BattleHelper.MapHero.IsTriggerElement = true;
        }

        CurrentSelectElement = null;
        _opts.Clear();
    }

    /// <summary>
    /// The only place that sets IsSelect to true here; it ends the polling loop in FreshData, which
    /// then forwards actionData.
    /// </summary>
    public void SetActionData(OperationViewData.OptionViewData actionData)
    {
        IsSelect = true;
        CurrentActionData = actionData;
    }

    /// <summary>
    /// Frames exactly the given option entry and unframes every skill entry. The description box
    /// sits 28 units left of the option.
    /// </summary>
    public void ActiveOptionFrame(UIOptionOperationElement operationElement)
    {
        CurrentSelectElement = operationElement;
        for (int i = 0; i < CacheElements.Count; i++)
        {
            var element = CacheElements[i];
            if (element != operationElement)
            {
                element.ActiveFrame(false);
            }
            else
            {
                element.ActiveFrame(true);
            }
        }

        for (int i = 0; i < SkillElements.Count; i++)
        {
            var element = SkillElements[i];
            element.ActiveFrame(false);
        }

        _FreshDes(operationElement.Data, new Vector3(-28, 0, 0));
    }

    /// <summary>
    /// Mirror of ActiveOptionFrame for the skill row, with a 12-unit offset. OnSelectElement for
    /// skills clears CurrentSelectElement beforehand, so _FreshDes leaves the box where it was.
    /// </summary>
    public void ActiveSkillFrame(UIInteractiveSkillElement skillElement)
    {
        for (int i = 0; i < SkillElements.Count; i++)
        {
            var element = SkillElements[i];
            if (element != skillElement)
            {
                element.ActiveFrame(false);
            }
            else
            {
                element.ActiveFrame(true);
            }
        }

        for (int i = 0; i < CacheElements.Count; i++)
        {
            var element = CacheElements[i];
            element.ActiveFrame(false);
        }

        _FreshDes(skillElement.Data, new Vector3(-12, 0, 0));
    }

    /// <summary>
    /// 显示描述
    /// </summary>
    /// <param name="active"></param>
    public void ActiveDes(bool active)
    {
        Trans_Des.gameObject.SetActive(active);
    }

    /// <summary>
    /// Hiding also returns all action-cost icons to their pool; showing leaves them for
    /// FreshCommonDes to fill.
    /// </summary>
    public void ActiveSkillDes(bool active)
    {
        Trans_SkillDes.gameObject.SetActive(active);
        if (!active && _actionCostElements != null)
        {
            _actionCostElements.ForEach(o =>
            {
                Pool_ActionCost.Recycle(o.transform);
            });
            _actionCostElements.Clear();
        }
    }

    /// <summary>
    /// Old icons are recycled first, then one icon is allocated per cost point, only when the map
    /// has a Rule module. For example, a cost of 3 gives three icons; 0 hides the cost area. The
    /// description text hides when its input text is empty.
    /// </summary>
    public void FreshCommonDes(LocalizationKeyData name, LocalizationKeyData des, int actionCost)
    {
        if (_actionCostElements != null)
        {
            _actionCostElements.ForEach(o =>
            {
                Pool_ActionCost.Recycle(o.transform);
            });
            _actionCostElements.Clear();
        }

        if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) && actionCost > 0)
        {
            Trans_ActionCost.gameObject.SetActive(true);
            for (int i = 0; i < actionCost; i++)
            {
                var actionCostElement = Pool_ActionCost.Alloc<Image>();

                _actionCostElements.Add(actionCostElement);
            }
        }
        else
        {
            Trans_ActionCost.gameObject.SetActive(false);
        }

        GameHelper.SetLocalization(Text_SkillDes, des);
        GameHelper.SetLocalization(Text_SkillName, name);
        Text_SkillDes.gameObject.SetActive(!string.IsNullOrEmpty(des.InputText));
    }

    /// <summary>
    /// Returns false as soon as any option or skill entry reports itself selected, skipping null
    /// slots; otherwise true, including when both lists are empty.
    /// </summary>
    public bool CheckAutoSelect()
    {
        if (CacheElements != null && CacheElements.Count > 0)
        {
            for (int i = 0; i < CacheElements.Count; i++)
            {
                var element = CacheElements[i];
                if (element == null)
                {
                    continue;
                }

                if (element.GetSelectState())
                {
                    return false;
                }
            }
        }

        if (SkillElements != null && SkillElements.Count > 0)
        {
            for (int i = 0; i < SkillElements.Count; i++)
            {
                var element = SkillElements[i];
                if (element == null)
                {
                    continue;
                }

                if (element.GetSelectState())
                {
                    return false;
                }
            }
        }

        return true;
    }

    #region Generate

    /// <summary>
    /// Child lookups use fixed hierarchy paths; renaming or moving a child makes Find return null,
    /// and the chained GetComponent then throws. They run before base.Awake, so every field is
    /// assigned by the time the base Awake executes.
    /// </summary>
    protected override void Awake()
    {
        Pool_Select = gameObject.transform.Find("Pool_Select").GetComponent<FastPrefabPool>();
        Pool_Skill = gameObject.transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        Pool_ActionCost = gameObject.transform.Find("Pool_ActionCost").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Right = gameObject.transform.Find("Anim_Content/Trans_Right").GetComponent<Transform>();
        ScrollView_Vertical = gameObject.transform.Find("Anim_Content/Trans_Right/ScrollView_Vertical")
            .GetComponent<ScrollRect>();
        Trans_Down = gameObject.transform.Find("Anim_Content/Trans_Right/ScrollView_Vertical/Viewport/Trans_Down")
            .GetComponent<Transform>();
        Trans_Arrow = gameObject.transform.Find("Anim_Content/Trans_Right/ScrollView_Vertical/Trans_Arrow")
            .GetComponent<Transform>();
        Button_Up = gameObject.transform.Find("Anim_Content/Trans_Right/ScrollView_Vertical/Trans_Arrow/Button_Up")
            .GetComponent<Button>();
        Button_Down = gameObject.transform.Find("Anim_Content/Trans_Right/ScrollView_Vertical/Trans_Arrow/Button_Down")
            .GetComponent<Button>();
        Trans_Button = gameObject.transform.Find("Anim_Content/Trans_Right/Trans_Button").GetComponent<Transform>();
        Button_Back = gameObject.transform.Find("Anim_Content/Trans_Right/Trans_Button/Button_Back")
            .GetComponent<Button>();
        Trans_Des = gameObject.transform.Find("Anim_Content/Trans_Des").GetComponent<Transform>();
        Trans_OptContent = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_OptContent")
            .GetComponent<Transform>();
        Trans_First = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_OptContent/Trans_First")
            .GetComponent<Transform>();
        Text_FirstDes = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_OptContent/Trans_First/Text_FirstDes")
            .GetComponent<Text>();
        Trans_Second = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_OptContent/Trans_Second")
            .GetComponent<Transform>();
        Text_Second = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_OptContent/Trans_Second/Text_Second")
            .GetComponent<Text>();
        Trans_Normal = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_Normal").GetComponent<Transform>();
        Text_Normal = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_Normal/Content/Text_Normal")
            .GetComponent<Text>();
        Trans_BottomLine = gameObject.transform.Find("Anim_Content/Trans_Des/Trans_Normal/Content/Trans_BottomLine")
            .GetComponent<Transform>();
        Trans_System = gameObject.transform.Find("Anim_Content/Trans_System").GetComponent<Transform>();
        Text_SkillTitle = gameObject.transform.Find("Anim_Content/Trans_System/Text_SkillTitle")
            .GetComponent<Text>();
        ScrollView_Skill = gameObject.transform.Find("Anim_Content/Trans_System/Center/ScrollView_Skill")
            .GetComponent<ScrollRect>();
        Trans_SkillArrow = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillArrow")
            .GetComponent<Transform>();
        Button_Left = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillArrow/Button_Left")
            .GetComponent<Button>();
        Button_Right = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillArrow/Button_Right")
            .GetComponent<Button>();
        Trans_SkillDes = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillDes").GetComponent<Transform>();
        Text_SkillName = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillDes/Text_SkillName")
            .GetComponent<Text>();
        Text_SkillDes = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillDes/Text_SkillDes")
            .GetComponent<Text>();
        Trans_ActionCost = gameObject.transform.Find("Anim_Content/Trans_System/Trans_SkillDes/Trans_ActionCost")
            .GetComponent<Transform>();

        base.Awake();
    }

    #endregion
}
