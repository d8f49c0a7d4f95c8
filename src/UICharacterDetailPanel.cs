/*
 * Shows a detail panel for one battle role: portrait, name, profession and description at the top,
 * and below them up to four tabs. The tabs are attributes with equipment and buffs (or, for
 * non-human roles, a pager over the skills their AI can use), skill classes, traits, and module
 * experiences. Open records CurRole, resets the tab state and always builds the attribute tab
 * first. Each tab's update method recycles its pooled elements and allocates fresh ones from the
 * matching FastPrefabPool, and Close returns most of them. Role events for attribute, weapon and
 * buff changes refresh only their own section, and only while IsOpen is set and the event names
 * CurRole.
 */
using MOD.AI;
using Game;
using Game.SkillData;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using MOD;
using Sirenix.Utilities;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UICharacterDetailPanel/UICharacterDetailPanel")]
public class UICharacterDetailPanel : PrefabSingleton<UICharacterDetailPanel>
{
    /// <summary>
    /// The lower-area tab currently built. None means no tab is built, so the next tab click passes
    /// its "already showing" guard and rebuilds.
    /// </summary>
    public enum EMenuType
    {
        None,
        AttrAndEquipInfo,
        SkillInfo,
        SpecialityInfo,
        ExpInfo
    }

    public BattleRole CurRole;
    public Transform Trans_Root;
    public Transform Trans_Mask;
    public Animator Anim_BG;
    public Transform Trans_InfoContent;
    public Image Image_BG;
    public Transform Trans_CharacterBasicInfo;
    public Transform Trans_InfoRoot;
    public Transform Trans_AvatarRoot;

    public Image Image_HeadIcon;
    public Text Text_CharacterName;
    public Text Text_CharacterDesc;
    public Text Text_CharacterJob;
    public Text Text_Job;
    public Transform Trans_Lower;
    public Transform Trans_CharacterInfoMenu;
    public Transform Trans_CharacterAttr;
    public Transform Trans_AttrRoot;
    public Transform Trans_ExtraAttrRoot;
    public Transform Trans_BaseDamage;
    public Image Image_DamageAttr;
    public Text Text_Damage;
    public Image Image_Dodge;
    public Text Text_Dodge;
    public Transform Trans_CharacterEquip;
    public Transform Trans_BuffElementRoot;
    public Transform Trans_WeaponElementRoot;
    public Transform Trans_EquipElementRoot;
    public Transform Trans_MonsterSkillInfo;
    public Text Text_MonsterSkillName;
    public Text Text_MonsterSkillDesc;
    public Text Text_MonsterSkillEffect;
    public Button Button_PreviousSkill;
    public Button Button_NextSkill;
    public Transform Trans_CharacterSkillMenu;
    public Transform Trans_CharacterSpecialityMenu;
    public Transform Trans_SpecialityElementScrollView;
    public Image Image_SpecialityEmptyTip;
    public Transform Trans_CharacterExperienceMenu;
    public Transform Trans_Exp;
    public Image Image_ModuleBg;
    public ScrollRect ScrollView_ModuleExp;
    public Text Text_EndingTitle;
    public ScrollRect ScrollView_Exp;
    public Transform Trans_SpacePoint;
    public Text Text_SpacePoint;
    public Transform Trans_Mythical;
    public Transform Trans_HighLight;
    public Transform Trans_Experience;
    public Transform Trans_ItemClear;
    public Transform Trans_SwitchMenuButton;
    public Button Button_CharacterInfoMenu;
    public Text Text_InfoMenuButton;
    public Image Image_InfoArrow;
    public Button Button_CharacterSkillMenu;
    public Text Text_SkillInfoMenu;
    public Image Image_SkillInfoArrow;
    public Button Button_CharacterSpecialityMenu;
    public Text Text_SpecialityInfoMenu;
    public Image Image_SpecialityInfoArrow;
    public Button Button_CharacterExperienceMenu;
    public Text Text_ExperienceInfoMenu;
    public Image Image_ExperienceInfoArrow;

    public FastPrefabPool Pool_ItemElement;
    public FastPrefabPool Pool_AttrElement;
    public FastPrefabPool Pool_ExtraAttrElement;
    public FastPrefabPool Pool_SkillInfoElement;
    public FastPrefabPool Pool_SpecialityInfoElement;
    public FastPrefabPool Pool_ModuleExperienceElement;
    public FastPrefabPool Pool_MythicalElement;
    public FastPrefabPool Pool_HighLightElement;
    public FastPrefabPool Pool_ExperienceElement;
    public FastPrefabPool Pool_ItemClearElement;
    public FastPrefabPool Pool_BuffElement;
    public FastPrefabPool Pool_BackupTeammateElement;
    public FastPrefabPool Pool_Text;
    /// <summary>
    /// Text colours for the selected and unselected tab buttons, applied in _SwitchToMenuShow.
    /// </summary>
    [SerializeField] private Color _selectButtonTextColor;
    [SerializeField] private Color _deselectButtonTextColor;
    /// <summary>
    /// Two weapon slots allocated once in Initialize and refilled in place on every equipment
    /// refresh, not reallocated per Open.
    /// </summary>
    private List<UIItemElement> _weaponElements;
    /// <summary>
    /// Six equipment slots, indexed in step with roleData.Equips when they are filled.
    /// </summary>
    private List<UIItemElement> _equipElements;
    private List<HUDBuffElement> _buffElements;
    private List<UIItemElement> _attrInfoElements;
    private List<UICharacterExtraAttrElement> _extraAttrInfoElements;
    private List<UISkillClassElement> _skillInfoElements;
    private List<UISpecialityInfoElement> _specialityElements;
    [SerializeField] private float _nameBGOffsetX = 24;
    
    /// <summary>
    /// Copy of _libRole.Experiences, rebuilt each time the experience tab is filled.
    /// </summary>
    private List<ModuleExperienceData> _moduleExperienceDatas;
    /// <summary>
    /// Left-hand module entries. After padding, this list also holds blank placeholders that bring
    /// it up to four.
    /// </summary>
    private List<UIModuleExperienceElement> _moduleExperienceElements = new List<UIModuleExperienceElement>();
    private List<UIDescriptionElement> _expElements = new List<UIDescriptionElement>();
    private List<UIDescriptionElement> _highLightElements =  new List<UIDescriptionElement>();
    private List<UIMythicalItemClearElement> _mythicalItemClearElements = new List<UIMythicalItemClearElement>();
    private List<UIItemClearElement> _itemClearElements = new List<UIItemClearElement>();
    
    private EMenuType _menuType;
    /// <summary>
    /// Skills shown by the monster skill pager, filtered from the AI's action list. Each Id and
    /// monster-flag pair appears at most once.
    /// </summary>
    private List<BattleSkillData> _curValidMonsterSkills = new List<BattleSkillData>();
    /// <summary>
    /// Page index into _curValidMonsterSkills. The previous and next buttons are hidden at the
    /// ends, so clicks keep it in range.
    /// </summary>
    private int _curSelectBattleSkillIndex;
    /// <summary>
    /// Shift applied to the hovered element's position when opening the detail tooltip.
    /// </summary>
    private Vector3 _detailTipOffset = new Vector3(0f, -5f, 0f);
    /// <summary>
    /// Description lines taken from Pool_Text for the selected experience, recycled in
    /// _ClearExpInfo.
    /// </summary>
    private List<Text> _desList = new List<Text>();
    
