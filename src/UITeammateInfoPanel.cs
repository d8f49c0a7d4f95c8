/*
 * Drives a singleton status strip with one pooled element per role (the scene hero first, then
 * non-hero team members) and an hourglass that shows round progress. Open builds the elements and
 * Close recycles them. Attribute, buff and team events refresh the matching element according to
 * ShowType, and round changes spin the hourglass. Every LateUpdate the animator is switched
 * between shown and hidden from other panels' states. During change sequences, callers raise
 * IsInShowChangeInfo and queue changes per element; once every queued element reports completion,
 * the flag drops after one second.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 角色队友信息面板
/// </summary>
[ResourceConfig("UI/Prefabs/UITeammateInfoPanel/UITeammateInfoPanel", false), AsyncLoadEnable(false)]
public class UITeammateInfoPanel : PrefabSingleton<UITeammateInfoPanel>
{
    // 角色信息状态
    public enum EShowType
    {
        None,
        BasicInfo,
        Token
    }
    
    // 是否已打开
    public bool IsOpen = false;

    // 当前选中的角色
    public BattleRole CurRole = null;

    // 信息显示类型
    public EShowType ShowType = EShowType.None;

    // 是否在展示信息改变状态（比如直接移动到地图节点，或进入战斗等）
    // UI不会根据角色信息变化直接刷新，缓存，等展示完成后再一次性更新
    public bool IsInShowChangeInfo;

    // 控制展示角色切换
    public bool IsShowTeamPanel
    {
        // Checks run in order and the first match wins, so their order is the rule: for example,
        // an open option-operation panel shows the strip even when the hero has lost control,
        // because it is tested before that check.
        get
        {
            if (BattleHelper.MapHero == null)
            {
                return false;
            }

            // 打开模组面板
            if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
            {
                return false;
            }

            // 打开地图面板
            if (PrefabSingleton<UIMapViewPanel>.HasInstance && PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
            {
                return false;
            }
        
            // 打开商店面板
            if (PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return false;
            }

            // 打开道具操作面板
            if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
            {
                // Placed before the control and story-option checks, so it overrides both.
                return true;
            }

            // 非玩家操控状态
            if (!BattleHelper.MapHero.IsEnableControl)
            {
                return false;
            }
            
            // 防止在剧情选项时显示这个面板
            if (MonoSingleton<AvgPresenter>.Instance.IsActionOption)
            {
                return false;
            }

            // 展示新人个人信息面板时，强制显示角色状态条
            if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen && !BattleHelper.IsInBattle)
            {
                // Tested before the death-panel and screen-tip checks, so outside battle it wins
                // over them.
                return true;
            }

            // 角色信息变化状态时，强制展示角色信息UI
            if (IsInShowChangeInfo && !BattleHelper.IsInBattle)
            {
                // The same forcing applies while change sequences play, again only outside battle.
                return true;
            }

            if (PrefabSingleton<UIDeathPanel>.Instance.IsOpen)
            {
                return false;
            }

            if (PrefabSingleton<UIScreenTipPanel>.HasInstance && PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
            {
                return false;
            }

            // If no rule matched, the strip is shown.
            return true;
        }
    }

    // 角色状态信息元素预设（主要使用Pool CreateChild方法，所以创建一个不带prefab的FastPrefabPool）
    public FastPrefabPool Pool_TeammateElement;

    // 面板整体动画显示控件
    public Animator Anim_Content;
    
    // 透明遮罩
    public Image Image_Mask;
    
    // 角色切换控件
    public Transform Trans_Switch;
    
    // 沙漏物件
    public Image Image_Time;
    /// <summary>
    /// Displays one of eight images (0 to 7), chosen by UpdateHourglassDisplay and reset to 0 after
    /// the spin animation.
    /// </summary>
    public UIImageSwitch ImageSwitch_TimeChange;

    // 角色显示滚动栏
    public Transform Trans_TeammateScroll;

    // 角色状态元素集合根物体（宽度会跟随子物体内容变化，超过屏幕范围，需要使用滚动条限制显示区域）
    public Transform Trans_TeammateElementRoot;

    #region 初始化

    // 角色状态条
    private List<UITeammateInfoElement> _teammateElements = new List<UITeammateInfoElement>();
    // 角色元素中角色信息动画展示处理
    private List<UITeammateInfoElement> _infoChangeElements = new List<UITeammateInfoElement>();

    /// <summary>
    /// Each listener added here is removed with the same handler in Uninitialize, so the two lists
    /// must be edited together or a stale callback stays registered.
    /// </summary>
    protected override void Initialize()
    {
        _teammateElements = new List<UITeammateInfoElement>();
        _infoChangeElements = new List<UITeammateInfoElement>();
        
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.BuffChange, UpdatePanelOnBuffChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.TeamChange,
            UpdatePanelOnTeamRoleChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, PlayHourglassRotaAnim);
    }

    protected override void Uninitialize()
    {
        // Pooled elements are returned before listeners are dropped.
        _ClearTeammateElements();
        
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.AttrChange,
            UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.BuffChange,
            UpdatePanelOnBuffChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.TeamChange,
            UpdatePanelOnTeamRoleChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, PlayHourglassRotaAnim);
    }

    /// <summary>
    /// Returns without doing anything if the panel is already open, no GameWorld exists, or the
    /// death panel is open.
    /// </summary>
    public async Task Open(BattleRole role, EShowType showType)
    {
        if (IsOpen || !Singleton<GameWorld>.HasInstance)
        {
            return;
        }

        if (PrefabSingleton<UIDeathPanel>.HasInstance && PrefabSingleton<UIDeathPanel>.Instance.IsOpen)
        {
            return;
        }

        IsOpen = true;
        CurRole = role;
        // ShowType is stored before the rebuild because _UpdateTeammateElements passes it to every
        // element through SetElement.
        ShowType = showType;
        Anim_Content.gameObject.SetActive(true);

        // 更新沙漏显示
        UpdateHourglassDisplay();

        // 刷新角色状态元素集合
        await _UpdateTeammateElements();

        // 切换角色段状态
        SwitchShowType(showType);

        // 选项状态
        for (int i = 0; i < _teammateElements.Count; i++)
        {
            // Selection is applied only after the elements exist; only the element whose Role
            // equals the given role is highlighted.
            _teammateElements[i].SetSelected(_teammateElements[i].Role == CurRole);
        }
    }

    /// <summary>
    /// CurRole and ShowType survive Close, and the elements go back to the pool.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }

        IsOpen = false;

        Anim_Content.gameObject.SetActive(false);
        _ClearTeammateElements();
    }

    // 切换角色信息显示状态
    public void SwitchShowType(EShowType type)
    {
        // A repeated type is a no-op, so elements are not re-switched.
        if (ShowType == type)
        {
            return;
        }

        ShowType = type;

        if (_teammateElements != null)
        {
            _teammateElements.ForEach(o => o.SwitchShowType(type));
        }
    }

    /// <summary>
    /// The animator integer "ShowType" is 1 for hidden and 0 for shown; LateUpdate calls this every
    /// frame while open.
    /// </summary>
    public void SwitchPanelDisplayState(bool isHide)
    {
        if (isHide)
        {
            Anim_Content.SetInteger("ShowType", 1);
        }
        else
        {
            Anim_Content.SetInteger("ShowType", 0);
        }
    }

    /// <summary>
    /// If Anim_Content has no InputResponseData component, nothing happens.
    /// </summary>
    public void EnableInputRespons(bool enable = true)
    {
        var inputData = Anim_Content.GetComponent<InputResponseData>();

        if (inputData != null)
        {
            inputData.IsSelected = enable;
        }
    }

    #endregion

    #region 事件处理

    // 属性变化
    public async Task UpdatePanelOnAttrChange(int eventId = 0, params object[] parms)
    {
        // The payload needs at least two entries: parms[0] a BattleRole and parms[1] a
        // List<ChangeAttrData>. Only the first element with that role is refreshed, and only in
        // the view matching ShowType; with None nothing updates.
        if (parms != null && parms.Length > 1)
        {
            var per = parms[0] as BattleRole;
            var changeData = parms[1] as List<ChangeAttrData>;

            if (per != null && changeData != null)
            {
                for (int i = 0; i < _teammateElements.Count; i++)
                {
                    if (_teammateElements[i].Role == per)
                    {
                        if (ShowType == EShowType.Token)
                        {
                            _teammateElements[i].UpdateTokenShow();
                        }
                        else if (ShowType == EShowType.BasicInfo)
                        {
                            _teammateElements[i].UpdateHpAndSanInfo();
                        }
                        break;
                    }
                }
            }
        }
    }

    // 添加移除BUFF
    public async Task UpdatePanelOnBuffChange(int eventId = 0, params object[] parms)
    {
        // Buff icons are refreshed only in the BasicInfo view, and only for the first element
        // matching parms[0].
        if (parms != null && parms.Length > 0)
        {
            var per = parms[0] as BattleRole;
            if (per != null)
            {
                for (int i = 0; i < _teammateElements.Count; i++)
                {
                    if (_teammateElements[i].Role == per && ShowType == EShowType.BasicInfo)
                    {
                        _teammateElements[i].UpdateBuffInfo();
                        break;
                    }
                }
            }
        }
    }

    // 角色加入或退出队伍
    public async Task UpdatePanelOnTeamRoleChange(int eventId = 0, params object[] parms)
    {
        // Any join or leave rebuilds every element and resets the cycle index. The call is not
        // awaited, but the method has no await inside, so it finishes before this returns.
        _UpdateTeammateElements();
    }

    // 查看角色详细信息
    public async void OnRoleInfoKeyDown()
    {
        // The detail panel always opens for the scene hero, not CurRole, and is ignored while the
        // hero cannot be controlled.
        if (!BattleHelper.MapHero.IsEnableControl)
        {
            return;
        }

        await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(BattleHelper.SceneHeroInfo);
    }

    #endregion


    #region 角色状态元素

    // 清空角色状态信息页签
    private void _ClearTeammateElements()
    {
        // 回收，重置，清空
        if (_teammateElements != null)
        {
            // Reset comes before Recycle so an element returns to the pool without its old role or
            // state.
            _teammateElements.ForEach(o =>
            {
                o.Reset();
                Pool_TeammateElement.Recycle(o.transform);
            });

            _teammateElements.Clear();
        }
    }

    // 更新角色状态信息页签
    private async Task _UpdateTeammateElements()
    {
        // Starting at 0 makes the first SwitchTeammate call select index 1, the first teammate
        // after the hero.
        _curIndex = 0;
        _ClearTeammateElements();

        var list = new List<BattleRole>();
        // The scene hero is always element 0. Team entries flagged IsHero are skipped below so the
        // hero is not listed twice, and null entries are skipped too.
        list.Add(BattleHelper.SceneHeroInfo);

        var team = BattleHelper.GetHeroTeamRoleList();
        // The switch control follows the raw team count, so it shows even if every entry is later
        // filtered out.
        Trans_Switch.gameObject.SetActive(team.Count is not 0);
        if (team.Count > 0)
        {
            for (int i = 0; i < team.Count; i++)
            {
                if (team[i] != null && !team[i].IsHero)
                {
                    list.Add(team[i]);
                }
            }
        }

        // 根据当前队伍中的队员信息，更新对应的角色状态条
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                var role = list[i];
                // Pooled instances may carry earlier state, hence the Reset before SetElement.
                var per = Pool_TeammateElement.Alloc<UITeammateInfoElement>() as UITeammateInfoElement;
                per.Reset();
                // Clicks route to _OnSelectTeammateElement; the finish callback feeds the
                // pending-change tracking below.
                per.SetElement(role, o => { _OnSelectTeammateElement(o); }, ShowType);
                per.SetInfoChangeFinishCallback(o => { _CheckInfoChangeFinishState(o); });
                _teammateElements.Add(per);
            }
        }
    }

    // 选择角色信息
    private void _OnSelectTeammateElement(UITeammateInfoElement element)
    {
        
        // Null elements and re-clicks on the selected role return early, so no
        // SwitchTeammateElement event fires for them.
        if (element == null || element.Role == null)
        {
            return;
        }

        if (CurRole == element.Role)
        {
            return;
        }        
        
        // 选择后，更新当前选中角色信息
        SetCurSelectRole(element.Role);

        // 发送切换角色信息
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SwitchTeammateElement, element.Role);
    }

    /// <summary>
    /// 设置当前选中的角色
    /// </summary>
    public void SetCurSelectRole(BattleRole role)
    {
        // 遍历每个角色元素，根据role判断是否选中
        for (int i = 0; i < _teammateElements.Count; i++)
        {
            // Unlike a click, this fires no event, so external callers can change the highlight
            // silently.
            _teammateElements[i].SetSelected(_teammateElements[i].Role == role);
        }

        CurRole = role;
    }

    /// <summary>
    /// Has no effect while closed, leaving CurRole as it was.
    /// </summary>
    public void ClearCurSelectRole()
    {
        if (!IsOpen)
        {
            return;
        }
        
        // 遍历每个角色元素，根据role判断是否选中
        _teammateElements.ForEach(o => { o.SetSelected(false); });
        CurRole = null;
    }

    #endregion

    #region 沙漏计时器

    /// <summary>
    /// 更新沙漏计时器刷新
    /// </summary>
    public void UpdateHourglassDisplay()
    {
        // Each of the eight thresholds the timer has passed overwrites the image, so the highest
        // one wins. Example: RoundMaxTime 80 and timer 35 pass the thresholds 0, 10, 20 and 30,
        // giving image 3. A timer of 0 or less sets nothing.
        float timer = MOD_TimeManager.Instance.Timer;

        //比较时间，设置表情状态
        for (int i = 0; i < 8; i++)
        {
            float time = (MOD_TimeManager.RoundMaxTime / 8f) * i;
            if (timer > time)
            {
                ImageSwitch_TimeChange.SetImage(i);
            }
        }
    }

    /// <summary>
    /// With two or more parameters, parms[0] being a non-hero role skips the spin, while a null or
    /// non-role entry does not. parms[1] must be a boxed bool, or the cast throws. With fewer
    /// parameters the spin plays without waiting.
    /// </summary>
    public async Task PlayHourglassRotaAnim(int eventId = 0, params object[] parms)
    {
        Game.BattleRole role = null;
        if (parms != null && parms.Length >= 2)
        {
            role = parms[0] as Game.BattleRole;
            if (role != null && !role.IsHero)
            {
                return;
            }
        }

        var isWaitAnim = false;
        if (parms != null && parms.Length >= 2)
        {
            isWaitAnim = (bool)parms[1];
        }

        var isAnimFinish = false;
        // Spins 180 degrees in half a second at constant speed, then snaps the rotation back to
        // identity and shows image 0 for the new round.
        ImageSwitch_TimeChange.transform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                isAnimFinish = true;
                ImageSwitch_TimeChange.transform.localRotation = Quaternion.identity;
                ImageSwitch_TimeChange.SetImage(0);
            });

        if (isWaitAnim)
        {
            // Polls once per frame so a caller awaiting this resumes only after OnComplete has
            // run.
            while (!isAnimFinish)
            {
                await new WaitForEndOfFrame();
            }
        }
    }

    #endregion

    #region 角色信息改变逻辑

    // 设置角色信息在变化状态
    public void SetShowChangeInfoState(bool active)
    {
        IsInShowChangeInfo = active;
    }

    // 添加角色信息变化逻辑
    public void AddAttrChangeInfo(BattleRole role, ChangeInfoData changeData)
    {
        // Roles without an element on the panel are ignored, so nothing is tracked for them.
        if (role == null || changeData == null)
        {
            return;
        }

        for (int i = 0; i < _teammateElements.Count; i++)
        {
            var element = _teammateElements[i];
            if (element.Role == role)
            {
                // Each element is listed once however many changes it queues, so one completion
                // callback clears it.
                if (!_infoChangeElements.Contains(element))
                {
                    _infoChangeElements.Add(element);
                }

                element.AddAttrChangeInfo(changeData);
                break;
            }
        }
    }

    // 添加BUFF变化
    public void AddBuffChangeInfo(BattleRole role, int id, bool isAdd, int layerChangeCount)
    {
        if (role == null)
        {
            return;
        }

        // Uses the same tracking as attribute changes, so both kinds share the one completion
        // count.
        for (int i = 0; i < _teammateElements.Count; i++)
        {
            var element = _teammateElements[i];
            if (element.Role == role)
            {
                if (!_infoChangeElements.Contains(element))
                {
                    _infoChangeElements.Add(element);
                }

                element.AddBuffChangeInfo(id, isAdd, layerChangeCount);
                break;
            }
        }
    }

    // 检测Icon元素变化流程是否执行完成
    private void _CheckInfoChangeFinishState(UITeammateInfoElement element)
    {
        // When the last pending element finishes while the flag is set, the flag is cleared after
        // a delay. That task is not awaited, so this returns at once.
        if (_infoChangeElements.Contains(element))
        {
            _infoChangeElements.Remove(element);
        }

        if (_infoChangeElements.Count == 0 && IsInShowChangeInfo)
        {
            // 添加自动关闭
            _SetShowChangeInfoStateFalse();
        }
    }

    // 延迟设置一个状态时长，暂时直接设置为1s
    private async Task _SetShowChangeInfoStateFalse()
    {
        // IsShowTeamPanel keeps forcing the strip visible for this extra second.
        await new WaitForSeconds(1);
        SetShowChangeInfoState(false);
    }

    #endregion

    #region FPS UI信息刷新
    // 角色信息变化，立刻Update刷新，不需要完成的元素个数，每隔0.5秒刷新会显得很卡顿
    public void UpdatePanelView()
    {
        // Refreshes only the data of the current view; nothing happens while closed or in None.
        if (!IsOpen)
        {
            return;
        }

        if (ShowType == EShowType.BasicInfo)
        {
            _teammateElements.ForEach(e => { e.UpdateHpAndSanInfo(); });
        }
        else if (ShowType == EShowType.Token)
        {
            _teammateElements.ForEach(e => { e.UpdateTokenShow(); });
        }
    }

    /// <summary>
    /// Visibility is recomputed every frame from IsShowTeamPanel rather than on events.
    /// </summary>
    private void LateUpdate()
    {
        if (IsOpen)
        {
            SwitchPanelDisplayState(!this.IsShowTeamPanel);
        }
    }
    #endregion
    
    /// <summary>
    /// Rebuilds reset this to 0, so -1 holds only before the first build.
    /// </summary>
    private int _curIndex = -1;

    public void SwitchTeammate()
    {
        if (_teammateElements == null || _teammateElements.Count == 0)
        {
            return;
        }

        // Wraps by element count. Example with 3 elements: 0 → 1 → 2 → 0.
        _curIndex++;
        _curIndex %= _teammateElements.Count;
        // Invoking the button's onClick goes through the same path as a real click, including the
        // selection event.
        _teammateElements[_curIndex].Button_RoleBtn.onClick?.Invoke();
    }

    /// <summary>
    /// Fields are bound by child path before base.Awake. A renamed child makes Find return null,
    /// and the GetComponent call then throws.
    /// </summary>
    protected override void Awake()
    {
        this.Pool_TeammateElement = this.gameObject.transform.Find("Pool_TeammateElement").GetComponent<FastPrefabPool>();
        this.Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Image_Mask = this.gameObject.transform.Find("Anim_Content/Image_Mask").GetComponent<Image>();
        this.Trans_Switch = this.gameObject.transform.Find("Anim_Content/Trans_Switch").GetComponent<Transform>();
        this.Image_Time = this.gameObject.transform.Find("Anim_Content/Image_Time").GetComponent<Image>();
        this.ImageSwitch_TimeChange = this.gameObject.transform.Find("Anim_Content/Image_Time/ImageSwitch_TimeChange").GetComponent<UIImageSwitch>();
        this.Trans_TeammateScroll = this.gameObject.transform.Find("Anim_Content/Trans_TeammateScroll").GetComponent<Transform>();
        this.Trans_TeammateElementRoot = this.gameObject.transform.Find("Anim_Content/Trans_TeammateScroll/Viewport/Trans_TeammateElementRoot").GetComponent<Transform>();
        base.Awake();
    }
}
