/*
 * Builds and drives a character equipment panel. It lays out pooled item slots for a role's
 * weapons, worn equipment and bag contents, and turns clicks, hover, navigation selection and
 * drops on those slots into equip, unequip, swap and delete operations. Open places the
 * background, awaits the panel-open event and then rebuilds the worn slots and the bag grid. Each
 * operation that changes items awaits _UpdateEquipElements and then _UpdateCanEquipElements, and
 * raises a weapon-change event, so the slots match the role again. The _isInTriggerFunc flag is
 * set while an equip operation runs, and click, selection and submenu-close handlers return early
 * while it is set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[ResourceConfig("UI/Prefabs/UIChangeEquipPanel/UIChangeEquipPanel", false)]
[AsyncLoadEnable(false)]
public class UIChangeEquipPanel : PrefabSingleton<UIChangeEquipPanel>
{
	/// <summary>
	/// The new modifier hides the inherited member of the same name, so code that reads it through
	/// the base type sees a different field. Open sets this copy true; Initialize and Close set it
	/// false.
	/// </summary>
	public new bool IsOpen;
	/// <summary>
	/// Role whose slots are shown. Open sets it, and later equip, trait and charge checks read it.
	/// </summary>
	public BattleRole Role;
	[SerializeField] private Vector2 _itemTipOffset;

	/// <summary>
	/// Item chosen by the last left click, which the delete button acts on. Open clears it, as do a
	/// left click on a slot without an item and a finished delete.
	/// </summary>
	private MOD_Dynamic_Item _curSelectItem;
	/// <summary>
	/// Slot a long-press drag started from. _OnDropLongPressItem reads its item as the source and
	/// resets it after a completed drop.
	/// </summary>
	private UIItemElement _dragSourceElement;
	/// <summary>
	/// While true, hover tips are suppressed, delete does nothing and the long-press icon follows
	/// the pointer.
	/// </summary>
	private bool _isInChangeEquipState;
	/// <summary>
	/// Reentrancy guard, true while an async equip or unequip runs. The equip helpers reset it on
	/// both the normal path and the exception path.
	/// </summary>
	private bool _isInTriggerFunc;
	/// <summary>
	/// Slot that navigation selection last landed on. OnConfirmSelectElement opens the submenu for
	/// it.
	/// </summary>
	private UIItemElement _curSelectElement;

	/// <summary>
	/// Four weapon slots: index 0 and index 1 are usable, and index 2 and index 3 are locked.
	/// </summary>
	private List<UIItemElement> _weaponElements = new List<UIItemElement>();
	/// <summary>
	/// Six equipment slots: slot 0 holds the book, slot 1 holds the cloth and slots 2 to 5 hold the
	/// other worn items in list order.
	/// </summary>
	private List<UIItemElement> _equipElements = new List<UIItemElement>();
	/// <summary>
	/// Bag grid, recycled and reallocated on every refresh.
	/// </summary>
	private List<UIItemElement> _itemElements = new List<UIItemElement>();

	/// <summary>
	/// Minimum size of the bag grid. Larger bags grow it in rows of five.
	/// </summary>
	private const int DEFAULT_ITEM_ELEMENT_COUNT = 30;

	public FastPrefabPool Pool_ItemElement;
	public Transform Trans_Root;
	public Image Image_Mask;
	public Animator Anim_BG;
	public Transform Trans_WeaponElementRoot;
	public Transform Trans_EquipElementRoot;
	public Text Text_TitleText;
	public Transform Trans_ItemInfoScrollView;
	public Transform Trans_ItemInfoElementRoot;
	public Button Button_Delete;
	public Image Image_Trash;
	public Transform Trans_LongPressItem;
	public Image Image_LongPressIcon;
	public Transform Trans_CharacterInfoPos;
	public Transform Trans_BattlePos;

	protected override void Awake()
	{
		// Each lookup uses a fixed path under this object. If a child is renamed or moved in the
		// prefab, Find returns null and the chained GetComponent throws.
		Pool_ItemElement = gameObject.transform.Find("Pool_ItemElement").GetComponent<FastPrefabPool>();
		Trans_Root = gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
		Image_Mask = gameObject.transform.Find("Trans_Root/Image_Mask").GetComponent<Image>();
		Anim_BG = gameObject.transform.Find("Trans_Root/Anim_BG").GetComponent<Animator>();
		Trans_WeaponElementRoot = gameObject.transform.Find("Trans_Root/Anim_BG/WeaponContent/Trans_WeaponElementRoot").GetComponent<Transform>();
		Trans_EquipElementRoot = gameObject.transform.Find("Trans_Root/Anim_BG/EquipContent/Trans_EquipElementRoot").GetComponent<Transform>();
		Text_TitleText = gameObject.transform.Find("Trans_Root/Anim_BG/ItemInfoContent/Text_TitleText").GetComponent<Text>();
		Trans_ItemInfoScrollView = gameObject.transform.Find("Trans_Root/Anim_BG/ItemInfoContent/Trans_ItemInfoScrollView").GetComponent<Transform>();
		Trans_ItemInfoElementRoot = gameObject.transform.Find("Trans_Root/Anim_BG/ItemInfoContent/Trans_ItemInfoScrollView/Viewport/Trans_ItemInfoElementRoot").GetComponent<Transform>();
		Button_Delete = gameObject.transform.Find("Trans_Root/Anim_BG/Button_Delete").GetComponent<Button>();
		Image_Trash = gameObject.transform.Find("Trans_Root/Anim_BG/Button_Delete/Image_Trash").GetComponent<Image>();
		Trans_LongPressItem = gameObject.transform.Find("Trans_Root/Trans_LongPressItem").GetComponent<Transform>();
		Image_LongPressIcon = gameObject.transform.Find("Trans_Root/Trans_LongPressItem/Image_LongPressIcon").GetComponent<Image>();
		Trans_CharacterInfoPos = gameObject.transform.Find("Trans_Root/Trans_CharacterInfoPos").GetComponent<Transform>();
		Trans_BattlePos = gameObject.transform.Find("Trans_Root/Trans_BattlePos").GetComponent<Transform>();
		base.Awake();
	}

	protected override void Initialize()
	{
		IsOpen = false;
		// Weapon and equipment slots are allocated once here and reused across Open calls. Only
		// the bag grid is reallocated on each refresh.
		_InitCharacterItemElements();

		// Removing listeners first stops a repeated Initialize from stacking a second delete
		// handler.
		Button_Delete.onClick.RemoveAllListeners();
		Button_Delete.onClick.AddListener(() =>
		{
			PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
			// The returned task is not awaited, so the click handler returns while any confirm
			// dialog is still pending.
			_OnClickDeleteItemButton();
		});
		// Paired with the RemoveListener call in Uninitialize.
		Singleton<GameEventManager>.Instance.AddListener(EGameEvent_BattlePanelUIChange.SubMenuClose, UpdatePanelOnSubMenuClose);
	}

	protected override void Uninitialize()
	{
		// Returns every slot to the pool, including the fixed weapon and equipment slots.
		_ClearItemElements();
		Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_BattlePanelUIChange.SubMenuClose, UpdatePanelOnSubMenuClose);
	}

	/// <summary>
	/// Resets selection and drag state and places the background according to context. Listeners of
	/// the open event finish before the slots are filled, because that event is awaited.
	/// </summary>
	public async Task Open(BattleRole role, bool withMask)
	{
		IsOpen = true;
		_curSelectItem = null;
		_isInChangeEquipState = false;
		Role = role;
		_curSelectElement = null;

		// The module menu takes priority: if it is open during battle, the character-info position
		// still wins over the battle position.
		if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
		{
			Anim_BG.transform.localPosition = Trans_CharacterInfoPos.localPosition;
		}
		else if (BattleHelper.IsInBattle)
		{
			Anim_BG.transform.localPosition = Trans_BattlePos.localPosition;
		}
		else
		{
			Anim_BG.transform.localPosition = Vector3.zero;
		}

		Trans_LongPressItem.gameObject.SetActive(false);
		// The mask shows only when the caller asks for it. The long-press icon always starts
		// hidden.
		Image_Mask.gameObject.SetActive(withMask);
		Anim_BG.gameObject.SetActive(true);

		await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ChangeEquipPanelOpen, Role);
		await _ShowCharacterEquipMenu(role);
	}

	public void Close()
	{
		// Slots are not recycled here; they stay allocated for the next Open. The close event
		// below is raised without awaiting its task.
		IsOpen = false;
		_isInChangeEquipState = false;
		Image_Mask.gameObject.SetActive(false);
		Anim_BG.gameObject.SetActive(false);
		Trans_LongPressItem.gameObject.SetActive(false);
		_CloseAllPopupPanel();

		Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ChangeEquipPanelClose, Role);
	}

	private void _InitCharacterItemElements()
	{
		_weaponElements = new List<UIItemElement>();
		// Alloc can return null. In that case the slot is skipped and the list ends up shorter
		// than four, which shifts the positions later code indexes.
		for (int i = 0; i < 4; i++)
		{
			UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_WeaponElementRoot);
			if (element != null)
			{
				// Index 2 and index 3 are locked; index 0 and index 1 start empty with no
				// placeholder icon.
				if (i > 1)
				{
					element.SetLocked(true);
				}
				else
				{
					element.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
				}
				_weaponElements.Add(element);
			}
		}

		_equipElements = new List<UIItemElement>();
		// Six equipment slots, filled by position in _UpdateEquipElements.
		for (int i = 0; i < 6; i++)
		{
			UIItemElement element = Pool_ItemElement.Alloc<UIItemElement>(Trans_EquipElementRoot);
			if (element != null)
			{
				_equipElements.Add(element);
			}
		}

		_itemElements = new List<UIItemElement>();
	}

	private void _ClearItemElements()
	{
		_weaponElements.ForEach(o => { o.Clear(); Pool_ItemElement.Recycle(o.transform); });
		_weaponElements.Clear();
		_equipElements.ForEach(o => { o.Clear(); Pool_ItemElement.Recycle(o.transform); });
		_equipElements.Clear();
		_itemElements.ForEach(o => { o.Clear(); Pool_ItemElement.Recycle(o.transform); });
		_itemElements.Clear();
	}

	private async Task _ShowCharacterEquipMenu(BattleRole role)
	{
		if (role == null)
		{
			return;
		}

		// A rebuild drops the selection, so the delete button is hidden until the next left click.
		Button_Delete.gameObject.SetActive(false);

		// Worn slots are refreshed before the bag grid, then one more frame passes before the
		// method returns.
		await _UpdateEquipElements(role);

		await _UpdateCanEquipElements(role);

		// 延迟显示角色道具,防止与道具摆放到角色身上时的某个动画的层级问题
		await new WaitForEndOfFrame();
	}

	/// <summary>
	/// Resets every weapon and equipment slot to empty, with click handlers that only clear
	/// selection. It then waits a frame and binds the role's current weapons and equipment, with
	/// full click, hover and select handlers, to their fixed slots.
	/// </summary>
	private async Task _UpdateEquipElements(BattleRole role)
	{
		if (role == null)
		{
			return;
		}

		for (int i = 0; i < _weaponElements.Count; i++)
		{
			_weaponElements[i].Clear();
			_weaponElements[i].SetEmptyState(UIItemElement.EItemEmptyIconType.None);
			// Slots beyond the first two are locked again on every refresh, matching the layout
			// made in _InitCharacterItemElements.
			if (i > 1)
			{
				_weaponElements[i].SetLocked(true);
			}
			// On an empty slot, left and right clicks both only clear selection and close popups.
			_weaponElements[i].SetClickEventCallback(o => OnClickEmptyElement(o),
				o => OnClickEmptyElement(o));
		}

		_equipElements.ForEach(o =>
		{
			o.Clear();
			o.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
			o.SetClickEventCallback(a => OnClickEmptyElement(a),
				b => OnClickEmptyElement(b));
		});

		// 等待对应Element的ItemInfo消失
		await new WaitForEndOfFrame();

		// 将装备栏中道具与武器栏中道具绑定对应详细信息面板
		if (role.Data.Weapons != null && role.Data.Weapons.Count > 0)
		{
			// Weapon index 0 is the main hand. A two-handed weapon (IsNeedBoth) also fills slot 1,
			// and that slot is masked so it shows both hands are taken.
			if (role.Data.Weapons[0] != null)
			{
				MOD_Dynamic_Item item = role.Data.Weapons[0];
				_weaponElements[0].FreshData(role.Data.Weapons[0]);
				_weaponElements[0].SetItemEquiqShow();
				_weaponElements[0].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
				_weaponElements[0].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
				_weaponElements[0].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));

				// 双手武器同时显示在第二个武器栏中,第二栏设置为遮罩(用于显示双手武器占据两个武器栏)
				if (item.IsNeedBoth)
				{
					_weaponElements[1].FreshData(role.Data.Weapons[0]);
					_weaponElements[1].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
					_weaponElements[1].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
					_weaponElements[1].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
					_weaponElements[1].SetMasked(true);
				}
			}

			// 没有双手武器时
			if (role.Data.Weapons.Count == 2 && role.Data.Weapons[1] != null)
			{
				_weaponElements[1].FreshData(role.Data.Weapons[1]);
				_weaponElements[1].SetItemEquiqShow();
				_weaponElements[1].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
				_weaponElements[1].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
				_weaponElements[1].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
			}
		}

		if (role.Data.Equips.Count > 0)
		{
			List<MOD_Dynamic_Item> headerItems = new List<MOD_Dynamic_Item>();
			// The list is copied, so removing the book and cloth below leaves the role's own list
			// unchanged.
			List<MOD_Dynamic_Item> equips = new List<MOD_Dynamic_Item>(role.Data.Equips);

			// Find takes the first match. Example: equips [ring, book, amulet] puts the book in
			// slot 0, leaves slot 1 empty, and puts the ring in slot 2 and the amulet in slot 3.
			MOD_Dynamic_Item item = equips.Find(o => o.Config.Equip.EquipType.Equals(MOD.EEquipType.Book));
			if (item != null)
			{
				headerItems.Add(item);
				_equipElements[0].FreshData(item);
				_equipElements[0].SetItemEquiqShow();
				_equipElements[0].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
				_equipElements[0].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
				_equipElements[0].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
			}

			item = equips.Find(o => o.Config.Equip.EquipType.Equals(MOD.EEquipType.Cloth));
			if (item != null)
			{
				headerItems.Add(item);
				_equipElements[1].FreshData(item);
				_equipElements[1].SetItemEquiqShow();
				_equipElements[1].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
				_equipElements[1].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
				_equipElements[1].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
			}

			// The header items are removed from the copy so they are not shown a second time in
			// slots 2 onward.
			foreach (var headerItem in headerItems)
			{
				if (headerItem != null)
				{
					equips.Remove(headerItem);
				}
			}

			for (int i = 0; i < equips.Count; i++)
			{
				if (equips[i] != null)
				{
					_equipElements[i + 2].FreshData(equips[i]);
					_equipElements[i + 2].SetItemEquiqShow();
					_equipElements[i + 2].SetClickEventCallback(o => OnLeftClickEquip(o, true, false), o => OnRightClickEquip(o));
					_equipElements[i + 2].SetPointerEventCallBack(o => _OnPointerEnter(o), o => _OnPointerExit(o));
					_equipElements[i + 2].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
				}
			}
		}
	}

	/// <summary>
	/// Recycles the whole bag grid and collects weapons, then equipment, that are still in the bag.
	/// It then allocates a fresh grid of at least 30 slots and grows it in full rows of five.
	/// </summary>
	private async Task _UpdateCanEquipElements(BattleRole role)
	{
		if (role == null)
		{
			return;
		}

		_itemElements.ForEach(o =>
		{
			o.Clear();
			Pool_ItemElement.Recycle(o.transform);
		});
		_itemElements.Clear();

		List<MOD_Dynamic_Item> itemDatas = new List<MOD_Dynamic_Item>();
		List<MOD_Dynamic_Item> weaponItems = role.AllItem.FindAll(o => o.Config.ItemType == MOD.EItemType.Weapon && o.InState == EItemInState.InBag);
		List<MOD_Dynamic_Item> equipItems = role.AllItem.FindAll(o => o.Config.ItemType == MOD.EItemType.Equipe && o.InState == EItemInState.InBag);

		itemDatas.AddRange(weaponItems);
		itemDatas.AddRange(equipItems);

		if (itemDatas.Count > 0)
		{
			// Example: 37 items leave 7 over the default. 7 / 5 gives 1 row, and the remainder 2
			// adds one more, so there are 2 rows and 30 + 10 = 40 slots.
			if (itemDatas.Count > DEFAULT_ITEM_ELEMENT_COUNT)
			{
				int itemCount = itemDatas.Count - DEFAULT_ITEM_ELEMENT_COUNT;
				int lineCount = itemCount / 5;
				if (itemCount % 5 > 0) lineCount++;
				int totalElementCount = lineCount * 5 + DEFAULT_ITEM_ELEMENT_COUNT;
				for (int k = 0; k < totalElementCount; k++)
				{
					var o = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemInfoElementRoot);
					_itemElements.Add(o);
				}
			}
			else
			{
				for (int k = 0; k < DEFAULT_ITEM_ELEMENT_COUNT; k++)
				{
					var o = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemInfoElementRoot);
					_itemElements.Add(o);
				}
			}

			// Every slot starts empty with a click that clears selection. Slots that receive an
			// item get their handlers replaced in the loop below.
			_itemElements.ForEach(o =>
			{
				o.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
				o.SetScrollRect(Trans_ItemInfoScrollView.GetComponent<ScrollRect>());
				o.SetClickEventCallback(a => OnClickEmptyElement(a), b => OnClickEmptyElement(b));
			});

			// Weapons fill the grid before equipment because of the order they were added to
			// itemDatas.
			for (int i = 0; i < itemDatas.Count; i++)
			{
				_itemElements[i].FreshData(itemDatas[i]);
				_itemElements[i].SetClickEventCallback(o => OnLeftClickEquip(o, false, false), o => OnRightClickEquip(o));
				UnityAction<UIItemElement> pointerEnterCallback = o => { _OnPointerEnter(o); };
				UnityAction<UIItemElement> pointerExitCallback = o => { _OnPointerExit(o); };
				_itemElements[i].SetPointerEventCallBack(pointerEnterCallback, pointerExitCallback);
				_itemElements[i].SetScrollRect(Trans_ItemInfoScrollView.GetComponent<ScrollRect>());
				_itemElements[i].SetSelectEventCallBack(o => OnSelectElement(o), o => OnDeselectElement(o));
			}
		}
		else
		{
			// An empty bag still shows 30 empty slots. This branch sets no click callback on them.
			for (int i = 0; i < DEFAULT_ITEM_ELEMENT_COUNT; i++)
			{
				var o = Pool_ItemElement.Alloc<UIItemElement>(Trans_ItemInfoElementRoot);
				_itemElements.Add(o);
			}

			_itemElements.ForEach(o =>
			{
				o.SetEmptyState(UIItemElement.EItemEmptyIconType.None);
				o.SetScrollRect(Trans_ItemInfoScrollView.GetComponent<ScrollRect>());
			});
		}
	}

	// isEquip:当前位置的描述物品为Element是否为左侧人物装备道具栏的物品
	// firstSelect:当前选中的物品是否为焦点的第一项，因为如果ItemInfoElement并没有触发 OnPointerEnter时，之前的对应SubMenu对象会因为order比较低，无滚动条影响，无法关闭
	public void OnLeftClickEquip(UIItemElement element, bool isEquip, bool firstSelect)
	{
		// Popups close even when an operation is already running and the click is then ignored.
		_CloseAllPopupPanel();
		if (_isInTriggerFunc)
		{
			return;
		}

		if (element == null || element.ItemData == null)
		{
			_curSelectItem = null;
			return;
		}

		MOD_Dynamic_Item data = element.ItemData;
		PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

		_curSelectItem = data;

		_SetAllItemElementsSelect(false);
		UIItemElement selectElement = null;
		// The highlight goes to the first slot showing the same item, searching weapons, then
		// equipment, then the bag. For a two-handed weapon this is slot 0.
		selectElement = _weaponElements.Find(o => o.ItemData == data);
		if (selectElement == null)
		{
			selectElement = _equipElements.Find(o => o.ItemData == data);
			if (selectElement == null)
			{
				selectElement = _itemElements.Find(o => o.ItemData == data);
			}
		}
		if (selectElement != null)
		{
			selectElement.SetElementSelected(true, false);
		}

		// Items with the StoryProp or Mythical attribute cannot be deleted, and delete is hidden
		// during battle whatever the item.
		bool isActiveDelButton = true;
		if (element.ItemData.Config.ItemAttrValue != null)
		{
			if (element.ItemData.HaveAttr(EItemAttr.StoryProp) || element.ItemData.HaveAttr(EItemAttr.Mythical))
			{
				isActiveDelButton = false;
			}
		}

		bool needDelButton = isActiveDelButton && !BattleHelper.IsInBattle;
		Button_Delete.gameObject.SetActive(needDelButton);

		List<SubMenuSelectionViewData> subMenuSelectList = new List<SubMenuSelectionViewData>();

		if (isEquip)
		{
			MOD_Dynamic_Item item = element.ItemData;
			// Items marked IsCantDisboard get no unequip entry. With no entries, the submenu is
			// not opened at all.
			if (item.Config != null && !item.Config.IsCantDisboard)
			{
				SubMenuSelectionViewData selectionData = new SubMenuSelectionViewData
				{
					ButtonLocKey = "卸下",
					Callback = () => _UnEquipItem(item)
				};
				subMenuSelectList.Add(selectionData);
			}
		}
		else
		{
			if (element.ItemData != null)
			{
				MOD_Dynamic_Item item = element.ItemData;
				if (item.Config != null)
				{
					// 绝对零度状态下魔装装备不可用
					bool canEquip = true;
					// Mythical items are blocked while the role has the trait
					// GameConstants.STRAIGHT_TRAIT_ID in the Wake state.
					if (item.HaveAttr(EItemAttr.Mythical))
					{
						if (TraitHelper.HaveTrait(Role, GameConstants.STRAIGHT_TRAIT_ID))
						{
							if (TraitHelper.GetTraitData(Role, GameConstants.STRAIGHT_TRAIT_ID).CurrentState == ETraitState.Wake)
							{
								canEquip = false;
							}
						}
					}

					// Items that show a charge need a charge above zero to be offered for
					// equipping.
					if (item.IsShowCharge && item.GetCharge(Role.Data) <= 0)
					{
						canEquip = false;
					}

					if (canEquip)
					{
						if (item.Config.ItemType == MOD.EItemType.Equipe)
						{
							SubMenuSelectionViewData selectionData = new SubMenuSelectionViewData
							{
								ButtonLocKey = "装备-动词",
								Callback = () => _EquipItem(item)
							};
							subMenuSelectList.Add(selectionData);
						}
						else if (item.Config.ItemType == MOD.EItemType.Weapon && item.Config.Weapon != null)
						{
							// 单手武器可装备主手与副手
							if (!item.Config.Weapon.DoubleWeapon)
							{
								SubMenuSelectionViewData masterData = new SubMenuSelectionViewData
								{
									ButtonLocKey = "装备到主手",
									Callback = () => _EquipWeapon(item, true)
								};
								subMenuSelectList.Add(masterData);

								SubMenuSelectionViewData slaveData = new SubMenuSelectionViewData
								{
									ButtonLocKey = "装备到副手",
									Callback = () => _EquipWeapon(item, false)
								};
								subMenuSelectList.Add(slaveData);
							}
							// 双手武器可装备
							else
							{
								SubMenuSelectionViewData selectionData = new SubMenuSelectionViewData
								{
									ButtonLocKey = "装备-动词",
									Callback = () => _EquipWeapon(item, true)
								};
								subMenuSelectList.Add(selectionData);
							}
						}
					}
				}
			}
		}

		// The submenu opens only with at least one entry, anchored at the clicked slot's position.
		if (subMenuSelectList.Count > 0)
		{
			PrefabSingleton<UISubMenuPanel>.Instance.Open(subMenuSelectList, element.transform.position, ETipAlignmentType.RightBottom, firstSelect);
		}
	}

	/// <summary>
	/// The quick path: a bag item is equipped directly and a worn item is unequipped, then the
	/// slots refresh. Any exception resets _isInTriggerFunc and is logged instead of being
	/// rethrown.
	/// </summary>
	public async Task OnRightClickEquip(UIItemElement element)
	{
		if (_isInTriggerFunc)
		{
			return;
		}

		if (element == null || element.ItemData == null)
		{
			return;
		}

		try
		{
			_isInTriggerFunc = true;
			MOD_Dynamic_Item data = element.ItemData;
			PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

			// 绝对零度状态下魔装装备不可用
			bool canEquip = true;
			if (data.HaveAttr(EItemAttr.Mythical))
			{
				if (TraitHelper.HaveTrait(Role, GameConstants.STRAIGHT_TRAIT_ID))
				{
					if (TraitHelper.GetTraitData(Role, GameConstants.STRAIGHT_TRAIT_ID).CurrentState == ETraitState.Wake)
					{
						canEquip = false;
					}
				}
			}

			bool needShowBulletInsufficientTips = false;
			// Only bullet-using items show the insufficient-bullet popup. Other charged items at
			// zero are not equipped, and no message is shown.
			if (data.IsUseBullet || data.IsExitCharge)
			{
				if (data.GetCharge(Role.Data) <= 0)
				{
					canEquip = false;
				}

				// 属于使用子弹，反而道具不可用，说明子弹不足，需要显示子弹不足的提示文本
				if (data.IsUseBullet && !canEquip)
				{
					needShowBulletInsufficientTips = true;
				}
			}

			if (data.InState == EItemInState.InBag)
			{
				if (needShowBulletInsufficientTips)
				{
					await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("子弹不足提示");
				}
				else if (canEquip)
				{
					// Example: with a sword in slot 0 and a shield in slot 1, a dagger makes the
					// shield unequip, the sword move to slot 1 and the dagger go to slot 0.
					if (data.Config.ItemType == MOD.EItemType.Weapon)
					{
						if (Role.Data.Weapons != null && Role.Data.Weapons.Count > 0)
						{
							// 原本有双手武器时先去掉，再装备双手武器
							if (Role.Data.Weapons[0] != null && Role.Data.Weapons[0].IsNeedBoth)
							{
								await Role.Data.Weapons[0].UnEquipWeapon(Role);
							}

							// 双手武器装备到第一个格子
							if (data.IsNeedBoth)
							{
								// A two-handed weapon always goes to slot 0.
								await data.EquipWeapon(Role, 0);
							}
							// 原本无双手武器，则只装备到一把武器上
							else if (Role.Data.Weapons[0] == null)
							{
								await data.EquipWeapon(Role, 0);
							}
							else if (Role.Data.Weapons.Count == 2 && Role.Data.Weapons[1] == null)
							{
								await data.EquipWeapon(Role, 1);
							}
							// 将武器装备到第一个格子，原本第一个格子的武器移动到第二个格子，原本第二个武器被卸下
							else
							{
								MOD_Dynamic_Item firstItem = Role.Data.Weapons[0];
								if (Role.Data.Weapons.Count == 2)
								{
									await Role.Data.Weapons[1].UnEquipWeapon(Role);
								}
								await firstItem.UnEquipWeapon(Role);

								await firstItem.EquipWeapon(Role, 1);
								await data.EquipWeapon(Role, 0);
							}
						}
						else
						{
							// A role with a null or empty weapon list gets the weapon at slot 0.
							await data.EquipWeapon(Role, 0);
						}
					}
					else if (data.Config.ItemType == MOD.EItemType.Equipe)
					{
						await data.EquipItem(Role);
					}
				}
			}
			else if (data.InState == EItemInState.InHand)
			{
				await data.UnEquipWeapon(Role);
			}
			else if (data.InState == EItemInState.InEquip)
			{
				await data.UnEquipItem(Role);
			}

			// The refresh and the event run even when nothing changed, for example for a blocked
			// Mythical item.
			await _UpdateEquipElements(Role);
			await _UpdateCanEquipElements(Role);
			await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, Role);

			_CloseAllPopupPanel();
			_isInTriggerFunc = false;
		}
		catch (System.Exception ex)
		{
			_isInTriggerFunc = false;
			Debug.LogError("change equip exception:" + ex.Message);
		}
	}

	public void OnClickEmptyElement(UIItemElement element)
	{
		// Also used as the click handler of empty slots; the element argument is ignored.
		_curSelectElement = null;
		_CloseAllPopupPanel();
		_SetAllItemElementsSelect(false);
	}

	private void _SetAllItemElementsSelect(bool select)
	{
		// Each list is null-checked before it is used.
		if (_weaponElements != null)
		{
			_weaponElements.ForEach(o => o.SetElementSelected(select));
		}

		if (_equipElements != null)
		{
			_equipElements.ForEach(o => o.SetElementSelected(select));
		}

		if (_itemElements != null)
		{
			_itemElements.ForEach(o => o.SetElementSelected(select));
		}
	}

	// 点击删除按钮
	private async Task _OnClickDeleteItemButton()
	{
		// Nothing happens with no selected item or while in the drag state. A disassemblable item
		// whose result string is empty is left as it is.
		if (_isInChangeEquipState) return;
		if (_curSelectItem != null)
		{
			// A disassemblable item shows what it yields and is disassembled once that message
			// panel returns, without reading its state. Any other item needs a Yes in the confirm
			// panel before it is destroyed.
			if (_curSelectItem.CheckCanDisassemble())
			{
				string msg = _curSelectItem.GetItemDisassembleResultString();
				if (!string.IsNullOrEmpty(msg))
				{
					await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(
						Singleton<LocalizationHandler>.Instance.GetGlobalValue("拆解获得", "") + "\n" + msg);

					await _curSelectItem.DisassembleOrDestroy(Role);

					_curSelectItem = null;

					// The full rebuild also hides the delete button again.
					await _ShowCharacterEquipMenu(Role);
				}
			}
			else
			{
				await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("删除道具提示", "确定", "取消", null, null);
				if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
				{
					await _curSelectItem.DisassembleOrDestroy(Role);

					_curSelectItem = null;

					await _ShowCharacterEquipMenu(Role);
				}
			}
		}
	}

	/// <summary>
	/// Closes the shared detail tip and the submenu, each only if it is open.
	/// </summary>
	private void _CloseAllPopupPanel()
	{
		if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
		{
			PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
		}

		if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
		{
			PrefabSingleton<UISubMenuPanel>.Instance.Close();
		}
	}

	/// <summary>
	/// Submenu callback for equipment. It follows the same guard, refresh and event sequence as the
	/// right-click path.
	/// </summary>
	private async Task _EquipItem(MOD_Dynamic_Item item)
	{
		if (item == null)
		{
			return;
		}

		try
		{
			_isInTriggerFunc = true;

			await item.EquipItem(Role);
			await _UpdateEquipElements(Role);
			await _UpdateCanEquipElements(Role);
			await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, Role);

			_isInTriggerFunc = false;
		}
		catch (System.Exception ex)
		{
			_isInTriggerFunc = false;
			Debug.LogError("change equip exception:" + ex.Message);
		}
	}

	/// <summary>
	/// isMaster picks slot 0 (main hand) or slot 1 (off hand). At zero bullets it shows the hint
	/// and skips the equip, the refresh and the event.
	/// </summary>
	private async Task _EquipWeapon(MOD_Dynamic_Item item, bool isMaster)
	{
		if (item == null)
		{
			return;
		}

		try
		{
			_isInTriggerFunc = true;

			bool needShowBulletInsufficientTips = false;
			if (item.IsUseBullet && item.GetCharge(Role.Data) <= 0)
			{
				await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("子弹不足提示");
				needShowBulletInsufficientTips = true;
			}

			if (!needShowBulletInsufficientTips)
			{
				int index = isMaster ? 0 : 1;
				await item.EquipWeapon(Role, index);
				await _UpdateEquipElements(Role);
				await _UpdateCanEquipElements(Role);
				await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, Role);
			}

			_isInTriggerFunc = false;
		}
		catch (System.Exception ex)
		{
			_isInTriggerFunc = false;
			Debug.LogError("change equip exception:" + ex.Message);
		}
	}

	private async Task _UnEquipItem(MOD_Dynamic_Item item)
	{
		// Bag items are already unequipped, so the method returns before the guard is set.
		if (item == null || item.InState == EItemInState.InBag)
		{
			return;
		}

		try
		{
			_isInTriggerFunc = true;

			if (item.InState == EItemInState.InHand)
			{
				await item.UnEquipWeapon(Role);
			}
			else if (item.InState == EItemInState.InEquip)
			{
				await item.UnEquipItem(Role);
			}

			await _UpdateEquipElements(Role);
			await _UpdateCanEquipElements(Role);
			await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, Role);

			_isInTriggerFunc = false;
		}
		catch (System.Exception ex)
		{
			_isInTriggerFunc = false;
			Debug.LogError("change equip exception:" + ex.Message);
		}
	}

	/// <summary>
	/// Closes the submenu and the tip first, so only one popup is open at a time. Unless a drag is
	/// active or the slot has no item, it clears highlights, frames this slot and opens the tip
	/// with LeftCenter alignment at the slot's position.
	/// </summary>
	private void _OnPointerEnter(UIItemElement element)
	{
		if (PrefabSingleton<UISubMenuPanel>.Instance.IsOpen)
		{
			PrefabSingleton<UISubMenuPanel>.Instance.Close();
		}

		if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
		{
			PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
		}

		if (_isInChangeEquipState)
		{
			return;
		}

		if (element == null || element.ItemData == null)
		{
			return;
		}

		_SetAllItemElementsSelect(false);
		element.EnableFrame(true);

		PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, element.transform.position, new Vector3(-5f, 0, 0), ETipAlignmentType.LeftCenter, true);
	}

	private void _OnPointerExit(UIItemElement element)
	{
		// Removes this slot's frame and closes the tip if it is open.
		element.EnableFrame(false);
		if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
		{
			PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
		}
	}

	private void _OnDraggingLongPressItem(Vector3 position)
	{
		// Moves the icon only while the drag state flag is set.
		if (_isInChangeEquipState)
		{
			Trans_LongPressItem.position = position;
		}
	}

	/// <summary>
	/// Resolves a drop onto a slot. With an item at both ends it swaps according to the source and
	/// target states; with an empty target it acts on the slot group that was hit. Dropping an item
	/// on itself, or a drop with no source item, returns early and keeps the drag state.
	/// </summary>
	private async Task _OnDropLongPressItem(UIItemElement element)
	{
		// 检查是否拖拽到有效格子上
		if (element == null) return;

		if (_dragSourceElement != null && _dragSourceElement.ItemData != null)
		{
			MOD_Dynamic_Item sourceItem = _dragSourceElement.ItemData;
			MOD_Dynamic_Item targetItem = element.ItemData;

			if (sourceItem == targetItem)
			{
				return;
			}

			if (targetItem != null)
			{
				int index = 0;
				int targetIndex = 0;

				if (sourceItem.InState == EItemInState.InBag)
				{
					if (targetItem.InState == EItemInState.InHand)
					{
						if (sourceItem.Config.ItemType == MOD.EItemType.Weapon)
						{
							index = 0;
							// The last match wins. If the target is not found, the index stays 0.
							for (int i = 0; i < Role.Data.Weapons.Count; i++)
							{
								if (Role.Data.Weapons[i] == targetItem)
								{
									index = i;
								}
							}
							// The target is removed first, so its index is free when the source is
							// equipped there.
							await targetItem.UnEquipWeapon(Role);
							await sourceItem.EquipWeapon(Role, index);
						}
					}
					else if (targetItem.InState == EItemInState.InEquip)
					{
						if (sourceItem.Config.ItemType == MOD.EItemType.Equipe)
						{
							await targetItem.UnEquipItem(Role);
							await sourceItem.EquipItem(Role);
						}
					}
				}
				else if (sourceItem.InState == EItemInState.InHand)
				{
					// A held weapon dropped on a bag item is always unequipped. The bag item takes
					// its index only if that item is a weapon.
					if (targetItem.InState == EItemInState.InBag)
					{
						index = 0;
						for (int i = 0; i < Role.Data.Weapons.Count; i++)
						{
							if (Role.Data.Weapons[i] == sourceItem)
							{
								index = i;
							}
						}
						await sourceItem.UnEquipWeapon(Role);
						if (targetItem.Config.ItemType == MOD.EItemType.Weapon)
						{
							await targetItem.EquipWeapon(Role, index);
						}
					}
					else if (targetItem.InState == EItemInState.InHand)
					{
						// Both weapons are unequipped before either is re-equipped, so neither
						// index is occupied. Example: a source at 1 and a target at 0 end with the
						// source at 0 and the target at 1.
						index = 0;
						targetIndex = 0;
						for (int i = 0; i < Role.Data.Weapons.Count; i++)
						{
							if (Role.Data.Weapons[i] == sourceItem)
							{
								index = i;
							}
							else if (Role.Data.Weapons[i] == targetItem)
							{
								targetIndex = i;
							}
						}
						await sourceItem.UnEquipWeapon(Role);
						await targetItem.UnEquipWeapon(Role);
						await sourceItem.EquipWeapon(Role, targetIndex);
						await targetItem.EquipWeapon(Role, index);
					}
				}
				else if (sourceItem.InState == EItemInState.InEquip)
				{
					// A worn item dropped on a bag item is always unequipped. The bag item is
					// equipped only if it is equipment.
					if (targetItem.InState == EItemInState.InBag)
					{
						await sourceItem.UnEquipItem(Role);
						if (targetItem.Config.ItemType == MOD.EItemType.Equipe)
						{
							await targetItem.EquipItem(Role);
						}
					}
				}
			}
			else
			{
				// Empty target: the slot's group is found by reference comparison. A weapon on a
				// weapon slot goes to that slot's index, and equipment on an equipment slot is
				// re-equipped. Anything else held or worn is unequipped, which covers a drop onto
				// an empty bag slot.
				bool hasWeaponType = false;
				int weaponTypeIndex = 0;
				bool hasEquipType = false;
				for (int i = 0; i < _weaponElements.Count; i++)
				{
					if (_weaponElements[i] == element)
					{
						hasWeaponType = true;
						weaponTypeIndex = i;
						break;
					}
				}
				for (int i = 0; i < _equipElements.Count; i++)
				{
					if (_equipElements[i] == element)
					{
						hasEquipType = true;
						break;
					}
				}

				if (hasWeaponType && sourceItem.Config.ItemType == MOD.EItemType.Weapon)
				{
					if (sourceItem.InState == EItemInState.InHand)
					{
						await sourceItem.UnEquipWeapon(Role);
					}

					await sourceItem.EquipWeapon(Role, weaponTypeIndex);
				}
				else if (hasEquipType && sourceItem.Config.ItemType == MOD.EItemType.Equipe)
				{
					if (sourceItem.InState == EItemInState.InEquip)
					{
						await sourceItem.UnEquipItem(Role);
					}
					await sourceItem.EquipItem(Role);
				}
				else if (sourceItem.InState == EItemInState.InHand)
				{
					await sourceItem.UnEquipWeapon(Role);
				}
				else if (sourceItem.InState == EItemInState.InEquip)
				{
					await sourceItem.UnEquipItem(Role);
				}
			}

			await _UpdateEquipElements(Role);
			await _UpdateCanEquipElements(Role);
			await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.WeaponChange, Role);

			// Drag state is left only after a drop that reaches this point.
			_OnExitLongPress();
			_dragSourceElement = null;
		}
	}

	private void _OnExitLongPress()
	{
		Trans_LongPressItem.gameObject.SetActive(false);
		_isInChangeEquipState = false;
	}

	// EventSystem事件,场景上对应的Canvas中包含了EventTrigger组件
	public void OnPointerClick(BaseEventData data)
	{
		// A click on the panel background closes popups and clears every highlight.
		_CloseAllPopupPanel();
		_SetAllItemElementsSelect(false);
	}

	public void OnBeginDrag(BaseEventData data)
	{
		// Dragging or scrolling the bag clears only the bag highlights. Worn slots keep theirs.
		_CloseAllPopupPanel();
		if (_itemElements != null)
		{
			_itemElements.ForEach(o => o.SetElementSelected(false));
		}
	}

	public void OnScroll(BaseEventData data)
	{
		_CloseAllPopupPanel();
		if (_itemElements != null)
		{
			_itemElements.ForEach(o => o.SetElementSelected(false));
		}
	}

	public void OnDeleteButtonPointerEnter(BaseEventData data)
	{
		// Tilts the trash icon while the pointer is over the delete button; the exit handler
		// restores it.
		Image_Trash.transform.localRotation = Quaternion.Euler(0, 0, -15);
	}

	public void OnDeleteButtonPointerExit(BaseEventData data)
	{
		Image_Trash.transform.localRotation = Quaternion.Euler(0, 0, 0);
	}

	public void OnSelectElement(UIItemElement element)
	{
		// Navigation selection acts like hover: it records the slot and opens its tip. It is
		// ignored while an operation runs.
		if (element == null || _isInTriggerFunc)
		{
			return;
		}
		_SetAllItemElementsSelect(false);
		_curSelectElement = element;
		_OnPointerEnter(element);
	}

	public void OnDeselectElement(UIItemElement element)
	{
		if (element == null || _isInTriggerFunc)
		{
			return;
		}
		// Clears the recorded slot, removes its frame and closes the tip.
		_curSelectElement = null;
		_OnPointerExit(element);
	}

	public void OnConfirmSelectElement()
	{
		if (_isInTriggerFunc)
		{
			return;
		}

		if (_curSelectElement != null && _curSelectElement.ItemData != null)
		{
			// Anything not in the bag counts as worn, so the submenu offers unequip. firstSelect
			// is passed as true on this confirm path.
			bool isEquip = _curSelectElement.ItemData.InState == EItemInState.InBag ? false : true;
			OnLeftClickEquip(_curSelectElement, isEquip, true);
		}
	}

	public void OnClickEmptyBG()
	{
		if (_isInTriggerFunc)
		{
			return;
		}

		// Clears selection, then calls OnDeselect with null event data on every slot in all three
		// groups.
		OnClickEmptyElement(null);

		if (_weaponElements != null)
		{
			_weaponElements.ForEach(o => o.OnDeselect(null));
		}

		if (_equipElements != null)
		{
			_equipElements.ForEach(o => o.OnDeselect(null));
		}

		if (_itemElements != null)
		{
			_itemElements.ForEach(o => o.OnDeselect(null));
		}
	}

	/// <summary>
	/// Listener for the submenu-close event. Its parameters are unused, and it clears highlights
	/// unless an operation is running.
	/// </summary>
	public async Task UpdatePanelOnSubMenuClose(int eventId = 0, params object[] parms)
	{
		if (_isInTriggerFunc)
		{
			return;
		}

		_SetAllItemElementsSelect(false);
	}
}
