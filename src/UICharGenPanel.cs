/*
 * Runs a character-creation screen: a left column of tabs (template, model, attributes,
 * occupation, skills, spells, traits, experiences) backed by pooled UI rows, and a right summary
 * panel of the role being built. The working choices live in shared fields: Attrs, Skills, Magics,
 * Traits, ModuleEndings, CurCareer, CurCreationData, RoleName, AttrPoint and SkillPoint. Element
 * callbacks such as SetAttr, SetSkill, SetMagic, SetTrait and SetModuleEnding change these fields,
 * then FreshRightRoleInfo and FreshConfirmColor redraw. Open calls InitAll to reset tab titles and
 * default data, and SwitchTab builds a tab's rows only on its first visit, tracked in _curList.
 * OnCompleted checks the same conditions as CompleteCheck, turns the fields into a HeroRoleData
 * inside a RoleLibraryData, registers it with HallWorld and leaves through BackToWorld.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using MOD;
using GamePlayEvent;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine.Events;

/// <summary>
/// 创角面板
/// </summary>
[ResourceConfig ("UI/Prefabs/UICharGenPanel/UICharGenPanel")]
[AsyncLoadEnable(false)]
public class UICharGenPanel : PrefabSingleton<UICharGenPanel>
{
    #region 实体
    /// <summary>
    /// Object pools, one per kind of repeated row. Awake finds each by child name, and each has a
    /// matching list field below that records what was allocated from it, so the Clear methods know
    /// what to recycle.
    /// </summary>
    public FastPrefabPool Pool_Template;
    public FastPrefabPool Pool_Model;
    public FastPrefabPool Pool_Attr;
    public FastPrefabPool Pool_Occupation;
    public FastPrefabPool Pool_Spell;
    public FastPrefabPool Pool_Skill;
    public FastPrefabPool Pool_LastSkill;
    public FastPrefabPool Pool_CurrentSkill;
    public FastPrefabPool Pool_Trait;
    public FastPrefabPool Pool_Exp;
    public FastPrefabPool Pool_Title;
    public FastPrefabPool Pool_InfoItem;
    public FastPrefabPool Pool_CareerItem;
    public FastPrefabPool Pool_ExpItem;
    public FastPrefabPool Pool_ExpDes;
    public FastPrefabPool Pool_TraitInfo;
    public FastPrefabPool Pool_ExtraInfo;

    /// <summary>
    /// Open enables Anim_Content's animator and _OpenRightInfo disables it. Anim_Right carries the
    /// "Open" bool for the right summary panel and also holds the UINavArea used when focus moves
    /// to the right.
    /// </summary>
    public Animator Anim_Content;
    public Animator Anim_Right;
    /// <summary>
    /// Clicking this mask closes the right summary panel, but only once IsOpen is true.
    /// </summary>
    public Button Button_Mask;
    public Image Image_head;
    public Text Text_RoleName;
    public Text Text_Career;
    public Text Text_Con;
    public Text Text_Pow;
    public Text Text_Int;
    public Text Text_Str;
    public Text Text_Dex;
    public Image Image_hp;
    public Text Text_HP;
    public Image Image_san;
    public Text Text_SAN;
    public Image Image_mp;
    public Text Text_MAP;
    public Text Text_Damage;
    public Text Text_Dodge;
    public Text Text_SPEED;
    public Text Text_coin;
    public Text Text_parts;
    public Text Text_luck;
    public Text Text_bullet;
    /// <summary>
    /// ScrollView_InfoOther scrolls the trait, skill and spell summary that FreshRightOtherInfo
    /// writes into Text_Other; InfoOtherMove drives it from outside.
    /// </summary>
    public ScrollRect ScrollView_InfoOther;
    public Text Text_Other;
    public Transform Trans_DesPos;
    public Button Button_InfoOpen;

    public Button Button_Empty;
    public Transform Trans_Left;
    public Button Button_Name;
    public Text Text_BtnName;
    public Button Button_Confirm;
    public Text Text_Confirm;

    /// <summary>
    /// Each Trans_ container below is one tab's page. CloseAll hides them all, and SwitchTab then
    /// shows only the page for the chosen tab.
    /// </summary>
    public Transform Trans_CharacterTemplate;
    public Image Image_TemplateBg;
    public ScrollRect ScrollView_Template;
    public Transform Trans_CharacterModel;
    public Image Image_ModelBg;
    public ScrollRect ScrollView_Model;
    public Transform Trans_Attr;
    public Image Image_AttrtBg;
    public Text Text_AttrPoint;
    public Transform Trans_AttrInfo;
    public Text Text_AttrName;
    public Text Text_AttrDes;
    public Text Text_AttrOtherDes;
    public Transform Trans_Occupation;
    public Image Image_OccBg;
    public ScrollRect ScrollView_Career;
    public Transform Trans_CareerInfo;
    public ScrollRect ScrollView_CareerDes;
    public Text Text_CareerDes;
    public Text Text_CareerCoin;
    public Text Text_CareerMaterial;
    public Text Text_CareerLuck;
    public Text Text_Careerbullet;
    public ScrollRect ScrollView_CarreerGoodAt;
    public Text Text_CareerSpeciality;
    public Transform Trans_Skill;
    public Image Image_SkillBg;
    public Transform Trans_SkillInfo;
    public Text Text_SkillName;
    public Transform Trans_GoodAt;
    public Text Text_SkillDes;
    public Text Text_SkillOtherDes;
    public Button Button_ReduceSkill;
    public Button Button_AddSkill;
    public Text Text_Current;
    public Text Text_SkillPoint;

    public Transform Trans_Spell;
    public Image Image_SpellBg;
    public Transform Trans_SpellMask;
    public Transform Trans_CardContent;
    public UIImageSwitch ImageSwitch_MagicType;
    public Text Text_MagicName;
    public Image Image_CardSprite;
    public Image Image_NormalDesc;
    public Text Text_NormalDesc;
    public Image Image_EffectDesc;
    public Text Text_EffectDesc;
    public Transform Trans_AttrCustomGroup;
    public Transform Trans_Round;
    public Text Text_Round;
    public Transform Trans_MPCost;
    public Text Text_MPCost;
    public Transform Trans_HPCost;
    public Text Text_HPCost;
    public Transform Trans_SanCost;
    public Text Text_SanCost;
    public Transform Trans_ExtraCost;
    public Text Text_ExtraCost;
    public Transform Trans_Trait;
    public Image Image_TraitBg;
    public Transform Trans_OnlyContent;
    public Transform Trans_ExpContent;
    public Transform Trans_TraitMask;
    public Transform Trans_Exp;
    public Image Image_ExpBg;
    public ScrollRect ScrollView_Exp;
    public Image Image_01;
    public Image Image_02;
    public Transform Trans_ExpMask;
    public Transform Trans_ExpInfo;
    public Text Text_ExpTitle;
    public ScrollRect ScrollView_ExpDes;
    public Transform Trans_ExpDesViewport;
    public Transform Trans_ExpItemContent;
    public ScrollRect ScrollView_ExpOther;
    public Transform Trans_EndingOtherViewport;
    public Text Text_ExpOtherInfo;

    /// <summary>
    /// Trans_ExtraInfo is one floating panel of secondary descriptions. FreshSecondDes moves it to
    /// Trans_ExtraInfoPosition for attributes, or to Trans_TraitInfoPosition for traits.
    /// </summary>
    public Transform Trans_ExtraInfo;
    public Transform Trans_TraitInfoPosition;
    public Transform Trans_ExtraInfoPosition;

    public Transform Trans_Top;
    public Button Button_Return;
    public Transform Trans_OpenMask;
    #endregion

    #region 数据
    public AudioClipData Bgm;
    /// <summary>
    /// Tab shown now. OnTabSwitch steps it by enum arithmetic, so the enum order from Template to
    /// Exp is the navigation order.
    /// </summary>
    [HideInInspector]
    public ECharGenTabType CurTabType;
    /// <summary>
    /// Tabs whose rows are already built. SwitchTab rebuilds only tabs that are missing from this
    /// list. Removing a tab here (on a template change, an occupation change, an Occultism change,
    /// or an interrupted model load) forces a rebuild on its next visit.
    /// </summary>
    private List<ECharGenTabType> _curList = new List<ECharGenTabType>();
    /// <summary>
    /// Null until an occupation, or a template with a career, is chosen. While it is null, the
    /// Skill tab and completion are blocked.
    /// </summary>
    [HideInInspector]
    public MOD.CareerData CurCareer;
    /// <summary>
    /// Empty until SetRoleName runs, and an empty name blocks completion.
    /// </summary>
    [HideInInspector]
    public string RoleName;
    /// <summary>
    /// The chosen model and head-icon entry. Open applies the first entry after its delay, so this
    /// is normally set before the user acts.
    /// </summary>
    [HideInInspector]
    public CharacterCreationData CurCreationData;
    /// <summary>
    /// One entry per EHeroAttribute except None. Value is the attribute's score, and it is copied
    /// into the role's attribute dictionary on completion.
    /// </summary>
    [HideInInspector]
    public List<MOD.CharacterTemplateAttrData> Attrs = new List<MOD.CharacterTemplateAttrData>();
    /// <summary>
    /// One entry per EExploreSkill except None. OnCompleted writes each Value into a RoleSkill.
    /// </summary>
    [HideInInspector]
    public List<MOD.CharacterTemplateSkillData> Skills = new List<MOD.CharacterTemplateSkillData>();
    /// <summary>
    /// Unspent attribute points. SetAttr subtracts from it, and the Attr tab shows the spent
    /// amount, which is the configured total minus this value.
    /// </summary>
    [HideInInspector]
    public int AttrPoint;
    /// <summary>
    /// Unspent skill points. It must reach zero before the Spell tab opens and before completion.
    /// </summary>
    [HideInInspector]
    public int SkillPoint;
    /// <summary>
    /// One entry per non-guide story module that has a real ending; FreshExp builds the list. Data
    /// stays null until an ending is picked, and only entries with Data count on completion.
    /// </summary>
    [HideInInspector]
    public List<CharGenModuleEndingData> ModuleEndings = new List<CharGenModuleEndingData>();
    /// <summary>
    /// Slots keyed "Encounter", "Personality", "Concept", "ExpA" and "ExpB", plus "Inherit", which
    /// FreshTrait adds. A TraitId of 0 means the slot is empty and is skipped on completion.
    /// </summary>
    [HideInInspector]
    public List<MOD.CharGenTraitData> Traits = new List<MOD.CharGenTraitData>();
    /// <summary>
    /// One slot per magic unlock entry, keyed by Level. A MagicId of 0 means empty. The level-80
    /// slot is the free-choice slot handled in FreshMagic and SetMagic.
    /// </summary>
    [HideInInspector]
    public List<MOD.CharGenMagicData> Magics = new List<MOD.CharGenMagicData>();
    /// <summary>
    /// Set true only at the very end of Open, after its delay. Input handlers check it, so clicks
    /// during the opening are ignored.
    /// </summary>
    public bool IsOpen;

    [HideInInspector]
    public List<UICharGenTabElement> TabElements = new List<UICharGenTabElement>();
    [HideInInspector]
    public List<UICharGenTemplateElement> TemplateElements = new List<UICharGenTemplateElement>();
    [HideInInspector]
    public List<UICharGenModelElement> ModelElements = new List<UICharGenModelElement>();
    [HideInInspector]
    public List<UICharGenAttrElement> AttrElements = new List<UICharGenAttrElement>();
    [HideInInspector]
    public List<UICharGenOccupationElement> OccupationElements = new List<UICharGenOccupationElement>();
    [HideInInspector]
    public List<UICharGenSpellElement> SpellElements = new List<UICharGenSpellElement>();
    [HideInInspector]
    public List<UICharGenSkillClassElement> SkillElements = new List<UICharGenSkillClassElement>();
    /// <summary>
    /// Ten large point icons for the selected skill, rebuilt by FreshCurrentSkillPoint from
    /// Pool_CurrentSkill.
    /// </summary>
    public List<UICharGenSkillPointElement> PointElements = new List<UICharGenSkillPointElement>();
    /// <summary>
    /// Small icons showing the remaining skill points, rebuilt by FreshSkillPoint from
    /// Pool_LastSkill.
    /// </summary>
    [HideInInspector]
    public List<UISmallSkillPointElement> SmallPointElements = new List<UISmallSkillPointElement>();
    [HideInInspector]
    public List<UICharGenTraitElement> TraitElements = new List<UICharGenTraitElement>();
    [HideInInspector]
    public List<UICharGenModuleExpElement> ExpElements = new List<UICharGenModuleExpElement>();
    public List<UICharGenItemElement> InfoItemElements = new List<UICharGenItemElement>();
    public List<UICharGenSmallItemElement> CareerItemElements = new List<UICharGenSmallItemElement>();
    public List<UICharGenSmallItemElement> ExpItemElements = new List<UICharGenSmallItemElement>();
    public List<Text> ExpDesElements = new List<Text>();
    public List<UISpecialityInfoElement> SpecialityInfoElements = new List<UISpecialityInfoElement>();
    /// <summary>
    /// Controls whose tips ActiveAttrElement switches so that at most one shows. Open hides every
    /// tip.
    /// </summary>
    public List<UIDetailsControl> DetailsControls = new List<UIDetailsControl>();
    public List<UICharGenExtraInfoElement> ExtraInfoElements = new List<UICharGenExtraInfoElement>();
    /// <summary>
    /// The skill element whose details fill Trans_SkillInfo. The Add and Reduce buttons act on it,
    /// and FreshCurrentSkill skips the work when handed the same element again.
    /// </summary>
    private UICharGenSkillElement _curSkill;
    /// <summary>
    /// The 3D model loaded for CurCreationData. _ClearModel recycles it when another model is
    /// chosen and when leaving through BackToWorld.
    /// </summary>
    private GameObject _cacheModel;
    /// <summary>
    /// True while the right summary panel is open. Tab switching is blocked and Return only closes
    /// the panel.
    /// </summary>
    private bool _isRightInfoOpen;

    #endregion

    #region 初始化相关

    protected override void Awake()
    {
        // Every reference is resolved by hierarchy path. If a child is renamed or moved in the
        // prefab, Find returns null and the GetComponent call throws here.
        Pool_Template = this.gameObject.transform.Find("Pool_Template").GetComponent<FastPrefabPool>();
        Pool_Model = this.gameObject.transform.Find("Pool_Model").GetComponent<FastPrefabPool>();
        Pool_Attr = this.gameObject.transform.Find("Pool_Attr").GetComponent<FastPrefabPool>();
        Pool_Occupation = this.gameObject.transform.Find("Pool_Occupation").GetComponent<FastPrefabPool>();
        Pool_Spell = this.gameObject.transform.Find("Pool_Spell").GetComponent<FastPrefabPool>();
        Pool_Skill = this.gameObject.transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        Pool_LastSkill = this.gameObject.transform.Find("Pool_LastSkill").GetComponent<FastPrefabPool>();
        Pool_CurrentSkill = this.gameObject.transform.Find("Pool_CurrentSkill").GetComponent<FastPrefabPool>();
        Pool_Trait = this.gameObject.transform.Find("Pool_Trait").GetComponent<FastPrefabPool>();
        Pool_Exp = this.gameObject.transform.Find("Pool_Exp").GetComponent<FastPrefabPool>();
        Pool_Title = this.gameObject.transform.Find("Pool_Title").GetComponent<FastPrefabPool>();
        Pool_InfoItem = this.gameObject.transform.Find("Pool_InfoItem").GetComponent<FastPrefabPool>();
        Pool_CareerItem = this.gameObject.transform.Find("Pool_CareerItem").GetComponent<FastPrefabPool>();
        Pool_ExpItem = this.gameObject.transform.Find("Pool_ExpItem").GetComponent<FastPrefabPool>();
        Pool_ExpDes = this.gameObject.transform.Find("Pool_ExpDes").GetComponent<FastPrefabPool>();
        Pool_TraitInfo = this.gameObject.transform.Find("Pool_TraitInfo").GetComponent<FastPrefabPool>();
        Pool_ExtraInfo = this.gameObject.transform.Find("Pool_ExtraInfo").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Anim_Right = this.gameObject.transform.Find("Anim_Content/Anim_Right").GetComponent<Animator>();
        Button_Mask = this.gameObject.transform.Find("Anim_Content/Anim_Right/Button_Mask").GetComponent<Button>();
        Image_head = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/head/Image_head").GetComponent<Image>();
        Text_RoleName = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/head/Text_RoleName").GetComponent<Text>();
        Text_Career = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/head/Text_Career").GetComponent<Text>();
        Text_Con = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/CON/Text_Con").GetComponent<Text>();
        Text_Pow = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/POW/Text_Pow").GetComponent<Text>();
        Text_Int = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/INT/Text_Int").GetComponent<Text>();
        Text_Str = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/STR/Text_Str").GetComponent<Text>();
        Text_Dex = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/DEX/Text_Dex").GetComponent<Text>();
        Image_hp = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/HP/Image_hp").GetComponent<Image>();
        Text_HP = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/HP/Text_HP").GetComponent<Text>();
        Image_san = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/SAN/Image_san").GetComponent<Image>();
        Text_SAN = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/SAN/Text_SAN").GetComponent<Text>();
        Image_mp = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/MP/Image_mp").GetComponent<Image>();
        Text_MAP = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/MP/Text_MAP").GetComponent<Text>();
        Text_Damage = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/Damage/Text_Damage").GetComponent<Text>();
        Text_Dodge = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/DODGE/Text_Dodge").GetComponent<Text>();
        Text_SPEED = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/attr/content/SPEED/Text_SPEED").GetComponent<Text>();
        Text_coin = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/property/content/coin/Text_coin").GetComponent<Text>();
        Text_parts = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/property/content/parts/Text_parts").GetComponent<Text>();
        Text_luck = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/property/content/luck/Text_luck").GetComponent<Text>();
        Text_bullet = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/property/content/bullet/Text_bullet").GetComponent<Text>();
        ScrollView_InfoOther = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/otherInfo/ScrollView_InfoOther").GetComponent<ScrollRect>();
        Text_Other = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/otherInfo/ScrollView_InfoOther/Viewport/Content/Text_Other").GetComponent<Text>();
        Trans_DesPos = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/Trans_DesPos").GetComponent<Transform>();
        Button_InfoOpen = this.gameObject.transform.Find("Anim_Content/Anim_Right/Info/Button_InfoOpen").GetComponent<Button>();
        Button_Empty = this.gameObject.transform.Find("Anim_Content/Button_Empty").GetComponent<Button>();
        Trans_Left = this.gameObject.transform.Find("Anim_Content/Trans_Left").GetComponent<Transform>();
        Button_Name = this.gameObject.transform.Find("Anim_Content/Trans_Left/Button_Name").GetComponent<Button>();
        Text_BtnName = this.gameObject.transform.Find("Anim_Content/Trans_Left/Button_Name/Text_BtnName").GetComponent<Text>();
        Button_Confirm = this.gameObject.transform.Find("Anim_Content/Trans_Left/Button_Confirm").GetComponent<Button>();
        Text_Confirm = this.gameObject.transform.Find("Anim_Content/Trans_Left/Button_Confirm/Text_Confirm").GetComponent<Text>();
        Trans_CharacterTemplate = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterTemplate").GetComponent<Transform>();
        Image_TemplateBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterTemplate/Image_TemplateBg").GetComponent<Image>();
        ScrollView_Template = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterTemplate/ScrollView_Template").GetComponent<ScrollRect>();
        Trans_CharacterModel = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterModel").GetComponent<Transform>();
        Image_ModelBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterModel/Image_ModelBg").GetComponent<Image>();
        ScrollView_Model = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_CharacterModel/ScrollView_Model").GetComponent<ScrollRect>();
        Trans_Attr = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr").GetComponent<Transform>();
        Image_AttrtBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/Image_AttrtBg").GetComponent<Image>();
        Text_AttrPoint = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/lastpoint/Text_AttrPoint").GetComponent<Text>();
        Trans_AttrInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/Trans_AttrInfo").GetComponent<Transform>();
        Text_AttrName = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/Trans_AttrInfo/title/Text_AttrName").GetComponent<Text>();
        Text_AttrDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/Trans_AttrInfo/Text_AttrDes").GetComponent<Text>();
        Text_AttrOtherDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Attr/Trans_AttrInfo/Text_AttrOtherDes").GetComponent<Text>();
        Trans_Occupation = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation").GetComponent<Transform>();
        Image_OccBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Image_OccBg").GetComponent<Image>();
        ScrollView_Career = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/ScrollView_Career").GetComponent<ScrollRect>();
        Trans_CareerInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo").GetComponent<Transform>();
        ScrollView_CareerDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Des/ScrollView_CareerDes").GetComponent<ScrollRect>();
        Text_CareerDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Des/ScrollView_CareerDes/Viewport/Content/Text_CareerDes").GetComponent<Text>();
        Text_CareerCoin = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Property/Content/coin/Text_CareerCoin").GetComponent<Text>();
        Text_CareerMaterial = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Property/Content/material/Text_CareerMaterial").GetComponent<Text>();
        Text_CareerLuck = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Property/Content/luck/Text_CareerLuck").GetComponent<Text>();
        Text_Careerbullet = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Property/Content/bullet/Text_Careerbullet").GetComponent<Text>();
        ScrollView_CarreerGoodAt = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Speciality/ScrollView_CarreerGoodAt").GetComponent<ScrollRect>();
        Text_CareerSpeciality = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Occupation/Trans_CareerInfo/Content/Speciality/ScrollView_CarreerGoodAt/Viewport/Content/Text_CareerSpeciality").GetComponent<Text>();
        Trans_Skill = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill").GetComponent<Transform>();
        Image_SkillBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Image_SkillBg").GetComponent<Image>();
        Trans_SkillInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo").GetComponent<Transform>();
        Text_SkillName = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/title/Text_SkillName").GetComponent<Text>();
        Trans_GoodAt = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/title/Trans_GoodAt").GetComponent<Transform>();
        Text_SkillDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/Text_SkillDes").GetComponent<Text>();
        Text_SkillOtherDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/Text_SkillOtherDes").GetComponent<Text>();
        Button_ReduceSkill = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/changeskill/button/Button_ReduceSkill").GetComponent<Button>();
        Button_AddSkill = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/changeskill/button/Button_AddSkill").GetComponent<Button>();
        Text_Current = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/Trans_SkillInfo/changeskill/button/Text_Current").GetComponent<Text>();
        Text_SkillPoint = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Skill/LastPoint/Text_SkillPoint").GetComponent<Text>();
        Trans_Spell = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell").GetComponent<Transform>();
        Image_SpellBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Image_SpellBg").GetComponent<Image>();
        Trans_SpellMask = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_SpellMask").GetComponent<Transform>();
        Trans_CardContent = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent").GetComponent<Transform>();
        ImageSwitch_MagicType = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/ImageSwitch_MagicType").GetComponent<UIImageSwitch>();
        Text_MagicName = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Text_MagicName").GetComponent<Text>();
        Image_CardSprite = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Image_CardSprite").GetComponent<Image>();
        Image_NormalDesc = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Image_NormalDesc").GetComponent<Image>();
        Text_NormalDesc = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Image_NormalDesc/Text_NormalDesc").GetComponent<Text>();
        Image_EffectDesc = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Image_EffectDesc").GetComponent<Image>();
        Text_EffectDesc = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Image_EffectDesc/Text_EffectDesc").GetComponent<Text>();
        Trans_AttrCustomGroup = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup").GetComponent<Transform>();
        Trans_Round = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round").GetComponent<Transform>();
        Text_Round = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round/Text_Round").GetComponent<Text>();
        Trans_MPCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost").GetComponent<Transform>();
        Text_MPCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost/Text_MPCost").GetComponent<Text>();
        Trans_HPCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost").GetComponent<Transform>();
        Text_HPCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost/Text_HPCost").GetComponent<Text>();
        Trans_SanCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost").GetComponent<Transform>();
        Text_SanCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost/Text_SanCost").GetComponent<Text>();
        Trans_ExtraCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_ExtraCost").GetComponent<Transform>();
        Text_ExtraCost = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Spell/Trans_CardContent/Trans_ExtraCost/Text_ExtraCost").GetComponent<Text>();
        Trans_Trait = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Trait").GetComponent<Transform>();
        Image_TraitBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Trait/Image_TraitBg").GetComponent<Image>();
        Trans_OnlyContent = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Trait/Info/Trans_OnlyContent").GetComponent<Transform>();
        Trans_ExpContent = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Trait/Info/Trans_ExpContent").GetComponent<Transform>();
        Trans_TraitMask = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Trait/Trans_TraitMask").GetComponent<Transform>();
        Trans_Exp = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp").GetComponent<Transform>();
        Image_ExpBg = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Image_ExpBg").GetComponent<Image>();
        ScrollView_Exp = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/ScrollView_Exp").GetComponent<ScrollRect>();
        Image_01 = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/ScrollView_Exp/Arrow/Image_01").GetComponent<Image>();
        Image_02 = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/ScrollView_Exp/Arrow/Image_02").GetComponent<Image>();
        Trans_ExpMask = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/ScrollView_Exp/Trans_ExpMask").GetComponent<Transform>();
        Trans_ExpInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo").GetComponent<Transform>();
        Text_ExpTitle = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Des/Text_ExpTitle").GetComponent<Text>();
        ScrollView_ExpDes = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Des/ScrollView_ExpDes").GetComponent<ScrollRect>();
        Trans_ExpDesViewport = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Des/ScrollView_ExpDes/Trans_ExpDesViewport").GetComponent<Transform>();
        Trans_ExpItemContent = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Item/Scroll View/Viewport/Trans_ExpItemContent").GetComponent<Transform>();
        ScrollView_ExpOther = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Speciality/ScrollView_ExpOther").GetComponent<ScrollRect>();
        Trans_EndingOtherViewport = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Speciality/ScrollView_ExpOther/Trans_EndingOtherViewport").GetComponent<Transform>();
        Text_ExpOtherInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_Exp/Trans_ExpInfo/Content/Speciality/ScrollView_ExpOther/Trans_EndingOtherViewport/Content/Text_ExpOtherInfo").GetComponent<Text>();
        Trans_ExtraInfo = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_ExtraInfo").GetComponent<Transform>();
        Trans_TraitInfoPosition = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_TraitInfoPosition").GetComponent<Transform>();
        Trans_ExtraInfoPosition = this.gameObject.transform.Find("Anim_Content/Trans_Left/Trans_ExtraInfoPosition").GetComponent<Transform>();
        Trans_Top = this.gameObject.transform.Find("Anim_Content/Trans_Top").GetComponent<Transform>();
        Button_Return = this.gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        Trans_OpenMask = this.gameObject.transform.Find("Anim_Content/Trans_OpenMask").GetComponent<Transform>();
        // base.Awake runs only after every field above has been assigned.
        base.Awake();
    }

    protected override void Initialize()
    {
        // Each button is cleared with RemoveAllListeners before its handler is added, so repeated
        // Initialize calls do not stack handlers.
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener(()=> 
        {
            _PlayClickSound();
            OnKeyDownEscape();
        });
        Button_Name.onClick.RemoveAllListeners();
        Button_Name.onClick.AddListener(() => 
        {
            OnNameButtonClick();
        });
        Button_Confirm.onClick.RemoveAllListeners();
        Button_Confirm.onClick.AddListener(() => 
        {
            OnCompleted();
        });
        Button_Empty.onClick.RemoveAllListeners();
        Button_Empty.onClick.AddListener(() => 
        {
            if (!IsOpen)
            {
                return;
            }
            OnEmptyClick();
        });
        Button_InfoOpen.onClick.RemoveAllListeners();
        Button_InfoOpen.onClick.AddListener(() =>
        {
            if (!IsOpen)
            {
                return;
            }
            OnButtonInfoOpenClick();
        });
        Button_Mask.onClick.RemoveAllListeners();
        Button_Mask.onClick.AddListener(() =>
        {
            if (!IsOpen)
            {
                return;
            }
            OnButtonInfoCloseClick();
        });

        // Registers two language-change callbacks so the speciality line and the right-hand
        // summary are rebuilt in the new language. Uninitialize removes the same two method
        // delegates.
        if (UIGameSetPanel.HasInstance)
        {
            UIGameSetPanel.Instance.RegisterGameLanguageEven(FreshCareerGoodAt);
            UIGameSetPanel.Instance.RegisterGameLanguageEven(FreshRightOtherInfo);
        }
    }

    protected override void Uninitialize()
    {
        if (UIGameSetPanel.HasInstance)
        {
            UIGameSetPanel.Instance.UnRegisterGameLanguageEven(FreshCareerGoodAt);
            UIGameSetPanel.Instance.UnRegisterGameLanguageEven(FreshRightOtherInfo);
        }               
    }
    #endregion

    public void OnKeyDownEscape()
    {
        // Escape and the Return button both go through here, so neither does anything before Open
        // has finished.
        if (!IsOpen)
        {
            return;
        }
        OnReturnClick();
    }

    public async void Open() 
    {
        // InitAll is async void and yields at its first await. Its reset of points, data and tabs
        // therefore finishes a frame later, while Open carries on with the lines below.
        Anim_Content.enabled = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        InitAll();

        // The map hero is hidden while the preview model is shown; BackToWorld turns it back on.
        BattleHelper.MapHero.SetActive(false);
        Trans_SpellMask.gameObject.SetActive(false);
        Trans_TraitMask.gameObject.SetActive(false);
        Trans_ExpMask.gameObject.SetActive(false);

        // Fades to this panel's music; BackToWorld restores the room's own music.
        PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(Bgm,1);

        GameHelper.SetLocalization(Text_BtnName, new LocalizationGlobalKeyData  ()
        {
            TarKey = "点击输入名字",
            InputText = "点击输入名字"
        });

        GameHelper.SetLocalization(Text_Confirm, new LocalizationGlobalKeyData()
        {
            TarKey = "完成角色创建",
            InputText = "完成角色创建"
        });
        FreshConfirmColor();

        // Any attribute tooltip left open from a previous session is hidden.
        DetailsControls.ForEach(o =>
        {
            o.ActiveTip(false);
        });
        Button_InfoOpen.gameObject.SetActive(true);
        Anim_Content.gameObject.SetActive(true);
        // After a one-second wait, the first creation entry is applied so a model and head icon
        // appear without a click. IsOpen becomes true only after that, and it unlocks the input
        // handlers.
        await new WaitForSeconds(1f);
        var data = Singleton<ResManager>.Instance.CreationFactory.CharacterCreationDatas;
        if (data != null && data.Count > 0)
        {
            _OnModelClick(data[0]);
        }
        IsOpen = true;
    }

    public void Close() 
    {
        // Model rows are cleared, IsOpen is dropped so late callbacks are ignored, and the panel
        // is removed from UIRoot's open list before its content is hidden.
        ModelElements.ForEach(o => 
        {
            o.Clear();
        });
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放切换音效
    /// </summary>
    private void _PlayClickSound() 
    {
        // Plays the shared normal-button sound without looping.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton, false);
    }

    #region 初始化

    public async void InitAll() 
    {
        // Tab titles are recycled and recreated on every open, one per ECharGenTabType value
        // except the one equal to zero. The titles therefore follow enum order.
        this.TabElements.ForEach(o=> 
        {
            Pool_Title.Recycle(o.transform);
        });
        AttrPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint;
        SkillPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint;
        this.TabElements.Clear();
        ECharGenTabType[] arr = (ECharGenTabType[])System.Enum.GetValues(typeof(ECharGenTabType));
        for (int i = 0; i < arr.Length; i++) 
        {
            if ((int)arr[i] == 0)
            {
                continue;
            } 
            var title = Pool_Title.Alloc<UICharGenTabElement>(null);
            if (arr[i] == ECharGenTabType.Attr)
            {
                // The Attr title gets a first text here, which is replaced further down by
                // spent/total once the starting attribute costs are deducted.
                int max = Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint;
                title.Fresh(arr[i], SwitchTab, value: 75 + "/" + max);
            }
            else if (arr[i] == ECharGenTabType.Skill)
            {
                int max = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint;
                // The Skill title starts at zero spent out of the configured total and is flagged
                // as empty.
                title.Fresh(arr[i], SwitchTab, value: 0 + "/" + max, isEmpty: true);
            }
            else if (arr[i] == ECharGenTabType.Template)
            {
                title.Fresh(arr[i], SwitchTab, str: "自定义");
            }
            else if (arr[i] == ECharGenTabType.Occupation)
            {
                title.Fresh(arr[i], SwitchTab, str: "未选择");
            }
            else if (arr[i] == ECharGenTabType.Model) 
            {
                title.Fresh(arr[i], SwitchTab, str: "未选择");
            }
            else if (arr[i] == ECharGenTabType.Spell)
            {
                // Spell and Trait titles start with fixed text. SetMagic later rewrites the Spell
                // count as filled slots over slot count.
                title.Fresh(arr[i], SwitchTab, value: "0/5");
            }
            else if (arr[i] == ECharGenTabType.Trait)
            {
                title.Fresh(arr[i], SwitchTab, value: "5/5");
            }
            else if (arr[i] == ECharGenTabType.Exp)
            {
                int max = Singleton<HallWorld>.Instance.HallData.HallModule.StoryModules.Count;
                title.Fresh(arr[i], SwitchTab, str: "-/-");
            }
            else 
            {
                title.Fresh(arr[i], SwitchTab);
            }
            this.TabElements.Add(title);
        }
        // Everything below runs one frame later, after the new titles exist, because the later
        // steps look tabs up in TabElements.
        await new WaitForEndOfFrame();
        // A fresh _curList makes every tab rebuild on its first visit in this session.
        _curList = new List<ECharGenTabType>();
        ClearAll();

        Attrs = new List<MOD.CharacterTemplateAttrData>();
        // Each attribute starts at OriginalAttrPoint, and the gap above AttrMinPoint is charged to
        // AttrPoint. For example, with a pool of 100, original 50, minimum 40 and five attributes,
        // 50 points remain. SetAttr caps each charge at what is left.
        foreach (var attr in System.Enum.GetValues(typeof(EHeroAttribute))) 
        {
            EHeroAttribute type = (EHeroAttribute)attr;
            if (type == EHeroAttribute.None)
            {
                continue;
            }
            CharacterTemplateAttrData data = new CharacterTemplateAttrData();
            data.Attr = type;
            int max = Singleton<ResManager>.Instance.PeripheralFactory.Data.OriginalAttrPoint;
            data.Value = max;
            this.SetAttr(max - Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMinPoint);
            Attrs.Add(data);
        }
        Skills = new List<MOD.CharacterTemplateSkillData>();
        // Every skill starts at Value 0. AddSkill ignores a skill that is already present.
        foreach (var attr in System.Enum.GetValues(typeof(EExploreSkill)))
        {
            EExploreSkill type = (EExploreSkill)attr;
            if (type == EExploreSkill.None)
            {
                continue;
            }            
            this.AddSkill(type, 0);
        }
        //法术
        Magics = new List<CharGenMagicData>();
        // One spell slot per unlock entry. Only the level is copied, so a slot holds no chosen
        // magic yet.
        for (int i = 0; i < Singleton<ResManager>.Instance.MagicUnlockList.Count; i++)
        {
            MagicUnlockData data = Singleton<ResManager>.Instance.MagicUnlockList[i];
            CharGenMagicData info = new CharGenMagicData();
            info.Level = data.UnlockLevel;
            Magics.Add(info);
        }

        // The trait slots are filled with random picks before any template is applied.
        _ReFreshTraits();

        //刷新
        var tabAttr = TabElements.Find(o=>o.TabType == ECharGenTabType.Attr);
        if (tabAttr != null)
        {
            tabAttr.SetValue(AttrPoint + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint);
        }
        // The name and model choice are cleared. The Template tab is built and shown, and the
        // summary is redrawn with the reset data.
        RoleName = "";
        CurCreationData = null;
        SwitchTab(ECharGenTabType.Template);
        FreshRightRoleInfo();
    }


    private void _ReFreshTraits()
    {
        // Only traits flagged IsCanCreateGet can be rolled. Each category needs at least one
        // eligible trait, otherwise indexing the empty list throws.
        List<TraitData> allTraits = Singleton<ResManager>.Instance.TraitFactory.All.FindAll(o => o.IsCanCreateGet);
        
        Traits = new List<CharGenTraitData>();
        //震撼
        var encounters = allTraits.FindAll(o => o.Type == ETraitType.Encounter);
        CharGenTraitData encounterTrait = new CharGenTraitData() { Key = "Encounter" };
        encounterTrait.TraitId = encounters[UnityEngine.Random.Range(0, encounters.Count - 1)].Id;
        Traits.Add(encounterTrait);
        //人格
        var personalitys = allTraits.FindAll(o => o.Type == ETraitType.Personality);
        CharGenTraitData personalityTrait = new CharGenTraitData() { Key = "Personality" };
        personalityTrait.TraitId = personalitys[UnityEngine.Random.Range(0, personalitys.Count - 1)].Id;
        Traits.Add(personalityTrait);
        //信仰
        var concepts = allTraits.FindAll(o => o.Type == ETraitType.Concept);
        CharGenTraitData conceptTrait = new CharGenTraitData() { Key = "Concept" };
        conceptTrait.TraitId = concepts[UnityEngine.Random.Range(0, concepts.Count - 1)].Id;
        Traits.Add(conceptTrait);
        //A
        var expas = allTraits.FindAll(o => o.Type == ETraitType.Experience);
        CharGenTraitData expTraitA = new CharGenTraitData() { Key = "ExpA" };
        expTraitA.TraitId = expas[UnityEngine.Random.Range(0, expas.Count - 1)].Id;
        Traits.Add(expTraitA);
        //B
        var expbs = GetExpTraits("ExpB");
        CharGenTraitData expTraitB = new CharGenTraitData() { Key = "ExpB" };
        expTraitB.TraitId = expbs[UnityEngine.Random.Range(0, expbs.Count - 1)].Id;
        Traits.Add(expTraitB);
    }

    public void CloseAll()
    {
        // Hides every tab page and both info panels; SwitchTab calls this before it shows the one
        // page it wants.
        Trans_CharacterTemplate.gameObject.SetActive(false);
        Trans_CharacterModel.gameObject.SetActive(false);
        Trans_Attr.gameObject.SetActive(false);
        Trans_AttrInfo.gameObject.SetActive(false);
        Trans_ExtraInfo.gameObject.SetActive(false);
        Trans_Occupation.gameObject.SetActive(false);
        Trans_Spell.gameObject.SetActive(false);
        Trans_Skill.gameObject.SetActive(false);
        Trans_Trait.gameObject.SetActive(false);
        Trans_Exp.gameObject.SetActive(false);
    }

    public void ClearAll()
    {
        // Recycles the rows of every tab. Model rows are cleared before recycling so their
        // previews stop.
        ClearAttr();
        ClearSkill();
        ClearSpell();
        ClearOccupation();
        ClearTrait();
        ClearExtraInfoElements();
        this.TemplateElements.ForEach(o =>
        {
            Pool_Template.Recycle(o.transform);
        });
        this.TemplateElements.Clear();
        this.ModelElements.ForEach(o =>
        {
            o.Clear();
            Pool_Model.Recycle(o.transform);
        });
        this.ModelElements.Clear();
        this.ExpElements.ForEach(o =>
        {
            Pool_Exp.Recycle(o.transform);
        });
        this.ExpElements.Clear();
    }


    public void OnTabSwitch(bool right) 
    {
        // Tab switching is ignored before Open finishes and while the right summary panel has
        // focus.
        if (!IsOpen)
        {
            return;
        }
        if (_isRightInfoOpen)
        {
            return;
        }
        if (!right)
        {
            if (CurTabType != ECharGenTabType.Template) 
            {
                // Stepping left goes to the previous enum value. If CheckTab rejects it, the scan
                // keeps going left toward Template until a tab passes; if none passes, nothing
                // changes.
                ECharGenTabType target = CurTabType - 1;
                if (!CheckTab(target))
                {
                    for (int i = (int)target; i >= (int)ECharGenTabType.Template; i--) 
                    {
                        ECharGenTabType tempTarget = (ECharGenTabType)i;
                        if (CheckTab(tempTarget)) 
                        {
                            this.SwitchTab(tempTarget);
                            return;
                        }
                    }
                    return;
                }
                this.SwitchTab(target);
            }
        }
        else 
        {
            if (CurTabType != ECharGenTabType.Exp) 
            {
                // Stepping right mirrors the left case up to Exp. For example, with skill points
                // still unspent, moving right onto Spell skips to the next tab after it.
                ECharGenTabType target = CurTabType + 1;
                if (!CheckTab(target))
                {
                    for (int i = (int)target; i <= (int)ECharGenTabType.Exp; i++)
                    {
                        ECharGenTabType tempTarget = (ECharGenTabType)i;
                        if (CheckTab(tempTarget))
                        {
                            this.SwitchTab(tempTarget);
                            return;
                        }
                    }
                    return;
                }
                this.SwitchTab(target);
            }
        }
    }

    public bool CheckTab(ECharGenTabType tab)
    {  
        // Uses the same conditions as SwitchTab's guards but shows no popup, so keyboard stepping
        // can skip blocked tabs silently.
        if (tab == ECharGenTabType.Skill)
        {
            if (CurCareer == null)
            {
                return false;
            }
        }
        if (tab == ECharGenTabType.Spell)
        {
            if (SkillPoint != 0)
            {
                return false;
            }
        }
        return true;
    }

    public async void SwitchTab(ECharGenTabType tab) 
    {
        // The Skill tab needs a career, and the Spell tab needs every skill point spent. On
        // failure a popup is shown and the current tab stays as it was.
        if (tab == ECharGenTabType.Skill) 
        {
            if (CurCareer == null) 
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("未选择人物职业", false);
                return;
            }
        }
        if (tab == ECharGenTabType.Spell)
        {
            if (SkillPoint != 0)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("技能点未设置完毕", false);
                return;
            }
        }
        // Closes any detail tip, then marks only the target title as selected.
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        for (int i = 0; i < this.TabElements.Count; i++)
        {
            var title = TabElements[i];
            title.SetSelectState(tab == title.TabType);
        }
        CloseAll();
        CurTabType = tab;
        bool isFirst = false;
        // A tab missing from _curList counts as a first visit, which is when its rows are built.
        if (!_curList.Contains(tab))
        {
            isFirst = true;
            _curList.Add(tab);
        }
        else
        {
            isFirst = false;
        }
        // Button_Empty only catches clicks while a dropdown is open. It is hidden on every switch
        // so it cannot outlive the tab that opened it.
        Button_Empty.gameObject.SetActive(false);
        switch (tab)
        {
            case ECharGenTabType.Template:
                {
                    if (isFirst)
                    {
                        FreshTemplate();
                    }
                    Trans_CharacterTemplate.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Model:
                {
                    // The page is shown before FreshModel starts. FreshModel stops when the user
                    // switches away and removes Model from _curList, so a later visit resumes
                    // where it stopped.
                    Trans_CharacterModel.gameObject.SetActive(true);
                    ModelElements.ForEach(o => 
                    {
                        o.Image_arrow.gameObject.SetActive(false);
                    });
                    if (isFirst)
                    {
                        await FreshModel();
                    }
                }
                break;
            case ECharGenTabType.Attr:
                {
                    // The info panel and row highlights are reset on every visit, but the rows
                    // themselves are built only once.
                    Trans_AttrInfo.gameObject.SetActive(false);
                    if (isFirst)
                    {
                        FreshAttr();
                    }
                    AttrElements.ForEach(o => 
                    {
                        o.Image_Select.gameObject.SetActive(false);
                    });
                    Trans_Attr.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Occupation:
                {
                    Trans_CareerInfo.gameObject.SetActive(false);
                    if (isFirst)
                    {
                        FreshOccupation();
                    }
                    OccupationElements.ForEach(o =>
                    {
                        o.Image_Select.gameObject.SetActive(false);
                    });
                    Trans_Occupation.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Spell:
                {
                    // The card preview is hidden and each slot's arrow and dropdown are closed on
                    // every visit. SetSkill removes Spell from _curList when Occultism changes, so
                    // the slot locks are rebuilt.
                    Trans_CardContent.gameObject.SetActive(false);
                    if (isFirst)
                    {
                        FreshMagic();
                    }
                    var layoutSpell = Trans_Spell.GetComponent<UINavArea>();

                    layoutSpell.ClearElements();
                    for (int i = 0; i < SpellElements.Count; i++)
                    {
                        var element = SpellElements[i];
                        element.Trans_Arrow.gameObject.SetActive(false);
                        element.ActiveScrollRect(false);
                    }
                    Trans_Spell.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Skill:
                {
                    // FreshSkill is async void, so one frame is waited before each class's
                    // Trans_Content is registered with the skill page's nav area.
                    if (isFirst)
                    {
                        FreshSkill();
                        await new WaitForEndOfFrame();
                    }
                    var layoutSkill = Trans_Skill.GetComponent<UINavArea>();
                    layoutSkill.Clear();
                    for (int i = 0;i < SkillElements.Count;i++)
                    {
                        var element = SkillElements[i];
                        layoutSkill.AddContent(element.Trans_Content);
                        element.SkillElements.ForEach(o=> 
                        {
                            o.Image_Arrow.gameObject.SetActive(false);
                        });
                    }                  
                    Trans_Skill.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Trait:
                {
                    if (isFirst)
                    {
                        FreshTrait();
                    }
                    var layoutTrait  = Trans_Trait.GetComponent<UINavArea>();
                    layoutTrait.ClearElements();
                    for (int i = 0;i < TraitElements.Count;i++)
                    {
                        TraitElements[i].ActiveScrollRect(false);
                    }
                    Trans_Trait.gameObject.SetActive(true);
                }
                break;
            case ECharGenTabType.Exp:
                {
                    // The ending info is hidden and every module dropdown is closed, then each
                    // module's info button is shown again.
                    Trans_ExpInfo.gameObject.SetActive(false);
                    if (isFirst)
                    {
                        FreshExp();
                        await new WaitForEndOfFrame();
                    }
                    for (int i = 0; i < ExpElements.Count; i++)
                    {
                        ExpElements[i].ActiveScrollRect(false);
                    }
                    AcitveExpButton(true);
                    var layoutExp = Trans_Exp.GetComponent<UINavArea>();
                    layoutExp.ClearElements();
                    Trans_Exp.gameObject.SetActive(true);
                }
                break;
        }
        // After a frame, keyboard focus moves to the nav area of the tab that was just shown.
        await new WaitForEndOfFrame();
        _OnSelectLeft(tab);
    }

    #region 模板
    public void FreshTemplate() 
    {
        // The first template row carries null, which stands for a custom build; one row per
        // configured template follows.
        var customElement = Pool_Template.Alloc<UICharGenTemplateElement>();
        customElement.Fresh(null , OnTemplateClick, ScrollView_Template);
        TemplateElements.Add(customElement);
        for (int i = 0; i < Singleton<ResManager>.Instance.CharacterTemplateFactory.All.Count; i++) 
        {
            MOD.CharacterTemplateData data = Singleton<ResManager>.Instance.CharacterTemplateFactory.All[i];
            var element = Pool_Template.Alloc<UICharGenTemplateElement>();
            element.Fresh(data, OnTemplateClick, ScrollView_Template);
            TemplateElements.Add(element);
        }
    }

    public void OnTemplateClick(MOD.CharacterTemplateData data) 
    {
        // The template is applied first and the summary redrawn; only then does the completion
        // check see the new career and data. The Template tab must exist here.
        _OnTemplateClick(data);
        FreshRightRoleInfo();
        var tabTemplate = TabElements.Find(o => o.TabType == ECharGenTabType.Template);
        LocalizationKeyData name = data != null ? data.Name : new LocalizationKeyData { TarKey = "自定义", InputText = "自定义" };
        tabTemplate.SetInfo(name);
        FreshConfirmColor();
    }
    /// <summary>
    /// 刷新确认颜色
    /// </summary>
    public void FreshConfirmColor() 
    {
        // The confirm label is white when CompleteCheck passes and red otherwise. Every change to
        // the name, model, career or skill points calls this.
        Color color = CompleteCheck() ? Color.white : Color.red;
        Text_Confirm.color = color;
    }

    private void _OnTemplateClick(MOD.CharacterTemplateData data) 
    {
        var tabTemplate = TabElements.Find(o => o.TabType == ECharGenTabType.Template);
        LocalizationKeyData name = new LocalizationKeyData { TarKey = "自定义", InputText = "自定义" };
        if (data != null)
        {
            name = data.Name;
        }
        if (tabTemplate != null)
        {
            tabTemplate.SetInfo(name);
        }
        // Five attributes start at OriginalAttrPoint, and their cost above the minimum is charged
        // up front. For example, a total of 100, original 50 and minimum 40 give 100 - 10 * 5 = 50
        // points.
        AttrPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint
                    - (Singleton<ResManager>.Instance.PeripheralFactory.Data.OriginalAttrPoint - Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMinPoint) * 5;
        Text_AttrPoint.text = AttrPoint.ToString();
        SkillPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint;
        // Built rows are recycled and the career is dropped, so each tab rebuilds from the data
        // set up below.
        ClearAttr();
        ClearSkill();
        ClearSpell();
        ClearOccupation();
        ClearTrait();
        ClearExtraInfoElements();
        CurCareer = null;
        // Every attribute goes back to OriginalAttrPoint; its cost is already covered by the
        // AttrPoint formula above.
        var types = System.Enum.GetValues(typeof(EHeroAttribute));
        Attrs = new List<MOD.CharacterTemplateAttrData>();
        foreach (var type in types)
        {
            EHeroAttribute attr = (EHeroAttribute)type;
            if (attr == EHeroAttribute.None)
            {
                continue;
            }
            CharacterTemplateAttrData attrData = new CharacterTemplateAttrData();
            attrData.Attr = attr;
            attrData.Value = Singleton<ResManager>.Instance.PeripheralFactory.Data.OriginalAttrPoint;
            Attrs.Add(attrData);
        }
        Skills = new List<MOD.CharacterTemplateSkillData>();
        var useTypes = System.Enum.GetValues(typeof(EExploreSkill));
        foreach (var type in useTypes)
        {
            EExploreSkill attr = (EExploreSkill)type;
            if (attr == EExploreSkill.None)
            {
                continue;
            }
            AddSkill(attr, 0);
        }

        //法术
        for (int i = 0; i < Magics.Count; i++)
        {
            // Clearing each slot through SetMagic also rewrites the Spell title and redraws the
            // summary.
            CharGenMagicData info = Magics[i];
            this.SetMagic(info.Level, 0);
        }

        // Traits are rolled again before the template's own traits, if any, override the matching
        // slots.
        _ReFreshTraits();
        var tabOccupation = TabElements.Find(o => o.TabType == ECharGenTabType.Occupation);
        var tabSkill = TabElements.Find(o => o.TabType == ECharGenTabType.Skill);
        var tabAttr = TabElements.Find(o => o.TabType == ECharGenTabType.Attr);
        var tabSpell = TabElements.Find(o => o.TabType == ECharGenTabType.Spell);
        // The tab titles are found without null checks, so these four tabs must exist in
        // TabElements.
        tabOccupation.SetInfo(new LocalizationGlobalKeyData { TarKey = "未选择" , InputText = "未选择" });
        tabSkill.SetValue(0 + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint, true);
        tabAttr.SetValue((Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint - AttrPoint) + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint);
        tabSpell.SetValue(0 + "/" + 5);
        // Template and Model stay built. The data-dependent tabs are dropped so they rebuild with
        // the new values on their next visit.
        _curList.Remove(ECharGenTabType.Skill);
        _curList.Remove(ECharGenTabType.Attr);
        _curList.Remove(ECharGenTabType.Spell);
        _curList.Remove(ECharGenTabType.Trait);
        _curList.Remove(ECharGenTabType.Occupation);
        if (data != null)
        {
            // The template's career must exist in CareerFactory, because its Name is read straight
            // away.
            CurCareer = Singleton<ResManager>.Instance.CareerFactory.Find(data.CareerId);
            tabOccupation.SetInfo(CurCareer.Name);

            // Each template attribute charges or refunds the difference from the current value
            // through SetAttr. For example, if current CON is 50, a template CON of 60 charges 10
            // and a template CON of 45 refunds 5.
            for (int i = 0; i < data.Attrs.Count; i++) 
            {
                CharacterTemplateAttrData tempData = data.Attrs[i];
                CharacterTemplateAttrData ati = Attrs.Find(o => o.Attr == tempData.Attr);
                if (ati != null) 
                {
                    SetAttr(tempData.Value - ati.Value);
                    ati.Value = tempData.Value;
                }
            }

            // Only the template's skills remain. Each value is clamped to the career's range, and
            // only the part above the minimum is charged. For example, with min 20, max 70 and a
            // template value of 80, the skill becomes 70 and 50 points are spent. SetSkill finds
            // no entry yet because ati is added afterwards, so Value is set directly.
            Skills.Clear();
            for (int i = 0; i < data.Skills.Count; i++) 
            {
                CharacterTemplateSkillData tempData = data.Skills[i];
                CharacterTemplateSkillData ati = new CharacterTemplateSkillData();
                ati.Skill = tempData.Skill;
                int minValue = CurCareer != null && CurCareer.SkillIdsAtLeast != null && CurCareer.SkillIdsAtLeast.Contains((int)tempData.Skill) ? Singleton<ResManager>.Instance.PeripheralFactory.Data.AtLeastSkillPoint : Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillMinPoint;
                int maxValue = CurCareer != null && CurCareer.SkillIdsAtMost != null && CurCareer.SkillIdsAtMost.Contains((int)tempData.Skill) ? Singleton<ResManager>.Instance.PeripheralFactory.Data.GoodAtSkillMaxPoint : Singleton<ResManager>.Instance.PeripheralFactory.Data.NormalSkillMaxPoint;
                int resultValue = Mathf.Clamp(tempData.Value, minValue,maxValue);
                SetSkill(ati.Skill, resultValue - minValue);
                ati.Value = resultValue;
                Skills.Add(ati);
                
            }

            // The template's spell choices fill the slots with matching levels.
            for (int i = 0; i < data.Magics.Count; i++)
            {
                CharGenMagicData magic = data.Magics[i];
                SetMagic(magic.Level, magic.MagicId);
            }
            // Traits keep their random roll unless the template has a trait with the same Key.
            for (int i = 0; i < Traits.Count; i++)
            {
                CharGenTraitData ati = Traits[i];
                if (data.Traits != null)
                {
                    CharGenTraitData dt = data.Traits.Find(o => o.Key == ati.Key);
                    if (dt != null)
                    {
                        ati.TraitId = dt.TraitId;
                    }
                }
            }

            // After a template, the titles show fixed full counts for skills, attributes and
            // spells.
            tabSkill.SetValue(Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint);
            tabAttr.SetValue(Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint);
            tabSpell.SetValue(5 + "/" + 5);
        }
    }
    #endregion

    private void _ClearModel()
    {
        // Recycles the preview model through GameHelper and forgets it, so a later load does not
        // see a stale reference.
        if (_cacheModel != null)
        {
            GameHelper.Recycle(_cacheModel.transform);
            _cacheModel = null;
        }
    }

    #region 模型
    public async Task FreshModel() 
    {
        var data = Singleton<ResManager>.Instance.CreationFactory.CharacterCreationDatas;
        // Starts at the number of rows already built, so an interrupted load resumes instead of
        // making duplicates. Each row is awaited and then followed by a frame wait.
        for (int i = ModelElements.Count; i < data.Count; i++) 
        {
            var info = data[i];
            var element = Pool_Model.Alloc<UICharGenModelElement>();
            await element.Fresh(info, OnModelClick, ScrollView_Model);
            ModelElements.Add(element);
            await new WaitForEndOfFrame();
            // Stops when the panel closes. When the user leaves the Model tab, Model is removed
            // from _curList so the remaining rows are built on the next visit.
            if (!IsOpen) 
            {
                break;
            }
            if (CurTabType != ECharGenTabType.Model)
            {
                _curList.Remove(ECharGenTabType.Model);
                break;
            }
        }
    }
    private async void _OnModelClick(CharacterCreationData data) 
    {
        // The Model title is marked as chosen and the old preview is recycled before the new data
        // is stored and the summary redrawn.
        var tabModel = TabElements.Find(o => o.TabType == ECharGenTabType.Model);
        if (tabModel != null)
        {
            tabModel.SetInfo(new LocalizationKeyData { TarKey = "已选择", InputText = "已选择" });
        }
        _ClearModel();        
        CurCreationData = data;
        FreshRightRoleInfo();
        // A RoleModelName takes priority. Otherwise a resource reference with a non-empty Key is
        // loaded; with neither, no preview model is created.
        if (!string.IsNullOrEmpty(data.RoleModelName))
        {
            await MODHelper.LoadRoleModel(data.RoleModelName, o =>
            {
                _cacheModel = o;                
            });
        }
        else 
        {
            if (data.RoleModelReference != null && !string.IsNullOrEmpty(data.RoleModelReference.Key))
            {
                await ResourceLibraryHelper.GetResLoad(data.RoleModelReference , true ,o =>
                {
                    _cacheModel = o;
                });
            }
        }
        // The loaded model is placed where the hidden map hero stands.
        if (_cacheModel != null) 
        {
            _cacheModel.transform.position =  BattleHelper.MapHero.transform.position;
        }
    }

    public void OnModelClick(UICharGenModelElement element) 
    {
        CharacterCreationData data = element.Data;
        _OnModelClick(data);
        // Only the clicked row plays its idle state; every other row is turned off.
        for (int i = 0; i < ModelElements.Count; i++)
        {
            UICharGenModelElement tempElement = ModelElements[i];
            tempElement.ActiveIdel(tempElement == element);
        }
        FreshConfirmColor();
    }

    #endregion

    #region 属性
    public void FreshAttr()
    {
        // One row per attribute in enum order, taking its data from Attrs. The last argument is
        // true only for INT, CON and POW, the three that OnCompleted turns into MP, SAN and HP.
        foreach (var type in System.Enum.GetValues(typeof(EHeroAttribute)))
        {
            EHeroAttribute attr = (EHeroAttribute)type;
            if (attr == EHeroAttribute.None)
            {
                continue;
            }
            MOD.CharacterTemplateAttrData data = Attrs.Find(o => o.Attr == attr);
            var element = Pool_Attr.Alloc<UICharGenAttrElement>();
            element.Fresh(data, SetAttr, FreshRightRoleInfo, FreshAttrInfo, attr == EHeroAttribute.INT || attr == EHeroAttribute.CON || attr == EHeroAttribute.POW);
            AttrElements.Add(element);
        }
    }

    public void FreshAttrInfo(bool active , EHeroAttribute attr, List<ERoleExtraAttribute> extraAttrs)
    {
        List<SecondDes> sdes = new List<SecondDes> ();
        if (active)
        {
            // The global attribute entry is matched by the enum's integer value; if none is found,
            // the name and description keep their old text.
            var gra = Singleton<ResManager>.Instance.Data.GlobalFactory.Data.RoleAttrs.Find(o=>o.Id == (int)attr);
            if (gra != null)
            {
                GameHelper.SetLocalization(Text_AttrName, gra.Name);
                GameHelper.SetLocalization(Text_AttrDes, gra.Des);
            }
            // Each extra attribute becomes one secondary description with a localized name and
            // text, shown beside the attribute info.
            if (extraAttrs != null && extraAttrs.Count > 0) 
            {
                for (int i = 0; i < extraAttrs.Count; i++) 
                {
                    SecondDes des = new SecondDes();
                    des.Name = BattleHelper.GetLocalization(extraAttrs[i]);
                    des.Des = BattleHelper.GetExtraDes(extraAttrs[i]);
                    sdes.Add(des);
                }
            }
        }
        Trans_AttrInfo.gameObject.SetActive(active);
        FreshSecondDes(active, sdes, Trans_ExtraInfoPosition.position);
    }

    public void FreshSecondDes(bool active, List<SecondDes> secondDess , Vector3 positon)
    {
        // Old rows are recycled first so repeated hovers do not stack descriptions. With active
        // false, the panel is only cleared and hidden.
        ClearExtraInfoElements();
        if (active && secondDess != null && secondDess.Count > 0) 
        {
            Trans_ExtraInfo.position = positon;
            for (int i = 0; i < secondDess.Count; i++)
            {
                SecondDes data = secondDess[i];
                var element = Pool_ExtraInfo.Alloc<UICharGenExtraInfoElement>();
                element.Fresh(data);
                ExtraInfoElements.Add(element);
            }
        }
        new WaitForEndOfFrame();
        Trans_ExtraInfo.gameObject.SetActive(active);
    }

    public void ClearExtraInfoElements()
    {
        this.ExtraInfoElements.ForEach(o =>
        {
            Pool_ExtraInfo.Recycle(o.transform);
        });
        this.ExtraInfoElements.Clear();
    }

    public void ClearAttr()
    {
        this.AttrElements.ForEach(o =>
        {
            Pool_Attr.Recycle(o.transform);
        });
        this.AttrElements.Clear();
    }

    /// <summary>
    /// Returns the amount actually applied. A positive change is capped at the remaining pool, and
    /// a negative one refunds points. For example, with 3 points left, asking for 5 applies 3 and
    /// leaves 0; asking for -4 leaves 7.
    /// </summary>
    public int SetAttr(int changeValue)
    {
        if (changeValue > AttrPoint)
        {
            changeValue = AttrPoint;
        }
        AttrPoint = Mathf.Clamp(AttrPoint - changeValue, 0, Int32.MaxValue);
        var tabAttr = TabElements.Find(o => o.TabType == ECharGenTabType.Attr);
        if (tabAttr != null) 
        {
            // The title shows spent over total, and its flag is true only when nothing has been
            // spent.
            tabAttr.SetValue((Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint - AttrPoint) + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint, AttrPoint == Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrPoint);
        }
        Text_AttrPoint.text = AttrPoint.ToString();
        return changeValue;
    }

    public void ActiveAttrElement(UIDetailsControl element)
    {
        // Only the given control keeps its tip visible.
        DetailsControls.ForEach(o =>
        {
            o.ActiveTip(o == element);
        });
    }
    #endregion

    #region 职业
    public void FreshOccupation()
    {
        // The info panel starts hidden. Each row is built with the current career so that its
        // frame shows the selection.
        FreshCareerInfo(null, false);
        for (int i = 0; i < Singleton<ResManager>.Instance.CareerFactory.Careers.Count; i++)
        {
            MOD.CareerData data = Singleton<ResManager>.Instance.CareerFactory.Careers[i];
            var element = Pool_Occupation.Alloc<UICharGenOccupationElement>();
            element.Fresh(data, OnOccupationClick, FreshCareerInfo, CurCareer, ScrollView_Career);
            element.ActiveFrame(data == CurCareer);
            OccupationElements.Add(element);
        }
    }

    public void FreshCareerInfo(MOD.CareerData career, bool active)
    {
        // With active true the career must be non-null. Its base items replace the previous item
        // rows before the description and speciality text are refreshed.
        if (active)
        {
            Text_CareerCoin.text = career.Coin.ToString();
            Text_CareerMaterial.text = career.Parts.ToString();
            Text_CareerLuck.text = career.Luck.ToString();
            Text_Careerbullet.text = career.Bullet.ToString();
            Text_CareerSpeciality.text = "";
            CareerItemElements.ForEach(o =>
            {
                Pool_CareerItem.Recycle(o.transform);
            });
            CareerItemElements.Clear();
            for (int i = 0; i < career.BaseItems.Count; i++)
            {
                var item = Pool_CareerItem.Alloc<UICharGenSmallItemElement>();
                CareerItemElements.Add(item);
                item.Fresh(career.BaseItems[i]);
            }
            GameHelper.SetLocalization(Text_CareerDes, career.Des);
            _FreshCareerGoodAt(career);
        }
        Trans_CareerInfo.gameObject.SetActive(active);
    }

    public void FreshCareerGoodAt()
    {
        // Registered as a language-change callback, so it always reads CurCareer instead of taking
        // an argument.
        _FreshCareerGoodAt(CurCareer);
    }

    private void _FreshCareerGoodAt(MOD.CareerData career)
    {
        // Builds a localized label followed by the career's good-at skill names separated by
        // spaces. With a null career only the label remains, and skills missing from the global
        // table are left out.
        string content = new LocalizationKeyData { TarKey = "技能", InputText = "技能" }.GetValue() + ":";
        if (career != null)
        {
            for (int i = 0; i < career.SkillIdsAtMost.Count; i++)
            {
                var gskill = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == career.SkillIdsAtMost[i]);
                if (gskill != null && gskill.Name != null)
                {
                    content += gskill.Name.GetValue();
                    content += " ";
                }
            }
        }
        Text_CareerSpeciality.text = content;
    }

    public void ClearOccupation()
    {
        this.OccupationElements.ForEach(o =>
        {
            Pool_Occupation.Recycle(o.transform);
        });
        this.OccupationElements.Clear();
    }

    public void OnOccupationClick(MOD.CareerData data, bool reset = true)
    {
        var tabOccupation = TabElements.Find(o => o.TabType == ECharGenTabType.Occupation);
        if (tabOccupation != null)
        {
            LocalizationKeyData name = new LocalizationKeyData { TarKey = "未选择", InputText = "未选择" };
            if (data != null)
            {
                name = data.Name;
            }
            tabOccupation.SetInfo(name);
        }
        // Any change of career means the setup no longer matches a template, so the Template title
        // goes back to the custom label.
        if (CurCareer != data)
        {
            var tabTemplate = TabElements.Find(o => o.TabType == ECharGenTabType.Template);
            if (tabTemplate != null)
            {
                LocalizationKeyData name = new LocalizationKeyData { TarKey = "自定义", InputText = "自定义" };
                tabTemplate.SetInfo(name);
            }
        }
        CurCareer = data;
        // The good-at and at-least flags of the skill rows depend on the career, so the Skill rows
        // are recycled and rebuilt on the next visit.
        _curList.Remove(ECharGenTabType.Skill);
        foreach (var element in SkillElements)
        {
            Pool_Skill.Recycle(element.transform);
        }
        SkillElements.Clear();
        // With reset true, every skill goes back to 0 and the full skill pool is restored. With
        // reset false the spent points and values are kept.
        if (reset)
        {
            SkillPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint;
            Text_SkillPoint.text = SkillPoint.ToString();
            for (int i = 0; i < Skills.Count; i++)
            {
                Skills[i].Value = 0;
            }
            var tabSkill = TabElements.Find(o => o.TabType == ECharGenTabType.Skill);
            var tabSpell = TabElements.Find(o => o.TabType == ECharGenTabType.Spell);
            tabSkill.SetValue(0 + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint, true);
            tabSpell.SetValue(0 + "/" + 5, false);
        }
        // Only the row whose data is the current career shows its frame.
        for (int i = 0; i < OccupationElements.Count; i++)
        {
            OccupationElements[i].ActiveFrame(CurCareer != null && OccupationElements[i].Data == CurCareer);
        }
        FreshRightRoleInfo();
        FreshCareerGoodAt();
        FreshConfirmColor();
    }
    #endregion

    #region 技能
    public async void FreshSkill()
    {
        var skills = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills;
        // One class row per EIdBelongsTo except None, each holding the global skills of that
        // class. CurCareer must be set, which SwitchTab's guard ensures.
        var types = (EIdBelongsTo[])System.Enum.GetValues(typeof(EIdBelongsTo));
        for (int i = 0; i < types.Length; i++)
        {
            EIdBelongsTo value = types[i];
            if (value == EIdBelongsTo.None)
            {
                continue;
            }
            var element = Pool_Skill.Alloc<UICharGenSkillClassElement>();
            var targetSkills = skills.FindAll(o => o.EIdBelongsTo == value);
            List<CharGenSkillData> targetSkillDatas = new List<CharGenSkillData>();
            foreach (var skill in targetSkills) 
            {
                CharGenSkillData data = new CharGenSkillData();
                data.Skill = (EExploreSkill)skill.Id;
                data.IsGoodAt = CurCareer.SkillIdsAtMost.Contains(skill.Id);
                data.IsAtLeast = CurCareer.SkillIdsAtLeast.Contains(skill.Id);
                // Each row starts from the value already stored in Skills, so values spent earlier
                // survive a rebuild.
                var tsk = Skills.Find(o => (int)o.Skill == skill.Id);
                if (tsk != null) 
                {
                    data.Value = tsk.Value;
                }
                targetSkillDatas.Add(data);
            }
            element.Fresh(value, targetSkillDatas ,SetSkill , InitSkill, SetSkillSelectedState , FreshCurrentSkillPoint);
            SkillElements.Add(element);
        }
        FreshSkillPoint();
        // After a short wait, the first skill of the first class is selected, so at least one
        // class must contain a skill.
        await new WaitForSeconds(0.1f);
        FreshCurrentSkill(SkillElements[0].SkillElements[0]);
    }

    public void SetSkillSelectedState(UICharGenSkillElement element)
    {
        // Shows the element's details and then highlights only that element across every class.
        FreshCurrentSkill(element);
        for (int i = 0; i < SkillElements.Count; i++)
        {
            SkillElements[i].SkillElements.ForEach(o =>
            {
                o.SetSelectedState(o == element);
            });
        }
    }

    public void FreshCurrentSkill(UICharGenSkillElement element)
    {
        if (_curSkill == element)
        {
            return;
        }
        _curSkill = element;
        var skill = _curSkill.SkillData;
        var gdata = Singleton<ResManager>.Instance.Data.GlobalFactory.Data.Skills.Find(o => o.Id == (int)skill.Skill);
        if (gdata != null)
        {
            GameHelper.SetLocalization(Text_SkillName, gdata.Name);
            GameHelper.SetLocalization(Text_SkillDes, gdata.Des);
            // Localized skill descriptions may contain a literal backslash-n sequence; it is
            // turned into a real line break.
            Text_SkillDes.text = Text_SkillDes.text.Replace("\\n" , "\n");
        }       
        Trans_GoodAt.gameObject.SetActive(element.SkillData.IsGoodAt);
        Text_Current.text = element.CurValue + "/" + element.MaxValue;
        // The Add and Reduce buttons are rebound each time, so they always act on the element just
        // selected.
        Button_AddSkill.onClick.RemoveAllListeners();
        Button_AddSkill.onClick.AddListener(() =>
        {
            _ChangeCurrentSkill(true);
        });
        Button_ReduceSkill.onClick.RemoveAllListeners();
        Button_ReduceSkill.onClick.AddListener(() =>
        {
            _ChangeCurrentSkill(false);
        });
        FreshCurrentSkillPoint(element);
    }

    private void _ChangeCurrentSkill(bool add)
    {
        if (_curSkill == null)
        {
            return;
        }
        _curSkill.ChangeSkillValue(add);
    }

    public int SetSkill(EExploreSkill skill, int changeValue)
    {
        // Changing Occultism empties every spell slot and forces the Spell tab to rebuild, because
        // FreshMagic locks slots by comparing the Occultism value with each unlock level.
        if (skill == EExploreSkill.Occultism)
        {
            //魔术出问题则取消法术
            Magics.ForEach(o => 
            {
                o.MagicId = 0;
            });
            _curList.Remove(ECharGenTabType.Spell);
        }
        // A positive change is capped at the remaining points, and the skill receives that capped
        // amount. For example, with 10 points left, +15 adds 10 and returns 10. A negative change
        // refunds points, and the pool is clamped between 0 and the configured total.
        if (changeValue > SkillPoint)
        {
            changeValue = SkillPoint;
        }
        var templiteSkill = Skills.Find(o => o.Skill == skill);
        if (templiteSkill != null)
        {
            templiteSkill.Value += changeValue;
        }
        SkillPoint = Mathf.Clamp(SkillPoint - changeValue, 0, Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint);
        var tabSkill = TabElements.Find(o => o.TabType == ECharGenTabType.Skill);
        if (tabSkill != null)
        {
            // The title shows spent over total and is flagged when nothing has been spent.
            tabSkill.SetValue((Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint - SkillPoint) + "/" + Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint, SkillPoint == Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint);
        }
        FreshSkillPoint();
        return changeValue;
    }

    public void FreshCurrentSkillPoint(UICharGenSkillElement element)
    {
        // Ten large icons are rebuilt to mirror the element's own point images, click callbacks
        // and values. The second loop reads element.Elements for all ten icons, so each skill
        // element is expected to hold at least ten.
        PointElements.ForEach(o =>
        {
            Pool_CurrentSkill.Recycle(o.transform);
        });
        PointElements.Clear();
        for (int i = 0; i < 10; i++)
        {
            var SkillPointElement = Pool_CurrentSkill.Alloc<UICharGenSkillPointElement>();
            PointElements.Add(SkillPointElement);
        }
        for (int i = 0; i < element.Elements.Count; i++)
        {
            PointElements[i].SetImage(element.Elements[i].ImageSwitch.CurIndex);
        }
        for (int i = 0; i < PointElements.Count; i++)
        {
            PointElements[i].Fresh(element.Elements[i].ClickCallBack, element.Elements[i].CurValue);
        }
        Text_Current.text = element.CurValue + "/" + element.MaxValue;
    }

    public void ClearSkill()
    {
        this.SkillElements.ForEach(o =>
        {
            Pool_Skill.Recycle(o.transform);
        });
        this.SkillElements.Clear();
    }

    public void FreshSkillPoint()
    {
        SmallPointElements.ForEach(o =>
        {
            Pool_LastSkill.Recycle(o.transform);
        });
        SmallPointElements.Clear();
        try
        {
            // Icon count is the total divided by SkillElementPoint, and lit icons are the
            // remaining points divided by the same value, both using integer division. For
            // example, a total of 300 and an element value of 30 give 10 icons; 95 points left
            // lights 3.
            int totalCount = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillPoint / Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint;
            for (int i = 0; i < totalCount; i++)
            {
                var SkillPointElement = Pool_LastSkill.Alloc<UISmallSkillPointElement>();
                SkillPointElement.SetImage(1);
                SmallPointElements.Add(SkillPointElement);
            }
            Text_SkillPoint.text = SkillPoint.ToString();
            int activeCount = SkillPoint / Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillElementPoint;
            for (int i = 0; i < SmallPointElements.Count; i++)
            {
                SmallPointElements[i].SetImage(0);
            }
            for (int j = 0; j < activeCount; j++)
            {
                SmallPointElements[j].SetImage(1);
            }
            FreshConfirmColor();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    public void InitSkill(EExploreSkill skill , int value) 
    {
        //初始化
        var temp = Skills.Find(o => o.Skill == skill);
        // Sets the stored value directly without touching SkillPoint, unlike SetSkill.
        if (temp != null)
        {
            temp.Value = value;
        }
    }

    public void AddSkill(EExploreSkill skill, int value) 
    {
        var data = Skills.Find(o => o.Skill == skill);
        // Adds a skill only if it is not already present, so repeated calls cannot create
        // duplicates.
        if (data == null)
        {
            CharacterTemplateSkillData skillData = new CharacterTemplateSkillData();
            skillData.Skill = skill;
            skillData.Value = value;
            Skills.Add(skillData);
        }
    }
    #endregion

    #region 规则
    public void CareerDesMove(bool up)
    {
        _OnScrollMove(ScrollView_CareerDes, up);
    }
    public void CareerGoodAtMove(bool up)
    {
        _OnScrollMove(ScrollView_CarreerGoodAt, up);
    }
    public void ExpDesMove(bool active)
    {
        _OnScrollMove(ScrollView_ExpDes, active);
    }

    public void ExpOtherMove(bool active)
    {
        _OnScrollMove(ScrollView_ExpOther, active);
    }

    public void InfoOtherMove(bool up)
    {
        _OnScrollMove(ScrollView_InfoOther, up);
    }

    private void _OnScrollMove(ScrollRect scrollRect, bool up)
    {
        // Each call moves the scroll view by a fixed step of 7.5; positive is used for up.
        float v = up ? 7.5f : -7.5f;
        UIHelper.OnScrollRectMove(scrollRect, v);
    }

    /// <summary>
    /// 激活空白按钮
    /// </summary>
    public void ActiveEmptyButton(bool active)
    {
        Button_Empty.gameObject.SetActive(active);
    }

    public void OnEmptyClick()
    {
        // A click on the blocker closes every open dropdown on the current tab. Other tabs are
        // ignored.
        var curTab = CurTabType;
        switch (curTab)
        {
            case ECharGenTabType.Spell:
                {
                    for (int i = 0; i < SpellElements.Count; i++)
                    {
                        SpellElements[i].ActiveScrollRect(false);
                    }                 
                }
                break;
            case ECharGenTabType.Trait:
                {
                    for (int i = 0; i < TraitElements.Count; i++)
                    {
                        TraitElements[i].ActiveScrollRect(false);
                    }                  
                }
                break;
            case ECharGenTabType.Exp:
                {
                    for (int i = 0; i < ExpElements.Count; i++)
                    {
                        ExpElements[i].ActiveScrollRect(false);
                    }
                }
                break;
        }
    }

    public void OnButtonInfoOpenClick()
    {
        _OpenRightInfo(true);
    }

    public void OnButtonInfoCloseClick()
    {
        _OpenRightInfo(false);
    }

    private void _OpenRightInfo(bool active)
    {        
        // Opening moves Anim_Right to the last sibling so it draws over the left content. Closing
        // puts it back at sibling index 1. The open button is hidden while the panel is open.
        Anim_Content.enabled = false;
        if (!active)
        {
            Anim_Right.transform.SetSiblingIndex(1);
        }
        else 
        {
            Anim_Right.transform.SetAsLastSibling();
        }
        _isRightInfoOpen = active;
        Anim_Right.SetBool("Open", active);
        Button_InfoOpen.gameObject.SetActive(!active);
    }

    public async void OnSelectRight()
    {         
        if (!IsOpen)
        {
            return;
        }
        // Open dropdowns are closed, and the left area loses both its selection and its focus.
        _OpenRightInfo(true);
        switch (CurTabType)
        {
            case ECharGenTabType.Spell:
                {
                    SpellElements.ForEach(o =>
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                        }
                    });
                }
                break;
            case ECharGenTabType.Trait:
                {
                    TraitElements.ForEach(o =>
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                        }
                    });
                }
                break;
            case ECharGenTabType.Exp:
                {
                    ExpElements.ForEach(o =>
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                        }
                    });
                }
                break;
        }
        _OnSelectLeft(CurTabType , false);
        // Focus moves to the right nav area after 0.3 seconds, but only if the panel was not
        // closed during the wait.
        await new WaitForSeconds(0.3f);
        if (!_isRightInfoOpen)
        {
            return;
        }
        Anim_Right.GetComponent<UINavArea>().ActiveSelect(true);
    }

    public void OnSelectLeft()
    {
        if (!IsOpen)
        {
            return;
        }
        _OpenRightInfo(false);
        _OnSelectLeft(CurTabType);
    }

    private void _OnSelectLeft(ECharGenTabType tab , bool active = true)
    {
        // Picks the current tab's nav area. The right area always loses its selection and focus.
        // With active false, the left area also drops its selection.
        UINavArea layout = null;
        switch (tab) 
        {
            case ECharGenTabType.Template:
                {
                    layout = Trans_CharacterTemplate.GetComponent<UINavArea>();                   
                }
                break;
            case ECharGenTabType.Model:
                {
                    layout = Trans_CharacterModel.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Attr:
                {
                    layout = Trans_Attr.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Occupation:
                {
                    layout = Trans_Occupation.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Spell:
                {
                    layout = Trans_Spell.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Skill:
                {
                    layout = Trans_Skill.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Trait:
                {
                    layout = Trans_Trait.GetComponent<UINavArea>();
                }
                break;
            case ECharGenTabType.Exp:
                {
                    layout = Trans_Exp.GetComponent<UINavArea>();
                }
                break;
        }
        var rightLayout = Anim_Right.GetComponent<UINavArea>();
        rightLayout.SetSelectedObject(null);
        rightLayout.ActiveSelect(false);       
        if (layout != null) 
        {
            if (!active)
            {
                layout.SetSelectedObject(null);
            }            
            layout.ActiveSelect(active);
        }
    }    

    public async void OnNameButtonClick()
    {
        // The name input opens with the current label as its starting text, and SetRoleName
        // receives the result.
        await PrefabSingleton<UIInputNumPanel>.Instance.Open("输入角色名字", Text_RoleName.text, SetRoleName , false , true);
    }

    public void SetRoleName(string name)
    {
        // Both the summary name and the button label show the entered name, and the confirm color
        // is updated because the name is one of the completion conditions.
        RoleName = name;
        GameHelper.SetLocalization(Text_RoleName, new LocalizationKeyData { TargetKey = name, InputText = name });
        GameHelper.SetLocalization(Text_BtnName, new LocalizationKeyData { TargetKey = name, InputText = name });

        FreshConfirmColor();
    }

    public void OnReturnClick()
    {
        // Back is handled in priority order: close the right panel, then close open dropdowns,
        // then step one tab left. Only on the Template tab does it leave the screen, and nothing
        // is created.
        if (_isRightInfoOpen)
        {
            OnSelectLeft();
            return;
        }
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        bool isBreak = false;
        switch (CurTabType)
        {
            case ECharGenTabType.Spell:
                {
                    SpellElements.ForEach(o => 
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                            isBreak = true;
                        }
                    });
                }
                break;
            case ECharGenTabType.Trait:
                {
                    TraitElements.ForEach(o =>
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                            isBreak = true;
                        }
                    });
                }
                break;
            case ECharGenTabType.Exp:
                {
                    ExpElements.ForEach(o =>
                    {
                        if (o.IsOpen)
                        {
                            o.ActiveScrollRect(false);
                            isBreak = true;
                        }
                    });
                }
                break;
        }
        if (isBreak)
        {
            return;
        }
        if (CurTabType != ECharGenTabType.Template)
        {
            OnTabSwitch(false);
            return;
        }
        BackToWorld();
    }

    /// <summary>
    /// 检测是否可以确认
    /// </summary>
    public bool CompleteCheck()
    {
        // Checks the same four conditions as OnCompleted, without popups. Attribute, spell, trait
        // and experience choices are not required.
        if (string.IsNullOrEmpty(RoleName))
        {
            return false;
        }
        if (CurCreationData == null)
        {
            return false;
        }
        if (CurCareer == null)
        {
            return false;
        }
        if (SkillPoint != 0)
        {
            return false;
        }       
        return true;
    }

    public async void OnCompleted()
    {
        // The checks run in a fixed order, and only the first failing one shows its popup.
        if (string.IsNullOrEmpty(RoleName))
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("未设置人物名称", false);
            return;
        }
        if (CurCreationData == null)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("未选择人物模型", false);
            return;
        }
        if (CurCareer == null)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("未选择人物职业", false);
            return;
        }
        if (SkillPoint != 0)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("技能点未设置完毕", false);
            return;
        }
        HeroRoleData role = new HeroRoleData();
        
        // The role's BattleRole wrapper points back to the role data.
        role.RoleType = ERoleType.Investigator;
        role.Role = new Game.BattleRole() { Data = role };
        //自定义
        role.IsCustomRole = true;
        // Model choice follows the same priority as _OnModelClick: a model name first, then a
        // reference with a non-empty key.
        if (!string.IsNullOrEmpty(CurCreationData.RoleModelName))
        {
            role.Custom_RoleModelName = CurCreationData.RoleModelName;
        }
        else 
        {
            if (CurCreationData.RoleModelReference != null && !string.IsNullOrEmpty(CurCreationData.RoleModelReference.Key))
            {
                role.Custom_ModelReference = CurCreationData.RoleModelReference;
            }
        }
        role.Custom_IconReference = CurCreationData.HeadIconReferenece;
        //属性-属性面板
        BaseAttribute attr = new BaseAttribute();
        // Each attribute goes into the dictionary, which needs a single entry per attribute. INT
        // gives MP as ceil(INT * MpCalculationRatio) and CON gives HP as ceil(CON *
        // HpCalculationRatio); with a ratio of 0.2, CON 55 gives 11 HP. POW becomes SAN, with a
        // cap of 100.
        for (int i = 0; i < Attrs.Count; i++)
        {
            MOD.CharacterTemplateAttrData temp = Attrs[i];
            attr.AttrDict.Add(temp.Attr, new DiceVariableData(temp.Value));
            switch (temp.Attr)
            {
                case EHeroAttribute.INT:
                    {
                        int mp = Mathf.CeilToInt(temp.Value * BattleConfig.Instance.MpCalculationRatio);
                        role.Mp.Assign(mp , 0 , mp);
                    }
                    break;
                case EHeroAttribute.POW:
                    {
                        int san = Mathf.CeilToInt(temp.Value);
                        role.San.Assign(san , 0 ,100);
                    }
                    break;
                case EHeroAttribute.CON:
                    {
                        int hp = Mathf.CeilToInt(temp.Value * BattleConfig.Instance.HpCalculationRatio);
                        role.Hp.Assign(hp , 0 , hp);
                    }
                    break;
            }
        }
        foreach (var temp in attr.AttrDict)
        {
            // CON is bounded to 5..90 and every other attribute to 0..90.
            if (temp.Key == EHeroAttribute.CON)
            {
                temp.Value.SetMinMax(5, 90);
            }
            else
            {
                temp.Value.SetMinMax(0, 90);
            }
        }
        role.Attribute = attr;
        role.DamageBonus = new DiceValueData();
        // The damage-bonus dice are built from the role's AddDamage value.
        role.DamageBonus.FreshDiceValue(role.AddDamage);
        //技能初始化
        for (int i = 0; i < Skills.Count; i++)
        {
            // Each skill keeps its chosen value; LimitSkillRange then applies the role's own
            // limits.
            CharacterTemplateSkillData temp = Skills[i];
            RoleSkill skill = new RoleSkill();
            skill.SkillType = temp.Skill;
            skill.SkillValue.Assign(temp.Value);
            role.RoleSkills.Add(skill);
        }
        role.LimitSkillRange();
        // The crazy-trait state is checked before the chosen traits are added.
        await role.CheckCrazyTraitState();
        //特质
        for (int i = 0; i < Traits.Count; i++)
        {
            // Only non-empty slots add a trait, and this includes the Inherit slot.
            var temp = Traits[i];
            var traitId = temp.TraitId;
            if (traitId != 0)
            {
                await TraitHelper.AddTrait(role, traitId, false, false, false, true);
            }
        }
        role.Custom_Name = RoleName;
        
        //运气
        role.Luck.Assign(CurCareer.Luck);
        // A career luck of 0 falls back to 50.
        if (role.Luck.Value == 0)
        {
            role.Luck.Assign(50);
        }
        role.Gold = CurCareer.Coin;
        role.Parts = CurCareer.Parts;
        role.Bullet = CurCareer.Bullet;

        role.BaseWeapon = new MOD_Dynamic_Item() { Id = 100 };
        role.StrikeBackSkill = new Game.SkillData.BattleSkillData() { Id = 1 };
        role.BattleSkills = new List<Game.SkillData.BattleSkillData>();
        role.Career = CurCareer;
        role.Custom_ProfessionId = CurCareer.Id;
        role.Custom_CareerNameKeyData = CurCareer.Name;
        //绑定
        var guideSkills = Singleton<ResManager>.Instance.CharacterBattleSkillData.FindAll(o => o.BindingCharacter == false || (o.BindingCharacter == true && o.BindingHero == true));
        if (guideSkills != null)
        {
            for (int i = 0; i < guideSkills.Count; i++)
            {
                Game.SkillData.BattleSkillData skill = new Game.SkillData.BattleSkillData();
                skill.Install(guideSkills[i]);
                role.BattleSkills.Add(skill);
            }
        }        
        var hallRole = new RoleLibraryData();
        hallRole.BaseData = role;

        //故事模组的记录
        for (int i = 0; i < ModuleEndings.Count; i++) 
        {
            // Every module with a chosen ending passes its experience on to the library role.
            CharGenModuleEndingData data = ModuleEndings[i];
            if (data.Data != null)
            {
                hallRole.InheritExperience(data.Data);
            }
        }
        //故事模组的事件
        for (int i = 0; i < ModuleEndings.Count; i++) 
        {
            // For each chosen ending, every trait on the role fires FinishModule once, so two
            // chosen endings fire each trait twice.
            if (ModuleEndings[i].Data != null)
            {
                for (int j  = 0; j < hallRole.BaseData.Traits.Count; j++) 
                {
                    await hallRole.BaseData.Traits[j].TriggerTrait(EGameEvent_GamePlay.FinishModule,hallRole.BaseData);
                }
            }
        }
        //可用法术
        for (int i = 0; i < Magics.Count; i++)
        {
            // Each filled spell slot becomes an unlock record with a one-item pool at the slot's
            // level, before FreshMagicSkill rebuilds the role's magic.
            CharGenMagicData data = Magics[i];
            if (data.MagicId != 0) 
            {
                MagicUnlockData temp = new MagicUnlockData();
                temp.MagicPool.Add(data.MagicId);
                temp.UnlockLevel = data.Level;
                hallRole.BaseData.MagicUnlockRecord.Add(temp);
            }
        }
        await hallRole.BaseData.FreshMagicSkill();

        hallRole.BaseData.UnlockMythicalItem(EMythicalItemPriceGrade.First);        
        //入场休整点
        int totalInheritCount = 0;
        // Interlude recovery equals the number of chosen endings times InterludeRecoverTime; for
        // example, 2 endings at 3 give 6.
        for (int i = 0; i < ModuleEndings.Count; i++)
        {
            if (ModuleEndings[i].Data != null)
            {
                totalInheritCount++;

            }

        }
        hallRole.BaseData.SetInterludeTimePoint(totalInheritCount * BattleConfig.Instance.InterludeRecoverTime, true);

        // The role joins the library, and the career unlock record is updated before the screen
        // returns to the world.
        Singleton<HallWorld>.Instance.AddLibraryRole(hallRole);
        Singleton<HallWorld>.Instance.FreshRoleCareerUnlockRecord(hallRole);
        BackToWorld();
    }
    #endregion

    #region 信息面板
    public async void FreshRightRoleInfo()
    {
        // Shows the stored RoleName, which InitAll clears and SetRoleName sets.
        GameHelper.SetLocalization(Text_RoleName , new LocalizationKeyData { TargetKey = RoleName, InputText = RoleName });
        // With a model chosen, the await on the head icon delays the rest of the summary until the
        // sprite has loaded. Without one, the whole redraw runs at once.
        Image_head.enabled = false;
        if (CurCreationData != null)
        {
            Sprite loadSp = null;
            await ResourceLibraryHelper.GetResLoad(CurCreationData.HeadIconReferenece , o =>
            {
                loadSp = o;
            });
            Image_head.enabled = true;
            Image_head.sprite = loadSp;
        }
        // Career fields start blank or at 0 and are filled only when a career is set. Base item
        // rows are rebuilt every time.
        GameHelper.SetLocalization(Text_Career, new LocalizationKeyData ());
        
        Text_coin.text = "0";
        Text_parts.text = "0";
        Text_luck.text = "0";
        Text_bullet.text = "0";
        this.InfoItemElements.ForEach(o =>
        {
            Pool_InfoItem.Recycle(o.transform);
        });
        this.InfoItemElements.Clear();
        if (CurCareer != null)
        {
            GameHelper.SetLocalization(Text_Career, CurCareer.Name);
            Text_coin.text = CurCareer.Coin.ToString();
            Text_parts.text = CurCareer.Parts.ToString();
            Text_luck.text = CurCareer.Luck.ToString();
            Text_bullet.text = CurCareer.Bullet.ToString();
            for (int i = 0; i < CurCareer.BaseItems.Count; i++)
            {
                var item = Pool_InfoItem.Alloc<UICharGenItemElement>();
                item.Fresh(CurCareer.BaseItems[i], Trans_DesPos);
                InfoItemElements.Add(item);
            }
        }
        // GetAttrData never returns null, so a missing attribute shows its blank default value.
        Text_Con.text = GetAttrData(EHeroAttribute.CON).Value.ToString();
        Text_Pow.text = GetAttrData(EHeroAttribute.POW).Value.ToString();
        Text_Int.text = GetAttrData(EHeroAttribute.INT).Value.ToString();
        Text_Str.text = GetAttrData(EHeroAttribute.STR).Value.ToString();
        Text_Dex.text = GetAttrData(EHeroAttribute.DEX).Value.ToString();
        // The bars measure against AttrMaxPoint. With a maximum of 90 and POW 60, SAN shows 60/90
        // at fill 0.667. With HpCalculationRatio 0.2 and CON 50, HP shows 10/18.
        int temp = Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMaxPoint;
        //hp
        int maxHp = Mathf.CeilToInt(temp * BattleConfig.Instance.HpCalculationRatio);
        //mp
        int maxMp = Mathf.CeilToInt(GetAttrData(EHeroAttribute.INT).Value * BattleConfig.Instance.MpCalculationRatio);
        Text_MAP.text = maxMp.ToString() + "/" + maxHp.ToString();
        Image_mp.fillAmount = (float)maxMp / (float)maxHp;
        //san
        int maxSan = Mathf.CeilToInt(temp);
        int curSan = Mathf.CeilToInt(GetAttrData(EHeroAttribute.POW).Value);
        Text_SAN.text = curSan.ToString() + "/" + maxSan.ToString();
        Image_san.fillAmount = (float)curSan / (float)maxSan;

        int tempMaxHp = Mathf.CeilToInt(temp * BattleConfig.Instance.HpCalculationRatio);
        int tempCurHp = Mathf.CeilToInt(GetAttrData(EHeroAttribute.CON).Value * BattleConfig.Instance.HpCalculationRatio);

        Text_HP.text = tempCurHp.ToString() + "/" + tempMaxHp.ToString();
        Image_hp.fillAmount = (float)tempCurHp / (float)tempMaxHp;
        //damage
        string damage = GetAddDamage(Mathf.CeilToInt(GetAttrData(EHeroAttribute.STR).Value));
        // Damage comes from STR through GetAddDamage. Dodge is DEX divided by 2 with integer
        // division, so DEX 55 gives 27. Speed is DEX itself.
        Text_Damage.text = damage;
        int dex = GetAttrData(EHeroAttribute.DEX).Value;
        int dodge = Mathf.CeilToInt(dex / 2);
        Text_Dodge.text = dodge.ToString();
        Text_SPEED.text = dex.ToString();
        FreshRightOtherInfo();
    }

    public void FreshRightOtherInfo()
    {
        // Builds three labelled sections (traits, good-at skills, spells), joining names with the
        // list separator. Empty slots and lookups that fail are skipped.
        Text_Other.text = "";
        string content = "";
        content += new LocalizationKeyData { TarKey = "特质", InputText = "特质" }.GetValue() + ":";
        content += "\n";
        for (int i = 0; i < Traits.Count; i++)
        {
            CharGenTraitData data = Traits[i];
            if (data.TraitId != 0)
            {
                TraitData temp = Singleton<ResManager>.Instance.TraitFactory.Find(data.TraitId);
                if (temp != null && temp.Localization_Name != null)
                {
                    content += temp.Localization_Name.GetValue();
                    if (i != Traits.Count - 1)
                    {
                        content += "、";
                    }
                }
            }
        }
        content += "\n";
        content += new LocalizationKeyData { TarKey = "技能", InputText = "技能" }.GetValue() + ":";
        if (CurCareer != null)
        {
            if (CurCareer.SkillIdsAtMost.Count > 0)
            {
                content += "\n";
            }
            for (int i = 0; i < CurCareer.SkillIdsAtMost.Count; i++)
            {
                var gskill = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == CurCareer.SkillIdsAtMost[i]);
                if (gskill != null)
                {
                    if (gskill.Name != null)
                    {
                        content += gskill.Name.GetValue();
                        if (i != CurCareer.SkillIdsAtMost.Count - 1)
                        {
                            content += "、";
                        }
                    }
                }
            }
        }
        content += "\n";
        content += new LocalizationKeyData { TarKey = "法术", InputText = "法术" }.GetValue() + ":";
        if (Magics.Count > 0)
        {
            content += "\n";
        }

        for (int i = 0; i < Magics.Count; i++)
        {
            CharGenMagicData data = Magics[i];
            var magic = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == data.MagicId);
            if (magic != null)
            {
                if (magic.Name != null)
                {
                    content += magic.Name.GetValue();
                    if (i != Magics.Count - 1)
                    {
                        content += "、";
                    }
                }
            }

        }

        Text_Other.text = content;
    }

    public string GetAddDamage(int str)
    {
        string text = "";
        // Below 30 there is no bonus. Otherwise the upper value is ceil(STR / 20): STR 30 or 40
        // gives "1-2", and STR 41 gives "1-3".
        if (str < 30)
        {
            text = "0";
        }
        else
        {
            int maxDamage = (int)System.Math.Ceiling(str / 20f);
            text = maxDamage == 1 ? "1" : "1-" + maxDamage;
        }
        return text;
    }

    public CharacterTemplateAttrData GetAttrData(EHeroAttribute attr)
    {
        // Returns a new blank entry when the attribute is missing, so callers can read Value
        // without a null check.
        var temp = Attrs.Find(o =>
        {
            return o.Attr == attr;
        });
        if (temp == null)
        {
            temp = new CharacterTemplateAttrData();
        }
        return temp;
    }
    #endregion

    #region 法术
    public void FreshMagic() 
    {
        // Without an Occultism entry, SkillMinPoint is used. A slot is locked when this value is
        // below the slot's UnlockLevel; for example, Occultism 45 locks a level-50 slot.
        var sk = Skills.Find(o => o.Skill == EExploreSkill.Occultism);
        if (sk == null) 
        {
            sk = new CharacterTemplateSkillData();
            sk.Value = Singleton<ResManager>.Instance.PeripheralFactory.Data.SkillMinPoint;
        }
        ClearSpell();
        for (int i = 0; i < Singleton<ResManager>.Instance.MagicUnlockList.Count; i++)
        {
            MagicUnlockData data = Singleton<ResManager>.Instance.MagicUnlockList[i];
            CharGenMagicData magic = null;
            // A missing level gets a new empty slot and passes null to its row, while an existing
            // slot is passed on so that its earlier choice is shown.
            if (Magics.Find(o=>o.Level == data.UnlockLevel) == null) 
            {
                CharGenMagicData temp = new CharGenMagicData();
                temp.Level = data.UnlockLevel;
                Magics.Add(temp);
            }
            else 
            {
                magic = Magics.Find(o => o.Level == data.UnlockLevel);
            }
            var element = Pool_Spell.Alloc<UICharGenSpellElement>();
            //最后一个是自选
            if (data.UnlockLevel != 80)
            {
                // Only the level-80 slot gets the pool, check and empty-tip callbacks; the other
                // slots get null for those three.
                element.Fresh(data, SetMagic, null, null, null, magic, i != 3 && i != 4 , sk.Value < data.UnlockLevel , ActiveSpellMask, FreshMagicInfo);
            }
            else 
            {
                element.Fresh(data, SetMagic, GetMagicList, MagicDataCheck , MagicEmptyTip, magic, i != 3 && i != 4, sk.Value < data.UnlockLevel, ActiveSpellMask, FreshMagicInfo);
            }
            SpellElements.Add(element);
        }
    }

    public void ClearSpell()
    {
        this.SpellElements.ForEach(o =>
        {
            Pool_Spell.Recycle(o.transform);
            o.Clear();
        });
        this.SpellElements.Clear();
    }


    public void FreshMagicInfo(int id , bool active)
    {
        // The card is shown only when active is true and the id is not 0.
        if (active) 
        {
            FreshMagicInfo(id);
        }
        Trans_CardContent.gameObject.SetActive(active);
        if (id == 0)
        {
            Trans_CardContent.gameObject.SetActive(false);
        }
    }

    public async void FreshMagicInfo(int id)
    {
        // Every field is cleared first, so costs missing from the data show blank. The type image
        // index is the magic type minus one, clamped at 0.
        Text_NormalDesc.text = "";
        Text_EffectDesc.text = "";
        Text_Round.text = "";
        Text_MPCost.text = "";
        Text_HPCost.text = "";
        Text_SanCost.text = "";
        ImageSwitch_MagicType.SetImage(0);
        Image_CardSprite.enabled = false;
        var data = Singleton<ResManager>.Instance.Data.MagicSkillData.Find(id);
        if (data != null)
        {
            ImageSwitch_MagicType.SetImage(Mathf.Clamp((int)data.Type - 1, 0, int.MaxValue));
            GameHelper.SetLocalization(Text_MagicName, data.Name);
            Sprite sprite = null;
            if(data.SpritePathReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(data.SpritePathReference, o =>
                {
                    sprite = o;
                });
            }            
            Image_CardSprite.sprite = sprite;
            Image_CardSprite.enabled = sprite != null;
            GameHelper.SetLocalization(Text_NormalDesc, data.MagicDesc);
            GameHelper.SetLocalization(Text_EffectDesc, data.EffectDesc);
            Text_Round.text = data.CostRound.ToString();
            List<MagicCostData> costs = data.Costs;
            if (costs != null)
            {
                for (int i = 0; i < costs.Count; i++)
                {
                    MagicCostData cost = costs[i];
                    // Only Extra-type costs are shown. MP cost text is always written, while the
                    // HP and SAN rows are switched on when their minimum dice value is above 0.
                    if (cost.DataType == ERoleDataChangeType.Extra)
                    {
                        DiceValueData temp = new DiceValueData();
                        temp.FreshDiceValue(cost.Count);
                        string value = temp.GetShowValueString();
                        switch (cost.ExtraAttr)
                        {
                            case ERoleExtraAttribute.CurrentMp:
                                {
                                    Text_MPCost.text = value;
                                }
                                break;
                            case ERoleExtraAttribute.CurrentHp:
                                {
                                    if (temp.GetMinValue() > 0)
                                    {
                                        Trans_HPCost.gameObject.SetActive(true);
                                    }
                                    Text_HPCost.text = value;
                                }
                                break;
                            case ERoleExtraAttribute.CurrentSan:
                                {
                                    if (temp.GetMinValue() > 0)
                                    {
                                        Trans_SanCost.gameObject.SetActive(true);
                                    }
                                    Text_SanCost.text = value;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    public void ActiveSpellMask(bool active)
    {
        // Shows the click-catching blocker and the spell mask together while a spell dropdown is
        // open.
        ActiveEmptyButton(active);
        Trans_SpellMask.gameObject.SetActive(active);
    }

    public async Task MagicEmptyTip() 
    {
        // Shown by the free-choice slot when a slot above it is still empty.
        await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(new LocalizationKeyData { TarKey = "上方存在空法术栏位", InputText = "上方存在空法术栏位" }, true);
    }

    public List<int> GetMagicList()
    {
        List<int> selectedIds = new List<int>();
        List<int> poolIds = new List<int>();
        // The last slot is treated as the free-choice slot and left out. Its choices are the
        // combined pools of the other slots, minus the magic ids those slots already hold. For
        // example, pools {1,2} and {3,4} with choices 2 and none leave [1,3,4].
        for (int i = 0; i < Magics.Count - 1; i++)
        {
            CharGenMagicData data = Magics[i];
            selectedIds.Add(data.MagicId);
            MagicUnlockData unlock = Singleton<ResManager>.Instance.MagicUnlockList.Find(o => o.UnlockLevel == data.Level);
            if (unlock != null)
            {
                poolIds.AddRange(unlock.MagicPool);
            }
        }
        for (int i = 0; i < selectedIds.Count; i++)
        {
            int id = selectedIds[i];
            if (poolIds.Contains(id))
            {
                poolIds.Remove(id);
            }
        }
        return poolIds;
    }

    public bool MagicDataCheck()
    {
        // True when every slot except the last holds a magic.
        for (int i = 0; i < Magics.Count - 1; i++)
        {
            if (Magics[i].MagicId == 0)
            {
                return false;
            }
        }
        return true;
    }

    public void SetMagic(int level, int value)
    {
        Button_Empty.gameObject.SetActive(false);
        int lastLevel = 80;
        // Level 80 is the free-choice slot. When another slot picks a magic, the free slot
        // refreshes its options, and it is emptied if it held that same magic.
        bool isLast = level == lastLevel;
        var magic = Magics.Find(o => o.Level == level);
        if (magic != null)
        {
            magic.MagicId = value;
        }
        if (!isLast)
        {
            var lastMagic = Magics.Find(o => o.Level == lastLevel);
            if (lastMagic != null && value != 0)
            {
                var lastElement = SpellElements.Find(o => o.Data != null && o.Data.UnlockLevel == lastLevel);
                if (lastElement != null)
                {
                    lastElement.FreshElements();
                    if (lastMagic.MagicId == value)
                    {
                        lastElement.SetEmpty();
                    }
                }
            }
        }
        var tabSpell = TabElements.Find(o => o.TabType == ECharGenTabType.Spell);
        // The Spell title is rewritten as filled slots over total slots, and then the summary is
        // redrawn.
        int count = 0;
        for (int i = 0; i < Magics.Count; i++)
        {
            if (Magics[i].MagicId != 0)
            {
                count++;
            }
        }
        tabSpell.SetValue(count + "/" + Magics.Count, false);
        FreshRightRoleInfo();
    }

    #endregion

    #region 特质
    public void FreshTrait()
    {
        List<MOD.TraitData> datas = Singleton<ResManager>.Instance.TraitFactory.All.FindAll(o => o.IsCanCreateGet);
        // The first three trait rows go under Trans_OnlyContent and choose from a fixed list of
        // their category. The experience and inherit rows go under Trans_ExpContent and call a
        // function for their choices.
        Pool_Trait.Content = Trans_OnlyContent;
        {
            List<MOD.TraitData> temp = datas.FindAll(o => o.Type == ETraitType.Encounter);
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            // These lookups need the keyed slots created by _ReFreshTraits; a missing key throws
            // here.
            int traitId = Traits.Find(o => o.Key == "Encounter").TraitId;
            element.Fresh("Encounter", SetTrait, temp, traitId, null, true, ActiveTraitMask, FreshTraitInfo);
            TraitElements.Add(element);
        }
        {
            List<MOD.TraitData> temp = datas.FindAll(o => o.Type == ETraitType.Personality);
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            int traitId = Traits.Find(o => o.Key == "Personality").TraitId;
            element.Fresh("Personality", SetTrait, temp, traitId, null, true, ActiveTraitMask, FreshTraitInfo);
            TraitElements.Add(element);
        }
        {
            List<MOD.TraitData> temp = datas.FindAll(o => o.Type == ETraitType.Concept);
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            int traitId = Traits.Find(o => o.Key == "Concept").TraitId;
            element.Fresh("Concept", SetTrait, temp, traitId, null, true, ActiveTraitMask, FreshTraitInfo);
            TraitElements.Add(element);
        }
        Pool_Trait.Content = Trans_ExpContent;
        {
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            int traitId = Traits.Find(o => o.Key == "ExpA").TraitId;
            element.Fresh("ExpA", SetTrait, null, traitId, GetExpTraits, false, ActiveTraitMask, FreshTraitInfo);
            TraitElements.Add(element);
        }
        {
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            int traitId = Traits.Find(o => o.Key == "ExpB").TraitId;
            element.Fresh("ExpB", SetTrait, null, traitId, GetExpTraits, false, ActiveTraitMask, FreshTraitInfo);
            TraitElements.Add(element);
        }
        {
            var element = Pool_Trait.Alloc<UICharGenTraitElement>();
            // The Inherit row always starts empty, and its slot is added to Traits only once.
            element.Fresh("Inherit", SetTrait, null, 0, GetInheritTraits, false, ActiveTraitMask, FreshTraitInfo , true);
            TraitElements.Add(element);
            if (Traits.Find(o=>o.Key == "Inherit") == null)
            {
                Traits.Add(new CharGenTraitData() { Key = "Inherit" });
            }
        }
    }

    public void ClearTrait()
    {
        this.TraitElements.ForEach(o =>
        {
            Pool_Trait.Recycle(o.transform);
            o.Clear();
        });
        this.TraitElements.Clear();
    }

    public void SetTrait(string key, int traitId)
    {
        // Closes the dropdown blocker, stores the trait in the slot with that key, and redraws the
        // summary.
        Button_Empty.gameObject.SetActive(false);
        var trait = Traits.Find(o => o.Key == key);
        if (trait != null)
        {
            trait.TraitId = traitId;
        }
        FreshRightRoleInfo();
    }

    /// <summary>
    /// 激活mask
    /// </summary>
    public void ActiveTraitMask(bool active)
    {
        // Shows the click-catching blocker and the trait mask together while a trait dropdown is
        // open.
        ActiveEmptyButton(active);
        Trans_TraitMask.gameObject.SetActive(active);
    }
    public void FreshTraitInfo(int id, bool active)
    {
        // The trait card and the secondary panel are cleared first. A card and a type description
        // appear only for an active, non-zero id that exists in TraitFactory.
        this.SpecialityInfoElements.ForEach(o =>
        {
            Pool_TraitInfo.Recycle(o.transform);
        });
        this.SpecialityInfoElements.Clear();
        Trans_ExtraInfo.gameObject.SetActive(false);
        if (active)
        {
            if (id != 0)
            {
                TraitData data = Singleton<ResManager>.Instance.TraitFactory.Find(id);
                if (data != null)
                {
                    var spe = Pool_TraitInfo.Alloc<UISpecialityInfoElement>();
                    spe.SetElement(data, false);
                    SpecialityInfoElements.Add(spe);

                    SecondDes sd = new SecondDes();
                    sd.Name = new LocalizationGlobalKeyData { InputText = GameHelper.GetTraitTypeName(data.Type) };
                    sd.Des = BattleHelper.GetExtraTraitDes(data.Type);
                    List<SecondDes> sds = new List<SecondDes>() { sd };
                    FreshSecondDes(true, sds, Trans_TraitInfoPosition.position);
                }
            }
        }
    }
    #endregion

    #region 经历

    public List<MOD.TraitData> GetExpTraits(string key)
    {
        // All eligible experience traits, minus the one held by the other experience slot and the
        // one in the Inherit slot, so no trait is chosen twice.
        List<MOD.TraitData> data = Singleton<ResManager>.Instance.TraitFactory.All.FindAll(o => 
        {
            return o.Type == ETraitType.Experience && o.IsCanCreateGet;
        });
        List<MOD.TraitData> temp = new List<TraitData>();
        var targetData = new CharGenTraitData();
        if (key == "ExpA")
        {
            targetData = Traits.Find(o => o.Key == "ExpB");
        }
        else if (key == "ExpB") 
        {
            targetData = Traits.Find(o => o.Key == "ExpA");
        }
        temp.AddRange(data);
        if (targetData != null)
        {
            var has = data.Find(o => o.Id == targetData.TraitId);
            if (has != null)
            {
                temp.Remove(has);
            }
        }
        var inheritData = Traits.Find(o => o.Key == "Inherit");
        if (inheritData != null) 
        {
            var has = data.Find(o => o.Id == inheritData.TraitId);
            if (has != null)
            {
                temp.Remove(has);
            }
        }
        return temp;
    }


    public List<MOD.TraitData> GetInheritTraits(string key)
    {
        // HallWorld's inheritable traits, minus whatever ExpA and ExpB already hold.
        var data = Singleton<HallWorld>.Instance.GetRoleInherit();
        List<MOD.TraitData> temp = new List<TraitData>();
        temp.AddRange(data);
        var targetData = new CharGenTraitData();
        targetData = Traits.Find(o => o.Key == "ExpA");
        if (targetData != null)
        {
            var has = data.Find(o => o.Id == targetData.TraitId);
            if (has != null)
            {
                temp.Remove(has);
            }
        }
        targetData = Traits.Find(o => o.Key == "ExpB");
        if (targetData != null)
        {
            var has = data.Find(o => o.Id == targetData.TraitId);
            if (has != null)
            {
                temp.Remove(has);
            }
        }
        return temp;
    }

    public void FreshExp()
    {
        var modules = Singleton<HallWorld>.Instance.HallData.HallModule.StoryModules;     
        // ModuleEndings is rebuilt with Data null, so ending choices from an earlier build are
        // dropped. Both passes use the same filter: not a guide module, and at least one real
        // ending.
        ModuleEndings = new List<CharGenModuleEndingData>();
        for (int i = 0; i < modules.Count; i++)
        {
            StoryModuleData module = modules[i];
            if (modules[i].IsGuide)
            {
                continue;
            }
            var temp = module.Endings.FindAll(o => o.IsReal);
            if (temp != null && temp.Count != 0)
            {
                CharGenModuleEndingData data = new CharGenModuleEndingData();
                data.ModuleKey = modules[i].Key;
                ModuleEndings.Add(data);
            }
        }
        for (int i = 0; i < modules.Count; i++)
        {
            StoryModuleData module = modules[i];
            if (modules[i].IsGuide)
            {
                continue;
            }
            var temp = module.Endings.FindAll(o => o.IsReal);
            if (temp != null && temp.Count != 0)
            {
                var item = Pool_Exp.Alloc<UICharGenModuleExpElement>();
                // The three detail containers are passed in for each module row. ExpPosCheck tests
                // where a row sits relative to the scroll view.
                item.Fresh(module, SetModuleEnding, ActiveExpMask, ExpPosCheck, FreshExpInfo, AcitveExpButton, new List<Transform>() { Trans_ExpDesViewport, Trans_ExpItemContent, Trans_EndingOtherViewport}, ScrollView_Exp);
                ExpElements.Add(item);
            }
        }
    }

    public void SetModuleEnding(string moduleKey, ModuleEndingData data)
    {
        // Closes the dropdown blocker and stores the chosen ending, or null to clear it, on the
        // matching module.
        Button_Empty.gameObject.SetActive(false);
        var ending = ModuleEndings.Find(o => o.ModuleKey == moduleKey);
        if (ending != null)
        {
            ending.Data = data;
        }
    }

    /// <summary>
    /// 激活说明按钮
    /// </summary>
    public void AcitveExpButton(bool active) 
    {
        // Shows or hides every module's info button and always hides their arrows.
        this.ExpElements.ForEach(o => 
        {
            o.Button_Click.gameObject.SetActive(active);
            o.Trans_Arrow.gameObject.SetActive(false);
        });
    }

    public void FreshExpInfo(ModuleEndingData data,  bool active)
    {
        // The info panel opens only when active is true and data is not null.
        if (active) 
        {
            FreshExpInfo(data);
        }
        Trans_ExpInfo.gameObject.SetActive(active);
        if (data == null) 
        {
            Trans_ExpInfo.gameObject.SetActive(false);
        }
    }

    public void FreshExpInfo(ModuleEndingData data) 
    {
        // The title, descriptions, items and text are reset first so that null data leaves a
        // cleared panel. Names are then joined with the list separator, and failed lookups are
        // skipped.
        Text_ExpOtherInfo.text = "";
        GameHelper.SetLocalization(Text_ExpTitle, new LocalizationKeyData { TarKey = "未选择" , InputText = "未选择" });
        ExpDesElements.ForEach(o => 
        {
            Pool_ExpDes.Recycle(o.transform);
        });
        ExpDesElements.Clear();
        ExpItemElements.ForEach(o => 
        {
            Pool_ExpItem.Recycle(o.transform);
        });
        ExpItemElements.Clear();
        if (data != null) 
        {
            GameHelper.SetLocalization(Text_ExpTitle, data.NameKeyData);
            for (int i = 0; i < data.DesKeyDataList.Count; i++)
            {
                Text element = Pool_ExpDes.Alloc<Text>();
                GameHelper.SetLocalization(element, data.DesKeyDataList[i]);
                ExpDesElements.Add(element);
            }
            for (int i = 0; i < data.MythologiyList.Count; i++) 
            {
                var item = Pool_ExpItem.Alloc<UICharGenSmallItemElement>();
                item.Fresh(data.MythologiyList[i]);
                ExpItemElements.Add(item);
            }
            string otherInfo = "";
            otherInfo += new LocalizationKeyData { TarKey = "高光时刻", InputText = "高光时刻" }.GetValue() + ":";
            otherInfo += "\n";
            for (int i = 0; i < data.HighLightList.Count; i++)
            {
                AchievementData highLightData = Singleton<ResManager>.Instance.AchievementFactory.Find(data.HighLightList[i]);
                if (highLightData != null)
                {
                    otherInfo += highLightData.Name.GetValue();
                    if (i != data.HighLightList.Count - 1)
                    {
                        otherInfo += "、";
                    }
                }
            }
            otherInfo += "\n";
            otherInfo += new LocalizationKeyData { TarKey = "特质", InputText = "特质" }.GetValue() + ":";
            otherInfo += "\n";
            for (int i = 0; i < data.TraitList.Count; i++)
            {
                int id = data.TraitList[i];
                TraitData highLightData = Singleton<ResManager>.Instance.TraitFactory.Find(id);
                if (highLightData != null && highLightData.Localization_Name != null)
                {
                    otherInfo += highLightData.Localization_Name.GetValue();
                    if (i != data.TraitList.Count - 1)
                    {
                        otherInfo += "、";
                    }
                }
            }
            Text_ExpOtherInfo.text = otherInfo;
        }
    }

    public bool ExpPosCheck(Transform target)
    {
        // True when the target is at or above the scroll view's world y. For example, scroll y 100
        // and target y 120 give true.
        return ScrollView_Exp.transform.position.y - target.position.y <= 0;
    }

    /// <summary>
    /// 激活mask
    /// </summary>
    public void ActiveExpMask(bool active)
    {
        // While an experience dropdown is open, the scroll view is disabled and the blocker and
        // mask are shown.
        ActiveEmptyButton(active);
        Trans_ExpMask.gameObject.SetActive(active);
        ScrollView_Exp.enabled = !active;
    }

    #endregion
    #endregion

    #region 出口
    public void BackToWorld()
    {
        // The room's music is played only if it has been configured. Closing comes before the
        // library and hall panels open, and the preview model is recycled last.
        if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido != null)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido.PlayBgm();
        }
        Close();
        PrefabSingleton<UILibraryPanel>.Instance.Open();
        PrefabSingleton<UIHallPanel>.Instance.ActivePanel();
        BattleHelper.MapHero.SetActive(true);
        _ClearModel();
    }
    #endregion
}
