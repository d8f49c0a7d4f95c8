/*
 * Runs the item panel in two modes: browse, opened with a role, lists that role's bag items under
 * three category tabs with use and delete actions; select, opened with an item list and rules,
 * lets the player pick one or two items and reports the chosen button index through a callback.
 * _ShowItemMenu rebuilds the slot grid from pools and _OnClickItem rebuilds the button bar for the
 * clicked slot, each recycling what the previous build allocated. SelectElements holds the current
 * pick and is read by use, delete and throw. Open must come first, since it sets Role, the mode
 * flags and the callback.
 */
using Game;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIItemUsagePanel/UIItemUsagePanel", false)]
[AsyncLoadEnable(false)]
public class UIItemUsagePanel : PrefabSingleton<UIItemUsagePanel>
{
    /// <summary>
    /// Category tabs of browse mode. None is only a reset value: _OnClickFilterItemButton ignores
    /// it, and both Open methods set the current category to None so the next tab click is never
    /// treated as a repeat.
    /// </summary>
    public enum EItemFilterType
    {
        None = 0,
        Resource = 1,
        Clue = 2,
        Myth = 3,
    }

    public FastPrefabPool Pool_ButtonElement;
    public FastPrefabPool Pool_ItemElement;
    public Transform Trans_Root;
    public Transform Trans_Mask;
    public Transform Trans_Normal;
    public Image Image_BG;
    public Transform Trans_ItemSelectContent;
    public Text Text_NormalItemUsageTitle;
    public Transform Trans_FilterButton;
    public Button Button_Clue;
    public Text Text_ClueButton;
    public Button Button_Resource;
    public Text Text_ResourceButton;
    public Button Button_Myth;
    public Text Text_MythButton;
    public Transform Trans_ItemUsageScrollView;
    public Transform Trans_ItemElementRoot;
    public Text Text_ReorganizeItemCount;
    public Transform Trans_NormalBottomButton;
    public Button Button_Delete;
    public Image Image_Trash;
    public Transform Trans_Select;
    public Image Image_SelectItemBG;
    public Text Text_SelectItemInfo;
    public Transform Trans_ItemSelectScroll;
    public Transform Trans_ItemSelectRoot;
    public Transform Trans_SelectBottomButton;
    public Transform Trans_Title;
    public Text Text_SelectSkillName;
    public Transform Trans_CharacterInfoPos;


    #region Public
    /// <summary>
    /// Role whose bag, weapons and equipment the panel reads; browse mode takes it from Open,
    /// select mode from BattleHelper.BattleHeroInfo. When null, category lists come back empty and
    /// no item is marked as equipped.
    /// </summary>
    public BattleRole Role;
    public bool IsOpen = false;

    /// <summary>
    /// Mode switch: true shows the select grid and bottom bar, false the browse grid. _OnClickItem
    /// and _AllocItemUsageButton read this field, not a parameter, so it must be set before any
    /// item is clicked.
    /// </summary>
    public bool IsSelectItem = false;

    /// <summary>
    /// When set, the buttons generated for a clicked item are replaced by one enabled use button
    /// wired to _OnClickItemUsageButtonElement.
    /// </summary>
    public bool IsSkillConsume = false;

    /// <summary>
    /// Throw mode: buttons come from the item's throw config instead of its use configs, labels
    /// switch to the throw keys, and merely selecting a slot already builds its buttons.
    /// </summary>
    public bool IsThrowItem = false;

    /// <summary>
    /// When set, a clicked item gets one use button that invokes the callback with its index and
    /// then closes the panel; it also suppresses the disabled placeholder button and wins over
    /// IsSkillConsume because it is applied last.
    /// </summary>
    public bool IsNoCost = false;

    /// <summary>
    /// Currently chosen slots. Browse mode and single-pick select mode keep at most one entry;
    /// two-pick select mode toggles entries in and out. Use, delete and throw confirmation all act
    /// on this list.
    /// </summary>
    public List<UIItemElement> SelectElements = new List<UIItemElement>();

    /// <summary>
    /// Selection rules handed in by Open. Its count picks the select behaviour: one entry means a
    /// single pick whose Targets filter the buttons, two entries mean a pick of two items told
    /// apart by DamageAttr. Browse mode sets an empty list.
    /// </summary>
    private List<ItemSelectData> _selectList = new List<ItemSelectData>(); 
    #endregion

    #region Private
    private EItemFilterType _curFilterType = EItemFilterType.None;

    /// <summary>
    /// Receives the chosen button's index. When non-null, button clicks go here instead of running
    /// the item's own use config.
    /// </summary>
    private UnityAction<int> _buttonClickCallback = null;

    /// <summary>
    /// Slots allocated for the browse grid, in display order; slot i shows items[i] of the list
    /// last passed to _ShowItemMenu.
    /// </summary>
    private List<UIItemElement> _normalItemElements = new List<UIItemElement>();

    /// <summary>
    /// Slots allocated for the select grid, kept apart from the browse slots so each grid can be
    /// recycled on its own.
    /// </summary>
    private List<UIItemElement> _selectItemElements = new List<UIItemElement>();

    /// <summary>
    /// Action buttons currently shown under either grid. Every rebuild recycles them through
    /// _ClearButtonElements first, and OnConfirmThrowItem fires the first one.
    /// </summary>
    private List<UIItemUsageButtonElement> _buttonElements = new List<UIItemUsageButtonElement>();

    [SerializeField]
    private Color _buttonSelectColor;

    [SerializeField]
    private Color _buttonDeselectColor;

    /// <summary>
    /// Shift applied to the detail tooltip relative to the hovered slot's position.
    /// </summary>
    private Vector3 _itemDetailOffset = new Vector3(-5, 0, 0);

    /// <summary>
    /// Minimum slot counts: browse shows 35 slots in 7 columns (five rows), select a single row of
    /// 6; extra items add whole rows.
    /// </summary>
    private const int DEFAULT_NORMAL_ITEM_ELEMENT_COUNT = 35;

    private const int DEFAULT_SELECT_ITEM_ELEMENT_COUNT = 6;

    private const int DEFAULT_NORMAL_ITEM_COLUMN_COUNT = 7;

    private const int DEFAULT_SELECT_ITEM_COLUMN_COUNT = 6;

    private const float SELECT_ITEM_SIZEDELTA_OFFSET_Y = 85f;

    /// <summary>
    /// Bounds for the select scroll height in _AdjustSelectItemSizeDelta, so it never collapses
    /// below 40 or grows past 90.
    /// </summary>
    private const float MIN_SCROLL_HEIGHT = 40;