    /// <summary>
    /// Source of the experience list. It is assigned only when _lookExpCheack allows the experience
    /// tab.
    /// </summary>
    private RoleLibraryData _libRole; 
    /// <summary>
    /// Set by Open and cleared by Close. The event handlers and tooltip methods do nothing while it
    /// is false.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Canvas sorting order read in Initialize, so RestPanelSortOrder can undo
    /// SetPanelTarSortOrder.
    /// </summary>
    private int _defaultSortLayer;

    private Canvas _panelCanvas;

    /// <summary>
    /// Binds every UI reference by its path in the prefab hierarchy. If a child is renamed or
    /// moved, Find returns null and the GetComponent call on it throws. base.Awake runs last, so
    /// the base setup sees the references already bound.
    /// </summary>
    protected override void Awake()
    {
        Pool_ItemElement = transform.Find("Pool_ItemElement").GetComponent<FastPrefabPool>();
        Pool_AttrElement = transform.Find("Pool_AttrElement").GetComponent<FastPrefabPool>();
        Pool_ExtraAttrElement = transform.Find("Pool_ExtraAttrElement").GetComponent<FastPrefabPool>();
        Pool_SkillInfoElement = transform.Find("Pool_SkillInfoElement").GetComponent<FastPrefabPool>();
        Pool_SpecialityInfoElement = transform.Find("Pool_SpecialityInfoElement").GetComponent<FastPrefabPool>();
        Pool_ModuleExperienceElement = transform.Find("Pool_ModuleExperienceElement").GetComponent<FastPrefabPool>();
        Pool_MythicalElement = transform.Find("Pool_MythicalElement").GetComponent<FastPrefabPool>();
        Pool_HighLightElement = transform.Find("Pool_HighLightElement").GetComponent<FastPrefabPool>();
        Pool_ExperienceElement = transform.Find("Pool_ExperienceElement").GetComponent<FastPrefabPool>();
        Pool_ItemClearElement = transform.Find("Pool_ItemClearElement").GetComponent<FastPrefabPool>();
        Pool_BuffElement = transform.Find("Pool_BuffElement").GetComponent<FastPrefabPool>();
        Pool_BackupTeammateElement = transform.Find("Pool_BackupTeammateElement").GetComponent<FastPrefabPool>();
        Pool_Text = transform.Find("Pool_Text").GetComponent<FastPrefabPool>();
        Trans_Root = transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_Mask = transform.Find("Trans_Root/Trans_Mask").GetComponent<Transform>();
        Anim_BG = transform.Find("Trans_Root/Anim_BG").GetComponent<Animator>();
        Trans_InfoContent = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent").GetComponent<Transform>();
        Image_BG = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Image_BG").GetComponent<Image>();
        Trans_CharacterBasicInfo = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo").GetComponent<Transform>();
        Trans_InfoRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot").GetComponent<Transform>();
        Trans_AvatarRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Trans_AvatarRoot").GetComponent<Transform>();
        Image_HeadIcon = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Trans_AvatarRoot/Image_HeadIcon").GetComponent<Image>();
        Text_CharacterName = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Text_CharacterName").GetComponent<Text>();
        Text_CharacterDesc = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Text_CharacterName/CharacterDescScroll/Viewport/Content/Text_CharacterDesc").GetComponent<Text>();
        Text_CharacterJob = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Text_CharacterName/Text_CharacterJob").GetComponent<Text>();
        Text_Job = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_CharacterBasicInfo/Trans_InfoRoot/Root/Name/Text_CharacterName/Text_CharacterJob/Text_Job").GetComponent<Text>();
        Trans_Lower = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower").GetComponent<Transform>();
        Trans_CharacterInfoMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu").GetComponent<Transform>();
        Trans_CharacterAttr = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr").GetComponent<Transform>();
        Trans_AttrRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_AttrRoot").GetComponent<Transform>();
        Trans_ExtraAttrRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_ExtraAttrRoot").GetComponent<Transform>();
        Trans_BaseDamage = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_BaseDamage").GetComponent<Transform>();
        Image_DamageAttr = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_BaseDamage/Image_DamageAttr").GetComponent<Image>();
        Text_Damage = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_BaseDamage/Image_DamageAttr/Text_Damage").GetComponent<Text>();
        Image_Dodge = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_BaseDamage/Image_Dodge").GetComponent<Image>();
        Text_Dodge = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterAttr/Trans_BaseDamage/Image_Dodge/Text_Dodge").GetComponent<Text>();
        Trans_CharacterEquip = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterEquip").GetComponent<Transform>();
        Trans_BuffElementRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterEquip/BuffContent/Trans_BuffElementRoot").GetComponent<Transform>();
        Trans_WeaponElementRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterEquip/EquipContent/Trans_WeaponElementRoot").GetComponent<Transform>();
        Trans_EquipElementRoot = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_CharacterEquip/EquipContent/Trans_EquipElementRoot").GetComponent<Transform>();
        Trans_MonsterSkillInfo = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo").GetComponent<Transform>();
        Text_MonsterSkillName = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo/Text_MonsterSkillName").GetComponent<Text>();
        Text_MonsterSkillDesc = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo/Text_MonsterSkillDesc").GetComponent<Text>();
        Text_MonsterSkillEffect = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo/Text_MonsterSkillEffect").GetComponent<Text>();
        Button_PreviousSkill = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo/Button_PreviousSkill").GetComponent<Button>();
        Button_NextSkill = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterInfoMenu/Trans_MonsterSkillInfo/Button_NextSkill").GetComponent<Button>();
        Trans_CharacterSkillMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterSkillMenu").GetComponent<Transform>();
        Trans_CharacterSpecialityMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterSpecialityMenu").GetComponent<Transform>();
        Trans_SpecialityElementScrollView = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterSpecialityMenu/Trans_SpecialityElementScrollView").GetComponent<Transform>();
        Image_SpecialityEmptyTip = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterSpecialityMenu/Image_SpecialityEmptyTip").GetComponent<Image>();
        Trans_CharacterExperienceMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu").GetComponent<Transform>();
        Trans_Exp = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp").GetComponent<Transform>();
        Image_ModuleBg = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Mask/Image_ModuleBg").GetComponent<Image>();
        ScrollView_ModuleExp = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Left/ScrollView_ModuleExp").GetComponent<ScrollRect>();
        Text_EndingTitle = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Middle/BG/Scroll View/Viewport/Content/Text_EndingTitle").GetComponent<Text>();
        ScrollView_Exp = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp").GetComponent<ScrollRect>();
        Trans_SpacePoint = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_SpacePoint").GetComponent<Transform>();
        Text_SpacePoint = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_SpacePoint/Text_SpacePoint").GetComponent<Text>();
        Trans_Mythical = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_Mythical").GetComponent<Transform>();
        Trans_HighLight = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_HighLight").GetComponent<Transform>();
        Trans_Experience = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_Experience").GetComponent<Transform>();
        Trans_ItemClear = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_CharacterExperienceMenu/Trans_Exp/Right/ScrollView_Exp/Viewport/Content/Trans_ItemClear").GetComponent<Transform>();
        Trans_SwitchMenuButton = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton").GetComponent<Transform>();
        Button_CharacterInfoMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterInfoMenu").GetComponent<Button>();
        Text_InfoMenuButton = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterInfoMenu/Text_InfoMenuButton").GetComponent<Text>();
        Image_InfoArrow = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterInfoMenu/Image_InfoArrow").GetComponent<Image>();
        Button_CharacterSkillMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSkillMenu").GetComponent<Button>();
        Text_SkillInfoMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSkillMenu/Text_SkillInfoMenu").GetComponent<Text>();
        Image_SkillInfoArrow = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSkillMenu/Image_SkillInfoArrow").GetComponent<Image>();
        Button_CharacterSpecialityMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSpecialityMenu").GetComponent<Button>();
        Text_SpecialityInfoMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSpecialityMenu/Text_SpecialityInfoMenu").GetComponent<Text>();
        Image_SpecialityInfoArrow = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterSpecialityMenu/Image_SpecialityInfoArrow").GetComponent<Image>();
        Button_CharacterExperienceMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterExperienceMenu").GetComponent<Button>();
        Text_ExperienceInfoMenu = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterExperienceMenu/Text_ExperienceInfoMenu").GetComponent<Text>();
        Image_ExperienceInfoArrow = transform.Find("Trans_Root/Anim_BG/BG/Trans_InfoContent/Trans_Lower/Trans_SwitchMenuButton/Button_CharacterExperienceMenu/Image_ExperienceInfoArrow").GetComponent<Image>();
        base.Awake();
    }

