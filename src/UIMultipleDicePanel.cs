/*
 * Shows a dice-check panel for the hero team and blocks the calling task until the player leaves
 * it. Open builds one pooled role element per eligible team member and shows every roll. In
 * whole-team mode it also takes the best result. OpenChooseModel instead lists members for the
 * player to pick, either as choose elements or as role elements in choose mode. Both open methods
 * await a per-frame loop on IsOpen, and Close clears that flag, which releases the caller. Before
 * Close recycles the elements, callers can read the outputs: AllRestultData, MultipleCheckResult
 * and ChooseRole.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Game;
using DG.Tweening;
using System.Threading.Tasks;
using LitJson;

/// <summary>
/// 多人投掷骰子面板
/// </summary>
[ResourceConfig("UI/Prefabs/UIMultipleDicePanel/UIMultipleDicePanel", false)]
[AsyncLoadEnable(false)]
public class UIMultipleDicePanel : PrefabSingleton<UIMultipleDicePanel>
{
    /// <summary>
    /// 面板是否打开中
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// 是否为选择队友的检定
    /// </summary>
    public bool ChooseModel;
    /// <summary>
    /// 是否正在播放动画
    /// </summary>
    public bool IsPlayAnim;
    /// <summary>
    /// 是否属于突破鉴定
    /// </summary>
    public bool IsBreakReward;
    /// <summary>
    /// 是否开启点击响应
    /// </summary>
    public bool UseTouchClick;
    /// <summary>
    /// 所有检定结果数据
    /// </summary>
    public List<MultipleResultData> AllRestultData = new List<MultipleResultData>();
    /// <summary>
    /// 是否整体检定
    /// </summary>
    private bool _allCheck;
    /// <summary>
    /// 是否正在显示角色信息中
    /// </summary>
    private bool _showRoleInfo;
    /// <summary>
    /// 队友选择模式下的角色选择
    /// </summary>
    public BattleRole ChooseRole;
    /// <summary>
    /// 整体检定结果
    /// </summary>
    public EDiceResult MultipleCheckResult;
    /// <summary>
    /// 默认头像
    /// </summary>
    public Sprite DefaultHeadIcon;
    /// <summary>
    /// 角色选择元素储存
    /// </summary>
    private List<UIMultipleChooseElement> _roleChooseEles = new List<UIMultipleChooseElement>();
    /// <summary>
    /// 角色元素储存
    /// </summary>
    private List<UIMultipleRoleElement> _roleElements = new List<UIMultipleRoleElement>();
    /// <summary>
    /// 能否返回
    /// </summary>
    private bool _isBack;
    /// <summary>
    /// 普通检定模式下的UI间距
    /// </summary>
    private const float NORMAL_CHECK_GRID_SPACE = 32f;
    /// <summary>
    /// 选择模式下的UI间距
    /// </summary>
    private const float CHOOSE_CHECK_GRID_SPACE = 15f;
    /// <summary>
    /// 面板画布
    /// </summary>
    private Canvas _panelCanvas;
    /// <summary>
    /// 默认层级
    /// </summary>
    private int _defaultSortOrder;

    /// <summary>
    /// 角色选择池
    /// </summary>
    public FastPrefabPool Pool_RolePool;
    /// <summary>
    /// 角色选择选择池
    /// </summary>
    public FastPrefabPool Pool_RoleChoosePool;
    /// <summary>
    /// 总动画器
    /// </summary>
    public Animator Anim_Content;
    /// <summary>
    /// 主遮罩
    /// </summary>
    public Image Image_BlackMask;
    /// <summary>
    /// 标题背景
    /// </summary>
    public Image Image_TitleBg;
    /// <summary>
    /// 标题
    /// </summary>
    public Text Text_TitleTxt;
    /// <summary>
    /// 队友选择区域
    /// </summary>
    public Transform Trans_ChooseContent;
    /// <summary>
    /// 角色检定区域
    /// </summary>
    public Transform Trans_CheckContent;
    /// <summary>
    /// 只道整体投掷的提示
    /// </summary>
    public Text Text_OnlyTip;
    /// <summary>
    /// 进入按钮
    /// </summary>
    public Button Button_EnterBtn;
    /// <summary>
    /// 进入按钮框
    /// </summary>
    public Image Image_EnterBtnFrame;
    /// <summary>
    /// 进入按钮提示
    /// </summary>
    public Text Text_EnterBtnTxt;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button Button_BackBtn;

    /// <summary>
    /// One-time setup. Wires the enter button, hides the content and the mask, and caches the
    /// canvas's sorting order so RestPanelSortOrder can return to it later.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        // Listeners are removed first so that running this setup again never leaves OnClickEnter
        // attached twice.
        Button_EnterBtn.onClick.RemoveAllListeners();
        Button_EnterBtn.onClick.AddListener(OnClickEnter);
        GameHelper.SetLocalization(Text_EnterBtnTxt, "整体检定确定");
        Image_BlackMask.gameObject.SetActive(false);
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    /// <summary>
    /// Registered on the keyboard manager's SwitchCode while the panel is open. The key argument is
    /// ignored. The call does nothing while the panel is closed or while a role's info panel is in
    /// front.
    /// </summary>
    public async Task OnKeyDownConfirm(KeyCode key)
    {
        if (!IsOpen)
        {
            return;
        }

        if (_showRoleInfo)
        {
            return;
        }

        // OnClickEnter applies its own guards. In choose mode the enter button is hidden, so this
        // confirm key has no effect there.
        OnClickEnter();
    }

    /// <summary>
    /// Escape only acts when the current open allowed going back.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (!_isBack)
        {
            return;
        }

        OnClickBack();
    }

    /// <summary>
    /// 打开检定面板
    /// </summary>
    /// <param name="allCheck">是否整体检定</param>
    /// <param name="isRestar">是否是重开检定</param>
    /// <param name="isBack">是否允许返回</param>
    /// <param name="checkResult">检定结果</param>
    /// <param name="diceType">骰子显示结果类型</param>
    /// <param name="attr">属性判定类型</param>
    /// <param name="skill">技能判定类型</param>
    /// <param name="extra">非属性/技能检定类型</param>
    /// <param name="titleKey">自定义标题key</param>
    /// <param name="isBreakReward">突破鉴定</param>
    /// <param name="pseudorandomDiceData">伪随机检定数据</param>
    /// <returns></returns>
    public async Task Open(bool allCheck, bool isRestar, bool isBack,
        EDiceResult checkResult, EDiceShowType diceType = EDiceShowType.None, EHeroAttribute attr = EHeroAttribute.None,
        GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extra = ERoleExtraAttribute.None,
        string titleKey = null,bool isBreakReward = false,PseudorandomDiceResultData pseudorandomDiceData = null)
    {
        // The panel is a reused singleton, so every flag left over from the previous session is
        // reset before anything is built.
        IsBreakReward = isBreakReward;
        ActiveEnterBtnFrame(false);
        IsOpen = true;
        ChooseModel = false;
        ChooseRole = null;
        IsPlayAnim = false;
        _showRoleInfo = false;

        //返回按钮情况
        _isBack = isBack;
        //幕布
        Image_BlackMask.gameObject.SetActive(true);
        //检定类型
        _allCheck = allCheck;
        Button_EnterBtn.gameObject.SetActive(true);
        // Besides showing or hiding the back button, this also registers the panel with UIRoot
        // when going back is allowed.
        SetBackInfoDisplay(isBack);
        // A custom title key wins. Otherwise the title is built from whichever of attr, skill or
        // extra is set.
        if (string.IsNullOrEmpty(titleKey))
        {
            //标题内容
            GameHelper.SetLocalization(Text_TitleTxt, _GetDefaultTitle(attr, skill, extra));
        }
        else
        {
            //标题内容
            GameHelper.SetLocalization(Text_TitleTxt, titleKey);
        }
        //调整GridLayoutGroup间距
        var group = Trans_CheckContent.GetComponent<GridLayoutGroup>();
        // Check mode uses 32 units of horizontal spacing, wider than the 15 used in choose mode.
        if (group != null)
        {
            group.spacing = new Vector2(NORMAL_CHECK_GRID_SPACE, 0);
        }
        var roleData = BattleHelper.GetHeroTeamRoleList();

        // The two branches build the same role elements. Whole-team mode differs only in showing
        // the highest-value tip and in computing the combined result straight away.
        if (_allCheck)
        {
            //整体检定下将只取最大值
            GameHelper.SetLocalization(Text_OnlyTip, "多人检定取最高值提示");
            Text_OnlyTip.gameObject.SetActive(true);
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.RollDice);
            for (int i = 0; i < roleData.Count; i++)
            {
                // Roles that cannot act are skipped only during battle. Outside battle every team
                // member gets an element.
                if (BattleHelper.IsInBattle)
                {
                    if (roleData[i].IsUnableAct)
                    {
                        continue;
                    }
                }

                var rolePanel = Pool_RolePool.Alloc<UIMultipleRoleElement>();
                // Every role receives the same check parameters and pseudorandom data, so all the
                // rolls in one session are for the same check.
                rolePanel.Fresh(roleData[i], isRestar, checkResult, diceType, attr, skill, extra, pseudorandomDiceData);
                _roleElements.Add(rolePanel);
            }

            // Snapshots the rolls already produced by Fresh and stores the best one in
            // MultipleCheckResult.
            UpdateResultDisplay();
        }
        else
        {
            Text_OnlyTip.gameObject.SetActive(false);
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.RollDice);
            for (int i = 0; i < roleData.Count; i++)
            {
                if (BattleHelper.IsInBattle)
                {
                    if (roleData[i].IsUnableAct)
                    {
                        continue;
                    }
                }

                var rolePanel = Pool_RolePool.Alloc<UIMultipleRoleElement>();
                rolePanel.Fresh(roleData[i], isRestar, checkResult, diceType, attr, skill, extra, pseudorandomDiceData);
                _roleElements.Add(rolePanel);
            }
        }

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SwitchCode, OnKeyDownConfirm);
        // The returned task finishes only after Close clears IsOpen. A caller awaiting Open
        // therefore waits for the whole interaction, checking once per frame.
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// 打开选择队友面板
    /// </summary>
    /// <param name="chooseTitle">选择一个队友进行检定</param>
    /// <param name="isBack">是否可回退</param>
    /// <param name="targetChecks">目标检定类型</param>
    /// <returns></returns>
    public async Task OpenChooseModel(string chooseTitle,bool isBack, MOD.RoleCheckDiceData addData, List<BaseChooseRoleCheck> targetChecks)
    {
        // Choose mode hides the enter button. The only ways out are picking a role or going back.
        ActiveEnterBtnFrame(false);
        IsOpen = true;
        ChooseModel = true;
        ChooseRole = null;
        IsPlayAnim = false;
        _showRoleInfo = false;
        //返回按钮情况
        _isBack = isBack;
        Button_EnterBtn.gameObject.SetActive(false);
        //幕布
        Image_BlackMask.gameObject.SetActive(true);
        Text_OnlyTip.gameObject.SetActive(false);
        if (string.IsNullOrEmpty(chooseTitle))
        {
            //标题内容
            GameHelper.SetLocalization(Text_TitleTxt, "选择队友提示");
        }
        else
        {
            //标题内容
            GameHelper.SetLocalization(Text_TitleTxt, chooseTitle);
        }
        //调整GridLayoutGroup间距
        var group = Trans_CheckContent.GetComponent<GridLayoutGroup>();
        if (group != null)
        {
            group.spacing = new Vector2(CHOOSE_CHECK_GRID_SPACE, 0);
        }
        SetBackInfoDisplay(isBack);
        // Default navigation selection is turned off here. A first item is selected later, after a
        // delay, and only if nothing else has already been selected.
        Anim_Content.GetComponent<UINavArea>().IsDefultSelect = false;
        var roleData = BattleHelper.GetHeroTeamRoleList();
        for (int i = 0; i < roleData.Count; i++)
        {
            var curRole = roleData[i];
            // Filtering applies only when targetChecks is non-null and non-empty. Otherwise every
            // team member is listed, and unlike Open no one is skipped for being unable to act.
            if (targetChecks != null)
            {
                if (targetChecks.Count > 0)
                {
                    if (BattleHelper.CheckCanChooseRole(curRole, targetChecks) == false)
                    {
                        continue;
                    }
                }
            }

            // If addData names a source skill, attribute or extra attribute, the role is shown as
            // a role element in choose mode and goes into _roleElements instead of the choose
            // list.
            if (addData != null)
            {
                //技巧判定下Roll点方式仅为传递检定技巧出目
                if ((addData.SourceSkill != GamePlayEvent.EExploreSkill.None) ||
                    (addData.SourceAttr != EHeroAttribute.None) ||
                        (addData.SourceExtraAttr != ERoleExtraAttribute.None))
                {
                    var rolePanel = Pool_RolePool.Alloc<UIMultipleRoleElement>();
                    rolePanel.FreshChooseMode(curRole, addData);
                    _roleElements.Add(rolePanel);
                    continue;
                }
            }
            var choosePanel = Pool_RoleChoosePool.Alloc<UIMultipleChooseElement>();
            // Choose elements are refreshed one at a time, each finishing before the next role is
            // handled.
            await choosePanel.Fresh(curRole);
            _roleChooseEles.Add(choosePanel);
        }
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);
        // Clicks on roles stay blocked through both configured delays, so a stray input right
        // after opening cannot pick a teammate.
        UseTouchClick = false;
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SwitchCode, OnKeyDownConfirm);
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.TeamChooseSelectDelayTime);
        // The first interactable item is selected only when no role or choose element already
        // reports itself selected.
        if (CheckAutoSelect())
        {
            Anim_Content.GetComponent<UINavArea>().SelectFirstInteractable(false);
        }
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.TeamChooseOnClickDelayTime);
        UseTouchClick = true;
        while (IsOpen)
        {
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 选择角色Roll骰子
    /// </summary>
    /// <param name="selectRole"></param>
    public void OnClickChooseRole(BattleRole selectRole)
    {
        // Ignored while clicks are still blocked during opening. Otherwise it records the pick and
        // closes the panel, which releases the awaiting OpenChooseModel so its caller can read
        // ChooseRole.
        if (!UseTouchClick)
        {
            return;
        }
        ChooseRole = selectRole;
        ChooseModel = false;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Close();
    }
    /// <summary>
    /// 点击进入
    /// </summary>
    public void OnClickEnter()
    {
        // Ignored while an animation plays or while the enter button is inactive in the hierarchy.
        if (IsPlayAnim)
        {
            return;
        }

        if (!Button_EnterBtn.gameObject.activeInHierarchy)
        {
            return;
        }

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The data must be collected before Close, because Close recycles the role elements this
        // snapshot is read from.
        CollectCheckData();
        for (int i = 0; i < _roleElements.Count; i++)
        {
            // Each shown role fires its equipped items' ExploreEnterSuc trigger with no extra
            // argument.
            _roleElements[i].CurRole.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.ExploreEnterSuc, null);
        }
        Close();
    }
    /// <summary>
    /// 检定返回
    /// </summary>
    public void OnClickBack()
    {
        // Going back leaves ChooseRole as null, as Open and OpenChooseModel set it. AllRestultData
        // is not rebuilt here, so it keeps whatever was last collected.
        if (IsPlayAnim)
        {
            return;
        }

        ChooseModel = false;
        Close();
    }

    /// <summary>
    /// 点击进行单个角色信息浏览
    /// </summary>
    /// <param name="selectRole"></param>
    public async Task OnClickShowRoleInfo(BattleRole selectRole)
    {
        // The flag stays set through both awaits, so the confirm key cannot submit this panel
        // while the info panel is up.
        _showRoleInfo = true;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(selectRole);
        // The info panel is drawn 10 sorting orders above this panel's cached default so that it
        // appears in front.
        await PrefabSingleton<UINewCharacterInfoPanel>.Instance.SetPanelsSortOrder(_defaultSortOrder + 10);
        _showRoleInfo = false;
    }

    /// <summary>
    /// 设置面板目标层级
    /// </summary>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        // Overrides this panel's canvas order. RestPanelSortOrder restores the value cached in
        // Initialize.
        _panelCanvas.sortingOrder = tarSortOrder;
    }
    /// <summary>
    /// 恢复面板层级
    /// </summary>
    public void RestPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }
    /// <summary>
    /// 更新结果展示-整体检定下将自动取大
    /// </summary>
    public void UpdateResultDisplay()
    {
        // Only whole-team checks combine results. In per-role mode MultipleCheckResult is left
        // unchanged.
        if (!_allCheck)
        {
            return;
        }
        CollectCheckData();
        MultipleCheckResult = CalcAllCheckResult();
    }
    /// <summary>
    /// 数据收集
    /// </summary>
    public void CollectCheckData()
    {
        // The list is rebuilt from scratch on every call, giving one entry per current role
        // element in display order. After Clear it becomes empty.
        AllRestultData.Clear();
        for (int i = 0; i < _roleElements.Count; i++)
        {
            var curEle = _roleElements[i]; 
            MultipleResultData data = new MultipleResultData();
            data.CheckRole = curEle.CurRole;
            data.CheckResult = curEle.RollResult;
            data.CheckDiffResult = curEle.CurDiffResult;
            data.RollResultValue = curEle.RollValue;
            // The element's roll list is assigned as is to the snapshot.
            data.RollValues = curEle.RollValus;
            data.IsRewardDice = curEle.IsRewardDice;
            AllRestultData.Add(data);
        }
    }
    /// <summary>
    /// 整体投掷后的最大结果
    /// </summary>
    /// <returns></returns>
    public EDiceResult CalcAllCheckResult()
    {
        // Starts at None and replaces the result only when BattleHelper.GetLevel is strictly
        // higher, so ties keep the earlier role. If the roles had levels 2, 3 and 3, the second
        // role's result is returned. An empty list yields None.
        EDiceResult result = EDiceResult.None;
        for (int i = 0; i < AllRestultData.Count; i++)
        {
            var curResultData = AllRestultData[i];
            if (BattleHelper.GetLevel(curResultData.CheckResult) > BattleHelper.GetLevel(result))
            {
                result = curResultData.CheckResult;
            }
        }
        return result;
    }
    /// <summary>
    /// 是否展示返回按钮
    /// </summary>
    public void SetBackInfoDisplay(bool isBack)
    {
        // Listeners are cleared every time, so a hidden back button never has OnClickBack attached
        // and a shown one has it exactly once.
        Button_BackBtn.gameObject.SetActive(isBack);
        Button_BackBtn.onClick.RemoveAllListeners();
        if (isBack)
        {
            Button_BackBtn.onClick.AddListener(OnClickBack);
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        }
    }
    /// <summary>
    /// 生成默认标题
    /// </summary>
    /// <param name="attr"></param>
    /// <param name="skill"></param>
    /// <param name="extra"></param>
    /// <returns></returns>
    private string _GetDefaultTitle(EHeroAttribute attr = EHeroAttribute.None, GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute extra = ERoleExtraAttribute.None)
    {
        // The localized "检定提示" text is a format string, and the localized name of the checked stat
        // fills its first placeholder.
        var detText = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定提示");
        string targetText = string.Empty;
        // The checks run in the order attribute, skill, extra, and each later match overwrites the
        // one before. When several are set, extra wins over skill and skill wins over attribute.
        // When none is set, the result is an empty string.
        if (attr != EHeroAttribute.None)
        {
            targetText = string.Format(detText, BattleHelper.GetLocalizationKeyData(attr).GetValue());
        }
        if (skill != GamePlayEvent.EExploreSkill.None)
        {
            targetText = string.Format(detText, BattleHelper.GetLocalizationKeyData(skill).GetValue());
        }
        if (extra != ERoleExtraAttribute.None)
        {
            targetText = string.Format(detText, BattleHelper.GetLocalization(extra).GetValue());
        }
        return targetText;
    }
    /// <summary>
    /// 触发各角色元素投掷后的效果
    /// </summary>
    public void TriggerRoleElementsDiceCheckEffect()
    {
        // Close calls this on every exit, whether the player confirms, goes back or picks a role.
        for (int i = 0; i < _roleElements.Count; i++)
        {
            _roleElements[i].TriggerEffectAfterRollDice();
        }
    }
    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _roleElements.Count; i++)
        {
            // Each element clears its own state before its transform goes back to the pool. The
            // list is then emptied so the next open starts with no elements.
            _roleElements[i].Clear();
            Pool_RolePool.Recycle(_roleElements[i].transform);
        }
        _roleElements.Clear();
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void ClearChooseEle()
    {
        for (int i = 0; i < _roleChooseEles.Count; i++)
        {
            // Choose elements are simply recycled, with no per-element clear.
            Pool_RoleChoosePool.Recycle(_roleChooseEles[i].transform);
        }
        _roleChooseEles.Clear();
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        // The after-roll effects must fire before Clear, because Clear recycles the elements those
        // effects are read from.
        TriggerRoleElementsDiceCheckEffect();
        Clear();
        ClearChooseEle();
        IsBreakReward = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        //关闭时需要清除ReRoll的值
        BattleDiceHelper.ClearAgainData();
        IsPlayAnim = false;
        _showRoleInfo = false;
        UseTouchClick = true;
        Image_BlackMask.gameObject.SetActive(false);
        // Unregisters the confirm handler that both open methods registered, so keyboard input
        // stops reaching a closed panel.
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.SwitchCode, OnKeyDownConfirm);
        Anim_Content.gameObject.SetActive(false);
        // Clearing IsOpen lets any awaiting Open or OpenChooseModel loop finish on its next frame
        // check.
        IsOpen = false;
        // A check-detail panel that is still open is closed along with this one.
        if (PrefabSingleton<UICheckDetailPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UICheckDetailPanel>.Instance.Close();
        }
    }

    /// <summary>
    /// 获取检定值
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public int GetRollCheckValue(BattleRole source)
    {
        // Returns the dice value of the first element showing the given role, or -1 when that role
        // has no element in the panel.
        for (int i = 0; i < _roleElements.Count; i++)
        {
            if (_roleElements[i].CurRole == source)
            {
                return _roleElements[i].GetCheckDiceValue();
            }
        }
        return -1;
    }

    /// <summary>
    /// 判定技巧
    /// </summary>
    /// <param name="source"></param>
    /// <param name="skillType"></param>
    /// <param name="attrType"></param>
    /// <returns></returns>
    public bool CheckDataSkill(BattleRole source,
        GamePlayEvent.EExploreSkill skillType = GamePlayEvent.EExploreSkill.None,
        EHeroAttribute attrType = EHeroAttribute.None,
        ERoleExtraAttribute extraType = ERoleExtraAttribute.None)
    {
        // Passes the check to the first element showing the role, and returns false when the role
        // has no element.
        for (int i = 0; i < _roleElements.Count; i++)
        {
            if (_roleElements[i].CurRole == source)
            {
                return _roleElements[i].CheckDataSkill(skillType,attrType,extraType);
            }
        }
        return false;
    }

    /// <summary>
    /// 更改目标角色的判定结果
    /// </summary>
    /// <param name="source"></param>
    /// <param name="tarResult"></param>
    public void ChangeRoleResult(BattleRole source,EDiceResult tarResult)
    {
        // Changes only the first matching element and does nothing if the role is absent.
        // MultipleCheckResult is not recomputed here; UpdateResultDisplay does that.
        for (int i = 0; i < _roleElements.Count; i++)
        {
            if (_roleElements[i].CurRole == source)
            {
                _roleElements[i].ChangeResult(tarResult);
                return;
            }
        }
    }
    /// <summary>
    /// 激活选定项
    /// </summary>
    /// <param name="element"></param>
    public void ActiveChooseElement(UIMultipleChooseElement element)
    {
        // Marks only the given element as selected and clears the rest. Passing null clears them
        // all. The enter-button highlight is hidden each time, so only one highlight shows at
        // once.
        ActiveEnterBtnFrame(false);
        for (int i = 0; i < _roleChooseEles.Count; i++)
        {
            var curEle = _roleChooseEles[i];
            curEle.SetSelectState(curEle == element);
        }
    }
    /// <summary>
    /// 激活选定项
    /// </summary>
    /// <param name="element"></param>
    public void ActiveRoleElement(UIMultipleRoleElement element)
    {
        // Works the same as ActiveChooseElement, but for the role element list.
        ActiveEnterBtnFrame(false);
        for (int i = 0; i < _roleElements.Count; i++)
        {
            var curEle = _roleElements[i];
            curEle.SetSelectState(curEle == element);
        }
    }
    /// <summary>
    /// 激活进入按钮选框
    /// </summary>
    /// <param name="active"></param>
    public void ActiveEnterBtnFrame(bool active)
    {
        Image_EnterBtnFrame.gameObject.SetActive(active);
    }
    /// <summary>
    /// 进入按钮选中处理
    /// </summary>
    public void OnEnterBtnSelect()
    {
        // Clears both element lists before showing the enter-button frame, so the button becomes
        // the only highlighted item.
        ActiveRoleElement(null);
        ActiveChooseElement(null);
        ActiveEnterBtnFrame(true);
    }
    /// <summary>
    /// 检查是否可以自动选中项
    /// </summary>
    /// <returns></returns>
    public bool CheckAutoSelect()
    {
        // Returns true only when no non-null element in either list reports itself selected. Empty
        // lists count as nothing selected.
        if (_roleElements != null && _roleElements.Count > 0)
        {
            for (int i = 0; i < _roleElements.Count; i++)
            {
                var target = _roleElements[i];
                if (target == null)
                {
                    continue;
                }
                if (target.GetSelectState())
                {
                    return false;
                }
            }
        }
        if (_roleChooseEles != null && _roleChooseEles.Count > 0)
        {
            for (int i = 0; i < _roleChooseEles.Count; i++)
            {
                var target = _roleChooseEles[i];
                if (target == null)
                {
                    continue;
                }
                if (target.GetSelectState())
                {
                    return false;
                }
            }
        }
        return true;
    }
    // 初始化
    protected override void Awake()
    {
        // Every reference is found by a fixed child path under the panel. These paths must match
        // the prefab hierarchy, because a missing child makes the following GetComponent call
        // throw.
        this.Pool_RolePool = this.gameObject.transform.Find("Pool_RolePool").GetComponent<FastPrefabPool>();
        this.Pool_RoleChoosePool = this.gameObject.transform.Find("Pool_RoleChoosePool").GetComponent<FastPrefabPool>();
        this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Image_BlackMask = this.gameObject.transform.Find("Anim_Content/Image_BlackMask").GetComponent<Image>();
        this.Image_TitleBg = this.gameObject.transform.Find("Anim_Content/Image_TitleBg").GetComponent<Image>();
        this.Text_TitleTxt = this.gameObject.transform.Find("Anim_Content/Image_TitleBg/Text_TitleTxt").GetComponent<Text>();
        this.Trans_ChooseContent = this.gameObject.transform.Find("Anim_Content/Trans_ChooseContent").GetComponent<Transform>();
        this.Trans_CheckContent = this.gameObject.transform.Find("Anim_Content/Trans_CheckContent").GetComponent<Transform>();
        this.Text_OnlyTip = this.gameObject.transform.Find("Anim_Content/Text_OnlyTip").GetComponent<Text>();
        this.Button_EnterBtn = this.gameObject.transform.Find("Anim_Content/Button_EnterBtn").GetComponent<Button>();
        this.Image_EnterBtnFrame = this.gameObject.transform.Find("Anim_Content/Button_EnterBtn/Image_EnterBtnFrame").GetComponent<Image>();
        this.Text_EnterBtnTxt = this.gameObject.transform.Find("Anim_Content/Button_EnterBtn/Text_EnterBtnTxt").GetComponent<Text>();
        this.Button_BackBtn = this.gameObject.transform.Find("Anim_Content/Button_BackBtn").GetComponent<Button>();
        // All the child references are assigned before the base class's Awake runs.
        base.Awake();
    }

}

public class MultipleResultData
{
    public BattleRole CheckRole;
    /// <summary>
    /// The result is copied from the role element's RollResult when CollectCheckData runs.
    /// </summary>
    public EDiceResult CheckResult;
    /// <summary>
    /// The result is copied from the element's CurDiffResult, kept separately from CheckResult.
    /// </summary>
    public EDiceResult CheckDiffResult;
    /// <summary>
    /// The single value is taken from the element's RollValue, while RollValues holds its list of
    /// individual values.
    /// </summary>
    public int RollResultValue;
    public List<int> RollValues;
    /// <summary>
    /// Copied from the element's IsRewardDice flag.
    /// </summary>
    public bool IsRewardDice;
}