    private const float MAX_SCROLL_HEIGHT = 90f;

    private const float WITH_BUTTON_SCROLL_HEIGHT = 154f;

    private const float WITHOUT_BUTTON_SCROLL_HEIGHT = 169f; 
    #endregion


    #region Unity回调
    /// <summary>
    /// Each listener list is emptied before adding, so calling this again never stacks duplicate
    /// handlers. Every button plays the same click sound before acting. It also subscribes to the
    /// sub-menu close event so that a closing sub-menu clears the selection; Uninitialize removes
    /// that subscription.
    /// </summary>
    protected override void Initialize()
    {
        IsOpen = false;

        SelectElements = new List<UIItemElement>();

        _normalItemElements = new List<UIItemElement>();

        _selectItemElements = new List<UIItemElement>();

        _buttonElements = new List<UIItemUsageButtonElement>();

        //物品分类按钮
        Button_Resource.onClick.RemoveAllListeners();
        Button_Resource.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            _OnClickFilterItemButton(EItemFilterType.Resource);
        });

        Button_Clue.onClick.RemoveAllListeners();
        Button_Clue.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            _OnClickFilterItemButton(EItemFilterType.Clue);
        });

        Button_Myth.onClick.RemoveAllListeners();
        Button_Myth.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            _OnClickFilterItemButton(EItemFilterType.Myth);
        });

        //删除道具按钮
        Button_Delete.onClick.RemoveAllListeners();
        Button_Delete.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            _OnClickDeleteItemButton();
        });

        Singleton<GameEventManager>.Instance.AddListener< EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.SubMenuClose, UpdatePanelOnSubMenuClose);
    }

    protected override void Uninitialize()
    {
        _ClearNormalItemElements();

        _ClearSelectItemElements();

        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.SubMenuClose, UpdatePanelOnSubMenuClose);
    }

    protected override void Awake()
    {
        // Each reference is resolved by a fixed child path under the panel root; if a child is
        // renamed or moved in the prefab, Find returns null and the GetComponent call throws. The
        // two grid roots sit under Viewport children and are the parents the pools allocate slots
        // into.
        Pool_ButtonElement = base.gameObject.transform.Find("Pool_ButtonElement").GetComponent<FastPrefabPool>();
        Pool_ItemElement = base.gameObject.transform.Find("Pool_ItemElement").GetComponent<FastPrefabPool>();
        Trans_Root = base.gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_Mask = base.gameObject.transform.Find("Trans_Root/Trans_Mask").GetComponent<Transform>();
        Trans_Normal = base.gameObject.transform.Find("Trans_Root/Trans_Normal").GetComponent<Transform>();
        Image_BG = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG").GetComponent<Image>();
        Trans_ItemSelectContent = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent").GetComponent<Transform>();
        Text_NormalItemUsageTitle = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Text_NormalItemUsageTitle").GetComponent<Text>();
        Trans_FilterButton = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton").GetComponent<Transform>();
        Button_Clue = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Clue").GetComponent<Button>();
        Text_ClueButton = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Clue/Text_ClueButton").GetComponent<Text>();
        Button_Resource = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Resource").GetComponent<Button>();
        Text_ResourceButton = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Resource/Text_ResourceButton").GetComponent<Text>();
        Button_Myth = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Myth").GetComponent<Button>();
        Text_MythButton = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_FilterButton/Button_Myth/Text_MythButton").GetComponent<Text>();
        Trans_ItemUsageScrollView = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_ItemUsageScrollView").GetComponent<Transform>();
        Trans_ItemElementRoot = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_ItemUsageScrollView/Viewport/Trans_ItemElementRoot").GetComponent<Transform>();
        Text_ReorganizeItemCount = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Text_ReorganizeItemCount").GetComponent<Text>();
        Trans_NormalBottomButton = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Trans_ItemSelectContent/Trans_NormalBottomButton").GetComponent<Transform>();
        Button_Delete = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Button_Delete").GetComponent<Button>();
        Image_Trash = base.gameObject.transform.Find("Trans_Root/Trans_Normal/Image_BG/Button_Delete/Image_Trash").GetComponent<Image>();
        Trans_Select = base.gameObject.transform.Find("Trans_Root/Trans_Select").GetComponent<Transform>();
        Image_SelectItemBG = base.gameObject.transform.Find("Trans_Root/Trans_Select/Image_SelectItemBG").GetComponent<Image>();
        Text_SelectItemInfo = base.gameObject.transform.Find("Trans_Root/Trans_Select/Image_SelectItemBG/Text_SelectItemInfo").GetComponent<Text>();
        Trans_ItemSelectScroll = base.gameObject.transform.Find("Trans_Root/Trans_Select/Image_SelectItemBG/Trans_ItemSelectScroll").GetComponent<Transform>();
        Trans_ItemSelectRoot = base.gameObject.transform.Find("Trans_Root/Trans_Select/Image_SelectItemBG/Trans_ItemSelectScroll/Viewport/Trans_ItemSelectRoot").GetComponent<Transform>();
        Trans_SelectBottomButton = base.gameObject.transform.Find("Trans_Root/Trans_Select/Image_SelectItemBG/Trans_SelectBottomButton").GetComponent<Transform>();
        Trans_Title = base.gameObject.transform.Find("Trans_Root/Trans_Select/Trans_Title").GetComponent<Transform>();
        Text_SelectSkillName = base.gameObject.transform.Find("Trans_Root/Trans_Select/Trans_Title/Text_SelectSkillName").GetComponent<Text>();
        Trans_CharacterInfoPos = base.gameObject.transform.Find("Trans_Root/Trans_CharacterInfoPos").GetComponent<Transform>();

        // The base Awake runs only after all references above are assigned.
        base.Awake();
    }
    #endregion

    #region OpenAndClose
    //物品栏都显示
    public async Task Open(List<MOD_Dynamic_Item> items, List<ItemSelectData> selectData, UnityAction<int> callback, bool isSelectItem, bool isSkillConsume = false, bool isThrowItem = false, bool isNoCost = false)
    {
        // Select-mode entry. The flags and callback are stored first because the slot and button
        // callbacks built later read them. Unlike Open(role), this path does not register with
        // UIRoot, and it hides the category tabs so only the supplied items are shown.
        IsOpen = true;

        Role = BattleHelper.BattleHeroInfo;

        SelectElements.Clear();

        IsSkillConsume = isSkillConsume;

        IsThrowItem = isThrowItem;

        IsNoCost = isNoCost;

        _selectList = selectData;

        IsSelectItem = isSelectItem;

        _curFilterType = EItemFilterType.None;

        _buttonClickCallback = callback;

        // The remaining-uses text shows only outside select mode; ShowReorganizeItemCount can turn
        // it on afterwards.
        Text_ReorganizeItemCount.gameObject.SetActive(!isSelectItem);

        // The hint line starts visible only for two-pick rules; _UpdateMenuBySelectType later
        // fills or hides it.
        Text_SelectItemInfo.gameObject.SetActive(_selectList.Count > 1);

        Trans_FilterButton.gameObject.SetActive(false);

        //如果角色面板开着就不显示mask
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            // With the module menu open, the mask is hidden and the browse frame moves to the
            // anchor beside the character info; otherwise the mask covers the screen and the frame
            // sits at the origin.
            Trans_Mask.gameObject.SetActive(false);
            Trans_Normal.localPosition = Trans_CharacterInfoPos.localPosition;
        }
        else
        {
            Trans_Mask.gameObject.SetActive(true);
            Trans_Normal.localPosition = Vector3.zero;
        }

        if (!isSelectItem)
        {
            GameHelper.SetLocalization(Text_NormalItemUsageTitle, "可 使 用 道 具");
        }

        // Background variant 0 is forced on every select-mode open, as is a height of 154 for the
        // browse scroll view.
        UIImageSwitch bgSwitch = Image_BG.GetComponent<UIImageSwitch>();
        bgSwitch.SetImage(0);

        var tempScrollSizeDelta = Trans_ItemUsageScrollView.GetComponent<RectTransform>();
        tempScrollSizeDelta.sizeDelta = new Vector2(tempScrollSizeDelta.sizeDelta.x, 154);

        //道具界面打开后会开启一些收集界面，如果没关闭的话会导致玩家使用按键关闭整个界面。
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen);

        // The open event is awaited before the grid is built, so its listeners can close
        // collection panels first; the frames are shown only after _ShowItemMenu finishes.
        await _ShowItemMenu(items, isSelectItem);

        Trans_Normal.gameObject.SetActive(!isSelectItem);
        Trans_Select.gameObject.SetActive(isSelectItem);
    }

    //打开道具界面
    public async Task Open(BattleRole role)
    {
        // Browse-mode entry. All special flags are cleared and the callback dropped, so button
        // clicks run the item's own use config. The panel registers with UIRoot, which Close
        // undoes.
        IsSkillConsume = false;
        IsThrowItem = false;
        IsNoCost = false;
        IsOpen = true;

        Role = role;

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        SelectElements.Clear();

        //如果角色面板开着就不显示mask
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            Trans_Normal.localPosition = Trans_CharacterInfoPos.localPosition;
            Trans_Mask.gameObject.SetActive(false);
        }
        else
        {
            Trans_Mask.gameObject.SetActive(true);
            Trans_Normal.localPosition = Vector3.zero;
        }

        _selectList = new List<ItemSelectData>();

        IsSelectItem = false;

        _curFilterType = EItemFilterType.None;

        _buttonClickCallback = null;

        Text_ReorganizeItemCount.gameObject.SetActive(false);

        // Tabs are visible here; the grid itself is built by the Clue tab click at the end, which
        // passes the repeat guard because _curFilterType was just reset to None.
        Trans_FilterButton.gameObject.SetActive(true);
        Trans_Normal.gameObject.SetActive(true);
        Trans_Select.gameObject.SetActive(false);

        //道具界面打开后会开启一些收集界面，如果没关闭的话会导致玩家使用按键关闭整个界面。
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen);

        // Clue is the default category on every browse open.
        await _OnClickFilterItemButton(EItemFilterType.Clue);
    }

    //关闭道具界面
    public void Close()
    {
        // Tears down both modes: hides all frames, returns every slot to the pool, closes the
        // tooltip if it is open and announces the close.
        IsOpen = false;

        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);

        Trans_Normal.gameObject.SetActive(false);
        Trans_Select.gameObject.SetActive(false);
        Trans_Mask.gameObject.SetActive(false);

        _ClearNormalItemElements();
        _ClearSelectItemElements();

        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            _CloseItemDetailPanel();
        }
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ItemUsagePanelClose);
    }

    //按ESC关闭面板
    public void OnKeyDownEscape()
    {
        Close();
    }

    public void ShowReorganizeItemCount(int count)
    {
        // A negative count leaves the text as it was, including hidden.
        if (count >= 0)
        {
            GameHelper.SetLocalization(Text_ReorganizeItemCount, "可使用次数提示", count.ToString());
            Text_ReorganizeItemCount.gameObject.SetActive(true);
        }
    }

    public void ShowItemSelectInfoInBattle(LocalizationKeyData titleKey)
    {
        // The title bar hides when the key's input text is null or empty; the text is assigned
        // either way.
        Trans_Title.gameObject.SetActive(!string.IsNullOrEmpty(titleKey.InputText));

        GameHelper.SetLocalization(Text_SelectSkillName, titleKey);
    }
    #endregion

    #region 物品

    //清除道具元素
    private void _ClearNormalItemElements()
    {
        // Each slot is cleared before going back to the pool, so a reused slot starts without the
        // previous item's data; the list is emptied afterwards since the pool now holds the
        // objects.
        _normalItemElements.ForEach(o =>
        {
            o.Clear();
            Pool_ItemElement.Recycle(o.transform);
        });
        _normalItemElements.Clear();
    }

    //清除道具元素
    private void _ClearSelectItemElements()
    {
        _selectItemElements.ForEach(o =>
        {
            o.Clear();
            Pool_ItemElement.Recycle(o.transform);
        });
        _selectItemElements.Clear();
    }

    //清除按钮元素
    private void _ClearButtonElements()
    {
        // Buttons are reset and recycled the same way; this runs at the start of every menu build
        // and every item click so buttons never pile up.
        _buttonElements.ForEach(o =>
        {
            o.Reset();
            Pool_ButtonElement.Recycle(o.transform);
        });

        _buttonElements.Clear();
    }

    //检查道具是否是装备
    private bool _CheckItemEquip(MOD_Dynamic_Item dynamicItem)
    {
        // No role means nothing counts as equipped. Otherwise the item is compared with == against
        // each weapon, then each equip slot, and the first match returns true.
        if (Role == null)
        {
            return false;
        }

        var weapons = Role.Data.Weapons;
        for (var i = 0; i < weapons.Count; ++i)
        {
            if (weapons[i] == dynamicItem)
            {
                return true;
            }
        }

        var equips = Role.Data.Equips;
        for (var i = 0; i < equips.Count; ++i)
        {
            if (equips[i] == dynamicItem)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 点击过滤道具类型按钮
    /// </summary>
    /// <param name="type"></param>
    private async Task _OnClickFilterItemButton(EItemFilterType type)
    {
        // 如果是无类型或者点击的是当前分类则不处理
        if (type == EItemFilterType.None || type == _curFilterType)
        {
            // A repeat click on the active tab does nothing, which is why callers that need a
            // forced refresh reset _curFilterType to None first.
            return;
        }

        _curFilterType = type;
        // Image variant 1 and black text mark the active tab; the other two get variant 0 and
        // white text.
        Button_Resource.GetComponent<UIImageSwitch>().SetImage(type == EItemFilterType.Resource ? 1 : 0);
        Button_Clue.GetComponent<UIImageSwitch>().SetImage(type == EItemFilterType.Clue ? 1 : 0);
        Button_Myth.GetComponent<UIImageSwitch>().SetImage(type == EItemFilterType.Myth ? 1 : 0);
        Text_ResourceButton.color = type == EItemFilterType.Resource ? Color.black : Color.white;
        Text_ClueButton.color = type == EItemFilterType.Clue ? Color.black : Color.white;
        Text_MythButton.color = type == EItemFilterType.Myth ? Color.black : Color.white;
        Trans_NormalBottomButton.gameObject.SetActive(true);

        switch (type)
        {
            case EItemFilterType.Resource:
                GameHelper.SetLocalization(Text_NormalItemUsageTitle, "资 源 物 品");
                break;
            case EItemFilterType.Clue:
                GameHelper.SetLocalization(Text_NormalItemUsageTitle, "线 索 道 具");
                break;
            case EItemFilterType.Myth:
                GameHelper.SetLocalization(Text_NormalItemUsageTitle, "重 要 物 件");
                break;

        }

        // The old selection refers to slots about to be recycled, so it is dropped before the grid
        // is rebuilt.
        SelectElements.Clear();
        List<MOD_Dynamic_Item> filterItems = _GetFilterItems(type);
        await _ShowItemMenu(filterItems, false);

    }
    //获取筛选后的物品
    private List<MOD_Dynamic_Item> _GetFilterItems(EItemFilterType type)
    {
        List<MOD_Dynamic_Item> filterItems = new List<MOD_Dynamic_Item>();
        // Only bag items are listed. Resource takes items with neither StoryProp nor Mythical that
        // also pass CheckCanShowInMap; Clue takes StoryProp and Myth takes Mythical, so an item
        // with both attributes appears under both of those tabs. A null role or None yields an
        // empty list.
        if (Role != null)
        {
            switch (type)
            {
                case EItemFilterType.Resource:
                    filterItems = Role.AllItem.FindAll(o => !o.HaveAttr(EItemAttr.StoryProp) && !o.HaveAttr(EItemAttr.Mythical) && o.InState == EItemInState.InBag && o.CheckCanShowInMap());
                    break;
                case EItemFilterType.Clue:
                    filterItems = Role.AllItem.FindAll(o => o.HaveAttr(EItemAttr.StoryProp) && o.InState == EItemInState.InBag);
                    break;
                case EItemFilterType.Myth:
                    filterItems = Role.AllItem.FindAll(o => o.HaveAttr(EItemAttr.Mythical) && o.InState == EItemInState.InBag);
                    break;
            }
        }
        return filterItems;
    }

    /// <summary>
    /// 显示详细道具界面
    /// </summary>
    /// <param name="items"> 物品数据 </param>
    /// <param name="isSelectItem"> 展示使用按钮还是按钮+物品框 </param>
    private async Task _ShowItemMenu(List<MOD_Dynamic_Item> items, bool isSelectItem)
    {
        // 清楚已创建的物品元素，然后重置为无
        if (isSelectItem)
        {
            // Only the grid being rebuilt is recycled; the other mode's slots are left in place.
            _ClearSelectItemElements();
        }
        else
        {
            _ClearNormalItemElements();
        }

        _ClearButtonElements();

        // Delete stays hidden until a deletable item is clicked in browse mode.
        Button_Delete.gameObject.SetActive(false);

        var itemCount = 0;

        var itemColumnCount = 0;

        Transform elementRoot = null;

        var elementList = new List<UIItemElement>();

        Transform elementScroll = null;

        // The mode picks grid size, column count, content parent, slot list and scroll view;
        // elementList refers to the field's own list, so slots added below are tracked for later
        // recycling.
        if (isSelectItem)
        {
            itemCount = DEFAULT_SELECT_ITEM_ELEMENT_COUNT;
            itemColumnCount = DEFAULT_SELECT_ITEM_COLUMN_COUNT;
            elementRoot = Trans_ItemSelectRoot;
            elementList = _selectItemElements;
            elementScroll = Trans_ItemSelectScroll;
        }
        else
        {
            itemCount = DEFAULT_NORMAL_ITEM_ELEMENT_COUNT;
            itemColumnCount = DEFAULT_NORMAL_ITEM_COLUMN_COUNT;
            elementRoot = Trans_ItemElementRoot;
            elementList = _normalItemElements;
            elementScroll = Trans_ItemUsageScrollView;
        }

        if (items.Count > 0)
        {
            // Slot count is the minimum grid plus enough whole rows for the overflow. Example in
            // browse mode with 40 items: diff = 40 - 35 = 5, row = 5 / 7 = 0, the remainder 5
            // raises row to 1, total = 1 * 7 + 35 = 42, so the last row is partly empty. In select
            // mode 8 items give diff 2, one row, total 12.
            if (items.Count > itemCount)
            {
                int diff = items.Count - itemCount;
                int row = diff / itemColumnCount;
                if (diff % itemColumnCount > 0)
                {
                    row++;
                }
                int total = row * itemColumnCount + itemCount;
                for (int i = 0; i < total; i++)
                {
                    UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(elementRoot);
                    elementList.Add(element);
                }
            }
            else
            {
                for (int i = 0; i < itemCount; i++)
                {
                    UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(elementRoot);
                    elementList.Add(element);
                }
            }

            // Every slot is first set up as an empty cell whose click clears the selection; slots
            // that receive an item below get their callbacks replaced.
            elementList.ForEach(o =>
            {
                o.SetEmptyState(UIItemElement.EItemEmptyIconType.None);

                o.SetScrollRect(elementScroll.GetComponent<ScrollRect>());

                o.SetClickEventCallback(a =>
                {
                    OnClickEmptyBG();
                });
            });

            // Hover moves the highlight frame to one slot and opens its tooltip; leaving clears
            // that frame and closes the tooltip.
            UnityAction<UIItemElement> itemElementHoverCallback = o =>
            {
                elementList.ForEach(a => a.EnableFrame(false));
                o.EnableFrame(true);
                _ShowItemDetailPanel(o);
            };

            UnityAction<UIItemElement> itemElementCancelHoverCallack = o =>
            {
                o.EnableFrame(false);
                _CloseItemDetailPanel();
            };

            // A pointer click on an item opens its actions as a sub-menu.
            UnityAction<UIItemElement> itemElementClickCallback = o =>
            {
                _OnClickItem(o, true, false);
            };

            // Select, unlike hover, also records the slot as the only selection; in throw mode it
            // immediately builds the throw buttons without opening a sub-menu.
            UnityAction<UIItemElement> itemElementSelectCallback = o =>
            {
                elementList.ForEach(a => a.EnableFrame(false));
                o.EnableFrame(true);
                _ShowItemDetailPanel(o);
                SelectElements.Clear();
                SelectElements.Add(o);
                if (IsThrowItem)
                {
                    _OnClickItem(o, false, false);
                }
            };

            UnityAction<UIItemElement> itemElementCancelSelectCallback = o =>
            {
                o.EnableFrame(false);
                _CloseItemDetailPanel();
            };

            // Items fill slots by index; total is never below items.Count in either branch above,
            // so elementList[i] always exists.
            for (int i = 0; i < items.Count; i++)
            {
                elementList[i].FreshData(items[i]);

                // Items that the role currently wields or wears get the equipped marker.
                if (_CheckItemEquip(items[i]))
                {
                    elementList[i].SetItemEquiqShow();
                }

                #region 设置Element类部分属性
                elementList[i].SetScrollRect(elementScroll.GetComponent<ScrollRect>());
                elementList[i].SetPointerEventCallBack(itemElementHoverCallback, itemElementCancelHoverCallack);
                elementList[i].SetClickEventCallback(itemElementClickCallback);
                elementList[i].SetSelectEventCallBack(itemElementSelectCallback, itemElementCancelSelectCallback);
                #endregion
            }
        }
        else
        {
            // An empty item list still gets the minimum grid of empty cells.
            for (int i = 0; i < itemCount; i++)
            {
                UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(elementRoot);
                elementList.Add(element);
            }

            elementList.ForEach(o =>
            {
                o.SetEmptyState(UIItemElement.EItemEmptyIconType.None);

                o.SetScrollRect(elementScroll.GetComponent<ScrollRect>());

                o.SetClickEventCallback(a =>
                {
                    OnClickEmptyBG();
                });
            });
        }

        Transform buttonRoot = null;
        // The button bar follows the IsSelectItem field set by Open, while the grid above follows
        // the parameter; on the category path both are false.
        if (IsSelectItem)
        {
            buttonRoot = Trans_SelectBottomButton;
        }
        else
        {
            buttonRoot = Trans_NormalBottomButton;
        }

        //创建使用按钮
        UIItemUsageButtonElement useButton = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(buttonRoot);
        // The initial button is a disabled placeholder with no click handler, so nothing can be
        // used until an item is clicked and _OnClickItem rebuilds the bar. In select mode the
        // label follows the rule count: one rule gets the use key, two get the consume key.
        string useButtonText = "";
        //创建使用按钮
        if (isSelectItem)
        {
            if (_selectList.Count == 1)
            {
                useButtonText = "使 用";
            }
            else if (_selectList.Count == 2)
            {
                useButtonText = "消 耗";
            }
        }
        else
        {
            useButtonText = "使 用";
        }
        useButton.SetElement(0, useButtonText, null);
        useButton.SetSelectState(false);
        useButton.SetEnableState(false);
        _buttonElements.Add(useButton);

        // Only select mode resizes its scroll to the content and, for two-pick rules, writes the
        // opening hint.
        if (isSelectItem)
        {
            //调整物品ScrollView高度匹配物品列表
            await _AdjustSelectItemSizeDelta();

            //刷新选择按钮
            _UpdateMenuBySelectType(elementList);
        }
    }

    /// <summary>
    /// 点击道具框,并显示是否显示详细描述
    /// </summary>
    private async Task _OnClickItem(UIItemElement element, bool showSubMenu, bool firstSelect)
    {
        // Empty cells carry no ItemData and are ignored here. Any open sub-menu is closed and the
        // button bar is emptied before new buttons are built for this item.
        if (element == null || element.ItemData == null)
        {
            return;
        }

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        }

        _ClearButtonElements();

        //选择物品
        if (IsSelectItem)
        {
            // Single-pick select: the clicked slot becomes the only selection and the buttons are
            // filtered by the first rule's Targets.
            if (_selectList.Count == 1)
            {
                //设置选中状态
                for (int i = 0; i < _selectItemElements.Count; i++)
                {
                    if (_selectItemElements[i] == element)
                    {
                        SelectElements.Clear();
                        _selectItemElements[i].SetElementSelected(true);
                        SelectElements.Add(_selectItemElements[i]);
                    }
                    else
                    {
                        _selectItemElements[i].SetElementSelected(false);
                    }
                }

                //创建使用道具按钮
                await _AllocItemUsageButton(element, _selectList[0].Targets, false, false);
            }
            else if (_selectList.Count == 2)
            {
                // Two-pick select: a click toggles the slot in or out of the selection, masks and
                // hints are recalculated, and one consume button is added, enabled only when the
                // selection count equals the rule count of two.
                if (SelectElements.Contains(element))
                {
                    SelectElements.Remove(element);
                }
                else
                {
                    SelectElements.Add(element);
                }

                _UpdateMenuBySelectType(_selectItemElements);

                UIItemUsageButtonElement button = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(Trans_SelectBottomButton);
                string text = "消 耗";
                button.SetElement(0, text, o => _OnClickItemUsageButtonElement(o));
                button.EnablePointerEvent(true);
                button.SetEnableState(SelectElements.Count == _selectList.Count);
                _buttonElements.Add(button);
            }
        }
        //使用物品
        else
        {
            //设置选中状态
            for (int i = 0; i < _normalItemElements.Count; i++)
            {
                // Browse mode: the clicked slot becomes the only selection and all others are
                // unmarked.
                if (_normalItemElements[i] == element)
                {
                    SelectElements.Clear();
                    _normalItemElements[i].SetElementSelected(true);
                    SelectElements.Add(_normalItemElements[i]);
                }
                else
                {
                    _normalItemElements[i].SetElementSelected(false);
                }
            }

            //创建使用道具按钮
            var targetFilter = new List<ETargetSelect>()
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
                ETargetSelect.Fixed
            };
            // Browse mode accepts these thirteen target types, so a use config whose TargetSelect
            // is outside the list gets no button.
            await _AllocItemUsageButton(element, targetFilter, showSubMenu, firstSelect);

            // Deletion is offered only out of battle and only for items that are neither StoryProp
            // nor Mythical.
            bool isUseable = element.ItemData != null && !element.ItemData.HaveAttr(EItemAttr.StoryProp) && !element.ItemData.HaveAttr(EItemAttr.Mythical);
            //当前物品是否可以删除
            bool isDeletable = BattleHelper.IsInBattle ? false : isUseable;

            Button_Delete.gameObject.SetActive(isDeletable);

        }
    }

    /// <summary>
    /// 创建物品使用按钮
    /// </summary>
    private async Task _AllocItemUsageButton(UIItemElement element, List<ETargetSelect> targetFilter, bool showSubMenu, bool firstSelect)
    {
        // Builds the bar in stages: a button per matching config, then either a fallback or
        // enabling of those buttons, then the skill-consume and no-cost overrides, and finally a
        // sub-menu mirror when asked.
        if (element == null || element.ItemData == null)
        {
            return;
        }

        var item = element.ItemData;

        Transform parent;

        if (IsSelectItem)
        {
            parent = Trans_SelectBottomButton;
        }
        else
        {
            parent = Trans_NormalBottomButton;
        }

        //子菜单button
        List<SubMenuSelectionViewData> subMenuElements = new List<SubMenuSelectionViewData>();

        // Throw mode considers only the single throw config and only for items with CanThrow;
        // otherwise each use config is tried, with its list position as the button index.
        if (IsThrowItem)
        {
            if (item.HaveAttr(EItemAttr.CanThrow) && item.Config.ThrowConfigData != null)
            {
                await _GenerateButtonElement(parent, item, 0, item.Config.ThrowConfigData, targetFilter);
            }
        }
        else
        {
            if (item.Config.ConfigData != null)
            {
                for (int i = 0; i < item.Config.ConfigData.Count; i++)
                {
                    var data = item.Config.ConfigData[i];
                    await _GenerateButtonElement(parent, item, i, data, targetFilter);
                }
            }
        }

        // If no config produced a button and no-cost mode is off, a disabled placeholder keeps the
        // bar from being empty; otherwise every generated button is enabled and accepts pointer
        // input.
        if (_buttonElements.Count == 0 && !IsNoCost)
        {
            //创建不显示按钮
            UIItemUsageButtonElement button = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(parent);

            string text = "使 用";

            button.SetElement(0, text, null);
            button.SetSelectState(false);
            button.SetEnableState(false);
            _buttonElements.Add(button);
        }
        else
        {
            _buttonElements.ForEach(o =>
            {
                o.SetEnableState(true);
                o.EnablePointerEvent(true);
            });
        }

        // These overrides discard whatever was built above. With both flags set, the no-cost
        // button replaces the skill-consume one because it is applied last; its index 0 is what
        // the callback receives.
        if (IsSkillConsume)
        {
            _ClearButtonElements();
            UIItemUsageButtonElement button = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(parent);
            string text = "使 用";

            button.SetElement(0, text, o => _OnClickItemUsageButtonElement(o));

            button.SetEnableState(true);
            _buttonElements.Add(button);
        }

        if (IsNoCost)
        {
            _ClearButtonElements();
            UIItemUsageButtonElement button = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(parent);
            string text = "使 用";

            button.SetElement(0, text, o =>
            {
                _buttonClickCallback?.Invoke(o.Index);
                Close();
            });

            button.SetEnableState(true);
            _buttonElements.Add(button);
        }

        // Pointer clicks and OnConfirmUsageItem in browse mode mirror each button into a sub-menu
        // entry at the slot's position, carrying the label key, arguments and the button's own
        // click handler. An entry built from the placeholder does nothing when chosen because that
        // handler is null.
        if (!IsSelectItem && showSubMenu)
        {
            //创建子菜单按钮
            _buttonElements.ForEach(o =>
            {
                SubMenuSelectionViewData buttonData = new SubMenuSelectionViewData()
                {
                    ButtonLocKey = o.LocKey,
                    Params = o.LocArgs,
                    Callback = () =>
                    {
                        o.ClickCallback?.Invoke(o);
                    }
                };

                subMenuElements.Add(buttonData);
            });

            //显示子菜单
            if (subMenuElements.Count > 0)
            {
                //显示子菜单时关闭详细面板
                _CloseItemDetailPanel();
                // firstSelect is passed through unchanged; only OnConfirmUsageItem sets it true.
                PrefabSingleton<UISubMenuPanel>.Instance.Open(subMenuElements, element.transform.position, ETipAlignmentType.RightBottom, firstSelect);
            }
        }
    }
    /// <summary>
    /// Adds one button for a config only when five checks all pass: LimitType allows the context
    /// (Battle or All in battle, Explore or All outside), TargetSelect is in targetFilter, every
    /// UsageCheck is reached for the item and Role, the role filter leaves at least one candidate,
    /// and eating is allowed for an Eat config. Example: an Eat config with LimitType All is
    /// skipped outside battle when the scene hero's IsCanFood is false.
    /// </summary>
    private async Task _GenerateButtonElement(Transform parent, MOD_Dynamic_Item item, int index, MOD.ItemInfoData configData, List<ETargetSelect> targetFilter)
    {
        var isMatchBattle = false;
        if (BattleHelper.IsInBattle)
        {
            isMatchBattle = configData.LimitType == MOD.ItemInfoData.EUseLimit.Battle
                || configData.LimitType == MOD.ItemInfoData.EUseLimit.All;
        }
        else
        {
            isMatchBattle = configData.LimitType == MOD.ItemInfoData.EUseLimit.Explore
                || configData.LimitType == MOD.ItemInfoData.EUseLimit.All;
        }

        bool isMatchTargetSelect = false;
        // A null filter rejects every config.
        if (targetFilter != null)
        {
            isMatchTargetSelect = targetFilter.Contains(configData.TargetSelect);
        }

        bool isMatchUsageCheck = true;
        if (configData.UsageCheck != null && configData.UsageCheck.Count > 0)
        {
            for (int i = 0; i < configData.UsageCheck.Count; i++)
            {
                if (!configData.UsageCheck[i].IsReach(item, Role))
                {
                    isMatchUsageCheck = false;
                    break;
                }
            }
        }

        bool isMatchTargetFilter = true;
        // The candidate pool is allies plus current-wave enemies in battle, or the main and backup
        // teams outside; only whether the result is empty matters here, and FilterResult stays
        // stored on the config.
        if (configData.TargetFilter != null && configData.TargetFilter.RoleFilter.Count > 0)
        {
            List<BattleRole> filterRoleList = new List<BattleRole>();
            if (BattleHelper.IsInBattle)
            {
                filterRoleList.AddRange(BattleHelper.FightContent.Allies);
                filterRoleList.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            else
            {
                filterRoleList.AddRange(BattleHelper.GetHeroTeamRoleList());
                filterRoleList.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
            }
            configData.TargetFilter.Filter(Role, filterRoleList);
            if (configData.TargetFilter.FilterResult.Count == 0)
            {
                isMatchTargetFilter = false;
            }
        }

        //当前角色是否允许吃东西
        bool isCanFoodState = true;
        // IsCanFood is read from the battle hero in battle and from the scene hero outside; only
        // Eat configs are blocked by it.
        if (!(BattleHelper.IsInBattle ? BattleHelper.BattleHeroData.SystemAttribute.IsCanFood.Value: BattleHelper.SceneHeroData.SystemAttribute.IsCanFood.Value) && configData.UseTag == MOD.EItemUseTag.Eat)
        {
            isCanFoodState = false;
        }

        if (isMatchBattle && isMatchTargetSelect && isMatchUsageCheck && isMatchTargetFilter && isCanFoodState)
        {
            var text = "";
            object effectKey = null;
            // Configs tied to an explore skill get the skill label keys and pass that skill's
            // localization key as an extra argument; others get the throw, eat or plain use key,
            // in that order of precedence.
            if (configData.ExploreSkill != GamePlayEvent.EExploreSkill.None)
            {
                if (IsThrowItem)
                {
                    text = "技能投掷";
                }
                else
                {
                    text = "技能使用";
                }
                effectKey = BattleHelper.GetLocalizationKeyData(configData.ExploreSkill);
            }
            else
            {
                if (IsThrowItem)
                {
                    text = "投掷";
                }
                else if (configData.UseTag == MOD.EItemUseTag.Eat)
                {
                    text = "食 用";
                }
                else
                {
                    text = "使 用";
                }
            }

            //创建使用道具按钮
            UIItemUsageButtonElement button = Pool_ButtonElement.Alloc<UIItemUsageButtonElement>(parent);
            button.SetElement(index, text, o => _OnClickItemUsageButtonElement(o), effectKey);
            _buttonElements.Add(button);
        }
        // The layout is rebuilt and a frame awaited after every config, whether or not a button
        // was added, so each call costs at least one frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(parent.GetComponent<RectTransform>());
        await new WaitForEndOfFrame();
    }

    /// <summary>
    /// 点击创建的道具使用按钮首先会从回调中寻找，其次才是从配置中找，否则就只是一个展示
    /// </summary>
    private async Task _OnClickItemUsageButtonElement(UIItemUsageButtonElement element)
    {
        // A stored callback always takes priority and receives the button index. Without one, the
        // item's config at that index is used, but only out of battle with exactly one selected
        // item, and Role is the only target. An index outside ConfigData matches no entry, so
        // nothing happens.
        if (element == null)
        {
            return;
        }

        if (_buttonClickCallback != null)
        {
            _buttonClickCallback(element.Index);
        }
        else if (!BattleHelper.IsInBattle)
        {
            if (SelectElements != null && SelectElements.Count == 1)
            {
                MOD_Dynamic_Item item = SelectElements[0].ItemData;
                if (item != null)
                {
                    bool itemEffected = false;

                    for (int i = 0; i < item.Config.ConfigData.Count; i++)
                    {
                        if (i == element.Index)
                        {
                            itemEffected = true;
                            await item.Config.ConfigData[i].Use(item, Role, new List<BattleRole>() { Role });

                            break;
                        }
                    }

                    if (itemEffected)
                    {
                        //物品使用后重新读取并刷新界面，保持原有分类
                        EItemFilterType cacheFilterType = _curFilterType;
                        // Resetting the category to None lets the same tab pass the repeat-click
                        // guard, so the grid reloads the bag after the item may have been
                        // consumed.
                        _curFilterType = EItemFilterType.None;
                        await _OnClickFilterItemButton(cacheFilterType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 删除物品按钮
    /// </summary>
    private async Task _OnClickDeleteItemButton()
    {
        // Acts only on a single selected item. A disassemblable item is processed after awaiting a
        // message that shows its yield string, with no cancel choice; an empty yield string skips
        // it entirely. Other items need an explicit Yes in the confirmation. Both paths rebuild
        // the current category's grid.
        if (SelectElements != null && SelectElements.Count == 1)
        {
            MOD_Dynamic_Item item = SelectElements[0].ItemData;
            if (item != null)
            {
                // 判断是否可分解
                if (item.CheckCanDisassemble())
                {
                    string resultTitle = item.GetItemDisassembleResultString();
                    if (!string.IsNullOrEmpty(resultTitle))
                    {
                        await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(Singleton<LocalizationHandler>.Instance.GetGlobalValue("拆解获得", "") + "\n" + resultTitle);
                        await item.DisassembleOrDestroy(Role);
                        SelectElements.Clear();
                        List<MOD_Dynamic_Item> filterItems = _GetFilterItems(_curFilterType);
                        await _ShowItemMenu(filterItems, false);
                    }
                }
                else
                {
                    await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("删除道具提示", "确定", "取消", null, null, true, true, true, "");
                    if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
                    {
                        await item.DisassembleOrDestroy(Role);
                        SelectElements.Clear();
                        List<MOD_Dynamic_Item> filterItems = _GetFilterItems(_curFilterType);
                        await _ShowItemMenu(filterItems, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击物品列表外空白处
    /// </summary>
    public void OnClickEmptyBG()
    {
        // Shared reset for empty-cell clicks and sub-menu close: closes the sub-menu, unmarks and
        // forgets every selected slot, and hides the tooltip.
        if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        }

        if (SelectElements != null && SelectElements.Count > 0)
        {
            SelectElements.ForEach(o =>
            {
                o.SetElementSelected(false);
            });

            SelectElements.Clear();
        }

        _CloseItemDetailPanel();
    }

    //在选中物品界面点击选中物品然后确认使用,使用第一个使用按钮
    public void OnConfirmUsageItem()
    {
        // Confirm path for browse mode: runs the same handling as a pointer click on the selected
        // slot, with firstSelect set to true.
        if (!IsSelectItem && SelectElements != null && SelectElements.Count == 1)
        {
            _OnClickItem(SelectElements[0], true, true);
        }
    }

    //删除按钮移入
    public void OnDeleteButtonPointerEnter(BaseEventData data)
    {
        // Tilts the trash icon 15 degrees while hovered; the exit handler restores zero rotation.
        Image_Trash.transform.localRotation = Quaternion.Euler(0, 0, -15);
    }

    //删除按钮移出
    public void OnDeleteButtonPointerExit(BaseEventData data)
    {
        Image_Trash.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    #endregion

    //子菜单关闭后取消选中
    public async Task UpdatePanelOnSubMenuClose(int eventId = 0, params object[] parms)
    {
        // Matches the listener registered in Initialize; the event id and parameters are ignored
        // and the selection is cleared.
        OnClickEmptyBG();
    }

    #region 投掷
    public void OnConfirmThrowItem()
    {
        // Fires the first button in the bar, only in throw mode and only once something is
        // selected and a button exists.
        if (IsThrowItem && SelectElements.Count > 0 && _buttonElements.Count > 0)
        {
            _OnClickItemUsageButtonElement(_buttonElements[0]);
        }
    }
    #endregion

    #region UISelect
    //调整物品scroll匹配选中物品列表数量
    private async Task _AdjustSelectItemSizeDelta()
    {
        //加载物品需要一帧时间
        await new WaitForEndOfFrame();

        // The first frame wait lets the newly allocated slots size their content root. Its height
        // is then clamped: a root of 120 gives 90, one of 20 gives 40. The second wait lets the
        // resized scroll settle before the caller continues.
        float height = Mathf.Clamp(Trans_ItemSelectRoot.GetComponent<RectTransform>().sizeDelta.y, MIN_SCROLL_HEIGHT, MAX_SCROLL_HEIGHT);

        Trans_ItemSelectScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(Trans_ItemSelectScroll.GetComponent<RectTransform>().sizeDelta.x, height);
        await new WaitForEndOfFrame();
    }

    //根据选择条件刷新选项
    private void _UpdateMenuBySelectType(List<UIItemElement> allElements)
    {
        // Only two-pick rules use masks and hints here, with three states by selection count.
        // Every slot is unmarked and unmasked first, then the matching state reapplies them.
        if (allElements == null || allElements.Count == 0 || _selectList.Count != 2)
        {
            return;
        }

        allElements.ForEach(o => o.SetElementSelected(false));
        allElements.ForEach(o => o.SetMasked(false));

        // Nothing picked: the hint names both rules' damage attributes, leaving a default key for
        // a rule whose DamageAttr is None.
        if (SelectElements.Count == 0)
        {
            LocalizationKeyData firstDamageAttrKey = new LocalizationKeyData();

            LocalizationKeyData secondDamageAttrKey = new LocalizationKeyData();

            for (int i = 0; i < _selectList.Count; ++i)
            {
                var data = _selectList[i];
                if (i == 0)
                {
                    if (data.DamageAttr != EDamageAttr.None)
                    {
                        firstDamageAttrKey = BattleHelper.GetLocalizationKey(_selectList[i].DamageAttr);
                    }
                }
                else
                {
                    if (data.DamageAttr != EDamageAttr.None)
                    {
                        secondDamageAttrKey = BattleHelper.GetLocalizationKey(_selectList[i].DamageAttr);
                    }
                }
            }

            Text_SelectItemInfo.gameObject.SetActive(true);
            GameHelper.SetLocalization(Text_SelectItemInfo, "使用组合道具提示", firstDamageAttrKey, secondDamageAttrKey);
        }
        else if (SelectElements.Count == 1)
        {
            // One picked: each rule with a damage attribute is sorted by whether the picked item
            // has it, matches to firstMatchData and misses to secondMatchData, a later rule
            // overwriting an earlier one. Example with rules for attributes A and B and a picked
            // item having A: first is A, second is B, every other slot with A is masked so the
            // second pick must differ, and the hint asks for B.
            SelectElements[0].SetElementSelected(true);

            ItemSelectData firstMatchData = null;

            ItemSelectData secondMatchData = null;

            for (int i = 0; i < _selectList.Count; i++)
            {
                var filterData = _selectList[i];

                if (filterData.DamageAttr != EDamageAttr.None)
                {
                    if (SelectElements[0].ItemData.HaveWeaponDamageAttr(_selectList[i].DamageAttr))
                    {
                        firstMatchData = filterData;
                    }
                    else
                    {
                        secondMatchData = filterData;
                    }
                }
            }

            for (int i = 0; i < allElements.Count; i++)
            {
                if (SelectElements[0] != allElements[i])
                {
                    MOD_Dynamic_Item item = allElements[i].ItemData;

                    if (item != null && firstMatchData != null && firstMatchData.DamageAttr != EDamageAttr.None && item.HaveWeaponDamageAttr(firstMatchData.DamageAttr))
                    {
                        allElements[i].SetMasked(true);
                    }
                }
            }

            if (secondMatchData != null)
            {
                Text_SelectItemInfo.gameObject.SetActive(true);
                if (secondMatchData.DamageAttr != EDamageAttr.None)
                {
                    GameHelper.SetLocalization(Text_SelectItemInfo, "选择道具提示", BattleHelper.GetLocalizationKey(secondMatchData.DamageAttr));
                }
            }
        }
        else if (SelectElements.Count == 2)
        {
            // Two picked: the pair stays marked, every other slot is masked, and the hint is
            // hidden.
            for (int i = 0; i < allElements.Count; i++)
            {
                if (SelectElements.Contains(allElements[i]))
                {
                    allElements[i].SetElementSelected(true);
                }
                else
                {
                    allElements[i].SetMasked(true);
                }
            }

            Text_SelectItemInfo.gameObject.SetActive(false);
        }
    }

    #endregion

    //显示详细面板
    private void _ShowItemDetailPanel(UIItemElement element)
    {
        // Any previous tooltip is closed first, so at most one is shown, and nothing opens while
        // the panel is closed. Item data takes precedence over gold, and gold over bullets.
        _CloseItemDetailPanel();
        if (element == null || !IsOpen)
        {
            return;
        }

        if (element.ItemData != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, element.transform.position, _itemDetailOffset, ETipAlignmentType.LeftCenter, true);
        }
        else if (element.GoldData != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(ERoleExtraAttribute.Gold, element.transform.position, _itemDetailOffset, ETipAlignmentType.Center, true);
        }
        else if (element.BulletCount > 0)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(ERoleExtraAttribute.Bullet, element.transform.position, _itemDetailOffset, ETipAlignmentType.Center, true);
        }
        else
        {
            Debug.Log("无显示道具数据");
        }
    }

    //隐藏详细面板
    private void _CloseItemDetailPanel()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }
}
