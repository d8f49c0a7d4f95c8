/*
 * Drives a singleton item panel that shows one role's weapons, equipment, bag items and currency
 * tokens, and offers per-item actions through a pop-up submenu. Open or OpenOnItemUsageInBattle
 * records the mode and role, waits a frame, then refreshes the role header, the equip slots and
 * the bag grid in that order; Close resets that state. Slot clicks build SubMenuSelectionViewData
 * entries whose callbacks run equip, use, transfer, disassemble, store or discard actions,
 * serialized by the shared _isEnterFuncState flag and each followed by a refresh. In battle usage
 * mode an entry only reports a config index and two flags to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

/// <summary>
/// 道具管理面板
/// </summary>
[ResourceConfig("UI/Prefabs/UIItemManagementPanel/UIItemManagementPanel")]
[AsyncLoadEnable(false)]
public partial class UIItemManagementPanel: PrefabSingleton<UIItemManagementPanel>
{
    #region 成员变量
    /// <summary>
    /// 是否打开
    /// </summary>
    [NonSerialized]
    public bool IsOpen = false;
    /// <summary>
    /// 导航区域
    /// </summary>
    public UINavArea NavArea;
    /// <summary>
    /// 过滤区域
    /// </summary>
    public UINavArea FilterNavArea;
    /// <summary>
    /// 当前选择的角色
    /// </summary>
    [NonSerialized]
    public BattleRole CurSelectRole;
    /// <summary>
    /// 战斗中使用道具的对象
    /// </summary>
    private BattleRole _battleUsageTarget;
    /// <summary>
    /// 面板模式
    /// </summary>
    [NonSerialized]
    public EItemManagementPanelMode PanelMode = EItemManagementPanelMode.None;
    /// <summary>
    /// 默认显示的格子数量
    /// </summary>
    private const int DEFAULT_ITEM_ELEMENT_COUNT = 42;
    /// <summary>
    /// 每行格子数量
    /// </summary>
    private const int DEFAULT_COUNT = 7;
    /// <summary>
    /// 武器元素
    /// </summary>
    private List<UIItemElement> _weaponElements = new List<UIItemElement>();
    /// <summary>
    /// 装备元素
    /// </summary>
    private List<UIItemElement> _equipElements = new List<UIItemElement>();
    /// <summary>
    /// 格子元素
    /// </summary>
    private List<UIItemElement> _bagItemElements = new List<UIItemElement>();
    /// <summary>
    /// 角色属性元素
    /// </summary>
    private List<UIItemManagementRoleAttrElement> _attrElements = new List<UIItemManagementRoleAttrElement>();
    /// <summary>
    /// Buff元素
    /// </summary>
    private List<UIItemManagementBuffElement> _buffElements = new List<UIItemManagementBuffElement>();
    /// <summary>
    /// 过滤条件按钮
    /// </summary>
    private List<UIItemManagementFilterElement> _filterElements = new List<UIItemManagementFilterElement>();
    /// <summary>
    /// 过滤类型
    /// </summary>
    [NonSerialized]
    public EItemFilterType FilterType = EItemFilterType.None;
    /// <summary>
    /// 过滤器选项开关
    /// </summary>
    private UISingleOptionSwitch _filterOptionSwitch;
    /// <summary>
    /// 是否进入功能状态
    /// </summary>
    private bool _isEnterFuncState = false;
    /// <summary>
    /// 道具使用回调
    /// </summary>
    private UnityAction<int, bool, bool> _itemUsageCallbackInBattle;
    /// <summary>
    /// 是否为技能消耗(战斗使用时)
    /// </summary>
    private bool _isSkillConsume;
    /// <summary>
    /// 是否为无消耗(战斗使用时)
    /// </summary>
    private bool _isNoCost;
    /// <summary>
    /// 选择使用的道具(当前使用道具的道具)
    /// </summary>
    [NonSerialized]
    public MOD_Dynamic_Item SelectUsageItem;
    /// <summary>
    /// 过滤条件打开状态
    /// </summary>
    private bool _filterShowOpen = false;
    /// <summary>
    /// 队伍成员(不包含自己)
    /// </summary>
    public List<BattleRole> Teammates
    {
        // The list is rebuilt on every read, so each access queries the current battle or team
        // state again and returns a new list.
        get
        {
            List<BattleRole> retTeammates = new List<BattleRole>();
            //战斗中
            if (BattleHelper.IsInBattle)
            {
                // In battle, an ally counts as a teammate only if it is not the hero and holds at
                // least one item. Allies with empty inventories are left out.
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleRole role = BattleHelper.FightContent.Allies[i];
                    if (!role.IsHero)
                    {
                        if (role.AllItem.Count > 0)
                        {
                            retTeammates.Add(role);
                        }
                    }
                }
            }
            //战斗外
            else
            {
                // Outside battle, every non-hero member of the hero team list is included, whether
                // or not it carries items.
                List<BattleRole> teammates = BattleHelper.GetHeroTeamRoleList();
                if (teammates.Count > 0)
                {
                    for (int i = 0; i < teammates.Count; i++)
                    {
                        if (!teammates[i].IsHero)
                        {
                            retTeammates.Add(teammates[i]);
                        }
                    }
                }
            }

            // When nothing qualifies, the result is an empty list, never null.
            return retTeammates;
        }
    }
    /// <summary>
    /// 是否为常规模式下面板模式
    /// </summary>
    public bool IsCommonPanelMode => PanelMode == EItemManagementPanelMode.Common ||
                                     PanelMode == EItemManagementPanelMode.StorageMode;

    #endregion

    #region 初始化部分
    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Initialize()
    {
        // Weapon slots, equipment slots, attribute rows and filter buttons are allocated once here
        // and reused across openings. Only bag cells are rebuilt on each refresh.
        _InitEquipElements();
        _InitCharacterAttrElements();
        _InitFilterElements();
        // The bag list starts empty. UpdateBagItemElements fills it each time it runs.
        _bagItemElements = new List<UIItemElement>();
        //功能按钮区域
        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnKeyDownEscape();
        });
        Button_LT.onClick.RemoveAllListeners();
        Button_LT.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClickPreviousCharacterButton();
        });
        Button_RT.onClick.RemoveAllListeners();
        Button_RT.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClickNextCharacterButton();
        });
        Button_Menu.onClick.RemoveAllListeners();
        // The menu and filter-list buttons play no click sound here. OnClickShowFilterListButton
        // plays its own, and OpenMenuPanel plays none.
        Button_Menu.onClick.AddListener(()=> OpenMenuPanel());
        Button_ShowFilterList.onClick.RemoveAllListeners();
        Button_ShowFilterList.onClick.AddListener(()=> OnClickShowFilterListButton());
        Button_FilterMask.onClick.RemoveAllListeners();
        Button_FilterMask.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _CloseFilterElementsShow();
        });
        //添加滚动事件
        ScrollRect scrollView = Trans_ItemInfoScrollView.GetComponent<ScrollRect>();
        // Every change of the bag scroll position reruns the viewport culling, so cells that
        // scroll into view are made visible again.
        if (scrollView != null)
        {
            scrollView.onValueChanged.RemoveAllListeners();
            scrollView.onValueChanged.AddListener((pos) =>
            {
                _UpdateElementVisibleState();
            });
        }
        //初始化状态
        Anim_Root.gameObject.SetActive(false);
    }
    /// <summary>
    /// 反初始化
    /// </summary>
    protected override void Uninitialize()
    {
        // Every pooled element goes back to its pool and each list is emptied. _InitFilterElements
        // only allocates when its list is empty, so this lets a later Initialize rebuild the
        // filters.
        _ClearEquipElements();
        _ClearCharacterAttrElements();
        _ClearBagItemElements();
        _ClearBuffElements();
        _ClearFilterElements();
    }
    //快捷键逻辑
    public void OnKeyDownEscape()
    {
        //进入操作时不可以按退出
        if (_isEnterFuncState)
        {
            // While an equip, use or transfer action is awaiting, Escape does nothing, so the
            // panel cannot close midway through an action.
            return;
        }

        // With the filter dropdown open, Escape only collapses it and leaves the panel open.
        if (_filterShowOpen)
        {
            _CloseFilterElementsShow();
            return;
        }
        
        // The panel closes first. If the storage panel is open, its OnCancelClick then runs too,
        // so one Escape backs out of both.
        Close();
        if (PrefabSingleton<UIItemStoragePanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemStoragePanel>.Instance.OnCancelClick();
        }
    }
    /// <summary>
    /// 打开道具面板
    /// </summary>
    /// <param name="role"></param>
    /// <param name="panelMode"></param>
    /// <returns></returns>
    public async Task Open(BattleRole role, EItemManagementPanelMode panelMode)
    {
        // A call while the panel is already open does nothing, so the mode and role of the first
        // opening stay in effect.
        if (!IsOpen)
        {
            //打开时，关闭人物面板
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchPanelDisplayState(true);
            //取消按钮高亮
            PrefabSingleton<UITeammateInfoPanel>.Instance.EnableInputRespons(false);
            //记录打开状态
            IsOpen = true;
            // PanelMode must be set before anything below runs, because IsCommonPanelMode and
            // every refresh method read it.
            PanelMode = panelMode;
            //记录角色数据
            CurSelectRole = role;
            // The filter bar exists only in Common and StorageMode. The battle title, the battle
            // tip and the wider title box are used only in UseItemInBattle.
            Trans_ItemFilter.gameObject.SetActive(IsCommonPanelMode);
            Image_NormalUsageTitle.gameObject.SetActive(panelMode != EItemManagementPanelMode.UseItemInBattle);
            Image_BattleUsageTitle.gameObject.SetActive(panelMode == EItemManagementPanelMode.UseItemInBattle);
            Text_BattleUsageTip.gameObject.SetActive(panelMode == EItemManagementPanelMode.UseItemInBattle);
            if (panelMode == EItemManagementPanelMode.UseItemInBattle)
            {
                Text_TitleText.rectTransform.sizeDelta = new Vector2(125f, 18);
            }
            else
            {
                Text_TitleText.rectTransform.sizeDelta = new Vector2(62, 18);
            }
			
            // The dropdown is collapsed before the frame wait, so the panel does not appear with
            // it expanded.
            _CloseFilterElementsShow();
            //表示开始动画播放
            await new WaitForEndOfFrame();

            //UI管理器增加打开界面
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
            // The content is shown only after the frame wait and the UIRoot registration.
            Anim_Root.gameObject.SetActive(true);
            // Every opening through this method resets the filter to GetTime, the newest-first
            // view. Close sets it back to None.
            FilterType = EItemFilterType.GetTime;
            _UpdateFilterButtonText();
            // The header, the equip slots and the bag are refreshed in this order. The bag call's
            // isOpen argument of true scrolls the list to the top after its 0.3 second wait.
            await _UpdateCharacterInfoShow();
            await UpdateCurSelectRoleWeaponAndEquip();
            await UpdateBagItemElements(true, true);
            if (BattleHelper.IsInBattle)
            {
                // 战斗中触发事件：背包界面可以打开
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemManagementPanelOpen);
            }
            //退出按钮状态修改
            Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel);
        }
    }
    /// <summary>
    /// 打开战斗中使用道具面板
    /// </summary>
    /// <param name="role"></param>
    public async Task OpenOnItemUsageInBattle(BattleRole role, UnityAction<int, bool, bool> callback, bool isSkillConsume = false, bool isNoCost = false)
    {
        // Opens only during battle and only when not already open. Otherwise the method returns
        // and the callback is never stored, so it is never invoked.
        if (!IsOpen && BattleHelper.IsInBattle)
        {
            //打开时，关闭人物面板
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchPanelDisplayState(true);
            //取消按钮高亮
            PrefabSingleton<UITeammateInfoPanel>.Instance.EnableInputRespons(false);
            //记录打开状态
            IsOpen = true;
            // The stored callback receives a ConfigData index and two flags from the submenu
            // entries built in OnLeftClickElement: (index, false, false) for a use entry, (0,
            // false, false) for the skill consume entry, (0, true, false) for a throw and (0,
            // false, true) for a weapon skill throw.
            PanelMode = EItemManagementPanelMode.UseItemInBattle;
            //记录回调
            _itemUsageCallbackInBattle = callback;
            //记录消耗状态
            _isSkillConsume = isSkillConsume;
            // When either flag is true, every clicked item also gets a plain use entry that
            // reports index 0.
            _isNoCost = isNoCost;
            // Cleared so that it holds an item only after one is clicked during this opening.
            // OnLeftClickElement sets it before any entry is chosen.
            SelectUsageItem = null;
            //记录角色数据
            CurSelectRole = role;
            // _battleUsageTarget keeps the role passed in, while CurSelectRole can later move with
            // the role switch buttons. The battle usage checks in OnLeftClickElement evaluate
            // conditions against _battleUsageTarget.
            _battleUsageTarget = role;
            // IsCommonPanelMode is false in this mode, so the filter bar stays hidden and the bag
            // lists _GetCanUseItemsInBattle results without filtering.
            Trans_ItemFilter.gameObject.SetActive(IsCommonPanelMode);
            Image_NormalUsageTitle.gameObject.SetActive(false);
            Image_BattleUsageTitle.gameObject.SetActive(true);
            Text_BattleUsageTip.gameObject.SetActive(true);
            Text_TitleText.rectTransform.sizeDelta = new Vector2(125f, 18);
            //表示开始动画播放
            await new WaitForEndOfFrame();

            //UI管理器增加打开界面
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
            Anim_Root.gameObject.SetActive(true);
            // The refresh order matches Open. The bag grid here shows only items usable or
            // throwable in battle.
            await _UpdateCharacterInfoShow();
            await UpdateCurSelectRoleWeaponAndEquip();
            await UpdateBagItemElements(true, true);
            if (BattleHelper.IsInBattle)
            {
                // 战斗中触发事件：背包界面可以打开
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemManagementPanelOpen);
            }
            //退出按钮关闭
            Button_Menu.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close(bool switchToRoleInfo = true)
    {
        // Returns immediately when the panel is not open, so repeated calls have no further
        // effect.
        if (!IsOpen)
        {
            return;
        }
        //UI管理器移除界面
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        //动画状态
        Anim_Root.gameObject.SetActive(false);
        //记录关闭状态
        IsOpen = false;
        // Mode, filter, battle callback, cost flags and usage target are all reset, so a later
        // opening starts from default values.
        FilterType = EItemFilterType.None;
        PanelMode = EItemManagementPanelMode.None;
        _itemUsageCallbackInBattle = null;
        _isSkillConsume = false;
        _isNoCost = false;
        _battleUsageTarget = null;
        // Pop-ups are closed and bag cells return to the pool. Weapon and equipment slots stay
        // allocated for the next opening.
        _CloseAllPopupPanel();
        _ClearBagItemElements();
        _CloseFilterElementsShow();
        //打开道具管理打开角色属性界面
        //关闭时，如果商店界面打开状态下，不应该再打开属性界面
        if (switchToRoleInfo &&
            !PrefabSingleton<UIShopPanel>.Instance.IsOpen)
        {
            // The teammate info panel is restored only when switchToRoleInfo is true and the shop
            // panel is not open.
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchPanelDisplayState(false);
            PrefabSingleton<UITeammateInfoPanel>.Instance.EnableInputRespons();
        }

        // The battle panel is touched only when an instance already exists and a fight context is
        // set.
        if (PrefabSingleton<UIBattlePanel>.HasInstance &&
            BattleHelper.FightContent != null)
        {
            PrefabSingleton<UIBattlePanel>.Instance.ActiveSwitchToRole();
        }

        //战斗中触发事件，背包面板关闭，不执行行动命令
        if (BattleHelper.IsInBattle)
        {
            // The close event is fired without await, so Close returns before its handlers finish.
            Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemManagementPanelClose);
        }
    }
    #endregion

    #region 角色武器和装备显示
    /// <summary>
    /// 初始化装备界面的元素
    /// </summary>
    private void _InitEquipElements()
    {
        // Slot layout: _weaponElements[0] is the main hand and [1] the off hand. _equipElements[0]
        // is the book slot and [1] the cloth slot under the special root; [2] to [5] sit under the
        // normal root.
        _weaponElements = new List<UIItemElement>();
        //武器元素
        for (int i = 0; i < 2; i++)
        {
            UIItemElement element = this.Pool_ItemElement.Alloc<UIItemElement>(Trans_WeaponElementRoot);
            // A failed allocation is skipped and leaves the list shorter. The refresh code indexes
            // _weaponElements[0] and [1] directly, so it relies on both slots existing.
            if (element != null)
            {
                element.SetEmptyState(UIItemElement.EItemEmptyIconType.Weapon);
                _weaponElements.Add(element);
            }
        }
        //装备元素
        _equipElements = new List<UIItemElement>();
        for (int i = 0; i < 6; ++i)
        {
            // Indices 0 and 1 go under the special root with the book and cloth empty icons; the
            // rest use the default empty icon.
            if (i <= 1)
            {
                UIItemElement element = this.Pool_ItemElement.Alloc<UIItemElement>(Trans_SpecialEquipElementRoot);
                if (element != null)
                {
                    if (i == 0)
                    {
                        element.SetEmptyState(UIItemElement.EItemEmptyIconType.Book);
                    }
                    else
                    {
                        element.SetEmptyState(UIItemElement.EItemEmptyIconType.Cloth);
                    }
                    _equipElements.Add(element);
                }
            }
            else
            {
                UIItemElement element = this.Pool_ItemElement.Alloc<UIItemElement>(Trans_NormalEquipElementRoot);
                if (element != null)
                {
                    element.SetEmptyState();
                    _equipElements.Add(element);
                }
            }
        }
    }

    /// <summary>
    /// 清楚界面装备
    /// </summary>
    private void _ClearEquipElements()
    {
        // Each slot is cleared before recycling, then the lists are emptied. Both steps are needed
        // before _InitEquipElements can allocate fresh slots.
        _weaponElements.ForEach(o =>
        {
            o.Clear();
            this.Pool_ItemElement.Recycle(o.transform);
        });
        _weaponElements.Clear();
        _equipElements.ForEach(o =>
        {
            o.Clear();
            this.Pool_ItemElement.Recycle(o.transform);
        });
        _equipElements.Clear();
    }
    /// <summary>
    /// 清除格子道具
    /// </summary>
    private void _ClearBagItemElements()
    {
        // Used at the start of every bag refresh and on Close. Item, token and filler cells all go
        // back to Pool_ItemElement.
        _bagItemElements.ForEach(o =>
        {
            o.Clear();
            this.Pool_ItemElement.Recycle(o.transform);
        });
        _bagItemElements.Clear();
    }
    /// <summary>
    /// 清除Buff元素
    /// </summary>
    private void _ClearBuffElements()
    {
        // Reset runs on each buff element before it returns to Pool_BuffElement, and the list is
        // then emptied so the next rebuild starts from zero.
        if (_buffElements != null)
        {
            _buffElements.ForEach(o =>
            {
                o.Reset();
                this.Pool_BuffElement.Recycle(o.transform);
            });
            _buffElements.Clear();
        }
    }
    /// <summary>
    /// 更新当前选择角色的武器和装备界面
    /// </summary>
    /// <returns></returns>
    public async Task UpdateCurSelectRoleWeaponAndEquip()
    {
        //清理武器和装备
        _weaponElements[0].Clear();
        // Every slot is first reset to its empty icon and empty-click handler. A role with fewer
        // items therefore shows no leftovers from the previous role or the previous refresh.
        _weaponElements[0].SetEmptyState(UIItemElement.EItemEmptyIconType.Weapon);
        _weaponElements[1].Clear();
        _weaponElements[1].SetEmptyState(UIItemElement.EItemEmptyIconType.Weapon);
        _weaponElements.ForEach(o => {
            o.SetClickEventCallback((element) => { OnClickEmptyElement(element); }, (element) => { OnClickEmptyElement(element); });
        });
        for (int i = 0; i < _equipElements.Count; i++)
        {
            _equipElements[i].Clear();
            if (i == 0)
            {
                _equipElements[i].SetEmptyState(UIItemElement.EItemEmptyIconType.Book);
            }
            else if (i == 1)
            {
                _equipElements[i].SetEmptyState(UIItemElement.EItemEmptyIconType.Cloth);
            }
            else
            {
                _equipElements[i].SetEmptyState();
            }
            _equipElements[i].SetClickEventCallback((o) => { OnClickEmptyElement(o); }, (o) => { OnClickEmptyElement(o); });
        }
        // With no role or no role data, all slots stay in the empty state set above.
        if (CurSelectRole == null || CurSelectRole.Data == null)
        {
            return;
        }

        //武器
        if (CurSelectRole.Data.Weapons != null &&
            CurSelectRole.Data.Weapons.Count > 0)
        {
            // Weapons[0] is the main hand. A two-handed main weapon is also drawn in slot 1,
            // masked and with the same handlers, so clicking either slot acts on the same item.
            if (CurSelectRole.Data.Weapons[0] != null)
            {
                MOD_Dynamic_Item firstWeapon = CurSelectRole.Data.Weapons[0];
                _weaponElements[0].FreshData(CurSelectRole.Data.Weapons[0]);
                _weaponElements[0].SetItemEquiqShow();
                _weaponElements[0].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _weaponElements[0].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _weaponElements[0].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                         (o) => { OnRightClickElement(o); });
                // Equipped items are masked when the panel is in UseItemInBattle mode.
                _weaponElements[0].SetMasked(PanelMode == EItemManagementPanelMode.UseItemInBattle);
                //加载显示双手武器
                if (firstWeapon.IsNeedBoth)
                {
                    _weaponElements[1].FreshData(CurSelectRole.Data.Weapons[0]);
                    _weaponElements[1].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                    _weaponElements[1].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                             (o) => { OnRightClickElement(o); });
                    _weaponElements[1].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                    _weaponElements[1].SetMasked(true);
                }
            }
            //副手武器显示赋值
            //副手武器
            if (CurSelectRole.Data.Weapons.Count == 2 &&
                CurSelectRole.Data.Weapons[1] != null)
            {
                _weaponElements[1].FreshData(CurSelectRole.Data.Weapons[1]);
                _weaponElements[1].SetItemEquiqShow();
                _weaponElements[1].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _weaponElements[1].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                         (o) => { OnRightClickElement(o); });
                _weaponElements[1].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _weaponElements[1].SetMasked(PanelMode == EItemManagementPanelMode.UseItemInBattle);
            }
        }
        //装备盾牌(装备栏中装备排序优先：书籍，盾牌，其他)
        if (CurSelectRole.Data.Equips != null &&
            CurSelectRole.Data.Equips.Count > 0)
        {
            // equips is a copy, so removing the book and cloth items below leaves the role's own
            // Equips list unchanged.
            List<MOD_Dynamic_Item> addedList = new List<MOD_Dynamic_Item>();
            List<MOD_Dynamic_Item> equips = new List<MOD_Dynamic_Item>(CurSelectRole.Data.Equips);
            //添加书籍
            MOD_Dynamic_Item bookItem = equips.Find(o => o.Config != null &&
                                                         o.Config.Equip != null &&
                                                         o.Config.Equip.EquipType.Equals(MOD.EEquipType.Book));
            if (bookItem != null)
            {
                addedList.Add(bookItem);
                _equipElements[0].FreshData(bookItem);
                _equipElements[0].SetItemEquiqShow();
                _equipElements[0].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _equipElements[0].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                        (o) => { OnRightClickElement(o); });
                _equipElements[0].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _equipElements[0].SetMasked(PanelMode == EItemManagementPanelMode.UseItemInBattle);
            }
            //添加盾牌
            MOD_Dynamic_Item clothItem = equips.Find(o => o.Config != null &&
                                                          o.Config.Equip != null &&
                                                          o.Config.Equip.EquipType.Equals(MOD.EEquipType.Cloth));
            if (clothItem != null)
            {
                addedList.Add(clothItem);
                _equipElements[1].FreshData(clothItem);
                _equipElements[1].SetItemEquiqShow();
                _equipElements[1].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _equipElements[1].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                        (o) => { OnRightClickElement(o); });
                _equipElements[1].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                _equipElements[1].SetMasked(PanelMode == EItemManagementPanelMode.UseItemInBattle);
            }
            //移除已添加数据
            foreach (var o in addedList)
            {
                // Only the book and cloth items actually placed are removed, so the loop below
                // fills the normal slots with everything else.
                if (o != null)
                {
                    equips.Remove(o);
                }
            }
            //添加装备
            for (int j = 0; j < equips.Count; j++)
            {
                if (equips[j] != null &&
                    j + 2 < _equipElements.Count)
                {
                    _equipElements[j + 2].FreshData(equips[j]);
                    _equipElements[j + 2].SetItemEquiqShow();
                    _equipElements[j + 2].SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                    _equipElements[j + 2].SetClickEventCallback((o) => { OnLeftClickElement(o, true); },
                                                                (o) => { OnRightClickElement(o); });
                    _equipElements[j + 2].SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                    _equipElements[j + 2].SetMasked(PanelMode == EItemManagementPanelMode.UseItemInBattle);
                }
            }
        }
    }
    #endregion
    #region 角色道具更新
    /// <summary>
    /// 更新格子道具
    /// </summary>
    /// <returns></returns>
    public async Task UpdateBagItemElements(bool updateAttrShow = true, bool isOpen = false)
    {
        // Without a selected role, nothing changes. Otherwise every bag cell returns to the pool
        // and the grid is rebuilt as token cells, then sorted items, then empty filler cells.
        if (CurSelectRole != null)
        {
            //清理
            _ClearBagItemElements();
            List<MOD_Dynamic_Item> itemList = new List<MOD_Dynamic_Item>();
            List<MOD_Dynamic_Item> sortedItems = new List<MOD_Dynamic_Item>();
            // The item source depends on the mode. For None, both lists stay empty and only filler
            // cells are shown.
            switch (PanelMode)
            {
                //获取物品栏
                case EItemManagementPanelMode.Common:
                case EItemManagementPanelMode.StorageMode:
                    itemList = _GetFilterItems(FilterType);
                    //获取时间倒序排序
                    if (FilterType == EItemFilterType.GetTime)
                    {
                        sortedItems.AddRange(itemList);
                        sortedItems.Sort((x, y) => y.GetTimeStamp.CompareTo(x.GetTimeStamp));
                    }
                    //其余类别固定排序
                    else
                    {
                        sortedItems = _SortItems(itemList);
                    }
                    break;
                //装备交换
                case EItemManagementPanelMode.ChangeEquipInBattle:
                    // Equip swap mode lists only weapons and equipment still in the bag.
                    itemList = _GetEquipsAndWeapons();
                    sortedItems = _SortItems(itemList);
                    break;
                case EItemManagementPanelMode.UseItemInBattle:
                    itemList = _GetCanUseItemsInBattle();
                    sortedItems = _SortItems(itemList);
                    break;
            }
            //是否有Token显示
            int tokenCount = 0;
            // Token cells appear only in the common modes, and only under the five filters listed.
            // Each currency with a value above zero gets a cell, in the fixed order Gold, Bullet,
            // Parts, MoonLightStone, Luck.
            if (IsCommonPanelMode)
            {
                //显示金钱
                if ((FilterType == EItemFilterType.All ||
                     FilterType == EItemFilterType.GetTime ||
                     FilterType == EItemFilterType.ConsumeItem ||
                     FilterType == EItemFilterType.ProcessItemUsage ||
                     FilterType == EItemFilterType.CanDisassemble))
                {
                    //显示金钱
                    int goldValue = CurSelectRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
                    if (goldValue > 0)
                    {
                        UIItemElement goldElement = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                        goldElement.FreshTokenData((int)ERoleExtraAttribute.Gold, goldValue.ToString());
                        _bagItemElements.Add(goldElement);
                        // tokenCount feeds the padding count below, so tokens take up grid cells
                        // just like items.
                        tokenCount++;
                    }
                    //显示子弹
                    int bulletValue = CurSelectRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                    if (bulletValue > 0)
                    {
                        UIItemElement bulletElement = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                        bulletElement.FreshTokenData((int)ERoleExtraAttribute.Bullet, bulletValue.ToString());
                        _bagItemElements.Add(bulletElement);
                        tokenCount++;
                    }
                    //显示零件
                    int partValue = CurSelectRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                    if (partValue > 0)
                    {
                        UIItemElement partElement = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                        partElement.FreshTokenData((int)ERoleExtraAttribute.Parts, partValue.ToString());
                        _bagItemElements.Add(partElement);
                        tokenCount++;
                    }
                    //显示月亮石
                    int moonLightValue = CurSelectRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.MoonLightStone);
                    if (moonLightValue > 0)
                    {
                        UIItemElement moonLightElement = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                        moonLightElement.FreshTokenData((int)ERoleExtraAttribute.MoonLightStone, moonLightValue.ToString());
                        _bagItemElements.Add(moonLightElement);
                        tokenCount++;
                    }
                    //显示彩券
                    int luckValue = CurSelectRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                    if (luckValue > 0)
                    {
                        UIItemElement luckElement = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                        luckElement.FreshTokenData((int)ERoleExtraAttribute.Luck, luckValue.ToString());
                        _bagItemElements.Add(luckElement);
                        tokenCount++;
                    }
                }
            }
            // Item cells follow the token cells, in the order of sortedItems.
            for (int i = 0; i < sortedItems.Count; i++)
            {
                MOD_Dynamic_Item item = sortedItems[i];
                UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                element.FreshData(item);
                _bagItemElements.Add(element);
            }

            // Hover, click and select handlers go on token and item cells alike. Filler cells are
            // added after this loop, so they only get the empty-click handler set on them below.
            for (int i = 0; i < _bagItemElements.Count; i++)
            {
                UIItemElement itemElement = _bagItemElements[i];
                itemElement.SetPointerEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
                itemElement.SetClickEventCallback((o) => { OnLeftClickElement(o, false); },
                                                  (o) => { OnRightClickElement(o); });
                itemElement.SetSelectEventCallBack((o) => { _OnPointerEnter(o); }, (o) => { _OnPointerExit(o); });
            }

            // The grid is padded to whole rows of 7 and to at least 42 cells. Example: 10 items
            // plus 2 tokens give 12; 12 % 7 is 5, so 2 cells finish the row (14), and 28 more
            // reach 42, giving 30 fillers. With 45 entries, 4 fillers make 49, already above 42.
            // With no entries, exactly 42 fillers are added.
            int showEmptyNumber = 0;
            int totalItemNumber = sortedItems.Count + tokenCount;
            //需要显示空格
            if (totalItemNumber == 0)
            {
                showEmptyNumber = DEFAULT_ITEM_ELEMENT_COUNT;
            }
            //补齐为7的倍数，且不少于默认格子数
            else
            {
                int remainNum = 0;
                if (totalItemNumber % DEFAULT_COUNT != 0)
                {
                    remainNum = DEFAULT_COUNT - (totalItemNumber % DEFAULT_COUNT);
                }

                showEmptyNumber += remainNum;
                if (totalItemNumber + remainNum < DEFAULT_ITEM_ELEMENT_COUNT)
                {
                    showEmptyNumber += DEFAULT_ITEM_ELEMENT_COUNT - (totalItemNumber + remainNum);
                }
            }

            if (showEmptyNumber > 0)
            {
                for (int i = 0; i < showEmptyNumber; i++)
                {
                    UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemElementRoot);
                    element.SetEmptyState();
                    element.SetClickEventCallback((o) => { OnClickEmptyElement(); }, (o) => { OnClickEmptyElement(); });
                    _bagItemElements.Add(element);
                }
            }

            // 赋值滚动元素，用于增加可视范围
            for (int i = 0; i < _bagItemElements.Count; i++)
            {
                _bagItemElements[i].SetScrollRect(Trans_ItemInfoScrollView.GetComponent<ScrollRect>());
                // The lambda reads _bagItemElements when it fires, so it clears the hover frame on
                // whatever cells exist at that moment.
                _bagItemElements[i].SetScrollEventCallBack(() =>
                {
                    _CloseAllPopupPanel();
                    _bagItemElements.ForEach(o => { o.EnableFrame(false); });
                });
                _bagItemElements[i].SetNormalDragEventCallBack(null,
                                                               (x, y) =>
                                                               {
                                                                   _CloseAllPopupPanel();
                                                                   _bagItemElements.ForEach(o => { o.EnableFrame(false); });
                                                               }, null);
            }

            //更新属性显示
            if (updateAttrShow)
            {
                // updateAttrShow redraws the HP, San and MP rows. Callers pass false when the
                // action cannot change them.
                _UpdateAttrElementsShow();
            }

            // The scroll reset and the culling pass run only after a 0.3 second wait.
            await new WaitForSeconds(0.3f);
            // isOpen true moves the list to the top, because a verticalNormalizedPosition of 1 is
            // the top edge.
            if (isOpen)
            {
                ScrollRect  itemInfoScrollView = Trans_ItemInfoScrollView.GetComponent<ScrollRect>();
                if (itemInfoScrollView != null)
                {
                    itemInfoScrollView.verticalNormalizedPosition = 1f;
                }
            }
            // Runs after every rebuild, so cells outside the viewport are hidden immediately
            // rather than waiting for the next scroll.
            _UpdateElementVisibleState();
        }
    }

    /// <summary>
    /// Returns a new list with the selected role's BagItems, or an empty list when no role is
    /// selected.
    /// </summary>
    private List<MOD_Dynamic_Item> _GetAllItems()
    {
        List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
        if (CurSelectRole != null)
        {
            items.AddRange(CurSelectRole.Data.BagItems);
        }

        return items;
    }
    private List<MOD_Dynamic_Item> _GetEquipsAndWeapons()
    {
        List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
        // Only items whose InState is InBag qualify, so equipped items are excluded. Weapons are
        // gathered before equipment, though _SortItems reorders them afterwards.
        List<MOD_Dynamic_Item> weapons = CurSelectRole.AllItem.FindAll(o => o.Config != null &&
                                                                          o.Config.ItemType == MOD.EItemType.Weapon &&
                                                                          o.InState == EItemInState.InBag);
        List<MOD_Dynamic_Item> equips = CurSelectRole.AllItem.FindAll(o => o.Config != null &&
                                                                           o.Config.ItemType == MOD.EItemType.Equipe &&
                                                                           o.InState == EItemInState.InBag);
        items.AddRange(weapons);
        items.AddRange(equips);
        return items;
    }
    /// <summary>
    /// 游戏中排序道具
    /// 分类顺序：食用、使用、投掷道具，单手武器、双手武器，衣服、书籍、其他装备，其他物品，剧情物品
    /// 同类中id大在前，id相同时获取时间早的在前
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private List<MOD_Dynamic_Item> _SortItems(List<MOD_Dynamic_Item> items)
    {
        // Splits items into ten category buckets, sorts each bucket with _GetItemSortOrder, and
        // concatenates them in the order stated above. An item whose ItemType is none of Item,
        // None, Weapon or Equipe matches no bucket and does not appear in the result.
        List<MOD_Dynamic_Item> sortedItems = new List<MOD_Dynamic_Item>();

        List<MOD_Dynamic_Item> itemsEat = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> itemsUse = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> itemsThrow = new List<MOD_Dynamic_Item>();

        List<MOD_Dynamic_Item> weaponsSingle = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> weaponsDouble = new List<MOD_Dynamic_Item>();

        List<MOD_Dynamic_Item> equipCloth = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> equipBook = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> equipOther = new List<MOD_Dynamic_Item>();

        List<MOD_Dynamic_Item> otherItems = new List<MOD_Dynamic_Item>();
        List<MOD_Dynamic_Item> specialItems = new List<MOD_Dynamic_Item>();
        //类别划分
        for (int i = 0; i < items.Count; i++)
        {
            MOD_Dynamic_Item o = items[i];
            // For plain items the first matching flag wins: eat, use, throw, story, otherwise
            // other. An item that is both edible and usable therefore appears only in the eat
            // bucket.
            if (o.ItemType == MOD.EItemType.Item ||
                o.ItemType == MOD.EItemType.None)
            {
                if (o.HaveCanEatConfig)
                {
                    itemsEat.Add(o);
                    continue;
                }

                if (o.HaveCanUseConfig)
                {
                    itemsUse.Add(o);
                    continue;
                }

                if (o.HaveCanThrowConfig)
                {
                    itemsThrow.Add(o);
                    continue;
                }

                if (o.IsStoryItem)
                {
                    specialItems.Add(o);
                    continue;
                }

                otherItems.Add(o);
            }
            else if (o.ItemType == MOD.EItemType.Weapon)
            {
                // IsNeedBoth separates two-handed weapons into their own bucket, which follows the
                // one-handed bucket.
                if (o.IsNeedBoth)
                {
                    weaponsDouble.Add(o);
                    continue;
                }

                weaponsSingle.Add(o);
                continue;
            }
            else if (o.ItemType == MOD.EItemType.Equipe)
            {
                // Cloth is tested before book, so an item flagged as both is placed with the cloth
                // items.
                if (o.IsCloth)
                {
                    equipCloth.Add(o);
                    continue;
                }

                if (o.IsBook)
                {
                    equipBook.Add(o);
                    continue;
                }

                equipOther.Add(o);
            }
        }
        //分别排序
        if (itemsEat.Count > 1)
        {
            // Buckets with fewer than two entries are already in order and are left unsorted.
            itemsEat.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (itemsUse.Count > 1)
        {
            itemsUse.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (itemsThrow.Count > 1)
        {
            itemsThrow.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (weaponsSingle.Count > 1)
        {
            weaponsSingle.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (weaponsDouble.Count > 1)
        {
            weaponsDouble.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (equipCloth.Count > 1)
        {
            equipCloth.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (equipBook.Count > 1)
        {
            equipBook.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (equipOther.Count > 1)
        {
            equipOther.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (otherItems.Count > 1)
        {
            otherItems.Sort((x, y) => _GetItemSortOrder(x, y));
        }

        if (specialItems.Count > 1)
        {
            specialItems.Sort((x, y) => _GetItemSortOrder(x, y));
        }
        //合并数组
        if (itemsEat.Count > 0)
        {
            sortedItems.AddRange(itemsEat);
        }

        if (itemsUse.Count > 0)
        {
            sortedItems.AddRange(itemsUse);
        }

        if (itemsThrow.Count > 0)
        {
            sortedItems.AddRange(itemsThrow);
        }

        if (weaponsSingle.Count > 0)
        {
            sortedItems.AddRange(weaponsSingle);
        }

        if (weaponsDouble.Count > 0)
        {
            sortedItems.AddRange(weaponsDouble);
        }

        if (equipCloth.Count > 0)
        {
            sortedItems.AddRange(equipCloth);
        }

        if (equipBook.Count > 0)
        {
            sortedItems.AddRange(equipBook);
        }

        if (equipOther.Count > 0)
        {
            sortedItems.AddRange(equipOther);
        }

        if (otherItems.Count > 0)
        {
            sortedItems.AddRange(otherItems);
        }

        if (specialItems.Count > 0)
        {
            sortedItems.AddRange(specialItems);
        }
        //清空数据
        itemsEat.Clear();
        itemsUse.Clear();
        itemsThrow.Clear();
        weaponsSingle.Clear();
        weaponsDouble.Clear();
        equipCloth.Clear();
        equipOther.Clear();
        otherItems.Clear();
        specialItems.Clear();
        return sortedItems;
    }
    /// <summary>
    /// 物品排序顺序
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="item2"></param>
    /// <returns></returns>
    private int _GetItemSortOrder(MOD_Dynamic_Item item1, MOD_Dynamic_Item item2)
    {
        // Comparison for List.Sort, where a negative result puts item1 first. A higher Id comes
        // first, since item1.Id < item2.Id returns 1. With equal Ids, the item with the larger
        // GetTimeStamp goes later; stamps 100 and 200 order as 100 then 200. A null on either side
        // compares as equal.
        if (item1 == null ||
            item2 == null)
        {
            return 0;
        }
        if (item1.Id < item2.Id)
        {
            return 1;
        }

        //攻击道具id相同时，根据物品存在时间来排序，存在时间短，排在最下面
        if (item1.Id == item2.Id)
        {
            if (item1.GetTimeStamp > item2.GetTimeStamp)
            {
                return 1;
            }

            return -1;
        }

        return -1;
    }
    /// <summary>
    /// 战斗中可以使用的道具
    /// </summary>
    /// <returns></returns>
    private List<MOD_Dynamic_Item> _GetCanUseItemsInBattle()
    {
        // Lists bag items that pass the battle use check, the battle throw check or the weapon
        // throw check. The InState test leaves out anything equipped.
        return CurSelectRole.AllItem.FindAll(o => (o.CheckCanUseInBattle() ||
                                                   o.CheckCanThrowInBattle() ||
                                                   o.CheckCanWeaponThrowInBattle()) &&
                                                  o.InState == EItemInState.InBag);
    }
    #endregion

    #region 点击操作
    /// <summary>
    /// 点击空元素
    /// </summary>
    /// <param name="element"></param>
    public void OnClickEmptyElement(UIItemElement element)
    {
        // Closes pop-ups and clears every slot's selection. The element argument is not consulted.
        _CloseAllPopupPanel();
        _SetAllItemElementsSelect(false);
    }
    /// <summary>
    /// 点击物品元素(左键)
    /// </summary>
    /// <param name="element">元素</param>
    /// <param name="isEquip">是否为装备区域的点击</param>
    public void OnLeftClickElement(UIItemElement element, bool isEquip)
    {
        //关闭显示面板
        _CloseAllPopupPanel();
        // Pop-ups are closed before the busy check, so a click during an action still dismisses
        // any open menu without opening a new one.
        if (_isEnterFuncState)
        {
            return;
        }

        if (element == null)
        {
            return;
        }

        // Items already marked as thrown open no menu and keep the current selection.
        if (element.ItemData != null)
        {
            //是否为投掷物品
            if (element.ItemData.IsThrown)
            {
                return;
            }
        }

        //设置选中状态
        _SetAllItemElementsSelect(false);
        // Only the clicked element stays selected. All weapon, equip and bag slots are deselected
        // first.
        element.SetElementSelected(true);
        //列表初始化
        List<SubMenuSelectionViewData> selections = new List<SubMenuSelectionViewData>();
        //点击类型
        //道具使用(战斗中)
        if (PanelMode == EItemManagementPanelMode.UseItemInBattle)
        {
            // Empty slots and token cells carry no item data, so they open nothing in battle usage
            // mode.
            if (element.ItemData == null)
            {
                return;
            }

            MOD_Dynamic_Item itemData = element.ItemData;
            // Set at click time, before any entry is chosen, so the caller can read the clicked
            // item when its callback fires.
            SelectUsageItem = itemData;
            // The target selectors accepted for battle use. A ConfigData entry with any other
            // selector is hidden.
            List<ETargetSelect> levelUsageTarget
                = new List<ETargetSelect>()
                      {
                          ETargetSelect.Self,
                          ETargetSelect.Self_All,
                          ETargetSelect.Self_Single,
                          ETargetSelect.Ally_Single_ExceptSelf,
                          ETargetSelect.Self_Random,
                          ETargetSelect.Enemy_All,
                          ETargetSelect.Enemy_Random,
                          ETargetSelect.Enemy_Single,
                          ETargetSelect.All,
                          ETargetSelect.All_Random,
                          ETargetSelect.All_Single,
                          ETargetSelect.All_Single_ExceptSelf,
                          ETargetSelect.Fixed,
                      };
            //子弹
            bool bulletCheck = true;
            // For items that show a charge, zero or less charge for the current role hides the use
            // entries and the skill consume entry. The two throw entries below do not check it.
            if (itemData.IsShowCharge)
            {
                if (itemData.GetCharge(CurSelectRole.Data) <= 0)
                {
                    bulletCheck = false;
                }
            }
            if (itemData.Config.ConfigData != null)
            {
                // Each ConfigData entry is a separate way to use the item. Its position in the
                // list is the index reported to the callback.
                for (int i = 0; i < itemData.Config.ConfigData.Count; i++)
                {
                    MOD.ItemInfoData useData = itemData.Config.ConfigData[i];
                    // Copied into a local so that each lambda keeps its own index. Capturing i
                    // directly would make every lambda see its value after the loop ends.
                    int configIndex = i;
                    //战斗中可以使用的道具
                    bool limitTypeCheck
                        = useData.LimitType == MOD.ItemInfoData.EUseLimit.Battle ||
                          useData.LimitType == MOD.ItemInfoData.EUseLimit.All;
                    bool targetSelecterCheck = false;
                    if (levelUsageTarget != null)
                    {
                        targetSelecterCheck = levelUsageTarget.Contains(useData.TargetSelect);
                    }

                    //使用条件
                    bool useCheck = true;
                    // Every UsageCheck must pass for _battleUsageTarget, and the first failure
                    // stops the loop.
                    if (useData.UsageCheck != null &&
                        useData.UsageCheck.Count > 0)
                    {
                        for (int j = 0; j < useData.UsageCheck.Count; j++)
                        {
                            if (!useData.UsageCheck[j].IsReach(itemData, _battleUsageTarget))
                            {
                                useCheck = false;
                                break;
                            }
                        }
                    }

                    //目标筛选
                    bool filterCheck = true;
                    // Candidates are all allies plus the current wave's enemies. The result is
                    // read back from the filter object, and an empty FilterResult hides the entry.
                    if (useData.TargetFilter != null &&
                        useData.TargetFilter.RoleFilter.Count > 0)
                    {
                        List<BattleRole> allTargets = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            allTargets.AddRange(BattleHelper.FightContent.Allies);
                            allTargets.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        }

                        useData.TargetFilter.Filter(_battleUsageTarget, allTargets);
                        if (useData.TargetFilter.FilterResult.Count == 0)
                        {
                            filterCheck = false;
                        }
                    }
					
                    //该测试使用的目标是可以食用的
                    bool checkCanEatItem = true;
                    bool canEat = true;
                    // canEat stays true when the usage target or its data is missing. If the
                    // target's IsCanFood is false, entries tagged Eat are hidden.
                    if (_battleUsageTarget != null && _battleUsageTarget.Data != null)
                    {
                        canEat = _battleUsageTarget.Data.SystemAttribute.IsCanFood.Value;
                    }
                    if (!canEat)
                    {
                        if (useData.UseTag == MOD.EItemUseTag.Eat)
                        {
                            checkCanEatItem = false;
                        }
                    }
                    //筛选通过显示
                    if (limitTypeCheck &&
                        targetSelecterCheck &&
                        useCheck &&
                        filterCheck &&
                        checkCanEatItem &&
                        bulletCheck)
                    {
                        // An entry with an explore skill gets the skill label with the skill's
                        // localization key data as its parameter. Otherwise the Eat tag chooses
                        // the eat label, and everything else gets the plain use label.
                        string btnLocKey = "";
                        object locKeyObject = null;
                        List<object> locKeyObjectList = new List<object>();
                        if (useData.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            btnLocKey = "技能使用";
                            locKeyObject = BattleHelper.GetLocalizationKeyData(useData.ExploreSkill);
                            locKeyObjectList.Add(locKeyObject);
                        }
                        else
                        {
                            if (useData.UseTag == MOD.EItemUseTag.Eat)
                            {
                                btnLocKey = "食 用";
                            }
                            else
                            {
                                btnLocKey = "使 用"; 
                            }
                        }
                        SubMenuSelectionViewData view
                            = new SubMenuSelectionViewData()
                              {
                                  ButtonLocKey = btnLocKey,
                                  Params = locKeyObjectList.ToArray(),
                                  Callback = () =>
                                             {
                                                 // The null-conditional call means choosing an entry
                                                 // does nothing if the panel has already closed and
                                                 // cleared the callback.
                                                 _itemUsageCallbackInBattle?.Invoke(configIndex, false, false);
                                             }
                              };
                        selections.Add(view);
                    }
                }
            }

            //技能消耗道具使用
            if ((_isSkillConsume || _isNoCost) && bulletCheck)
            {
                // In skill consume or no cost mode, a use entry reporting index 0 is added for any
                // item, regardless of its config, as long as the charge allows it.
                SubMenuSelectionViewData del = new SubMenuSelectionViewData()
                                               {
                                                   ButtonLocKey = "使 用",
                                                   Callback = () =>
                                                              {
                                                                  _itemUsageCallbackInBattle?.Invoke(0, false,
                                                                   false);
                                                              }
                                               };
                selections.Add(del);
            }

            //投掷道具
            if (itemData.CheckCanThrowInBattle())
            {
                // Throwable items get a throw entry that reports (0, true, false).
                SubMenuSelectionViewData edit = new SubMenuSelectionViewData()
                                                {
                                                    ButtonLocKey = "投掷",
                                                    Callback = () =>
                                                               {
                                                                   _itemUsageCallbackInBattle?.Invoke(0, true, false);
                                                               }
                                                };
                selections.Add(edit);
            }
            //武器技能投掷
            if (itemData.CheckCanWeaponThrowInBattle() && itemData.Config.Weapon != null)
            {
                //武器技能使用
                string btnLocKey = "技能投掷";
                object locKeyObject = null;
                List<object> locKeyObjectList = new List<object>();
                // The label parameter is the STR attribute key for Power weapons and the Motion
                // skill key for every other weapon type.
                if (itemData.Config.Weapon.WeaponTypes.Contains(MOD.EWeaponType.Power))
                {
                    locKeyObject = BattleHelper.GetLocalizationKeyData(EHeroAttribute.STR);
                }
                else
                {
                    locKeyObject = BattleHelper.GetLocalizationKeyData(GamePlayEvent.EExploreSkill.Motion);
                }
                locKeyObjectList.Add(locKeyObject);
                SubMenuSelectionViewData skillUsageData
                    = new SubMenuSelectionViewData()
                      {
                          ButtonLocKey = btnLocKey,
                          Params = locKeyObjectList.ToArray(),
                          Callback = () =>
                                     {
                                         _itemUsageCallbackInBattle?.Invoke(0, false, true);
                                     }
                      };
                selections.Add(skillUsageData);
            }
        }
        //如果是 装备栏的点击
        else if (isEquip)
        {
            //卸下
            MOD_Dynamic_Item item = element.ItemData;
            // Equip-slot entries need an item whose config does not set IsCantDisboard. The use
            // and transfer entries below are nested inside this check, so such an item gets no
            // menu at all.
            if (item != null &&
                item.Config != null &&
                !item.Config.IsCantDisboard)
            {
                SubMenuSelectionViewData unequip = new SubMenuSelectionViewData()
                                                   {
                                                       ButtonLocKey = "卸下",
                                                       Callback = () => { _UnEquipItem(item); }
                                                   };
                selections.Add(unequip);

                // Use entries for equipped items appear only in Common mode, not in StorageMode.
                if (PanelMode == EItemManagementPanelMode.Common)
                {
                    // 道具的可用道具列表
                    if (item.Config.ConfigData != null)
                    {
                        for (int i = 0; i < item.Config.ConfigData.Count; i++)
                        {
                            MOD.ItemInfoData useData = item.Config.ConfigData[i];
                            
                            // Roles whose IsCanFood is false get no Eat entries for this item.
                            bool canEat = CurSelectRole.Data.SystemAttribute.IsCanFood.Value;
                            if (!canEat && useData.UseTag == MOD.EItemUseTag.Eat)
                            {
                                continue;
                            }

                            string btnLocKey = "";
                            object[] locKeyObjectList = null;
                            // 是否限制
                            bool limitTypeCheck = false;
                            //战斗中
                            bool targetSelecterCheck = useData.TargetSelect == ETargetSelect.Self ||
                                                       useData.TargetSelect == ETargetSelect.Self_Single ||
                                                       useData.TargetSelect == ETargetSelect.Self_Random ||
                                                       useData.TargetSelect == ETargetSelect.All_Single ||
                                                       useData.TargetSelect == ETargetSelect.Self_All ||
                                                       useData.TargetSelect == ETargetSelect.All_Single_ExceptSelf;
                            // In battle, entries limited to Battle or All qualify; outside battle,
                            // entries limited to Explore or All qualify.
                            if (BattleHelper.IsInBattle)
                            {
                                limitTypeCheck = useData.LimitType == MOD.ItemInfoData.EUseLimit.Battle ||
                                                 useData.LimitType == MOD.ItemInfoData.EUseLimit.All;
                            }
                            //战斗外
                            else
                            {
                                limitTypeCheck = useData.LimitType == MOD.ItemInfoData.EUseLimit.Explore ||
                                                 useData.LimitType == MOD.ItemInfoData.EUseLimit.All;
                            }

                            bool bulletCheck = true;
                            if (item.IsShowCharge)
                            {
                                if (item.GetCharge(CurSelectRole.Data) <= 0)
                                {
                                    bulletCheck = false;
                                }
                            }
                            
                            // The Use and Eat tags decide the label first. The skill label and its
                            // parameter apply only when the tag is neither.
                            if (useData.UseTag == MOD.EItemUseTag.Use)
                            {
                                btnLocKey = "使用";
                            }
                            else if (useData.UseTag == MOD.EItemUseTag.Eat)
                            {
                                btnLocKey = "食用";
                            }
                            else if (useData.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                            {
                                btnLocKey = "技能使用";
                                locKeyObjectList = new object[] { BattleHelper.GetLocalizationKeyData(useData.ExploreSkill) };
                            }
                            else
                            {
                                btnLocKey = "使用";
                            }

                            if (limitTypeCheck &&
                                targetSelecterCheck &&
                                bulletCheck)
                            {
                                // Only self-type selectors build candidates here. Self_All adds
                                // the teammates as well. For All_Single and All_Single_ExceptSelf
                                // no case matches and the list stays empty.
                                List<BattleRole> allTargets = new List<BattleRole>();
                                switch (useData.TargetSelect)
                                {
                                    case ETargetSelect.Self:
                                    case ETargetSelect.Self_Random:
                                    case ETargetSelect.Self_Single:
                                        allTargets.Add(CurSelectRole);
                                        break;
                                    case ETargetSelect.Self_All:
                                        allTargets.Add(CurSelectRole);
                                        allTargets.AddRange(Teammates);
                                        break;
                                }

                                //使用条件
                                bool useCheck = true;
                                if (useData.UsageCheck != null &&
                                    useData.UsageCheck.Count > 0)
                                {
                                    for (int ii = 0; ii < useData.UsageCheck.Count; ii++)
                                    {
                                        // Usage conditions are evaluated against CurSelectRole,
                                        // the role whose items are on display.
                                        if (!useData.UsageCheck[ii].IsReach(item, CurSelectRole))
                                        {
                                            useCheck = false;
                                            break;
                                        }
                                    }
                                }
                                //目标筛选
                                if (useData.TargetFilter != null &&
                                    useData.TargetFilter.RoleFilter.Count > 0)
                                {
                                    useData.TargetFilter.Filter(CurSelectRole, allTargets);
                                    if (useData.TargetFilter.FilterResult.Count == 0)
                                    {
                                        useCheck = false;
                                    }
                                }
                                //添加到显示列表
                                if (useCheck)
                                {
                                    // The index is copied per iteration so each callback passes
                                    // its own ConfigData position to _UseItem.
                                    int index = i;
                                    SubMenuSelectionViewData view
                                        = new SubMenuSelectionViewData()
                                          {
                                              ButtonLocKey = btnLocKey,
                                              Params = locKeyObjectList,
                                              Callback = async () =>
                                                         {
                                                             await _UseItem(item, index);
                                                         }
                                          };
                                    selections.Add(view);
                                }
                            }
                        }
                    }

                }

                // 普通模式下，增加分配给指定角色的弹窗，同时增加丢弃按钮
                if (IsCommonPanelMode)
                {
                    // When the current role is the hero, the targets are its teammates. Otherwise
                    // they are the scene hero plus every teammate except the current role.
                    List<BattleRole> allTarget = new List<BattleRole>();
                    if (CurSelectRole.IsHero)
                    {
                        allTarget.AddRange(Teammates);
                    }
                    else
                    {
                        allTarget.Add(BattleHelper.SceneHeroInfo);
                        for (int i = 0; i < Teammates.Count; i++)
                        {
                            if (CurSelectRole != Teammates[i])
                            {
                                allTarget.Add(Teammates[i]);
                            }
                        }
                    }

                    // 角色与角色之间转换,需要不是特殊道具或绑定道具
                    if (allTarget.Count > 0 &&
                        !item.IsLockedOnNpc &&
                        !item.IsCannotBeStolen &&
                        item.Config != null &&
                        !item.Config.ItemAttrValue.Contains(EItemAttr.StoryProp))
                    {
                        // 显示普通分配列表
                        for (int i = 0; i < allTarget.Count; i++)
                        {
                            // The target's name is the localization parameter, so each entry names
                            // the role it gives the item to.
                            object[] parmas = {allTarget[i].Data.Name};
                            BattleRole target = allTarget[i];
                            SubMenuSelectionViewData view
                                = new SubMenuSelectionViewData()
                                  {
                                      ButtonLocKey = "分配给",
                                      Params = parmas,
                                      Callback = async () =>
                                                 {
                                                     await _TransferItemToRole(item, target);
                                                 }
                                  };
                            selections.Add(view);
                        }
                    }
                }
            }
        }
        //背包上面的道具点击
        else
        {
            MOD_Dynamic_Item item = element.ItemData;
            // Bag cells holding an item build their menu here. Token cells take the IsTokenShow
            // branch, and filler cells add nothing.
            if (item != null)
            {
                if (item.Config != null)
                {
                    // addCheck hides the equip entries in two cases: the item is Mythical and the
                    // role has the STRAIGHT_TRAIT_ID trait in the Wake state, or the item shows a
                    // charge of zero or less.
                    bool addCheck = true;
                    if (item.HaveAttr(EItemAttr.Mythical))
                    {
                        if (TraitHelper.HaveTrait(CurSelectRole, GameConstants.STRAIGHT_TRAIT_ID))
                        {
                            // HaveTrait is checked first, so GetTraitData is only called when the
                            // role has the trait.
                            MOD_Dynamic_Trait traitData = TraitHelper.GetTraitData(CurSelectRole, GameConstants.STRAIGHT_TRAIT_ID);
                            if (traitData.CurrentState == ETraitState.Wake)
                            {
                                addCheck = false;
                            }
                        }
                    }

                    //无充能时不显示装备按钮
                    if (item.IsShowCharge && item.GetCharge(CurSelectRole.Data) <= 0)
                    {
                        addCheck = false;
                    }
                    
                    //装备
                    if (item.Config.ItemType == MOD.EItemType.Equipe)
                    {
                        //妖刀特性不显示装备按钮
                        if (addCheck)
                        {
                            SubMenuSelectionViewData equip = new SubMenuSelectionViewData()
                                                             {
                                                                 ButtonLocKey = "装备",
                                                                 CharacteristicKey = "动词",
                                                                 Callback = () => { _EquipItem(item); }
                                                             };
                            selections.Add(equip);
                        }
                    }
                    //武器
                    else if (item.Config.ItemType == MOD.EItemType.Weapon)
                    {
                        //妖刀特性不显示装备按钮
                        if (addCheck)
                        {
                            if (item.Config.Weapon != null)
                            {
                                //双手武器
                                if (item.Config.Weapon.DoubleWeapon)
                                {
                                    SubMenuSelectionViewData equip = new SubMenuSelectionViewData()
                                                                     {
                                                                         ButtonLocKey = "装备-动词",
                                                                         Callback
                                                                             = () => { _EquipWeapon(item, true); }
                                                                     };
                                    selections.Add(equip);
                                }
                                else
                                {
                                    SubMenuSelectionViewData equip = new SubMenuSelectionViewData()
                                                                     {
                                                                         ButtonLocKey = "装备到主手",
                                                                         Callback
                                                                             = () => { _EquipWeapon(item, true); }
                                                                     };
                                    selections.Add(equip);

                                    SubMenuSelectionViewData equipSub = new SubMenuSelectionViewData()
                                                                        {
                                                                            ButtonLocKey = "装备到副手",
                                                                            Callback
                                                                                = () =>
                                                                                  {
                                                                                      _EquipWeapon(item, false);
                                                                                  }
                                                                        };
                                    selections.Add(equipSub);
                                }
                            }
                        }
                    }

                    // These are the same use-entry rules as for equipped items, but for bag items
                    // they apply in every mode that reaches this branch, StorageMode included.
                    if (item.Config.ConfigData != null)
                    {
                        for (int i = 0; i < item.Config.ConfigData.Count; i++)
                        {
                            MOD.ItemInfoData useData = item.Config.ConfigData[i];
                            
                            bool canEat = CurSelectRole.Data.SystemAttribute.IsCanFood.Value;
                            if (!canEat && useData.UseTag == MOD.EItemUseTag.Eat)
                            {
                                continue;
                            }

                            string btnLocKey = "";
                            object[] locKeyObjectList = null;
                            // 是否限制
                            bool limitTypeCheck = false;
                            //战斗中
                            bool targetSelecterCheck = useData.TargetSelect == ETargetSelect.Self ||
                                                       useData.TargetSelect == ETargetSelect.Self_Single ||
                                                       useData.TargetSelect == ETargetSelect.Self_Random ||
                                                       useData.TargetSelect == ETargetSelect.All_Single ||
                                                       useData.TargetSelect == ETargetSelect.Self_All ||
                                                       useData.TargetSelect == ETargetSelect.All_Single_ExceptSelf;
                            if (BattleHelper.IsInBattle)
                            {
                                limitTypeCheck = useData.LimitType == MOD.ItemInfoData.EUseLimit.Battle ||
                                                 useData.LimitType == MOD.ItemInfoData.EUseLimit.All;
                            }
                            //战斗外
                            else
                            {
                                limitTypeCheck = useData.LimitType == MOD.ItemInfoData.EUseLimit.Explore ||
                                                 useData.LimitType == MOD.ItemInfoData.EUseLimit.All;
                            }
                            
                            bool bulletCheck = true;
                            if (item.IsShowCharge)
                            {
                                if (item.GetCharge(CurSelectRole.Data) <= 0)
                                {
                                    bulletCheck = false;
                                }
                            }
                            
                            if (useData.UseTag == MOD.EItemUseTag.Use)
                            {
                                btnLocKey = "使用";
                            }
                            else if (useData.UseTag == MOD.EItemUseTag.Eat)
                            {
                                btnLocKey = "食用";
                            }
                            else if (useData.ExploreSkill != GamePlayEvent.EExploreSkill.None)
                            {
                                btnLocKey = "技能使用";
                                locKeyObjectList = new object[] { BattleHelper.GetLocalizationKeyData(useData.ExploreSkill) };
                            }
                            else
                            {
                                btnLocKey = "使用";
                            }

                            if (limitTypeCheck &&
                                targetSelecterCheck &&
                                bulletCheck)
                            {
                                List<BattleRole> allTargets = new List<BattleRole>();
                                switch (useData.TargetSelect)
                                {
                                    case ETargetSelect.Self:
                                    case ETargetSelect.Self_Random:
                                    case ETargetSelect.Self_Single:
                                        allTargets.Add(CurSelectRole);
                                        break;
                                    case ETargetSelect.Self_All:
                                        allTargets.Add(CurSelectRole);
                                        allTargets.AddRange(Teammates);
                                        break;
                                }

                                //使用条件
                                bool useCheck = true;
                                if (useData.UsageCheck != null &&
                                    useData.UsageCheck.Count > 0)
                                {
                                    for (int ii = 0; ii < useData.UsageCheck.Count; ii++)
                                    {
                                        if (!useData.UsageCheck[ii].IsReach(item, CurSelectRole))
                                        {
                                            useCheck = false;
                                            break;
                                        }
                                    }
                                }
                                //目标筛选
                                if (useData.TargetFilter != null &&
                                    useData.TargetFilter.RoleFilter.Count > 0)
                                {
                                    useData.TargetFilter.Filter(CurSelectRole, allTargets);
                                    if (useData.TargetFilter.FilterResult.Count == 0)
                                    {
                                        useCheck = false;
                                    }
                                }
                                //添加到显示列表
                                if (useCheck)
                                {
                                    int index = i;
                                    SubMenuSelectionViewData view
                                        = new SubMenuSelectionViewData()
                                          {
                                              ButtonLocKey = btnLocKey,
                                              Params = locKeyObjectList,
                                              Callback = () => { _UseItem(item, index); }
                                          };
                                    selections.Add(view);
                                }
                            }
                        }
                    }
                }
                
                // Disassemble, transfer and discard entries are offered only in the common modes.
                if (IsCommonPanelMode)
                {
                    // 拆解按钮
                    if (item.CheckCanDisassemble())
                    {
                        SubMenuSelectionViewData disassemble
                            = new SubMenuSelectionViewData()
                              {
                                  ButtonLocKey = "拆解",
                                  Callback = () => { _DisassembleItem(item); }
                              };
                        selections.Add(disassemble);
                    }

                    // 角色与角色之间转换,需要不是特殊道具或绑定道具
                    List<BattleRole> allTarget = new List<BattleRole>();
                    if (CurSelectRole.IsHero)
                    {
                        allTarget.AddRange(Teammates);
                    }
                    else
                    {
                        allTarget.Add(BattleHelper.SceneHeroInfo);
                        for (int i = 0; i < Teammates.Count; i++)
                        {
                            if (CurSelectRole != Teammates[i])
                            {
                                allTarget.Add(Teammates[i]);
                            }
                        }
                    }

                    // 角色与角色之间转换,需要不是特殊道具或绑定道具
                    if (allTarget.Count > 0 &&
                        !item.IsLockedOnNpc &&
                        !item.IsCannotBeStolen &&
                        item.Config != null &&
                        !item.Config.ItemAttrValue.Contains(EItemAttr.StoryProp))
                    {
                        // 显示普通分配列表
                        for (int i = 0; i < allTarget.Count; i++)
                        {
                            object[] parmas = {allTarget[i].Data.Name};
                            BattleRole target = allTarget[i];
                            SubMenuSelectionViewData view
                                = new SubMenuSelectionViewData()
                                  {
                                      ButtonLocKey = "分配给",
                                      Params = parmas,
                                      Callback = async () =>
                                                 {
                                                     await _TransferItemToRole(item, target);
                                                 }
                                  };
                            selections.Add(view);
                        }
                    }

                    // 剧情道具、特性道具,绑定道具，不可以被丢弃
                    if (!item.HaveAttr(EItemAttr.StoryProp) &&
                        !item.HaveAttr(EItemAttr.Mythical) &&
                        !item.IsLockedOnNpc &&
                        !item.IsCannotBeStolen)
                    {
                        SubMenuSelectionViewData delete = new SubMenuSelectionViewData()
                                                          {
                                                              ButtonLocKey = "丢弃",
                                                              Callback = () => { _DeleteItem(item); }
                                                          };
                        selections.Add(delete);
                    }
                }
            }
            else if (element.IsTokenShow)
            {
                //金币、子弹、零件、月亮石、彩券
                //无道具类型直接显示转换界面
                //筛选目标
                if (IsCommonPanelMode &&
                    element.TokenId != (int)ERoleExtraAttribute.Luck)
                {
                    // 角色与角色之间转换,需要不是特殊道具或绑定道具
                    List<BattleRole> allTarget = new List<BattleRole>();
                    // Tokens other than Luck can be given to the same targets as items. Each entry
                    // opens a number input instead of moving the value directly.
                    if (CurSelectRole.IsHero)
                    {
                        allTarget.AddRange(Teammates);
                    }
                    else
                    {
                        allTarget.Add(BattleHelper.SceneHeroInfo);
                        for (int i = 0; i < Teammates.Count; i++)
                        {
                            if (CurSelectRole != Teammates[i])
                            {
                                allTarget.Add(Teammates[i]);
                            }
                        }
                    }
                    if (allTarget.Count > 0)
                    {
                        // 显示普通分配列表
                        for (int i = 0; i < allTarget.Count; i++)
                        {
                            object[] parmas = { allTarget[i].Data.Name };
                            BattleRole target = allTarget[i];
                            SubMenuSelectionViewData view
                                = new SubMenuSelectionViewData()
                                {
                                    ButtonLocKey = "分配给",
                                    Params = parmas,
                                    Callback = () =>
                                    {
                                        // The token amount is chosen in the input panel, whose
                                        // callback performs the transfer.
                                        _OpenInputPanel(element, target);
                                    }
                                };
                            selections.Add(view);
                        }
                    }
                }
            }
            // isMoney is true only for the Luck token. It, like any cell with GoldData, is
            // excluded from the storage entry below.
            bool isMoney = element.IsTokenShow && element.TokenId == (int)ERoleExtraAttribute.Luck;
            //存储面板打开时，转换到储存面板
            if (PrefabSingleton<UIItemStoragePanel>.Instance.IsCanPutItem &&
                element.GoldData == null &&
                !isMoney)
            {
                // The storage entry also needs a real item that is neither locked on an NPC nor
                // marked IsCannotBeStolen.
                if (element.ItemData != null &&
                    !element.ItemData.IsLockedOnNpc &&
                    !element.ItemData.IsCannotBeStolen)
                {
                    SubMenuSelectionViewData edit = new SubMenuSelectionViewData()
                                                    {
                                                        ButtonLocKey = "放入",
                                                        Callback = () =>
                                                                   {
                                                                       // The lambda reads element.ItemData when the entry
                                                                       // is chosen, not when the menu is built.
                                                                       _PutItemToStorage(element.ItemData);
                                                                   }
                                                    };
                    selections.Add(edit);
                }
            }
        }

        //没有关闭或面板操作，显示子菜单列表
        if (selections.Count > 0)
        {
            // The submenu opens at the element only when at least one entry exists. Otherwise the
            // click only changes the selection highlight.
            _CloseAllPopupPanel();
            PrefabSingleton<UISubMenuPanel>.Instance.Open(selections, element.transform.position,
                                                          ETipAlignmentType.RightBottom, true);
        }
    }
    /// <summary>
    /// 右键操作,默认穿装备
    /// </summary>
    /// <param name="element">目标元素</param>
    public async Task OnRightClickElement(UIItemElement element)
    {
        //关闭显示面板
        _CloseAllPopupPanel();
        //选中效果关闭
        _SetAllItemElementsSelect(false);
        // Selection is cleared even when the click is rejected for being busy.
        if (_isEnterFuncState)
        {
            return;
        }

        if (element == null || element.ItemData == null)
        {
            return;
        }
        
        if (element.ItemData.IsThrown)
        {
            return;
        }

        // 如果在作战模式下不允许右键穿脱
        if (PanelMode == EItemManagementPanelMode.UseItemInBattle)
        {
            // In battle usage mode, right-click never equips or unequips anything.
            return;
        }

        try
        {
            // The busy flag blocks other actions until the refresh below has finished. The catch
            // block resets it too, so an exception does not leave the panel stuck.
            _isEnterFuncState = true;
            //直接点击按钮装备到

            MOD_Dynamic_Item item = element.ItemData;
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // For bag items, right-click equips. For items in hand or in an equipment slot, it
            // unequips.
            if (item.InState == EItemInState.InBag)
            {
                bool itemChargeCheck = true;
                bool bulletNotEnough = false;
                //妖刀特性觉醒时不可装备
                if (item.HaveAttr(EItemAttr.Mythical))
                {
                    // A Mythical item cannot be equipped while the role's STRAIGHT_TRAIT_ID trait
                    // is in the Wake state.
                    if (TraitHelper.HaveTrait(CurSelectRole, GameConstants.STRAIGHT_TRAIT_ID))
                    {
                        MOD_Dynamic_Trait traitData =
                            TraitHelper.GetTraitData(CurSelectRole, GameConstants.STRAIGHT_TRAIT_ID);
                        if (traitData.CurrentState == ETraitState.Wake)
                        {
                            itemChargeCheck = false;
                        }
                    }
                }

                // For bullet-using or charged items, a charge of zero or less blocks equipping.
                // Only bullet items show the shortage hint; charged items are skipped without a
                // message.
                if (item.IsUseBullet || item.IsExitCharge)
                {
                    if (item.GetCharge(CurSelectRole.Data) <= 0)
                    {
                        itemChargeCheck = false;
                    }
                    
                    if (item.IsUseBullet && !itemChargeCheck)
                    {
                        bulletNotEnough = true;
                    }
                }

                if (bulletNotEnough)
                {
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("子弹不足提示");
                } 
                else if (itemChargeCheck)
                {
                    //是武器
                    if (item.Config.ItemType == MOD.EItemType.Weapon)
                    {
                        // Example with a one-handed sword in the main hand and an empty off hand
                        // (Count 2, [1] null): a new one-handed axe goes to slot 1. With both
                        // hands filled, the off-hand item is unequipped, the main item moves to
                        // slot 1 and the new item takes slot 0.
                        if (CurSelectRole.Data.Weapons != null &&
                            CurSelectRole.Data.Weapons.Count > 0)
                        {
                            //有双手武器
                            if (CurSelectRole.Data.Weapons[0] != null &&
                                CurSelectRole.Data.Weapons[0].IsNeedBoth)
                            {
                                // A two-handed main weapon is removed first, so any new weapon
                                // starts from empty hands.
                                await CurSelectRole.Data.Weapons[0].UnEquipWeapon(CurSelectRole, false);
                            }

                            //使用双手武器
                            if (item.IsNeedBoth)
                            {
                                // A two-handed weapon always goes to slot 0.
                                await item.EquipWeapon(CurSelectRole, 0);
                            }
                            //单手武器
                            else
                            {
                                //没有装备武器
                                if (CurSelectRole.Data.Weapons[0] == null)
                                {
                                    await item.EquipWeapon(CurSelectRole, 0);
                                }
                                //已装备武器
                                else
                                {
                                    //副手武器挪动到主手
                                    //主手武器替换到副手
                                    if (CurSelectRole.Data.Weapons.Count == 2 &&
                                        CurSelectRole.Data.Weapons[1] == null)
                                    {
                                        await item.EquipWeapon(CurSelectRole, 1);
                                    }
                                    else
                                    {
                                        // firstItem is saved before any unequip, because the
                                        // unequip calls below change the Weapons list.
                                        MOD_Dynamic_Item firstItem = CurSelectRole.Data.Weapons[0];
                                        if (CurSelectRole.Data.Weapons.Count == 2)
                                        {
                                            await CurSelectRole.Data.Weapons[1].UnEquipWeapon(CurSelectRole, false);
                                        }
                                        // The main item is unequipped and then re-equipped into
                                        // slot 1, which frees slot 0 for the new item on the next
                                        // line.
                                        await firstItem.UnEquipWeapon(CurSelectRole, false);
                                        await firstItem.EquipWeapon(CurSelectRole, 1);
                                        await item.EquipWeapon(CurSelectRole, 0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A role with no Weapons list, or an empty one, equips the item
                            // straight into slot 0.
                            await item.EquipWeapon(CurSelectRole, 0);
                        }
                    }
                    //装备
                    else if (item.Config.ItemType == MOD.EItemType.Equipe)
                    {
                        // Equipment of any type goes through EquipItem. Which slot it lands in is
                        // decided by the next refresh of the equip panel.
                        await item.EquipItem(CurSelectRole);
                    }
                }
            }
            //如果已穿
            else if (item.InState == EItemInState.InHand)
            {
                // Right-click on an item in hand or in an equipment slot unequips it. The false
                // argument is the same one passed everywhere else in this panel.
                await item.UnEquipWeapon(CurSelectRole, false);
            }
            else if (item.InState == EItemInState.InEquip)
            {
                await item.UnEquipItem(CurSelectRole, false);
            }

            //刷新显示
            await UpdateCurSelectRoleWeaponAndEquip();
            // The flag is cleared only after both refreshes finish, so no other action can start
            // against a half-updated view.
            await UpdateBagItemElements(true, false);
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            // Resetting the flag on failure keeps one failing action from disabling every later
            // action on the panel.
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " OnRightClickElement");
        }
    }
    /// <summary>
    /// 点击空道具事件
    /// </summary>
    public void OnClickEmptyElement()
    {
        //关闭显示面板
        _CloseAllPopupPanel();
        // Handler for the filler cells added by UpdateBagItemElements. It closes pop-ups and
        // deselects every slot.
        _SetAllItemElementsSelect(false);
    }
    #endregion

    #region 人物信息界面
    /// <summary>
    /// 初始化角色属性元素
    /// </summary>
    private void _InitCharacterAttrElements()
    {
        // Any old rows are returned first, then PreloadAmount rows are allocated. The header and
        // attribute updates only fill them when exactly 3 exist.
        _ClearCharacterAttrElements();
        //新增属性
        for (int i = 0; i < Pool_RoleAttrElement.PreloadAmount; i++)
        {
            UIItemManagementRoleAttrElement element
                = Pool_RoleAttrElement.Alloc<UIItemManagementRoleAttrElement>();
            _attrElements.Add(element);
        }
    }

    private void _ClearCharacterAttrElements()
    {
        // Returns every attribute row to Pool_RoleAttrElement after Reset and empties the list.
        if (_attrElements != null)
        {
            _attrElements.ForEach(o =>
            {
                o.Reset();
                this.Pool_RoleAttrElement.Recycle(o.transform);
            });
            _attrElements.Clear();
        }
    }

    private async Task _UpdateCharacterInfoShow() 
    {
        // Without a selected role the header keeps whatever it showed before.
        if (CurSelectRole == null)
        {
            return;
        }

        Sprite avatar = null;
        if (CurSelectRole.Data != null &&
        CurSelectRole.Data.HeadIcon != null)
        {
            // The head icon loads asynchronously. avatar stays null when no icon is configured or
            // the load yields nothing, and the default image is shown instead.
            await ResourceLibraryHelper.GetResLoad(CurSelectRole.Data.HeadIcon,
                                                   (o) => { avatar = o; });
        }
        //加载头像
        Image_Icon.gameObject.SetActive(avatar != null);
        Image_Icon_Default.gameObject.SetActive(avatar == null);

        if (avatar != null)
        {
            Image_Icon.sprite = avatar;
            Image_Icon.SetNativeSize();
            // The anchored offset comes from the model's head icon data for this icon key. Without
            // such data it falls back to zero.
            HeadIconData headIconData = CurSelectRole.Model.GetHeadIconData(CurSelectRole.Data.HeadIcon.Key);
            if (headIconData != null)
            {
                Image_Icon.rectTransform.anchoredPosition = headIconData.Offset;
            }
            else
            {
                Image_Icon.rectTransform.anchoredPosition = Vector3.zero;
            }
        }

        Text_Role_Name_withicon.text = CurSelectRole.Data.Name;
        // The profession line is shown only when its InputText is not empty, and it is hidden when
        // the role has no profession name.
        if (CurSelectRole.Data.ProfessionName != null)
        {
            Text_Role_Career_withicon.gameObject.SetActive(!string.IsNullOrEmpty(CurSelectRole.Data.ProfessionName.InputText));
            GameHelper.SetLocalization(Text_Role_Career_withicon, CurSelectRole.Data.ProfessionName);
        }
        else
        {
            Text_Role_Career_withicon.gameObject.SetActive(false);
        }
        //按钮显示
        if (Teammates.Count > 0 && 
            PanelMode != EItemManagementPanelMode.ChangeEquipInBattle)
        {
            // The switch buttons appear when there is at least one teammate and the mode is not
            // ChangeEquipInBattle. Update then shows or hides their parent to match.
            Button_LT.gameObject.SetActive(true);
            Button_RT.gameObject.SetActive(true);
        }
        else
        {
            Button_LT.gameObject.SetActive(false);
            Button_RT.gameObject.SetActive(false);
        }
        //属性显示
        if (_attrElements != null && _attrElements.Count == 3)
        {
            // The row order is fixed: HP, San, MP. This matches the order _UpdateAttrElementsShow
            // redraws them in.
            _attrElements[0].SetElement(CurSelectRole, ERoleExtraAttribute.CurrentHp);
            _attrElements[1].SetElement(CurSelectRole, ERoleExtraAttribute.CurrentSan);
            _attrElements[2].SetElement(CurSelectRole, ERoleExtraAttribute.CurrentMp);
        }
        // Buffs are rebuilt last, after the role's data has been applied to the rest of the
        // header.
        _UpdateBuffElementsShow();
    }

    private void _UpdateAttrElementsShow()
    {
        // Redraws the three rows for the role they were last set to. It does not rebind them to a
        // new role.
        if (_attrElements != null && _attrElements.Count == 3)
        {
            _attrElements[0].UpdateElementShow();
            _attrElements[1].UpdateElementShow();
            _attrElements[2].UpdateElementShow();
        }
    }
    /// <summary>
    /// 更新角色身上Buff
    /// </summary>
    private void _UpdateBuffElementsShow()
    {
        //清理界面
        _ClearBuffElements();
        //显示界面
        if (CurSelectRole != null &&
            CurSelectRole.Data != null &&
            CurSelectRole.Data.BuffList != null)
        {
            // Buffs are walked from the last list entry to the first, so the last entry in
            // BuffList is allocated first.
            for (int i = CurSelectRole.Data.BuffList.Count - 1; i >= 0; i--)
            {
                BuffData buffData = CurSelectRole.Data.BuffList[i];
                // A buff without config is always shown. One with config is shown only when
                // IsShowUI is set and the buff is not disabled.
                if (buffData.Config == null ||
                    (buffData.Config.IsShowUI &&
                     !buffData.DisableBuff))
                {
                    UIItemManagementBuffElement element
                        = Pool_BuffElement.Alloc<UIItemManagementBuffElement>();
                    element.UpdateBuffShow(buffData);
                    // Hovering a buff opens its description tooltip at Trans_ItemDetail, and
                    // leaving closes it. The handler reads element.Buff when the event fires.
                    element.SetEventTrigger((o) =>
                                            {
                                                if (element.Buff != null)
                                                {
                                                    PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.Buff.Description,
                                                     Trans_ItemDetail.position,
                                                     Vector3.zero,
                                                     element.Buff.NameKeyData,
                                                     ETipAlignmentType.Center,
                                                     false);
                                                }
                                            }, (o) =>
                                               {
                                                   PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                                               });
                    // Buff icons are scaled to 1.5 on every axis each time they are allocated.
                    element.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    _buffElements.Add(element);
                }
            }
        }
    }
    #endregion

    #region 输入操作
    /// <summary>
    /// 导航区域操作
    /// 清空导航区域，并取消所有元素的选中背景
    /// </summary>
    private void NavAreaReset()
    {
        // Clears the navigation area and the select background on every bag, weapon and equipment
        // slot before the view changes.
        NavArea.ClearElements();
        for (int i = 0; i < _bagItemElements.Count; i++)
        {
            _bagItemElements[i].ActiveSelectBg(false);
        }

        for (int i = 0; i < _weaponElements.Count; i++)
        {
            _weaponElements[i].ActiveSelectBg(false);
        }

        for (int i = 0; i < _equipElements.Count; i++)
        {
            _equipElements[i].ActiveSelectBg(false);
        }
    }
    /// <summary>
    /// 点击下一个角色切换按键
    /// </summary>
    public async void OnClickNextCharacterButton()
    {
        if (CurSelectRole == null)
        {
            return;
        }
        NavAreaReset();
        List<BattleRole> allTargets = new List<BattleRole>();
        // In battle, the cycle runs over all allies, including those without items. Outside battle
        // it runs over the whole hero team.
        if (BattleHelper.IsInBattle)
        {
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole role = BattleHelper.FightContent.Allies[i];
                allTargets.Add(role);
            }
        }
        else
        {
            allTargets.AddRange(BattleHelper.GetHeroTeamRoleList());
        }

        // The selection moves forward and wraps. With three roles, index 2 goes to 0. If the
        // current role is not in the list (index -1), CurSelectRole stays the same and the view is
        // simply refreshed.
        int index = allTargets.IndexOf(CurSelectRole);
        if (index >= 0 && index < allTargets.Count - 1)
        {
            CurSelectRole = allTargets[index + 1];
        }
        else if (index == allTargets.Count - 1)
        {
            CurSelectRole = allTargets[0];
        }
        await _UpdateCharacterInfoShow();
        await UpdateCurSelectRoleWeaponAndEquip();
        // Moving to the next role scrolls the bag back to the top (isOpen true).
        await UpdateBagItemElements(true, true);
    }
    /// <summary>
    /// 点击上一个角色切换按键
    /// </summary>
    public async void OnClickPreviousCharacterButton()
    {
        if (CurSelectRole == null)
        {
            return;
        }
        NavAreaReset();

        List<BattleRole> allTargets = new List<BattleRole>();
        if (BattleHelper.IsInBattle)
        {
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole role = BattleHelper.FightContent.Allies[i];
                allTargets.Add(role);
            }
        }
        else
        {
            allTargets.AddRange(BattleHelper.GetHeroTeamRoleList());
        }

        // The selection moves backward and wraps. Index 0 goes to the last role, and a role
        // missing from the list stays selected.
        int index = allTargets.IndexOf(CurSelectRole);
        if (index > 0 && index <= allTargets.Count - 1)
        {
            CurSelectRole = allTargets[index - 1];
        }
        else if (index == 0)
        {
            CurSelectRole = allTargets[allTargets.Count - 1];
        }
        await _UpdateCharacterInfoShow();
        await UpdateCurSelectRoleWeaponAndEquip();
        // Unlike the next button, moving to the previous role keeps the bag's current scroll
        // position (isOpen false).
        await UpdateBagItemElements(true, false);
    }
    #endregion

    #region 操作按钮
    /// <summary>
    /// 穿戴装备
    /// </summary>
    /// <param name="item"></param>
    private async Task _EquipItem(MOD_Dynamic_Item item)
    {
        // A busy flag set by another action makes this return without doing anything.
        if (item == null || 
            _isEnterFuncState)
        {
            return;
        }

        try
        {
            _isEnterFuncState = true;
            //使用装备接口
            await item.EquipItem(CurSelectRole);
            // After equipping, the equip slots, the bag with its attribute rows, and the buff row
            // are all redrawn.
            await UpdateCurSelectRoleWeaponAndEquip();
            await UpdateBagItemElements(true, false);
            _UpdateBuffElementsShow();
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            Debug.LogError("错误: " + e.Message + " _EquipItem");
            _isEnterFuncState = false;
        }
    }
    /// <summary>
    /// 装备武器
    /// </summary>
    /// <param name="item"></param>
    private async Task _EquipWeapon(MOD_Dynamic_Item item, bool isMaster)
    {
        if (item == null ||
            _isEnterFuncState)
        {
            return;
        }
        try
        {
            _isEnterFuncState = true;
            bool bulletNotEnough = false;
            // A bullet weapon with a charge of zero or less shows the shortage hint and is not
            // equipped. The flag is still cleared below.
            if (item.IsUseBullet)
            {
                if (item.GetCharge(CurSelectRole.Data) <= 0)
                {
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("子弹不足提示");
                    bulletNotEnough = true;
                }
            }

            if (!bulletNotEnough)
            {
                // isMaster true targets slot 0, the main hand, and false targets slot 1, the off
                // hand.
                int index = isMaster ? 0 : 1;
                await item.EquipWeapon(CurSelectRole, index);
                await UpdateCurSelectRoleWeaponAndEquip();
                await UpdateBagItemElements(true, false);
                _UpdateBuffElementsShow();
            }

            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            Debug.LogError("错误: " + e.Message + " _EquipWeapon");
            _isEnterFuncState = false;
        }
    }
    /// <summary>
    /// 卸下装备或武器
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private async Task _UnEquipItem(MOD_Dynamic_Item item)
    {
        // Items still in the bag, or calls made while busy, are ignored.
        if (item == null ||
            item.InState == EItemInState.InBag ||
            _isEnterFuncState)
        {
            return;
        }
        try
        {
            _isEnterFuncState = true;
            // Weapons in hand and items in equipment slots use their own unequip calls. Other
            // states only trigger the refresh.
            if (item.InState == EItemInState.InHand)
            {
                await item.UnEquipWeapon(CurSelectRole, false);
            }
            else if (item.InState == EItemInState.InEquip)
            {
                await item.UnEquipItem(CurSelectRole, false);
            }

            await UpdateCurSelectRoleWeaponAndEquip();
            await UpdateBagItemElements(true, false);
            _UpdateBuffElementsShow();
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            Debug.LogError("错误: " + e.Message + " _UnEquipItem");
            _isEnterFuncState = false;
        }
    }
    /// <summary>
    /// 使用道具(探索中)
    /// </summary>
    /// <param name="item"></param>
    /// <param name="configIndex"></param>
    /// <returns></returns>
    private async Task _UseItem(MOD_Dynamic_Item item, int configIndex)
    {
        if (item == null ||
            _isEnterFuncState)
        {
            return;
        }
        try
        {
            // Explore-time use: targets are resolved here, and the item's own Use applies its
            // effect.
            Debug.Log("使用道具");
            _isEnterFuncState = true;
            List<BattleRole> finalTargets = new List<BattleRole>();
            // checkRole keeps the role that was current when the use started, for both the Use
            // call and the career trigger.
            BattleRole checkRole = CurSelectRole;
            // An index beyond ConfigData skips the use. The flag is then cleared after this block.
            if (item.Config != null &&
                item.Config.ConfigData != null &&
                configIndex < item.Config.ConfigData.Count)
            {
                MOD.ItemInfoData useData = item.Config.ConfigData[configIndex];
                if (useData == null)
                {
                    return;
                }

                // All_Single also targets the current role here. Self_All adds the teammates, and
                // other selectors leave the list empty.
                switch (useData.TargetSelect)
                {
                    case ETargetSelect.Self:
                    case ETargetSelect.Self_Random:
                    case ETargetSelect.Self_Single:
                    case ETargetSelect.All_Single:
                        finalTargets.Add(CurSelectRole);
                        break;
                    case ETargetSelect.Self_All:
                        finalTargets.Add(CurSelectRole);
                        finalTargets.AddRange(Teammates);
                        break;
                }

                // When a role filter exists, its FilterResult replaces the target list. An empty
                // result is logged as an error and the use stops.
                if (useData.TargetFilter != null &&
                    useData.TargetFilter.RoleFilter.Count > 0)
                {
                    useData.TargetFilter.Filter(CurSelectRole, finalTargets);
                    finalTargets = useData.TargetFilter.FilterResult;
                    if (finalTargets.Count == 0)
                    {
                        Debug.LogError("道具无可以用对象，请检查目标筛选数据");
                        return;
                    }
                }

                // With no targets left, the flag is cleared and nothing is used.
                if (finalTargets.Count == 0)
                {
                    _isEnterFuncState = false;
                    return;
                }

                // The career focus trigger runs only after the item's Use has finished, and it
                // receives the same targets and the item's Id.
                await useData.Use(item, checkRole, finalTargets,false);
                await CareerHelper.TriggerCareerFocusSkillEffect(checkRole, MOD.ECareerEffectTrigger.UseItem, finalTargets, item.Id);
                await UpdateCurSelectRoleWeaponAndEquip();
                await UpdateBagItemElements(true, false);
                _UpdateBuffElementsShow();
            }

            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " _UseItem");
        }
    }
    /// <summary>
    /// 拆解道具
    /// </summary>
    /// <param name="item"></param>
    private async Task _DisassembleItem(MOD_Dynamic_Item item)
    {
        if (item == null ||
            _isEnterFuncState)
        {
            return;
        }
        try
        {
            _isEnterFuncState = true;
            // The result string previews what disassembling yields. When it is empty, nothing
            // happens.
            string stringRes = item.GetItemDisassembleResultString();
            if (!string.IsNullOrEmpty(stringRes))
            {
                //临时关闭详细数据面板
                if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
                {
                    // Open tooltip and detail panels are closed before the confirmation appears.
                    PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
                }
                if (PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.Close();
                }
                // No answer is read after Show. DisassembleOrDestroy follows as soon as Show
                // completes.
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(Singleton<LocalizationHandler>.Instance.GetGlobalValue("拆解获得") + "\n" + stringRes);
                await item.DisassembleOrDestroy(CurSelectRole);
                // Only the bag is rebuilt; equip slots and attribute rows are not refreshed after
                // disassembly.
                await UpdateBagItemElements(false, false);
            }

            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " _DisassembleItem");
        }
    }
    /// <summary>
    /// 放入储存箱
    /// </summary>
    /// <param name="item"></param>
    private async void _PutItemToStorage(MOD_Dynamic_Item item)
    {
        if (item == null ||
            _isEnterFuncState)
        {
            return;
        }
        try
        {
            // The item is removed from the role before the storage panel receives it. The method
            // is async void, so its exceptions are handled only by the catch below.
            _isEnterFuncState = true;
            await item.RemoveItem(CurSelectRole);
            await PrefabSingleton<UIItemStoragePanel>.Instance.PutItem(item);
            await UpdateBagItemElements(false, false);
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " _PutItemToStorage");
        }
    }
    /// <summary>
    /// 道具转移
    /// </summary>
    /// <param name="item"></param>
    /// <param name="target"></param>
    private async Task _TransferItemToRole(MOD_Dynamic_Item item, BattleRole target)
    {
        if (item == null ||
            target == null ||
            _isEnterFuncState)
        {
            return;
        }

        try
        {
            _isEnterFuncState = true;
            // The item leaves the current role before being added to the target, and the target's
            // hero status is passed along to AddItem.
            await item.RemoveItem(CurSelectRole);
            await target.Data.AddItem(item, null, false, target.IsHero, true);
            await UpdateCurSelectRoleWeaponAndEquip();
            await UpdateBagItemElements(false, false);
            //角色之间转移道具激活
            BuffTranferItemData buffTransferData = new BuffTranferItemData();
            // After the move, the giving role's AfterTransferItem buffs fire with the transferred
            // item in the data.
            buffTransferData.Items.Add(item);
            await CurSelectRole.TriggerBuffs(EBuffTriggerType.AfterTransferItem, buffTransferData);
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " _TransferItemToRole");
        }
    }

    private void _OpenInputPanel(UIItemElement element, BattleRole target)
    {
        // Only token cells open the amount input. Missing targets or elements are ignored.
        if (target == null ||
            element == null ||
            !element.IsTokenShow)
        {
            return;
        }
        string countHint = Singleton<LocalizationHandler>.Instance.GetGlobalValue("分配数量提示");
        // TokenId holds the ERoleExtraAttribute value that was stored when the token cell was
        // created.
        ERoleExtraAttribute tokenType = (ERoleExtraAttribute)element.TokenId;
        // The input callback starts the transfer without awaiting it.
        UnityAction<int> inputCallback = (o) =>
        {
            _TransferTokenToRole(target, tokenType, o);
        };
        int maxValue = 0;

        // The role's current amount is the upper bound. At zero or less, no input panel opens.
        maxValue = CurSelectRole.Data.GetRoleExtraAttrValue(tokenType);
        if (maxValue > 0)
        {
            // The input range is 1 to the current amount.
            PrefabSingleton<UIInputNumPanel>.Instance.Open(1, maxValue, "分配数量提示", inputCallback);
        }
    }
    private async Task _TransferTokenToRole(BattleRole target, ERoleExtraAttribute tokenType, int count)
    {
        // Counts of zero or less, a missing target, or a busy panel cancel the transfer.
        if (target == null || count <= 0 || _isEnterFuncState)
        {
            return;
        }

        try
        {
            _isEnterFuncState = true;
            // Example: moving 30 gold applies a change of "-30" to the current role and "30" to
            // the target, both passed as strings.
            MOD.ChangeAttrData reduceData = new MOD.ChangeAttrData(tokenType, (-count).ToString());
            await CurSelectRole.Data.ChangeAttr(true, reduceData, "", false, false);

            MOD.ChangeAttrData addData = new MOD.ChangeAttrData(tokenType, count.ToString());
            await target.Data.ChangeAttr(true, addData, "", false, false);
            await UpdateCurSelectRoleWeaponAndEquip();
            // Only the bag is redrawn, since tokens appear only among the bag cells.
            await UpdateBagItemElements(false, false);
            //角色之间转移道具Token激活
            BuffTranferItemData buffTransferData = new BuffTranferItemData();
            var tokeData = new BuffTranferItemData.TokenTransferData();
            tokeData.TokenType = tokenType;
            tokeData.Count = count;
            buffTransferData.Tokens.Add(tokeData);
            // The giving role's AfterTransferItem buffs fire with the token type and count rather
            // than an item.
            await CurSelectRole.TriggerBuffs(EBuffTriggerType.AfterTransferItem, buffTransferData);
            _isEnterFuncState = false;
        }
        catch (Exception e)
        {
            _isEnterFuncState = false;
            Debug.LogError("错误: " + e.Message + " _TransferTokenToRole");
        }
    }
    /// <summary>
    /// 删除道具
    /// </summary>
    /// <param name="item"></param>
    private async Task _DeleteItem(MOD_Dynamic_Item item)
    {
        // Discarding always asks for confirmation first. Only a Yes answer continues.
        if (item == null)
        {
            return;
        }

        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("删除道具提示");
        if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
        {
            // The busy check comes after the dialog, so a different action that started during the
            // dialog makes the discard do nothing.
            if (_isEnterFuncState)
            {
                return;
            }

            try
            {
                _isEnterFuncState = true;
                // Discard uses the same DisassembleOrDestroy call as disassembly, then only the
                // bag is rebuilt.
                await item.DisassembleOrDestroy(CurSelectRole);
                await UpdateBagItemElements(false, false);

                _isEnterFuncState = false;
            }
            catch (Exception e)
            {
                _isEnterFuncState = false;
                Debug.LogError("错误: " + e.Message + " _DeleteItem");
            }
        }
    }
    #endregion
    #region 过滤器
    /// <summary>
    /// 初始化过滤器
    /// </summary>
    private void _InitFilterElements()
    {
        // Builds the nine filter buttons once. While the list already has elements, this does
        // nothing.
        if (_filterElements == null)
        {
            _filterElements = new List<UIItemManagementFilterElement>();
        }

        if (_filterElements.Count == 0)
        {
            // The button order is fixed: newest first, all, equipment and weapons, story, myth,
            // consumables, process materials, disassemblable, magic items.
            for (int i = 0; i < 9; i++)
            {
                UIItemManagementFilterElement element
                    = Pool_FilterElement.Alloc<UIItemManagementFilterElement>();
                if (element != null)
                {
                    EItemFilterType filterType = EItemFilterType.None;
                    switch (i)
                    {
                        //排序
                        case 0:
                            filterType = EItemFilterType.GetTime;
                            break;
                        //全部
                        case 1:
                            filterType = EItemFilterType.All;
                            break;
                        //装备和武器
                        case 2:
                            filterType = EItemFilterType.EquipAndWeapon;
                            break;
                        //剧情道具
                        case 3:
                            filterType = EItemFilterType.StoryItem;
                            break;
                        //特性道具
                        case 4:
                            filterType = EItemFilterType.MythItem;
                            break;
                        //消耗品
                        case 5:
                            filterType = EItemFilterType.ConsumeItem;
                            break;
                        //材料
                        case 6:
                            filterType = EItemFilterType.ProcessItemUsage;
                            break;
                        //可拆解
                        case 7:
                            filterType = EItemFilterType.CanDisassemble;
                            break;
                        //魔法道具
                        case 8:
                            filterType = EItemFilterType.MagicItem;
                            break;
                    }

                    // Every index from 0 to 8 maps to a filter, so each button gets a click
                    // handler.
                    if (filterType != EItemFilterType.None)
                    {
                        element.SetElement(filterType,
                                           (o) =>
                                           {
                                               _OnClickFilterElementButton(o);
                                           });
                    }

                    _filterElements.Add(element);
                }
            }
        }
    }

    private void _ClearFilterElements()
    {
        // Each button is reset, returned to Pool_FilterElement, and the list emptied.
        if (_filterElements != null)
        {
            _filterElements.ForEach(o =>
            {
                o.Reset();
                this.Pool_FilterElement.Recycle(o.transform);
            });
            _filterElements.Clear();
        }
    }
    /// <summary>
    /// 更新过滤器文本
    /// </summary>
    private void _UpdateFilterButtonText()
    {
        // With FilterType None the label keeps its previous text.
        if (FilterType != EItemFilterType.None)
        {
            GameHelper.SetLocalization(Text_FilterName, BattleHelper.GetLocalizationKey(FilterType));
        }
    }
    /// <summary>
    /// 点击显示或关闭筛选菜单
    /// </summary>
    public void OnClickShowFilterListButton()
    {
        // Toggles the dropdown. The click sound plays whether it opens or closes.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        //关闭状态
        if (_filterShowOpen)
        {
            _CloseFilterElementsShow();
            return;
        }

        //打开状态
        _OpenFilterElementsShow();
    }

    private async void _OpenFilterElementsShow()
    {
        // Bag and equip navigation state is cleared and all bag cells are deselected, so only the
        // filter list takes focus.
        NavAreaReset();
        _FilterNavAreaReset();
        _bagItemElements.ForEach(o =>
        {
            o.SetElementSelected(false, true);
        });
        //关闭显示面板
        _CloseAllPopupPanel();
        // The list, its background and the click-away mask appear together, and the arrow switches
        // from Right to Down.
        ScrollView_FilterList.gameObject.SetActive(true);
        Button_FilterMask.gameObject.SetActive(true);
        Image_FilterListBG.gameObject.SetActive(true);
        Image_ShowFilterList_Down.gameObject.SetActive(true);
        Image_ShowFilterList_Right.gameObject.SetActive(false);
        _filterShowOpen = true;
        // The button for the active filter is marked selected and given navigation focus.
        _filterElements.ForEach(o => {
            if (o.FilterType.Equals(FilterType))
            {
                o.SetElementSelected(true);
                FilterNavArea.SetSelectedObject(o.Button_Confirm.gameObject);
                FilterNavArea.SetCurElement(o.Button_Confirm);
            }
            else
            {
                o.SetElementSelected(false);
            }
        });
    }
    private async void _CloseFilterElementsShow()
    {
        // Reverses _OpenFilterElementsShow: hides the list, background and mask and shows the
        // Right arrow. It is also called when no list is open.
        NavAreaReset();
        _FilterNavAreaReset();
        ScrollView_FilterList.gameObject.SetActive(false);
        Button_FilterMask.gameObject.SetActive(false);
        Image_FilterListBG.gameObject.SetActive(false);
        Image_ShowFilterList_Down.gameObject.SetActive(false);
        Image_ShowFilterList_Right.gameObject.SetActive(true);
        _filterShowOpen = false;
    }

    public void SetAllFilterElementSelectState(bool select)
    {
        // Sets the selected state of every filter button at once; the close and open paths call it
        // through _FilterNavAreaReset.
        if (_filterElements != null)
        {
            _filterElements.ForEach(o =>
            {
                o.SetElementSelected(select);
            });
        }
    }
    /// <summary>
    /// 导航区域操作
    /// 取消所有过滤器元素的选中状态
    /// </summary>
    private void _FilterNavAreaReset()
    {
        SetAllFilterElementSelectState(false);
    }
    /// <summary>
    /// 点击过滤按钮
    /// </summary>
    /// <param name="filterType"></param>
    private async void _OnClickFilterElementButton(EItemFilterType filterType)
    {
        //关闭过滤显示
        _CloseFilterElementsShow();
        //无过滤器类型
        if (filterType == EItemFilterType.None)
        {
            return;
        }
        //相同过滤器类型
        if (filterType == FilterType)
        {
            // Clicking the active filter only closes the list and does not rebuild the bag.
            return;
        }

        await _SetFilterType(filterType);
    }
    /// <summary>
    /// 设置类型，同时刷新界面
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private async Task _SetFilterType(EItemFilterType type)
    {
        // Setting the same type again changes nothing.
        if (FilterType == type)
        {
            return;
        }
        FilterType = type;
        _CloseAllPopupPanel();
        _UpdateFilterButtonText();
        // A new filter rebuilds the bag without redrawing the attribute rows, and scrolls it back
        // to the top.
        await UpdateBagItemElements(false, true);
    }
    /// <summary>
    /// 过滤出可以满足类型的道具
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private List<MOD_Dynamic_Item> _GetFilterItems(EItemFilterType type)
    {
        List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
        // Without a role the result is empty. A type without a case, such as None, also yields an
        // empty list.
        if (CurSelectRole != null)
        {
            switch (type)
            {
                case EItemFilterType.All:
                    items.AddRange(CurSelectRole.Data.BagItems);
                    break;
                // All and GetTime gather the same items. The ordering difference is applied in
                // UpdateBagItemElements.
                case EItemFilterType.GetTime:
                    items.AddRange(CurSelectRole.Data.BagItems);
                    break;
                case EItemFilterType.EquipAndWeapon:
                    // FindAll returns a new list, so the role's BagItems are never modified here.
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.ItemType == MOD.EItemType.Weapon ||
                                                                     o.ItemType == MOD.EItemType.Equipe);
                    break;
                case EItemFilterType.StoryItem:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.IsStoryItem);
                    break;
                case EItemFilterType.MythItem:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.IsMythItem);
                    break;
                case EItemFilterType.ConsumeItem:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.HaveCanEatConfig ||
                                                                     o.HaveCanUseConfig ||
                                                                     o.HaveCanThrowConfig);
                    break;
                case EItemFilterType.ProcessItemUsage:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.CanBeRawMaterialInProcess);
                    break;
                case EItemFilterType.CanDisassemble:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.CanDisassemble);
                    break;
                case EItemFilterType.MagicItem:
                    items = CurSelectRole.Data.BagItems.FindAll(o => o.HaveAttr(EItemAttr.MagicItem));
                    break;
            }
        }

        return items;
    }
    #endregion
    #region 触发

    /// <summary>
    /// 鼠标悬浮
    /// </summary>
    /// <param name="element"></param>
    private void _OnPointerEnter(UIItemElement element)
    {
        // Any earlier tooltip closes first, so only the hovered slot's tooltip is shown.
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        if (element == null)
        {
            return;
        }
        // All selection is cleared, then only the hovered element gets its frame.
        _SetAllItemElementsSelect(false);
        element.EnableFrame(true);
        if (element.ItemData != null)
        {
            //显示
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, Trans_ItemDetail.position, Vector3.zero,
                                                              ETipAlignmentType.Center);
            if (element.ItemData.Config != null)
            {
                // For weapons and equipment that are not equipped, and only while the storage
                // panel is closed, the numeric detail panel also opens for the current role.
                if ((element.ItemData.Config.ItemType == MOD.EItemType.Weapon) ||
                    (element.ItemData.Config.ItemType == MOD.EItemType.Equipe))
                {
                    //未装备 并且 不是打开储物箱时
                    if (!element.IsEquiped && !PrefabSingleton<UIItemStoragePanel>.Instance.IsOpen)
                    {
                        //显示详细信息
                        PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.Open(CurSelectRole, element.ItemData,
                                                                                      true, element.IsEquiped);
                    }
                }
            }
        } 
        else if (element.IsTokenShow)
        {
            // Token cells show the tooltip for their ERoleExtraAttribute.
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open((ERoleExtraAttribute)element.TokenId, Trans_ItemDetail.position, Vector3.zero,
                                                              ETipAlignmentType.Center);
        }
    }
    /// <summary>
    /// 鼠标离开
    /// </summary>
    /// <param name="element"></param>
    private void _OnPointerExit(UIItemElement element)
    {
        // Closes the tooltip and the numeric detail panel, each only if it is open.
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        if (PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.Close();
        }
    }
    /// <summary>
    /// 鼠标左键点击其他区域触发
    /// 关闭弹窗，菜单，取消元素的框选显示
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerClick(BaseEventData data)
    {
        // Event handler for clicks elsewhere on the panel. It clears pop-ups and the selection on
        // every slot.
        _CloseAllPopupPanel();
        _SetAllItemElementsSelect(false);
    }
    /// <summary>
    /// 开始滚动
    /// </summary>
    /// <param name="data"></param>
    public void OnBeginDrag(BaseEventData data)
    {
        // Dragging the list closes pop-ups but does not recompute visibility. The drag and scroll
        // handlers below do that.
        _CloseAllPopupPanel();
    }
    /// <summary>
    /// 滚轮
    /// </summary>
    /// <param name="data"></param>
    public void OnScroll(BaseEventData data)
    {
        // Wheel scrolling both closes pop-ups and reruns the viewport culling.
        _CloseAllPopupPanel();
        _UpdateElementVisibleState();
    }
    /// <summary>
    /// 拖拽时触发
    /// </summary>
    /// <param name="data"></param>
    public void OnDrag(BaseEventData data)
    {
        // Each drag event also refreshes which bag cells are visible.
        _CloseAllPopupPanel();
        _UpdateElementVisibleState();
    }

    private void _CloseAllPopupPanel()
    {
        // Closes the tooltip, submenu, number input and numeric detail panels, each only if it is
        // open. Nearly every click, hover, scroll and filter path calls this.
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        }
        if (PrefabSingleton<UIInputNumPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIInputNumPanel>.Instance.Close();
        }

        if (PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.Close();
        }
    }
    /// <summary>
    /// 设置道具框选显示
    /// </summary>
    private void _SetAllItemElementsSelect(bool select)
    {
        // Weapon, equipment and bag slots are all set to the given selected state.
        if (_weaponElements != null)
        {
            _weaponElements.ForEach(o =>
            {
                o.SetElementSelected(select);
            });
        }
        if (_equipElements != null)
        {
            _equipElements.ForEach(o =>
            {
                o.SetElementSelected(select);
            });
        }
        if (_bagItemElements != null)
        {
            _bagItemElements.ForEach(o =>
            {
                o.SetElementSelected(select);
            });
        }
    }
    /// <summary>
    /// 计算显示区域，判断元素是否隐藏
    /// </summary>
    private void _UpdateElementVisibleState()
    {
        // Culling runs only when there are more than 42 cells. With the default 42 or fewer,
        // visibility is left as it is.
        if (_bagItemElements != null &&
            _bagItemElements.Count > DEFAULT_ITEM_ELEMENT_COUNT)
        {
            var scrol = Trans_ItemInfoScrollView.GetComponent<ScrollRect>();
            if (scrol == null) return;

            // Both rects are in world space, so overlap can be tested without converting between
            // canvases.
            Rect viewportRect = GetWorldRect(scrol.viewport);

            for (int i = 0; i < _bagItemElements.Count; ++i)
            {
                UIItemElement item = _bagItemElements[i];
                Rect itemRect = GetWorldRect(item.transform.GetComponent<RectTransform>());
                // A cell counts as visible if any part of it overlaps the viewport, so partly
                // scrolled cells stay shown.
                bool isVisible = itemRect.Overlaps(viewportRect);
                item.SetElementVisible(isVisible);
            }
        }
    }
    /// <summary>
    /// 计算RectTransform的世界空间区域
    /// </summary>
    /// <param name="rt"></param>
    /// <returns></returns>
    Rect GetWorldRect(RectTransform rt)
    {
        // GetWorldCorners fills the corners clockwise starting at bottom-left, so [0] is
        // bottom-left and [2] is top-right. Example: corners (10,20) and (110,70) give
        // Rect(10,20,100,50). Only these two corners are used, so the rect is exact only for
        // unrotated transforms.
        Vector3[] corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        var bottomLeft = corners[0];
        var topRight = corners[2];
        float width = topRight.x - bottomLeft.x;
        float height = topRight.y - bottomLeft.y;
        return new Rect(bottomLeft.x, bottomLeft.y, width, height);
    }
    #endregion

    private void Update()
    {
        //显示切换按钮
        bool showSwitch = false;
        // Runs every frame. The switch parent is shown when either arrow button is active, and
        // never in ChangeEquipInBattle mode.
        if (PanelMode != EItemManagementPanelMode.ChangeEquipInBattle)
        {
            if (Button_LT.gameObject.activeSelf || Button_RT.gameObject.activeSelf)
            {
                showSwitch = true;
            }
        }
        Trans_SwitchRole.gameObject.SetActive(showSwitch);
    }

    public void OpenMenuPanel()
    {
        // Does nothing when UIRoot disallows opening panels by key.
        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel)
        {
            return;
        }
        // A second press closes an already open module menu.
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
            return;
        }
        // The module menu opens for the scene hero on its item info page, whichever role this
        // panel currently shows.
        PrefabSingleton<UIModuleMenuPanel>.Instance.Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.ItemInfo);
    }
}