    protected override void Initialize()
    {
        // Listeners are removed before being added so repeated initialisation does not stack
        // handlers. Each tab button plays the normal button sound, then runs its tab's click
        // method.
        Button_CharacterInfoMenu.onClick.RemoveAllListeners();
        Button_CharacterInfoMenu.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickAttrAndEquipInfoMenuButton();
        });
        Button_CharacterSkillMenu.onClick.RemoveAllListeners();
        Button_CharacterSkillMenu.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSkillInfoMenuButton();
        });
        Button_CharacterSpecialityMenu.onClick.RemoveAllListeners();
        Button_CharacterSpecialityMenu.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickSpecialityInfoMenuButton();
        });
        Button_CharacterExperienceMenu.onClick.RemoveAllListeners();
        Button_CharacterExperienceMenu.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickExpInfoMenuButton();
        });
        // The previous and next buttons page through the monster skill list built in
        // _UpdateMonsterBattleSkillInfo.
        Button_PreviousSkill.onClick.RemoveAllListeners();
        Button_PreviousSkill.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPreviousBattleSkillButton();
        });
        Button_NextSkill.onClick.RemoveAllListeners();
        Button_NextSkill.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickNextBattleSkillButton();
        });

        // Only the weapon and equipment slots are allocated up front. The other element lists
        // start empty and are filled per refresh.
        _InitWeaponAndEquipElements();
        _buffElements = new List<HUDBuffElement>();
        _skillInfoElements = new List<UISkillClassElement>();
        _attrInfoElements = new List<UIItemElement>();
        _extraAttrInfoElements = new List<UICharacterExtraAttrElement>();
        _specialityElements = new List<UISpecialityInfoElement>();
        _curValidMonsterSkills = new List<BattleSkillData>();
        // These three subscriptions are paired with the RemoveListener calls in Uninitialize.
        Singleton<GameEventManager>.Instance.AddListener(EGameEvent_Role.AttrChange, UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.AddListener(EGameEvent_Role.WeaponChange, UpdatePanelOnWeaponChange);
        Singleton<GameEventManager>.Instance.AddListener(EGameEvent_Role.BuffChange, UpdatePanelOnBuffChange);
        // The language-change hook is added only if the settings panel exists at this moment.
        // Otherwise this panel gets no localization refresh.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshPanelOnLocalizationChanged);
        }

        // The Canvas is expected on this same GameObject. Its starting sortingOrder becomes the
        // default restored on Close.
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortLayer = _panelCanvas.sortingOrder;
    }

    protected override void Uninitialize()
    {
        // Recycles the pooled attribute, equipment, skill and trait elements and drops the event
        // and language subscriptions added in Initialize.
        _ClearAttrInfoElements();
        _ClearEquipElements();
        _ClearSkillClassElements();
        _ClearSpecialityInfoElements();
        Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Role.AttrChange, UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Role.WeaponChange, UpdatePanelOnWeaponChange);
        Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Role.BuffChange, UpdatePanelOnBuffChange);
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshPanelOnLocalizationChanged);
        }
    }

    /// <summary>
    /// The close button and Escape both end in Close.
    /// </summary>
    public void OnCloseClick()
    {
        Close();
    }

    public void OnKeyDownEscape()
    {
        OnCloseClick();
    }

    /// <summary>
    /// Opens the panel for role, and does nothing when role is null. withMask toggles the dimming
    /// mask, and libRole supplies experiences when there is no GameWorld. showCloseBtn is not read
    /// in this method.
    /// </summary>
    public async Task Open(BattleRole role, bool withMask = false, bool showCloseBtn = false, RoleLibraryData libRole = null)
    {
        if (role == null)
        {
            return;
        }

        // In battle, or when showing a library role, the background is centred. Otherwise the
        // teammate panel is switched to, or opened on, its basic-info view alongside this panel.
        if (BattleHelper.IsInBattle || libRole != null)
        {
            Anim_BG.transform.localPosition = Vector3.zero;
        }
        else if(PrefabSingleton<UITeammateInfoPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.SwitchShowType(UITeammateInfoPanel.EShowType.BasicInfo);
        }
        else
        {
            await PrefabSingleton<UITeammateInfoPanel>.Instance.Open(role, UITeammateInfoPanel.EShowType.BasicInfo);
        }

        // State is reset before anything reads it. Setting _menuType to None makes the attribute
        // tab click below rebuild even if that tab was last shown.
        IsOpen = true;
        _curSelectBattleSkillIndex = 0;
        _curValidMonsterSkills.Clear();
        _menuType = EMenuType.None;
        // Closes the save and settings panels and the option panel, then registers this panel with
        // UIRoot as open.
        PrefabSingleton<UISavePanel>.Instance.Close();
        PrefabSingleton<UIGameSetPanel>.Instance.Close();
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_BG.gameObject.SetActive(true);
        Trans_InfoContent.gameObject.SetActive(true);
        Trans_Mask.gameObject.SetActive(withMask);
        CurRole = role;
        
        // Must follow the CurRole assignment, because _lookExpCheack reads CurRole to decide
        // whether the experience tab is shown.
        _SetLibRole(libRole);
        
        // The tab buttons are shown only for human roles, so non-human roles see just the
        // attribute tab.
        Trans_SwitchMenuButton.gameObject.SetActive(role.Data.IsHuman);
        // Base info is awaited first, so the header is filled before the tab is built and the open
        // event is sent.
        await _UpdateCharacterBaseInfo();
        _OnClickAttrAndEquipInfoMenuButton();
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.CharacterDetailPanelOpen, BattleHelper.SceneHeroInfo);
    }

    /// <summary>
    /// Hides the background and restores the default sort order. It also closes any tooltip and
    /// deregisters from UIRoot. Resetting _menuType to None lets the next Open rebuild its first
    /// tab. Experience, attribute, skill and trait elements go back to their pools. The weapon and
    /// equipment slots stay allocated for reuse.
    /// </summary>
    public void Close()
    {
        Anim_BG.gameObject.SetActive(false);
        RestPanelSortOrder();
        if (PrefabSingleton<UIDetailedTipPanel>.HasInstance && PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }

        Trans_Mask.gameObject.SetActive(false);
        
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
        _CloseDetailTipPanel();
        IsOpen = false;
        _menuType = EMenuType.None;
        _ClearExpElements();
        _ClearAttrInfoElements();
        _ClearSkillClassElements();
        _ClearSpecialityInfoElements();

        // The teammate selection is cleared only when neither the item management panel nor the
        // shop panel is open.
        if (!PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen && !PrefabSingleton<UIShopPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UITeammateInfoPanel>.Instance.ClearCurSelectRole();
        }
        // The close event is sent without awaiting its listeners.
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose, BattleHelper.SceneHeroInfo);
    }

    /// <summary>
    /// The experience area and its tab button are visible only when _lookExpCheack passes. When it
    /// fails, _libRole is left as it was. Without a GameWorld the caller's libRole is used; with
    /// one, HallWorld supplies it.
    /// </summary>
    private void _SetLibRole(RoleLibraryData libRole)
    {
        var _ = _lookExpCheack();
        Trans_Exp.gameObject.SetActive(_);
        Button_CharacterExperienceMenu.gameObject.SetActive(_);
        if (!_)
        {
            return;
        }
        if (!Singleton<GameWorld>.HasInstance)
        {
            _libRole = libRole;
        }
        else
        {
            _libRole = Singleton<HallWorld>.Instance.GetLibRole();
        }
    }

    /// <summary>
    /// The three event handlers share one pattern. They ignore events while closed and read the
    /// role from the first parameter. They refresh only when that role is CurRole. For example, an
    /// AttrChange with no parameters gives role null, which does not match a non-null CurRole, so
    /// nothing is refreshed.
    /// </summary>
    public async Task UpdatePanelOnAttrChange(int eventId = 0, params object[] parms)
    {
        if (!IsOpen)
        {
            return;
        }

        BattleRole role = null;
        if (parms.Length > 0)
        {
            role = parms[0] as BattleRole;
        }

        if (role == CurRole)
        {
            await _UpdateCharacterAttrInfo();
        }
    }

    /// <summary>
    /// Refreshes only the weapon and equipment slots, leaving attributes and buffs untouched.
    /// </summary>
    public async Task UpdatePanelOnWeaponChange(int eventId = 0, params object[] parms)
    {
        if (!IsOpen)
        {
            return;
        }

        BattleRole role = null;
        if (parms.Length > 0)
        {
            role = parms[0] as BattleRole;
        }

        if (role == CurRole)
        {
            await _UpdateCharacterEquipInfo();
        }
    }

    /// <summary>
    /// The buff refresh is synchronous, unlike the other two handlers.
    /// </summary>
    public async Task UpdatePanelOnBuffChange(int eventId = 0, params object[] parms)
    {
        if (!IsOpen)
        {
            return;
        }

        BattleRole role = null;
        if (parms.Length > 0)
        {
            role = parms[0] as BattleRole;
        }

        if (role == CurRole)
        {
            _UpdateCharaccterBuffInfo();
        }
    }

    /// <summary>
    /// Rebuilds the attribute tab. Human roles also get equipment and buffs; other roles get the
    /// battle skill pager instead. The async updates here are not awaited, so the equipment slots
    /// fill in after the end-of-frame wait inside _UpdateCharacterEquipInfo.
    /// </summary>
    private void _OnClickAttrAndEquipInfoMenuButton()
    {
        if (_menuType == EMenuType.AttrAndEquipInfo)
        {
            return;
        }
        _SwitchToMenuShow(EMenuType.AttrAndEquipInfo);

        _UpdateCharacterAttrInfo();

        Trans_CharacterEquip.gameObject.SetActive(CurRole.Data.IsHuman);
        Trans_MonsterSkillInfo.gameObject.SetActive(!CurRole.Data.IsHuman);
        if (CurRole.Data.IsHuman)
        {
            _UpdateCharacterEquipInfo();
            _UpdateCharaccterBuffInfo();
        }
        else
        {
            _UpdateMonsterBattleSkillInfo();
        }
    }

    private void _OnClickSkillInfoMenuButton()
    {
        if (_menuType == EMenuType.SkillInfo)
        {
            return;
        }
        _SwitchToMenuShow(EMenuType.SkillInfo);

        _UpdateCharacterSkillInfo();
    }

    /// <summary>
    /// Unlike the other tabs, this does not switch tabs itself. _UpdataChacterExpInfo switches only
    /// when experiences exist, so with none the current tab stays and a popup appears instead.
    /// </summary>
    private void _OnClickExpInfoMenuButton()
    {
        if (_menuType == EMenuType.ExpInfo)
        {
            return;
        }
        _UpdataChacterExpInfo();
    }

    private void _OnClickSpecialityInfoMenuButton()
    {
        if (_menuType == EMenuType.SpecialityInfo)
        {
            return;
        }
        _SwitchToMenuShow(EMenuType.SpecialityInfo);

        _UpdateCharacterSpecialityInfo();
    }

    /// <summary>
    /// Records the tab and sets the background image index: 0 for the human attribute tab, 3 for
    /// the non-human one, 1 for skills, 2 for traits and 4 for experience. None leaves the
    /// background unchanged. Exactly one lower menu is activated for a real tab type; with None all
    /// four would be hidden. The buttons use image 0 and the selected colour for the active tab,
    /// and image 1 and the deselected colour for the rest.
    /// </summary>
    private void _SwitchToMenuShow(EMenuType type)
    {
        _menuType = type;
        var uiImageSwitch = Image_BG.GetComponent<UIImageSwitch>();
        if (uiImageSwitch != null)
        {
            switch (type)
            {
                case EMenuType.AttrAndEquipInfo:
                    uiImageSwitch.SetImage(CurRole.Data.IsHuman ? 0 : 3);
                    break;
                case EMenuType.SkillInfo:
                    uiImageSwitch.SetImage(1);
                    break;
                case EMenuType.SpecialityInfo:
                    uiImageSwitch.SetImage(2);
                    break;
                case EMenuType.ExpInfo:
                    uiImageSwitch.SetImage(4);
                    break;
            }
        }
        

        Trans_CharacterInfoMenu.gameObject.SetActive(type == EMenuType.AttrAndEquipInfo);
        Trans_CharacterSkillMenu.gameObject.SetActive(type == EMenuType.SkillInfo);
        Trans_CharacterSpecialityMenu.gameObject.SetActive(type == EMenuType.SpecialityInfo);
        Trans_CharacterExperienceMenu.gameObject.SetActive(type == EMenuType.ExpInfo);
        
        Button_CharacterInfoMenu.GetComponent<UIImageSwitch>().SetImage(type == EMenuType.AttrAndEquipInfo ? 0 : 1);
        Button_CharacterSkillMenu.GetComponent<UIImageSwitch>().SetImage(type == EMenuType.SkillInfo ? 0 : 1);
        Button_CharacterSpecialityMenu.GetComponent<UIImageSwitch>().SetImage(type == EMenuType.SpecialityInfo ? 0 : 1);
        Button_CharacterExperienceMenu.GetComponent<UIImageSwitch>().SetImage(type == EMenuType.ExpInfo ? 0 : 1);

        Text_InfoMenuButton.color =  type == EMenuType.AttrAndEquipInfo ? _selectButtonTextColor : _deselectButtonTextColor;
        Text_SkillInfoMenu.color =  type == EMenuType.SkillInfo ? _selectButtonTextColor : _deselectButtonTextColor;
        Text_SpecialityInfoMenu.color =  type == EMenuType.SpecialityInfo ? _selectButtonTextColor : _deselectButtonTextColor;
        Text_ExperienceInfoMenu.color =  type == EMenuType.ExpInfo ? _selectButtonTextColor : _deselectButtonTextColor;
    }

    /// <summary>
    /// Loads the head icon through the resource helper and waits for the callback. If no sprite
    /// comes back, the icon object is hidden. The job line is shown only when the profession text
    /// is non-empty. The method returns after the end of the current frame.
    /// </summary>
    private async Task _UpdateCharacterBaseInfo()
    {
        if (CurRole != null)
        {
            Sprite loadSpr = null;
            await ResourceLibraryHelper.GetResLoad(CurRole.Data.HeadIcon, (Sprite o) => { loadSpr = o; });
            if (loadSpr == null)
            {
                Image_HeadIcon.gameObject.SetActive(false);
            }
            else
            {
                Image_HeadIcon.sprite = loadSpr;
                Image_HeadIcon.SetNativeSize();
            }

            Text_CharacterName.text = CurRole.Data.Name;
            Text_CharacterJob.gameObject.SetActive(!string.IsNullOrEmpty(CurRole.Data.ProfessionName.InputText));
            GameHelper.SetLocalization(Text_Job, CurRole.Data.ProfessionName);
            Text_CharacterDesc.text = CurRole.Data.Des;
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Allocates two weapon slots and six equipment slots under their roots. A null allocation is
    /// skipped, so a list can end up shorter than its count.
    /// </summary>
    private void _InitWeaponAndEquipElements()
    {
        _weaponElements = new List<UIItemElement>();
        for (var i = 0; i < 2; i++)
        {
            var element = Pool_ItemElement.Alloc<UIItemElement>(Trans_WeaponElementRoot);
            if (element != null)
            {
                _weaponElements.Add(element);
            }
        }

        _equipElements = new List<UIItemElement>();
        for (var i = 0; i < 6; i++)
        {
            var element = Pool_ItemElement.Alloc<UIItemElement>(Trans_EquipElementRoot);
            if (element != null)
            {
                _equipElements.Add(element);
            }
        }
    }

    /// <summary>
    /// Returns attribute rows and extra-attribute rows to their separate pools. Empty or null lists
    /// are skipped.
    /// </summary>
    private void _ClearAttrInfoElements()
    {
        if (_attrInfoElements != null && _attrInfoElements.Count > 0)
        {
            _attrInfoElements.ForEach(o =>
            {
                Pool_AttrElement.Recycle(o.transform);
            });
            _attrInfoElements.Clear();
        }
    
        if (_extraAttrInfoElements != null && _extraAttrInfoElements.Count > 0)
        {
            _extraAttrInfoElements.ForEach(o =>
            {
                Pool_ExtraAttrElement.Recycle(o.transform);
            });
            _extraAttrInfoElements.Clear();
        }
    }

    /// <summary>
    /// Called only from Uninitialize, since these slots are allocated once and reused across opens.
    /// </summary>
    private void _ClearEquipElements()
    {
        if (_weaponElements != null && _weaponElements.Count > 0)
        {
            _weaponElements.ForEach(o =>
            {
                Pool_ItemElement.Recycle(o.transform);
            });
            _weaponElements.Clear();
        }

        if (_equipElements != null && _equipElements.Count > 0)
        {
            _equipElements.ForEach(o =>
            {
                Pool_ItemElement.Recycle(o.transform);
            });
            _equipElements.Clear();
        }
    }

    /// <summary>
    /// Builds one attribute row for each EHeroAttribute value 1 to 6 except 5. That gives five
    /// rows, for values 1, 2, 3, 4 and 6. Hovering a row opens that attribute's tooltip, and
    /// leaving it closes the tooltip.
    /// </summary>
    private async Task _UpdateCharacterAttrInfo()
    {
        _ClearAttrInfoElements();

        var data = CurRole.Data;
        for (var i = 1; i < 7; i++)
        {
            if (i != 5)
            {
                var element = Pool_AttrElement.Alloc<UIItemElement>(Trans_AttrRoot);
                var attrType = (EHeroAttribute)i;
                int value = data.GetAttributeValue(attrType);
                element.FreshAttributeData(attrType, value);
                element.SetPointerEventCallBack(o =>
                {
                    _ShowAttrDetailPanel(o, attrType);
                }, o =>
                {
                    _CloseDetailTipPanel();
                });
                
                _attrInfoElements.Add(element);
            }
        }

        // With no map hero, current HP, SAN and MP are first set to their base maxima before being
        // read. SAN's maximum here is the POW attribute value, so outside the map the rows show
        // full values.
        if (BattleHelper.MapHero == null)
        {
            data.Hp.Assign(data.GetBaseMaxHp());
            data.San.Assign(data.GetAttributeValue(EHeroAttribute.POW));
            data.Mp.Assign(data.GetBaseMaxMp());
        }

        // Three extra rows follow, in the order HP, SAN, MP. Only the HP row passes the role's
        // life state, and only the SAN row passes its san state; the others get neutral states.
        var hpElement = Pool_ExtraAttrElement.Alloc<UICharacterExtraAttrElement>(Trans_ExtraAttrRoot);
        hpElement.SetExtraAttrElement(ERoleExtraAttribute.CurrentHp,
            data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp), data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp),
            data.LifeState, ESanState.None);
        _extraAttrInfoElements.Add(hpElement);

        var sanElement = Pool_ExtraAttrElement.Alloc<UICharacterExtraAttrElement>(Trans_ExtraAttrRoot);
        sanElement.SetExtraAttrElement(ERoleExtraAttribute.CurrentSan,
            data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan), data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan),
            ELifeState.Healthy, data.SanState);
        _extraAttrInfoElements.Add(sanElement);

        var mpElement = Pool_ExtraAttrElement.Alloc<UICharacterExtraAttrElement>(Trans_ExtraAttrRoot);
        mpElement.SetExtraAttrElement(ERoleExtraAttribute.CurrentMp,
            data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp), data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp),
            ELifeState.Healthy, ESanState.None);
        _extraAttrInfoElements.Add(mpElement);


        // Unarmed damage is shown as the dice range "min--max"; for example, a minimum of 1 and a
        // value of 4 gives "1--4". A null or empty dice shows 0. Dodge shows the raw value. Both
        // labels go through localization keys.
        if (data.DamageBonus != null && !data.DamageBonus.IsEmptyDice)
        {
            var min = data.DamageBonus.GetMinValue();
            var max = data.DamageBonus.GetValue();
            var damage = min.ToString() + "--" + max.ToString();
            GameHelper.SetLocalization(Text_Damage, "徒手伤害:", damage);
        }
        else
        {
            GameHelper.SetLocalization(Text_Damage, "徒手伤害:", 0);
        }
        GameHelper.SetLocalization(Text_Dodge,"闪避:", data.Dodge);
    }
    
    /// <summary>
    /// Clears every weapon and equipment slot, waits for the end of the frame, then fills the slots
    /// from CurRole.Data. Only filled slots get hover callbacks that open and close the item
    /// tooltip.
    /// </summary>
    private async Task _UpdateCharacterEquipInfo()
    {
        for (var i = 0; i < _weaponElements.Count; i++)
        {
            _weaponElements[i].Clear();
            if (i > 1)
            {
                _weaponElements[i].SetLocked(true);
            }
        }

        _equipElements.ForEach(o => o.Clear());
        await new WaitForEndOfFrame();
        var roleData = CurRole.Data;
        UnityAction<UIItemElement> itemCallBack = o => _ShowItemDetailPanel(o);
        UnityAction<UIItemElement> itemExitCallBack = o => _CloseDetailTipPanel();
        _weaponElements[0].SetEmptyState(UIItemElement.EItemEmptyIconType.None);
        _weaponElements[1].SetEmptyState(UIItemElement.EItemEmptyIconType.None);
        if (roleData.Weapons != null && roleData.Weapons.Count > 0)
        {
            if (roleData.Weapons[0] != null)
            {
                var weapon = roleData.Weapons[0];
                _weaponElements[0].FreshData(roleData.Weapons[0]);
                _weaponElements[0].SetPointerEventCallBack(itemCallBack, itemExitCallBack);
                // A two-handed first weapon is also drawn in slot 1 under a mask, with no hover
                // callback on that copy.
                if (weapon.IsNeedBoth)
                {
                    _weaponElements[1].FreshData(roleData.Weapons[0]);
                    _weaponElements[1].SetMasked(true);
                }
            }
            // A second weapon is read only when the list has exactly two entries, and it
            // overwrites the slot 1 contents set above.
            if (roleData.Weapons.Count == 2 && roleData.Weapons[1] != null)
            {
                _weaponElements[1].FreshData(roleData.Weapons[1]);
                _weaponElements[1].SetPointerEventCallBack(itemCallBack, itemExitCallBack);
            }
        }
        _equipElements.ForEach(o => o.SetEmptyState(UIItemElement.EItemEmptyIconType.None)); 
        // Equipment is placed by index into the six slots, so Equips must not have more entries
        // than _equipElements. Null entries leave their slot empty.
        if (roleData.Equips.Count > 0)
        {
            for (var i = 0; i < roleData.Equips.Count; i++)
            {
                if (roleData.Equips[i] != null)
                {
                    _equipElements[i].FreshData(roleData.Equips[i]);
                    _equipElements[i].SetPointerEventCallBack(itemCallBack, itemExitCallBack);
                }
            }
        }
    }

    /// <summary>
    /// Opens the item tooltip at the hovered slot, passing _detailTipOffset separately. A null
    /// element or a closed panel closes any tooltip instead. An empty slot only logs a message.
    /// </summary>
    private void _ShowItemDetailPanel(UIItemElement element)
    {
        if (element == null || !IsOpen)
        {
            _CloseDetailTipPanel();
            return;
        }

        if (element.ItemData != null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.ItemData, element.transform.position, _detailTipOffset);
        }
        else
        {
            UnityEngine.Debug.Log("无显示道具数据");
        }
    }

    /// <summary>
    /// The attribute tooltip is placed at the element position plus _detailTipOffset, with text and
    /// a localization key taken for that attribute.
    /// </summary>
    private void _ShowAttrDetailPanel(UIItemElement element,EHeroAttribute attr)
    {
        if (!IsOpen)
        {
            _CloseDetailTipPanel();
            return;
        }

        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(BattleHelper.GetDes(attr), element.transform.position + _detailTipOffset,
        BattleHelper.GetLocalizationKeyData(attr));
    }

    /// <summary>
    /// Closes the shared tooltip panel only if it is open.
    /// </summary>
    private void _CloseDetailTipPanel()
    {
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
    }

    #region 面板Buff显示

    /// <summary>
    /// Each buff element is reset before going back to its pool.
    /// </summary>
    private void _ClearBuffElements()
    {
        if (_buffElements != null)
        {
            _buffElements.ForEach(o =>
            {
                o.Reset();
                Pool_BuffElement.Recycle(o.transform);
            });
            _buffElements.Clear();
        }
    }

    /// <summary>
    /// Walks the buff list from last to first, so the last buff is allocated first. Only buffs
    /// configured to show in the UI and not disabled get an element. The elements are allocated
    /// without a parent argument.
    /// </summary>
    private void _UpdateCharaccterBuffInfo()
    {
        if (CurRole == null)
        {
            return;
        }
        _ClearBuffElements();

        if (CurRole.Data.BuffList != null)
        {
            for (var i = CurRole.Data.BuffList.Count - 1; i >= 0; i--)
            {
                var buff = CurRole.Data.BuffList[i];
                if (buff.Config.IsShowUI && !buff.DisableBuff)
                {
                    var element = Pool_BuffElement.Alloc<HUDBuffElement>();
                    element.UpdateBuffShow(buff);
                    _buffElements.Add(element);
                }
            }
        }
    }

    #endregion 面板Buff显示

    #region 面板战斗技能显示

    /// <summary>
    /// Builds the pager from the role's AI actions. In battle, a strategy key mapped to this config
    /// id selects that strategy's actions; otherwise the common actions are used. A key with no
    /// matching strategy leaves an empty action list. Magic actions are skipped. Each remaining
    /// action is matched to BattleSkills by Id and monster flag and kept once. For example, actions
    /// A, A, B where B is magic give just A.
    /// </summary>
    private async Task _UpdateMonsterBattleSkillInfo()
    {
        _curValidMonsterSkills.Clear();
        if (CurRole == null && CurRole.Data == null)
        {
            return;
        }

        // With no battle skills, both paging buttons are hidden and the three texts are blanked.
        if (CurRole.Data.BattleSkills == null || CurRole.Data.BattleSkills.Count == 0)
        {
            Button_PreviousSkill.gameObject.SetActive(false);
            Button_NextSkill.gameObject.SetActive(false);
            Text_MonsterSkillName.text = "";
            Text_MonsterSkillDesc.text = "";
            Text_MonsterSkillEffect.text = "";
            return;
        }
        var strategyKey = "";
        if (CurRole.Data.AI != null && CurRole.Data.AI.AIConfig != null)
        {
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.BattleAIStrategyKeyTable != null && BattleHelper.FightContent.BattleAIStrategyKeyTable.ContainsKey(CurRole.Data.ConfigId))
            {
                strategyKey = BattleHelper.FightContent.BattleAIStrategyKeyTable[CurRole.Data.ConfigId];
            }
            
            var actiondata = new List<NpcActionData>();
            if (string.IsNullOrEmpty(strategyKey))
            {
                actiondata = CurRole.Data.AI.AIConfig.CommonActions;
            }
            else if(CurRole.Data.AI.AIConfig.Strategys != null)
            {
                var strategyData = CurRole.Data.AI.AIConfig.Strategys.Find(o => o.Key == strategyKey);
                if (strategyData != null)
                {
                    actiondata = strategyData.Actions;
                }
            }
            
            for (var i = 0; i < actiondata.Count; i++)
            {
                var actionData = actiondata[i];
                var _ = actionData.IsMagic;
                if (!_)
                {
                    var isMonsterSkill = actionData.IsMonster;
                    var curData = CurRole.Data.BattleSkills.Find(o => o.Id == actionData.Id && o.IsMonsterSkill == isMonsterSkill);
                    var _data = _curValidMonsterSkills.Find(o => o.Id == actionData.Id && o.IsMonsterSkill == isMonsterSkill);
                    if (curData != null && _data == null)
                    {
                        _curValidMonsterSkills.Add(curData);
                    }
                }
            }
        }

        // Paging restarts at the first skill. The next button is shown only when there is more
        // than one skill.
        _curSelectBattleSkillIndex = 0;
        Button_PreviousSkill.gameObject.SetActive(false);
        Button_NextSkill.gameObject.SetActive(_curValidMonsterSkills.Count > 1);
        _ShowBattleSkillInfo(_curSelectBattleSkillIndex);
    }

    /// <summary>
    /// Does nothing for an empty list or an out-of-range index, leaving the current texts in place.
    /// </summary>
    private void _ShowBattleSkillInfo(int index)
    {
        if (_curValidMonsterSkills == null || _curValidMonsterSkills.Count == 0)
        {
            return;
        }

        if (index < 0 || index >= _curValidMonsterSkills.Count)
        {
            return;
        }

        var skillData = _curValidMonsterSkills[index];
        if (skillData != null)
        {
            Text_MonsterSkillName.text = skillData.Name;
            Text_MonsterSkillDesc.text = skillData.NormalDesc.GetValue();
            Text_MonsterSkillEffect.text = skillData.EffectDesc.GetValue();
        }
    }

    /// <summary>
    /// After stepping back, the previous button shows only above index 0, and next is always
    /// available.
    /// </summary>
    private void _OnClickPreviousBattleSkillButton()
    {
        _curSelectBattleSkillIndex -= 1;
        _ShowBattleSkillInfo(_curSelectBattleSkillIndex);
        Button_PreviousSkill.gameObject.SetActive(_curSelectBattleSkillIndex > 0);
        Button_NextSkill.gameObject.SetActive(true);
    }

    /// <summary>
    /// For example, with three skills: from 0, next goes to 1 and both buttons show; next again
    /// goes to 2 and hides the next button.
    /// </summary>
    private void _OnClickNextBattleSkillButton()
    {
        _curSelectBattleSkillIndex += 1;
        _ShowBattleSkillInfo(_curSelectBattleSkillIndex);
        Button_PreviousSkill.gameObject.SetActive(true);
        Button_NextSkill.gameObject.SetActive(_curSelectBattleSkillIndex < _curValidMonsterSkills.Count - 1);
    }

    #endregion 面板战斗技能显示

    #region 面板技能显示

    /// <summary>
    /// Undoes the platform input registration on every skill child of each class element, then
    /// recycles the class element.
    /// </summary>
    private void _ClearSkillClassElements()
    {
        if (_skillInfoElements != null)
        {
            _skillInfoElements.ForEach(o =>
            {
                o.SkillList.ForEach(i => { InputListenerManager.UnSelectRegisterAdjustPlatform(i.gameObject); });
                Pool_SkillInfoElement.Recycle(o.transform);
            });
            _skillInfoElements.Clear();
        }
    }

    /// <summary>
    /// Creates one skill class element for each public static field of EIdBelongsTo except the one
    /// at index 0. Each field's value is read with GetValue(null) and cast back to the enum, and
    /// the element is built from CurRole.Data.
    /// </summary>
    private void _UpdateCharacterSkillInfo()
    {
        _ClearSkillClassElements();
        if (_skillInfoElements == null)
        {
            return;
        }

        FieldInfo[] fieldInfos = typeof(EIdBelongsTo).GetFields(BindingFlags.Static | BindingFlags.Public);
        for (var i = 1; i < fieldInfos.Length; i++)
        {
            var element = Pool_SkillInfoElement.Alloc<UISkillClassElement>();
            EIdBelongsTo skillClasses = (EIdBelongsTo)fieldInfos[i].GetValue(null);
            element.Init(skillClasses, CurRole.Data);
            _skillInfoElements.Add(element);
        }
    }

    #endregion 面板技能显示

    #region 面板经历显示

    /// <summary>
    /// Returns every pooled piece on the experience detail side to its own pool: highlights,
    /// mythical icons, clues, item points and description lines.
    /// </summary>
    private void _ClearExpInfo()
    {
        _highLightElements.ForEach(o =>
        {
            Pool_HighLightElement.Recycle(o.transform);
        });
        _highLightElements.Clear();
        
        
        _mythicalItemClearElements.ForEach(o =>
        {
            Pool_MythicalElement.Recycle(o.transform);
        });
        _mythicalItemClearElements.Clear();

        _expElements.ForEach(o =>
        {
            Pool_ExperienceElement.Recycle(o.transform);
        });
        _expElements.Clear();
        
        _itemClearElements.ForEach(o =>
        {
            Pool_ItemClearElement.Recycle(o.transform);
        });
        _itemClearElements.Clear();
        
        _desList.ForEach(o =>
        {
            Pool_Text.Recycle(o.transform);
        });
        _desList.Clear();
    }

    /// <summary>
    /// Fills the detail side for one module experience; null just clears it. The module cover is
    /// loaded from the module's config, and the image is disabled when no sprite arrives. The title
    /// is set only when a name key exists.
    /// </summary>
    private async void _FreshExpInfo(ModuleExperienceData exp)
    {
        _ClearExpInfo();
        if (exp == null)
        {
            return;
        }

        var s = Singleton<HallWorld>.Instance.GetModule(exp.ModuleKey);
        
        Sprite coverSpr = null;
        await ResourceLibraryHelper.GetResLoad(s.Config.IntroduceConfig.ModuleCoverReference, (Sprite o) =>
        {
            coverSpr = o;
        });
        
        Image_ModuleBg.enabled = coverSpr != null;
        Image_ModuleBg.sprite = coverSpr;
        
        var data = exp.Data;
        if (data.NameKeyData != null)
        {
            GameHelper.SetLocalization(Text_EndingTitle, data.NameKeyData);
        }

        if (data.DesList != null)
        {
            for (int i = 0; i < data.DesList.Count; i++)
            {
                Text text = Pool_Text.Alloc<Text>();
                GameHelper.SetLocalization(text, data.DesList[i]);
                _desList.Add(text);
            }
        }
        
        Text_SpacePoint.text = data.SpacePoint.ToString();

        // Each mythical id becomes an icon. The section is hidden when there are none.
        for (int i = 0; i < data.MythologiyList.Count; i++)
        {
            int id = data.MythologiyList[i];
            UIMythicalItemClearElement element = Pool_MythicalElement.Alloc<UIMythicalItemClearElement>();
            element.FreshIcon(id);
            _mythicalItemClearElements.Add(element);
        }
        Trans_Mythical.gameObject.SetActive(_mythicalItemClearElements.Count != 0);
        
        // Only Great Old One entries found in the character factory are added, and they share the
        // highlight list with the achievements below.
        for (int i = 0; i < data.GreatOldOnesList.Count; i++)
        {
            if (Singleton<ResManager>.Instance.CharaFactory.Find(data.GreatOldOnesList[i]) != null) 
            {
                UIDescriptionElement element = Pool_HighLightElement.Alloc<UIDescriptionElement>();
                element.Fresh(data.GreatOldOnesList[i], ScrollView_Exp , false);
                _highLightElements.Add(element);
            }
        }

        for (int i = 0; i < data.HighLightList.Count; i++)
        {
            var achievement = Singleton<ResManager>.Instance.AchievementFactory.Find(data.HighLightList[i]);
            UIDescriptionElement element = Pool_HighLightElement.Alloc<UIDescriptionElement>();
            element.Fresh(achievement, ScrollView_Exp, false);
            _highLightElements.Add(element);
        }
        // The highlight section is hidden only when neither Great Old Ones nor achievements
        // produced an element.
        Trans_HighLight.gameObject.SetActive(_highLightElements.Count != 0);
        
        // Each clue record becomes an experience entry, and the section is hidden when there are
        // none.
        for (int i = 0; i < data.ClueList.Count; i++)
        {
            GetClueRecord gainClue = data.ClueList[i];
            UIDescriptionElement element = Pool_ExperienceElement.Alloc<UIDescriptionElement>();
            element.Fresh(gainClue, ScrollView_Exp, false);
            _expElements.Add(element);
        }
        Trans_Experience.gameObject.SetActive(_expElements.Count != 0);

        // One item-point element is always allocated, but its section is shown only when ItemPoint
        // is non-zero.
        var itemClear = Pool_ItemClearElement.Alloc<UIItemClearElement>();//道具点数显示
        itemClear.Fresh("道具点数", data.ItemPoint,false);
        _itemClearElements.Add(itemClear);
        Trans_ItemClear.gameObject.SetActive(data.ItemPoint != 0);

    }

    /// <summary>
    /// Undoes the input registration and recycles every left-hand module element, including the
    /// blank placeholders.
    /// </summary>
    private void _ClearExpElements() 
    {
        _moduleExperienceElements.ForEach(o =>
        {
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.gameObject);
            Pool_ModuleExperienceElement.Recycle(o.transform);
        });
        _moduleExperienceElements.Clear();
    }

    /// <summary>
    /// Needs a _libRole with at least one experience; otherwise it shows a popup and returns
    /// without switching tabs. Each real entry registers hover enter and exit callbacks, and the
    /// first entry is selected. Scrolling is enabled only with at least four real entries. Fewer
    /// are padded with blanks to four; for example, two entries add two blank placeholders, while
    /// five entries scroll and add none.
    /// </summary>
    private void _UpdataChacterExpInfo()
    {
        _ClearExpElements();

        var _ = _libRole != null && _libRole.Experiences.Count != 0;
        if (!_)
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("无角色经历",true);
            return;
        }

        _SwitchToMenuShow(EMenuType.ExpInfo);
        Trans_Exp.gameObject.SetActive(_);

        _moduleExperienceDatas = new List<ModuleExperienceData>();
        _moduleExperienceDatas.AddRange(_libRole.Experiences);
        for (var i = 0; i < _moduleExperienceDatas.Count; i++)
        {
            var data = _moduleExperienceDatas[i];
            var element = Pool_ModuleExperienceElement.Alloc<UIModuleExperienceElement>();
            InputListenerManager.RegisterSelectEventAdjustPlatform(element.gameObject, new InputCallback()
            {
                PointEnterCallBack = () => { element.OnPointEnterExit(true); },
                PointExitCallBack = () => { element.OnPointEnterExit(false); },
            }, InputListenerManager.PriorityType.UITigger);
            element.Fresh(data);
            _moduleExperienceElements.Add(element);
        }

        if (_moduleExperienceElements.Count != 0)
        {
            OnModuleExpClick(_moduleExperienceElements[0]);
        }
        ScrollView_ModuleExp.enabled = _moduleExperienceElements.Count >= 4;
        if (_moduleExperienceElements.Count < 4)
        {
            var remain = 4 - _moduleExperienceElements.Count;
            for (var i = 0; i < remain; i++)
            {
                var element = Pool_ModuleExperienceElement.Alloc<UIModuleExperienceElement>();
                element.SetEmpty();
                _moduleExperienceElements.Add(element);
            }

        }
    }

    /// <summary>
    /// Deselects every left-hand entry, placeholders included, selects the given one, and refills
    /// the detail side from its Data.
    /// </summary>
    public void OnModuleExpClick(UIModuleExperienceElement element)
    {
        _moduleExperienceElements.ForEach(o => o.OnSelect(false));
        element.OnSelect(true);
        var data = element.Data;
        _FreshExpInfo(data);
    }

    #endregion 面板经历显示

    /// <summary>
    /// Without a GameWorld the experience view is always allowed. Inside one, it is allowed only
    /// when CurRole exists and is a hero.
    /// </summary>
    private bool _lookExpCheack()
    {
        if (!Singleton<GameWorld>.HasInstance)
            return true;

        if (CurRole == null || !CurRole.IsHero)
            return false;
       
        return true;
       
    }

    /// <summary>
    /// Each trait element is cleared before being recycled.
    /// </summary>
    private void _ClearSpecialityInfoElements()
    {
        if (_specialityElements != null && _specialityElements.Count > 0)
        {
            _specialityElements.ForEach(o =>
            {
                o.Clear();
                Pool_SpecialityInfoElement.Recycle(o.transform);
            });
            _specialityElements.Clear();
        }
    }

    /// <summary>
    /// The empty tip is shown first and hidden only when the role has at least one trait. Each
    /// trait element receives the trait scroll view's ScrollRect.
    /// </summary>
    private async Task _UpdateCharacterSpecialityInfo()
    {
        _ClearSpecialityInfoElements();
        Image_SpecialityEmptyTip.gameObject.SetActive(true);
        if (CurRole == null)
        {
            return;
        }

        if (CurRole.Data.Traits == null || CurRole.Data.Traits.Count == 0)
        {
            return;
        }

        Image_SpecialityEmptyTip.gameObject.SetActive(false);
        for (int i = 0; i < CurRole.Data.Traits.Count; i++)
        {
            var data = CurRole.Data.Traits[i];
            var element = Pool_SpecialityInfoElement.Alloc<UISpecialityInfoElement>();
            element.SetElement(data, true, Trans_SpecialityElementScrollView.GetComponent<ScrollRect>());
            _specialityElements.Add(element);
        }
    }

    /// <summary>
    /// Opens the damage-bonus tooltip two units above its icon, aligned top-centre.
    /// </summary>
    public void OnDamageBonusPointerEnter(BaseEventData data)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(
            BattleHelper.GetDes(ERoleExtraAttribute.AddDamage), Image_DamageAttr.transform.position + new Vector3(0, 2, 0)
            ,BattleHelper.GetLocalization(ERoleExtraAttribute.AddDamage),ETipAlignmentType.TopCenter);
    }

    /// <summary>
    /// Opens the dodge tooltip two units above its icon, aligned top-centre.
    /// </summary>
    public void OnDodgePointerEnter(BaseEventData data)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(
            BattleHelper.GetDes(ERoleExtraAttribute.Dodge), Image_Dodge.transform.position + new Vector3(0, 2, 0),BattleHelper.GetLocalization(ERoleExtraAttribute.Dodge)
            ,ETipAlignmentType.TopCenter);
    }

    /// <summary>
    /// Closes the tooltip without checking whether it is open.
    /// </summary>
    public void OnPointerExit(BaseEventData data)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Overrides the canvas order; Close restores it through RestPanelSortOrder.
    /// </summary>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    public void RestPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortLayer;
    }

    /// <summary>
    /// Refreshes only while the attribute tab is showing. It reloads the header and, for non-human
    /// roles, redraws the current skill page. Other tabs keep their old text until rebuilt.
    /// </summary>
    private void _FreshPanelOnLocalizationChanged()
    {
        if (_menuType == EMenuType.AttrAndEquipInfo)
        {
            _UpdateCharacterBaseInfo();
            if (!CurRole.Data.IsHuman)
            {
                _ShowBattleSkillInfo(_curSelectBattleSkillIndex);
            }
        }
    } 
}
