/*
 * Binds the item management panel's scene objects to typed fields for the rest of the partial
 * class. Every field is NonSerialized, so the prefab stores none of them. The overridden Awake
 * fills each one by looking up a fixed child path under this object with transform.Find and taking
 * the named component, then calls the base Awake last. The four pools sit directly under the root;
 * every visual reference lives below Anim_Root, which the panel's open and close logic turns on
 * and off. All other methods read these fields and assume Awake has already run.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public partial class UIItemManagementPanel
{		
	/// <summary>
	/// FoldoutGroup gathers every reference under one Odin inspector foldout, and the pools show an
	/// empty label. Because of NonSerialized, a value dragged in through the inspector is not
	/// saved, so Awake is the only source of these references at runtime.
	/// </summary>
	[NonSerialized, FoldoutGroup("组件"), LabelText("")]
	public FastPrefabPool Pool_ItemElement;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("")]
	public FastPrefabPool Pool_RoleAttrElement;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("")]
	public FastPrefabPool Pool_BuffElement;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("")]
	public FastPrefabPool Pool_FilterElement;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Anim_Root")]
	public Animator Anim_Root;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("ImageMask")]
	public Image Image_Mask;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemInfo")]
	public Transform Trans_ItemInfo;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_Equip")]
	public Transform Trans_Equip;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_WeaponElementRoot")]
	public Transform Trans_WeaponElementRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_SpecialEquipElementRoot")]
	public Transform Trans_SpecialEquipElementRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_NormalEquipElementRoot")]
	public Transform Trans_NormalEquipElementRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_NormalUsageTitle")]
	public Image Image_NormalUsageTitle;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_BattleUsageTitle")]
	public Image Image_BattleUsageTitle;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Text_TitleText")]
	public Text Text_TitleText;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Text_BattleUsageTip")]
	public Text Text_BattleUsageTip;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemFilter")]
	public Transform Trans_ItemFilter;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_FilterBG")]
	public Image Image_FilterBG;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Text_FilterName")]
	public Text Text_FilterName;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_SwitchType")]
	public Transform Trans_SwitchType;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_ShowFilterList")]
	public Button Button_ShowFilterList;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_ShowFilterList_Down")]
	public Image Image_ShowFilterList_Down;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_ShowFilterList_Right")]
	public Image Image_ShowFilterList_Right;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("ScrollView_FilterList")]
	public ScrollRect ScrollView_FilterList;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_FilterListBG")]
	public Image Image_FilterListBG;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemInfoScrollView")]
	public Transform Trans_ItemInfoScrollView;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemElementRoot")]
	public Transform Trans_ItemElementRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_CharacterInfo")]
	public Transform Trans_CharacterInfo;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_RoleWithIcon")]
	public Transform Trans_RoleWithIcon;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_Icon_Mask")]
	public Image Image_Icon_Mask;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_Icon")]
	public Image Image_Icon;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Image_Icon_Default")]
	public Image Image_Icon_Default;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Text_Role_Name_withicon")]
	public Text Text_Role_Name_withicon;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Text_Role_Career_withicon")]
	public Text Text_Role_Career_withicon;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_BuffRoot")]
	public Transform Trans_BuffRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_SwitchRole")]
	public Transform Trans_SwitchRole;
	
	/// <summary>
	/// Previous and next role buttons. Update hides their Trans_SwitchRole parent whenever both are
	/// inactive, and always hides it in ChangeEquipInBattle mode.
	/// </summary>
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_LT")]
	public Button Button_LT;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_RT")]
	public Button Button_RT;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_RoleInfo")]
	public Transform Trans_RoleInfo;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemDetail")]
	public Transform Trans_ItemDetail;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("ScrollView_ItemInfo")]
	public ScrollRect ScrollView_ItemInfo;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Trans_ItemDetailInfoRoot")]
	public Transform Trans_ItemDetailInfoRoot;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_FilterMask")]
	public Button Button_FilterMask;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_Close")]
	public Button Button_Close;
	
	[NonSerialized, FoldoutGroup("组件"), LabelText("Button_Menu")]
	public Button Button_Menu;
	
	protected override void Awake()
	{
		// Each lookup uses a literal path relative to this object. If a child in the prefab is
		// renamed or moved, Find returns null and the chained GetComponent throws, which stops
		// Awake before base.Awake is reached.
		Pool_ItemElement = this.gameObject.transform.Find("Pool_ItemElement").GetComponent<FastPrefabPool>();
		Pool_RoleAttrElement = this.gameObject.transform.Find("Pool_RoleAttrElement").GetComponent<FastPrefabPool>();
		Pool_BuffElement = this.gameObject.transform.Find("Pool_BuffElement").GetComponent<FastPrefabPool>();
		Pool_FilterElement = this.gameObject.transform.Find("Pool_FilterElement").GetComponent<FastPrefabPool>();
		Anim_Root = this.gameObject.transform.Find("Anim_Root").GetComponent<Animator>();
		// All remaining paths start at Anim_Root. They still resolve while Anim_Root is inactive,
		// because Transform.Find also returns inactive children.
		Image_Mask = this.gameObject.transform.Find("Anim_Root/Image_Mask").GetComponent<Image>();
		Trans_ItemInfo = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo").GetComponent<Transform>();
		Trans_Equip = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/Trans_Equip").GetComponent<Transform>();
		// These three roots receive the weapon slots, the book and cloth slots, and the four
		// remaining equipment slots allocated in _InitEquipElements.
		Trans_WeaponElementRoot = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/Trans_Equip/WeaponContent/Trans_WeaponElementRoot").GetComponent<Transform>();
		Trans_SpecialEquipElementRoot = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/Trans_Equip/EquipContent/Trans_SpecialEquipElementRoot").GetComponent<Transform>();
		Trans_NormalEquipElementRoot = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/Trans_Equip/EquipContent/Trans_NormalEquipElementRoot").GetComponent<Transform>();
		Image_NormalUsageTitle = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Image_NormalUsageTitle").GetComponent<Image>();
		Image_BattleUsageTitle = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Image_BattleUsageTitle").GetComponent<Image>();
		Text_TitleText = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Text_TitleText").GetComponent<Text>();
		Text_BattleUsageTip = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Text_BattleUsageTip").GetComponent<Text>();
		Trans_ItemFilter = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter").GetComponent<Transform>();
		Image_FilterBG = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG").GetComponent<Image>();
		Text_FilterName = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG/Text_FilterName").GetComponent<Text>();
		Trans_SwitchType = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG/Trans_SwitchType").GetComponent<Transform>();
		Button_ShowFilterList = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG/Trans_SwitchType/Button_ShowFilterList").GetComponent<Button>();
		Image_ShowFilterList_Down = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG/Trans_SwitchType/Image_ShowFilterList_Down").GetComponent<Image>();
		Image_ShowFilterList_Right = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/Image_FilterBG/Trans_SwitchType/Image_ShowFilterList_Right").GetComponent<Image>();
		ScrollView_FilterList = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/ScrollView_FilterList").GetComponent<ScrollRect>();
		// This background sits inside the filter scroll view's Content, so it scrolls together
		// with the filter buttons.
		Image_FilterListBG = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemFilter/ScrollView_FilterList/Viewport/Content/Image_FilterListBG").GetComponent<Image>();
		Trans_ItemInfoScrollView = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemInfoScrollView").GetComponent<Transform>();
		Trans_ItemElementRoot = this.gameObject.transform.Find("Anim_Root/Trans_ItemInfo/ItemInfoContent/Trans_ItemInfoScrollView/Viewport/Trans_ItemElementRoot").GetComponent<Transform>();
		Trans_CharacterInfo = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo").GetComponent<Transform>();
		Trans_RoleWithIcon = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon").GetComponent<Transform>();
		Image_Icon_Mask = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Image_Icon_Mask").GetComponent<Image>();
		// Image_Icon and Image_Icon_Default share the Offset parent. Only Image_Icon receives the
		// per-icon anchored offset when a portrait is loaded.
		Image_Icon = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Image_Icon_Mask/Offset/Image_Icon").GetComponent<Image>();
		Image_Icon_Default = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Image_Icon_Mask/Offset/Image_Icon_Default").GetComponent<Image>();
		Text_Role_Name_withicon = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Text_Role_Name_withicon").GetComponent<Text>();
		Text_Role_Career_withicon = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Text_Role_Career_withicon").GetComponent<Text>();
		Trans_BuffRoot = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleWithIcon/Trans_BuffRoot").GetComponent<Transform>();
		Trans_SwitchRole = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_SwitchRole").GetComponent<Transform>();
		Button_LT = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_SwitchRole/Button_LT").GetComponent<Button>();
		Button_RT = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_SwitchRole/Button_RT").GetComponent<Button>();
		Trans_RoleInfo = this.gameObject.transform.Find("Anim_Root/Trans_CharacterInfo/Trans_RoleInfo").GetComponent<Transform>();
		Trans_ItemDetail = this.gameObject.transform.Find("Anim_Root/Trans_ItemDetail").GetComponent<Transform>();
		ScrollView_ItemInfo = this.gameObject.transform.Find("Anim_Root/Trans_ItemDetail/ScrollView_ItemInfo").GetComponent<ScrollRect>();
		// Root for the detail content inside ScrollView_ItemInfo's viewport.
		Trans_ItemDetailInfoRoot = this.gameObject.transform.Find("Anim_Root/Trans_ItemDetail/ScrollView_ItemInfo/Viewport/Trans_ItemDetailInfoRoot").GetComponent<Transform>();
		Button_FilterMask = this.gameObject.transform.Find("Anim_Root/Button_FilterMask").GetComponent<Button>();
		Button_Close = this.gameObject.transform.Find("Anim_Root/Button_Close").GetComponent<Button>();
		Button_Menu = this.gameObject.transform.Find("Anim_Root/Button_Menu").GetComponent<Button>();
		// The base Awake runs after every lookup, so any code the base class runs during Awake
		// already sees all references assigned.
		base.Awake();
	} 
}
