/*
 * Runs the character-creation screen as a page-by-page wizard. The pages are attributes and
 * career, then skill points, then appearance, name, luck and traits, then an optional page for
 * inheriting module endings. The same flow also rebuilds an existing library role (cover mode).
 * Open must run first: it sets cover mode, resets the ending and module lists and calls Init,
 * which clones or creates CreateRoleData that every page then edits. Continue moves forward
 * through _curState, and Return goes back by checking which page transform is active. The point
 * budgets LastAttrPoint and LastSkillPoint gate progress. CompleteCreateRole turns the collected
 * data into a library role (or saves over the covered one) and returns to the library panel.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using DG.Tweening;
using GamePlayEvent;
using Game.SkillData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Battlehub.RTCommon;
using Rewired;
using Game;
using MOD;
using UnityEngine.EventSystems;

/// <summary>
/// Single panel instance whose child references are bound by hierarchy path in Awake; every page's
/// elements come from FastPrefabPool pools and are recycled into them before each rebuild.
/// </summary>
[ResourceConfig("UI/Prefabs/UICreateCharacterPanel/UICreateCharacterPanel")]
[AsyncLoadEnable(false)]
public class UICreateCharacterPanel : PrefabSingleton<UICreateCharacterPanel>
{
	//##################################################声明区域#############################################################
	#region 字段

	public bool IsOpen;

	/// <summary>
	/// True when Open received an existing RoleLibraryData: attribute values are restored from it,
	/// default skills are not reset, the skill budget comes from _coverValue, and completion writes
	/// into _coverLibData instead of adding a new role.
	/// </summary>
	private bool _isCover;

	/// <summary>
	/// Rolled by FreshLuck through GetSingleNumner, so it is a multiple of 5 from 15 to 90; it is
	/// written to the role's Luck only when creating a new role.
	/// </summary>
	public int CurrentLuckPoint;

	/// <summary>
	/// Attribute points still unspent, kept within 0..ATTR_POINT by FreshLastAttrPoint.
	/// </summary>
	public int LastAttrPoint;

	/// <summary>
	/// Skill points still unspent; Continue on the skill page refuses to advance until this reaches
	/// zero.
	/// </summary>
	public int LastSkillPoint;

	/// <summary>
	/// OnAttrChange maps a slider position to an attribute value as slider * ATTR_DELTA_POINT +
	/// ATTR_MIN_POINT, so slider 0 gives 20 and slider 12 gives 80.
	/// </summary>
	public const int ATTR_MIN_POINT = 20;

	public const int ATTR_MAX_POINT = 80;

	public const int ATTR_DELTA_POINT = 5;

	/// <summary>
	/// Starting attribute budget set by Init; _InitAttrPage then subtracts the 15 default points it
	/// places on each attribute.
	/// </summary>
	public const int ATTR_POINT = 170;

	/// <summary>
	/// Skill budget for a new role; _FreshLastSkillPoint draws it as 14 squares of 10 points.
	/// </summary>
	public const int SKILL_POINT = 140;

	private const int SQUARE_POINT = 10;

	/// <summary>
	/// Role under construction, shared by all pages; Init replaces it with a clone of the covered
	/// role or a fresh HeroRoleData.
	/// </summary>
	public HeroRoleData CreateRoleData;

	/// <summary>
	/// Library entry passed to Open in cover mode; on completion its BaseData is replaced with a
	/// clone of CreateRoleData.
	/// </summary>
	private RoleLibraryData _coverLibData;

	public AudioClipData Bgm;

	/// <summary>
	/// Set only while CompleteCreateRole adds the initial traits, and reset on both the normal and
	/// the exception path.
	/// </summary>
	public bool IsAddingInitTrait;

	/// <summary>
	/// Page the Continue button acts on; every page switch updates it through _SetCurState.
	/// </summary>
	private ECreateCharacterState _curState;

	/// <summary>
	/// Sum of the values returned by the skill class elements' Init calls, captured once per Open
	/// because Open zeroes it and FreshSkillPage only adds while it is zero; in cover mode it is
	/// both the skill budget and the square count.
	/// </summary>
	private int _coverValue;

	/// <summary>
	/// Only stored by RestSkill.
	/// </summary>
	private bool _IsSetSkill;
	#endregion

	#region 属性

	#endregion

	#region 序列化字段

	/// <summary>
	/// Each pool below supplies one kind of element; the matching list in the lists region tracks
	/// the live instances so they can be recycled.
	/// </summary>
	public FastPrefabPool Pool_AttrPointDistribut;

	public FastPrefabPool Pool_Professions;

	public FastPrefabPool Pool_SkillClass;

	public FastPrefabPool Pool_LastSkill;

	public FastPrefabPool Pool_CurrentSkill;

	public FastPrefabPool Pool_SelectRole;

	public FastPrefabPool Pool_TraitOnly;

	public FastPrefabPool Pool_TraitExp;

	public FastPrefabPool Pool_TraitInherit;

	public FastPrefabPool Pool_TraitInfo;

	public FastPrefabPool Pool_ModuleEnding;

	/// <summary>
	/// These references are assigned in Awake by fixed paths under the panel root.
	/// </summary>
	public Animator Anim_Content;

	public Transform Trans_SubContent;

	public Transform Trans_SetAttr;

	public Transform Trans_AttrContent;

	public Text Text_LastAttrPoint;

	public Transform Trans_AttrFrame;

	public Text Text_CareerName;

	public Text Text_CareerDes;

	public Text Text_SkillGoodAt;

	public ScrollRect ScrollView_Career;

	public Transform Trans_ProContent;

	public Transform Trans_CareerArrow;

	public Transform Trans_ProFrame;

	public Transform Trans_AttrCareTip;

	public Transform Trans_AddSkills;

	public Transform Trans_AddSkillRight;

	public Text Text_SkillName;

	public Transform Trans_SkillValue;   

	public UIImageSwitch ImageSwitch_MaxSkill;

	public Transform Trans_GoodAt;

	public UIImageSwitch ImageSwitch_GoodAtSkill;

	public Transform Trans_Normal;

	public UIImageSwitch ImageSwitch_NormalSkill;

	public Text Text_SkillDes;

	public Transform Trans_Information;

	public Image Image_TraitFrame;

	public Transform Trans_InfoLeft;

	public Transform Trans_InfoRight;

	public Image Image_RoleInfoFrame;

	public Button Button_Name;

	public Transform Trans_NameInputTip;

	public Text Text_RoleName;

	public Image Image_NameButtonFrame;

	public Transform Trans_RoleModel;

	public Text Text_Luck;

	public Button Button_Roll;

	public Image Image_LuckButtonFrame;

	public ScrollRect ScrollView_RoleModel;

	public Transform Trans_InfoCareTip;

	public Transform Trans_ModuleExp;

	public ScrollRect ScrollView_ModuleInherit;

	public Button Button_Continue;

	public Text Text_Continue;

	public Button Button_Close;

	public Image Image_Esc;
	#endregion

	#region 本地变量

	#endregion

	#region 列表定义
	/// <summary>
	/// Replaced by the factory's list in _InitInformationPage; one role card is built per entry.
	/// </summary>
	public List<CharacterCreationData> ChooseModelList = new List<CharacterCreationData>();

	/// <summary>
	/// Endings the player chose to inherit, toggled by AddReduceEnding; each one is inherited and
	/// adds interlude time in CompleteCreateRole.
	/// </summary>
	public List<ModuleEndingData> EndingDataList = new List<ModuleEndingData>();

	/// <summary>
	/// Rebuilt by FreshTraitList from the current picks of the trait selectors; CompleteCreateRole
	/// adds these traits, skipping Id 0.
	/// </summary>
	public List<TraitData> TraitDataList = new List<TraitData>();

	public List<UIAttrPointDistributElement> AttrList = new List<UIAttrPointDistributElement>();

	public List<UIProfessionButtonElement> ProfessionList = new List<UIProfessionButtonElement>();

	public List<UISkillClassElement> SkillClassList = new List<UISkillClassElement>();

	public List<UISquareElement> LastSkillList = new List<UISquareElement>();
	
	/// <summary>
	/// Value rectangles shown in the right-hand detail pane for the selected skill.
	/// </summary>
	public List<UIRectangleElement> SkillPoints = new List<UIRectangleElement>();

	public List<UISpecialityElement> SingleTraitElements = new List<UISpecialityElement>();

	public List<UISpecialityElement> ExpTraitElements = new List<UISpecialityElement>();

	public List<UISpecialityElement> InheritTraitElements = new List<UISpecialityElement>();

	public List<UIChooseRoleModelElement> RoleCardList = new List<UIChooseRoleModelElement>();

	/// <summary>
	/// After FreshEnding this holds at least five elements, the extras being empty placeholders.
	/// </summary>
	public List<UIModuleInheritElement> EndingELementList = new List<UIModuleInheritElement>();
	public List<UISpecialityInfoElement> TraitInfoElements = new List<UISpecialityInfoElement>();
	#endregion

	#region 字典定义
	#endregion
	/// <summary>
	/// Modules reported by HallWorld with prefab modules removed in Open; FreshEnding shows those
	/// with a real ending.
	/// </summary>
	private List<StoryModuleData> _moduleList = new List<StoryModuleData>();
	//##################################################函数区域#############################################################
	#region UGUI回调

	protected override void Initialize()
	{
		// Each handler is removed before it is added, so running Initialize again does not stack
		// duplicate listeners.
		Button_Roll.onClick.RemoveAllListeners();
		Button_Roll.onClick.AddListener(() =>
		{
			FreshLuck();
		});
		Button_Continue.onClick.RemoveAllListeners();
		Button_Continue.onClick.AddListener(() =>
		{
			OnContinueClick();
		});
		Button_Close.onClick.RemoveAllListeners();
		Button_Close.onClick.AddListener(() =>
		{
			OnReturnClick();
		});
		Button_Name.onClick.RemoveAllListeners();
		Button_Name.onClick.AddListener(() =>
		{
			OnNameButtonClick();
		});
		// Re-runs the good-at text when the game language changes; Uninitialize removes the same
		// callback.
		UIGameSetPanel.Instance.RegisterGameLanguageEven(_FreshGoodAt);
	}

	protected override void Uninitialize()
	{
		// Unregisters only when a settings panel instance exists.
		if (UIGameSetPanel.HasInstance)
			UIGameSetPanel.Instance.UnRegisterGameLanguageEven(_FreshGoodAt);
	}
	private void _PlayClickSound()
	{
		AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
	}

	private void _SetCurState(ECreateCharacterState state)
	{
		_curState = state;
	}
	/// <summary>
	/// Advances one page per click based on _curState, validating the current page first and
	/// showing a hint popup instead of advancing when something is missing.
	/// </summary>
	public async void OnContinueClick()
	{
		// Clicks are ignored while the module ending panel is open.
		if (UIModuleEndingPanel.Instance.IsOpen) return;
		_PlayClickSound();
		switch (_curState)
		{
			case ECreateCharacterState.Attr:
				// A career must be chosen, both as data and as a non-zero profession id.
				if (CreateRoleData.Career == null || CreateRoleData.Custom_ProfessionId == 0)
				{
					UIMsgHintPanel.Instance.ShowPopup("职业未选择提示");
					return;
				}
				// Rebuilds the skill classes (and default skills for a new role) before the skill
				// page is shown.
				_InitSkillPage();
				ActiveSkillDistributionInfo(true);
				break;
			case ECreateCharacterState.Skill:
				if (LastSkillPoint != 0)
				{
					UIMsgHintPanel.Instance.ShowPopup("技能未设置完毕");
					return;
				}
				// In cover mode the skill page is the last step: the player confirms a cost taken
				// from RecoverCost, and confirming finishes with cover set to true.
				if (_isCover){
					var str = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("消耗时空点数提示"),Singleton<ResManager>.Instance.PeripheralFactory.Data.RecoverCost);
					await UIMsgConfirmPanel.Instance.ShowOpt(str,"确定","取消",()=>CompleteCreateRole(true),()=>UIMsgConfirmPanel.Instance.Close());
				}
				else ActiveInformationInfo(true);
				break;
			case ECreateCharacterState.Information:
				// An appearance counts as chosen if either a model reference or a model name was
				// stored by SetModelAndHead.
				if (CreateRoleData.Custom_ModelReference == null && string.IsNullOrEmpty(CreateRoleData.Custom_RoleModelName))
				{
					UIMsgHintPanel.Instance.ShowPopup("未选择角色外貌");
					return;
				}
				if (string.IsNullOrEmpty(Text_RoleName.text))
				{
					UIMsgHintPanel.Instance.ShowPopup("未设置角色姓名");
					return;
				}
				// When HallWorld reports no ending step, creation finishes here; otherwise the
				// ending-inheritance page opens.
				if (!(HallWorld.Instance.ModuleEndingCheck()))
					CompleteCreateRole();
				else
					ActiveEndingPanel(true);
				break;
			// On the ending page, Continue returns the state to Information and then completes
			// creation.
			case ECreateCharacterState.Exp:
				ActiveEndingPanel(false);
				CompleteCreateRole();
				break;
		}
	}

	/// <summary>
	/// Swaps between the information page and the ending page, setting the button label and
	/// _curState; opening the ending page rebuilds its elements.
	/// </summary>
	public void ActiveEndingPanel(bool acitve)
	{
		var str = acitve ? "角色创建完成" : "继续";
		SetButtonText(str);
		ActiveTransInformation(!acitve);
		if (!acitve)
		{
			_SetCurState(ECreateCharacterState.Information);
		}
		else
		{
			_SetCurState(ECreateCharacterState.Exp);
			FreshEnding();
		}
		ActiveTransModuleEnding(acitve);
	}

	/// <summary>
	/// Recycles the old ending elements and empties EndingDataList, so every opening of the page
	/// starts with no inherited endings.
	/// </summary>
	public void FreshEnding()
	{
		EndingDataList.Clear();
		EndingELementList.ForEach(o =>
		{
			o.Clear();
			Pool_ModuleEnding.Recycle(o.transform);
		});
		EndingELementList.Clear();
		for (var i = 0; i < _moduleList.Count; ++i)
		{
			var data = _moduleList[i];
			if (data.Endings == null) continue;
			// A module is listed only if at least one of its endings is marked IsReal; the whole
			// module data is passed to the element.
			var result = data.Endings.Find(o => o.IsReal);
			if (result == null) continue;
			var element = Pool_ModuleEnding.Alloc<UIModuleInheritElement>();
			element.Fresh(_moduleList[i]);
			EndingELementList.Add(element);
		}
		// Pads the list to five slots with empty elements; for example, two listed modules get
		// three placeholders.
		if (EndingELementList.Count < 5)
		{
			var count = 5 - EndingELementList.Count;
			for (var i = 0; i < count; i++)
			{
				var element = Pool_ModuleEnding.Alloc<UIModuleInheritElement>();
				element.SetEmpty();
				EndingELementList.Add(element);
			}
		}
	}

	/// <summary>
	/// Closes the name input first if it is open. Otherwise it checks the pages in the order
	/// attributes, skills, information, endings and steps back from the first one that is active.
	/// Returning from the attribute page leaves the screen.
	/// </summary>
	public void OnReturnClick()
	{
		if(UIInputNumPanel.Instance.IsOpen) {
			UIInputNumPanel.Instance.Close();
			return;
		}
		_PlayClickSound();
		if (Trans_SetAttr.gameObject.activeSelf)
		{
			BackToWorld();
		}
		else if (Trans_AddSkills.gameObject.activeSelf)
		{
			ActiveSkillDistributionInfo(false);
		}
		else if (Trans_Information.gameObject.activeSelf)
		{
			ActiveInformationInfo(false);
		}
		else if (Trans_ModuleExp.gameObject.activeSelf)
		{
			ActiveEndingPanel(false);
		}
	}
	#endregion

	#region 主面板UI

	/// <summary>
	/// Builds the five attribute sliders in the fixed order CON, POW, INT, STR, DEX and the career
	/// buttons, then shows the first career's text.
	/// </summary>
	private void _InitAttrPage()
	{
		var careerLib = Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs;
		AttrList.ForEach(o =>
		{
			Pool_AttrPointDistribut.Recycle(o.transform);
		});
		AttrList.Clear();
		var listAttr = new List<EHeroAttribute>();
		listAttr.Add(EHeroAttribute.CON);
		listAttr.Add(EHeroAttribute.POW);
		listAttr.Add(EHeroAttribute.INT);
		listAttr.Add(EHeroAttribute.STR);
		listAttr.Add(EHeroAttribute.DEX);

		// All public static fields of EHeroAttribute; the deduction below skips the first field,
		// as the attribute loop in CompleteCreateRole does.
		var roleAttr = typeof(EHeroAttribute).GetFields(BindingFlags.Public | BindingFlags.Static);
		for (int i = 0; i < listAttr.Count; i++)
		{
			var data = careerLib.Find(o => o.Id == (int)listAttr[i]);
			var element = Pool_AttrPointDistribut.Alloc<UIAttrPointDistributElement>();
			element.Fresh(data, ATTR_MIN_POINT, ATTR_MAX_POINT, ATTR_DELTA_POINT);
			// SetPoint takes points above ATTR_MIN_POINT: a new role starts each attribute at 20 +
			// 15 = 35, and a covered role gets its stored value minus 20.
			if (!_isCover) element.SetPoint(15);
			else
			{
				var value = CreateRoleData.GetAttributeValue(listAttr[i]);
				element.SetPoint(value - ATTR_MIN_POINT);
			}
			AttrList.Add(element);
		}
		// A new role pays 15 for each field after the first; for example, six fields would cost 75
		// and leave 95 of 170. In cover mode the whole budget counts as spent.
		if (!_isCover) LastAttrPoint -= (roleAttr.Length - 1) * 15;
		else LastAttrPoint = 0;
		FreshLastAttrPoint();

		ProfessionList.ForEach(o =>
		{
			Pool_Professions.Recycle(o.transform);
		});
		ProfessionList.Clear();
		var careList = Singleton<ResManager>.Instance.CareerFactory.Careers;
		for (var j = 0; j < careList.Count; j++)
		{
			var data = careList[j];
			var element = Pool_Professions.Alloc<UIProfessionButtonElement>();
			element.Fresh(data);
			ProfessionList.Add(element);
		}
		// The scroll arrow shows only at nine or more careers; fewer are padded with empty buttons
		// up to nine.
		Trans_CareerArrow.gameObject.SetActive(ProfessionList.Count >= 9);
		if (ProfessionList.Count < 9)
		{
			var count = 9 - ProfessionList.Count;
			for (var j = 0; j < count; j++)
			{
				var element = Pool_Professions.Alloc<UIProfessionButtonElement>();
				element.Fresh();
				ProfessionList.Add(element);
			}
		}
		FreshRoleMessage(ProfessionList[0].Data);
	}

	/// <summary>
	/// Creates one skill class element per EIdBelongsTo field after the first; FreshSkillPage
	/// relies on this count when it indexes SkillClassList[i-1].
	/// </summary>
	private void _InitSkillPage()
	{
		SkillClassList.ForEach(o =>
		{
			Pool_SkillClass.Recycle(o.transform);
		});
		SkillClassList.Clear();
		var types = typeof(EIdBelongsTo).GetFields(BindingFlags.Public | BindingFlags.Static);
		for (int i = 1; i < types.Length; i++)
		{
			var element = Pool_SkillClass.Alloc<UISkillClassElement>();
			SkillClassList.Add(element);
		}
		// A new role gets one skill per EExploreSkill field after the first, each starting at 1; a
		// covered role keeps its cloned skills.
		if (!_isCover)
		{
			CreateRoleData.RoleSkills.Clear();
			var gamePlaySkillClasses = typeof(EExploreSkill).GetFields(BindingFlags.Public | BindingFlags.Static);
			for (int i = 1; i < gamePlaySkillClasses.Length; i++)
			{
				var idx = (EExploreSkill)(int)gamePlaySkillClasses[i].GetValue(null);
				var addSkill = new RoleSkill { SkillType = idx };
				addSkill.SkillValue.Assign(1);
				CreateRoleData.RoleSkills.Add(addSkill);
			}
		}
		FreshSkillPage();
	}
	/// <summary>
	/// Initialises each class element with its EIdBelongsTo value and sums what they return. It
	/// waits for the end of the frame and records the sum into _coverValue on the first call after
	/// Open. It then sets the remaining skill points: 140 for a new role, _coverValue in cover
	/// mode.
	/// </summary>
	public async void FreshSkillPage()
	{
		var value = 0;
		var types = typeof(EIdBelongsTo).GetFields(BindingFlags.Public | BindingFlags.Static);
		for (int i = 1; i < types.Length; i++)
		{
			var idx = (EIdBelongsTo)(int)types[i].GetValue(null);
			value += SkillClassList[i-1].Init(idx, CreateRoleData, _coverLibData, true, _isCover);
		}
		await new WaitForEndOfFrame();
		if (_coverValue == 0)
		{
			AddCoverValue(value);
		}
		if (!_isCover) LastSkillPoint = SKILL_POINT;
		else LastSkillPoint = _coverValue;
		_FreshLastSkillPoint(LastSkillPoint);
	}

	/// <summary>
	/// Clears the trait selectors and rebuilds the appearance cards; a null creation list leaves no
	/// cards. The luck and name fields are blanked until the page is activated.
	/// </summary>
	private void _InitInformationPage()
	{
		_ClearTraitOptionElements();
		RoleCardList.ForEach(o =>
		{
			Pool_SelectRole.Recycle(o.transform);
		});
		RoleCardList.Clear();
		ChooseModelList = Singleton<ResManager>.Instance.CreationFactory.CharacterCreationDatas;
		if (ChooseModelList != null)
		{
			for (var i = 0; i < ChooseModelList.Count; ++i)
			{
				var element = Pool_SelectRole.Alloc<UIChooseRoleModelElement>();
				element.Fresh(ChooseModelList[i]);
				RoleCardList.Add(element);
			}
		}
		Text_Luck.text = ":??";
		Text_RoleName.text = "";
	}
	#endregion

	#region 职业

	/// <summary>
	/// Unselects every other career button. A null element clears the career so Continue is
	/// blocked; otherwise the career and its id are stored and its text is shown.
	/// </summary>
	public void SelectCareer(UIProfessionButtonElement proElement)
	{
		for (int i = 0; i < ProfessionList.Count; i++)
		{
			var career = ProfessionList[i];
			if (career != proElement)
				career.BeSelect(false);
		}
		if (proElement == null)
		{
			CreateRoleData.Career = null;
			CreateRoleData.Custom_ProfessionId = 0;
		}
		else
		{
			CreateRoleData.Career = proElement.Data;
			CreateRoleData.Custom_ProfessionId = proElement.Data.Id;
			FreshRoleMessage(proElement.Data);
		}
	}

	public void FreshRoleMessage(CareerData data)
	{
		GameHelper.SetLocalization(Text_CareerName, data.Name);
		GameHelper.SetLocalization(Text_CareerDes, data.Des);
		_FreshGoodAt();
	}

	/// <summary>
	/// Builds the career summary as the names of the role's good-at skills, then a coin line, then
	/// the career's starting items, skipping ids the factories do not find. It does nothing until a
	/// career is set, which also covers calls from the language callback.
	/// </summary>
	private void _FreshGoodAt()
	{
		if (CreateRoleData == null || CreateRoleData.Career == null)
			return;
		List<int> skillList = CreateRoleData.GoodAtSkills;
		var builder = new StringBuilder();
		var skills = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills;
		for (int i = 0; i < skillList.Count; i++)
		{
			int skillId = skillList[i];
			var result = skills.Find(o => o.Id == skillId);
			if (result != null)
			{
				builder.Append(result.Name.GetValue() + " ");
			}
		}

		builder.Append("\n" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("金币:") + CreateRoleData.Career.Coin.ToString());

		string itemStr = "";
		for (int i = 0; i < CreateRoleData.Career.BaseItems.Count; i++)
		{
			var itemData = Singleton<ResManager>.Instance.ItemFactory.Find(CreateRoleData.Career.BaseItems[i]);
			if (itemData != null)
			{
				itemStr += itemData.ItemName.GetValue();
				itemStr += " ";
			}
		}

		builder.Append("\n" + Singleton<LocalizationHandler>.Instance.GetGlobalValue("初始道具") + ":" + itemStr);

		Text_SkillGoodAt.text = builder.ToString();
	}

	#endregion

	#region 特性选择界面
	/// <summary>
	/// Each selector is cleared before its transform goes back to the pool that created it.
	/// </summary>
	private void _ClearTraitOptionElements()
	{
		InheritTraitElements.ForEach(o =>
		{
			o.Clear();
			Pool_TraitInherit.Recycle(o.transform);
		});
		InheritTraitElements.Clear();
		SingleTraitElements.ForEach(o =>
		{
			o.Clear();
			Pool_TraitOnly.Recycle(o.transform);
		});
		SingleTraitElements.Clear();
		ExpTraitElements.ForEach(o =>
		{
			o.Clear();
			Pool_TraitExp.Recycle(o.transform);
		});
		ExpTraitElements.Clear();
	}

	/// <summary>
	/// Used as the selectors' change callback. It collects the current pick of the single,
	/// experience and inherit selectors in that order, skipping null picks and traits the
	/// TraitFactory does not find.
	/// </summary>
	public void FreshTraitList()
	{
		TraitDataList = new List<TraitData>();
		for (int i = 0; i < SingleTraitElements.Count; i++)
		{
			var element = SingleTraitElements[i];
			if ((element.CurTrait == null)) continue;
			var result = Singleton<ResManager>.Instance.TraitFactory.Find(element.CurTrait.Id);
			if (result == null) continue;
			TraitDataList.Add(element.CurTrait);
		}
		for (var i = 0; i < ExpTraitElements.Count; i++)
		{
			var element = ExpTraitElements[i];
			if ((element.CurTrait == null)) continue;
			var result = Singleton<ResManager>.Instance.TraitFactory.Find(element.CurTrait.Id);
			if (result == null) continue;
			TraitDataList.Add(element.CurTrait);
		}
		for (var i = 0; i < InheritTraitElements.Count; i++)
		{
			var element = InheritTraitElements[i];
			if ((element.CurTrait == null)) continue;
			var result = Singleton<ResManager>.Instance.TraitFactory.Find(element.CurTrait.Id);
			if (result == null) continue;
			TraitDataList.Add(element.CurTrait);
		}
	}

	/// <summary>
	/// Shows details for at most one trait; a null trait or Id 0 only clears the pane.
	/// </summary>
	public void FreshCurTraitInfo(TraitData trait)
	{
		TraitInfoElements.ForEach(o=>
		{
			Pool_TraitInfo.Recycle(o.transform);
		});
		TraitInfoElements.Clear();
		if ((trait == null) || (trait.Id == 0)) return;
		var element = Pool_TraitInfo.Alloc<UISpecialityInfoElement>();
		element.SetElement(trait, false);
		TraitInfoElements.Add(element);
	}
	/// <summary>
	/// Rebuilds the trait selectors from traits that can be gained at creation. Each of Encounter,
	/// Personality and Concept gets one selector starting at a random index. Experience gets two
	/// selectors. The inherit selector comes last. The detail pane is emptied at the end.
	/// </summary>
	public async void FreshTraitElements()
	{
		_ClearTraitOptionElements();
		var traitList = Singleton<ResManager>.Instance.TraitFactory.Traits.
			FindAll(o => o.IsCanCreateGet);
		var otherTrait = Singleton<ResManager>.Instance.PeripheralFactory.Data.TraitConfig;

		var encounterList = traitList.FindAll(o => o.Type == ETraitType.Encounter);
		var encounterElement = Pool_TraitOnly.Alloc<UISpecialityElement>();
		int encounterIdx = BattleHelper.RandomRange(0, encounterList.Count - 1);
		encounterElement.FreshTraits(encounterList, FreshTraitList , false , encounterIdx);
		SingleTraitElements.Add(encounterElement);


		var personList = traitList.FindAll(o => o.Type == ETraitType.Personality);
		var personElement = Pool_TraitOnly.Alloc<UISpecialityElement>();
		var personIdx = BattleHelper.RandomRange(0, personList.Count - 1);
		personElement.FreshTraits(personList, FreshTraitList, false, personIdx);
		SingleTraitElements.Add(personElement);

		var conceptList = traitList.FindAll(o => o.Type == ETraitType.Concept);
		var conceptElement = Pool_TraitOnly.Alloc<UISpecialityElement>();
		var conceptIdx = BattleHelper.RandomRange(0, conceptList.Count-1);
		conceptElement.FreshTraits(conceptList, FreshTraitList, false, conceptIdx);
		SingleTraitElements.Add(conceptElement);

		var expList = traitList.FindAll(o => o.Type == ETraitType.Experience);
		int idxFirst = BattleHelper.RandomRange(0, expList.Count-1);
		// The second experience selector starts one index after the first, wrapping around, so
		// with at least two traits they begin on different entries; with four traits and a first
		// index of 3, the second starts at 0.
		int idxSecond = (idxFirst + 1) % expList.Count;
		var firstExpElement = Pool_TraitExp.Alloc<UISpecialityElement>();
		firstExpElement.FreshTraits(expList, FreshTraitList, true, idxFirst);
		ExpTraitElements.Add(firstExpElement);
		var secondExpElement = Pool_TraitExp.Alloc<UISpecialityElement>();
		secondExpElement.FreshTraits(expList, FreshTraitList, true, idxSecond);
		ExpTraitElements.Add(secondExpElement);

		var inheritElement = Pool_TraitInherit.Alloc<UISpecialityElement>();
		List<TraitData> inheritTraitList = HallWorld.Instance.GetRoleInherit();
		// The inherit slot stays locked unless HallWorld allows inheritance; when it does, a blank
		// TraitData is put first and the selector starts on it, so nothing is inherited by
		// default.
		if (!HallWorld.Instance.RoleInheritCheck()) inheritElement.ActiveLock(true);
		else
		{
			var nullTrait = new TraitData();
			inheritTraitList.Insert(0,nullTrait);	
			if (inheritTraitList.Count != 0)
			{
				inheritElement.FreshTraits(inheritTraitList, FreshTraitList,false, 0);
			}
			else
			{
				inheritElement.ActiveLock(true);
			}
		}
		InheritTraitElements.Add(inheritElement);
		TraitInfoElements.ForEach(o =>
		{
			Pool_TraitInfo.Recycle(o.transform);
		});
		TraitInfoElements.Clear();
	}

	/// <summary>
	/// Reports whether a trait with the same Id is among the current picks; null gives false.
	/// </summary>
	public bool TraitCheck(TraitData data)
	{
		if (data == null) return false;
		return TraitDataList.Find(o => o.Id == data.Id) != null;
	}
	#endregion

	#region 随机数生成
	// ReSharper disable once UnusedMethodReturnValue.Local
	public float Normal(float averageValue, float standardDeviation)
	{
		// Box-Muller transform with a fresh generator seeded from a new Guid's hash on each call;
		// using 1 - NextDouble keeps the log argument in (0, 1].
		var random = new System.Random(Guid.NewGuid().ToString().GetHashCode());
		var value = averageValue + standardDeviation * (Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) *
													Math.Sin(2 * Math.PI * random.NextDouble()));
		return Convert.ToSingle(value);
	}
	/// <summary>
	/// Rolls a luck value from a normal curve with mean 42.5 and deviation 15.5, rounded down to a
	/// multiple of 5 and re-rolled recursively until it lies in 15..90.
	/// </summary>
	public int GetSingleNumner()
	{
		// For example, 47.3 converts to 47, the integer division by 5 gives 9, and multiplying
		// back gives 45; a negative roll ends near 0 and is re-rolled.
		int randNumber = Convert.ToInt32(Normal(42.5f, 15.5f)) / 5;
		randNumber = randNumber * 5;
		if (randNumber < 15) randNumber = GetSingleNumner();
		if (randNumber > 90) randNumber = GetSingleNumner();
		return randNumber;
	}
	#endregion

	/// <summary>
	/// Switches between the skill page and the information page; going back only restores the
	/// Continue label and the Skill state.
	/// </summary>
	public void ActiveInformationInfo(bool active)
	{
		if (active)
		{
			ActiveTransSkill(!active);
			ActiveTransInformation(active);
		}
		else
		{
			ActiveTransInformation(active);
			ActiveTransSkill(!active);
		}
		if (!active)
		{
			SetButtonText("继续");
			_SetCurState(ECreateCharacterState.Skill);
			return;
		}
		// Entering the page clears the selection frames and the name, and shows the name prompt.
		ActiveNameButtonFrame(false);
		ActiveLuckButtonFrame(false);
		Text_RoleName.text = "";
		Trans_NameInputTip.gameObject.SetActive(true);
		_SetCurState(ECreateCharacterState.Information);
		// The label reads as a finishing step only when no ending page will follow, matching the
		// branch in OnContinueClick.
		if (!HallWorld.Instance.ModuleEndingCheck()) SetButtonText("角色创建完成");
		FreshLuck();
		// The selectors are rebuilt before FreshTraitList, so TraitDataList starts from their
		// initial random picks.
		FreshTraitElements();
		FreshTraitList();
	}

	/// <summary>
	/// Moving forward requires a chosen career; it shows the skill page, refreshes the budget and
	/// labels the button for a rebuild in cover mode. Moving back restores the attribute page and
	/// its state.
	/// </summary>
	public void ActiveSkillDistributionInfo(bool active)
	{
		if (active)
		{
			if (CreateRoleData.Career == null || CreateRoleData.Custom_ProfessionId == 0)
			{
				UIMsgHintPanel.Instance.ShowPopup("职业未选择提示");
				return;
			}
		}
		var str = "";
		if (active)
		{
			ActiveTransAttr(!active);
			ActiveTransSkill(active);
			FreshSkillPage();
			str = _isCover ? "完成重构" : "继续";
			SetButtonText(str);
			_SetCurState(ECreateCharacterState.Skill);
			SkillClassList.ForEach(o =>
			{
				o.Clear();
			});
		}
		else
		{
			ActiveTransSkill(active);
			ActiveTransAttr(!active);
			_SetCurState(ECreateCharacterState.Attr);
			str = "继续";
			SetButtonText(str);
		}
	}

	public void ActiveTransAttr(bool active)
	{
		Trans_SetAttr.gameObject.SetActive(active);
		Trans_ProContent.gameObject.SetActive(active);
		Trans_AttrContent.gameObject.SetActive(active);
	}

	/// <summary>
	/// Showing the skill page clears every skill highlight and empties the detail pane by passing
	/// no element.
	/// </summary>
	public void ActiveTransSkill(bool active)
	{
		if (active)
		{
			ActiveSkillElementSelect();
			_FreshCurrentSkill();
		}
		Trans_AddSkills.gameObject.SetActive(active);
	}

	public void ActiveTransInformation(bool active)
	{
		Trans_Information.gameObject.SetActive(active);
		Trans_InfoRight.gameObject.SetActive(active);
		Trans_InfoLeft.gameObject.SetActive(active);
	}
	public void ActiveTransModuleEnding(bool active)
	{
		Trans_ModuleExp.gameObject.SetActive(active);
	}

	/// <summary>
	/// Builds the final role from the pages' data. New roles get a name, luck, default weapon and
	/// battle skills, their traits, ending inheritance, and are added to the hall library. A cover
	/// run writes the skill values back and saves over the covered entry. Any exception is logged,
	/// and the panel then stays open.
	/// </summary>
	public async void CompleteCreateRole(bool cover = false)
	{
		try
		{
			//角色基本属性
			CreateRoleData.RoleType = ERoleType.Investigator;
			var roleBattle = new BattleRole();
			roleBattle.Data = CreateRoleData;
			CreateRoleData.Role = roleBattle;
			var attr = new BaseAttribute();
			var types = typeof(EHeroAttribute).GetFields(BindingFlags.Public | BindingFlags.Static);
			// For each attribute field after the first, the slider element with the matching Id
			// supplies the value; CON is bounded 5..90 and the other attributes 0..90.
			for (int i = 1; i < types.Length; i++)
			{
				var attrType = (EHeroAttribute) types[i].GetValue(null);
				AttrList.ForEach(o =>
				{
					if (o.Data.Id == (int)attrType)
					{
						attr.AttrDict.Add(attrType, new DiceVariableData(o.AttrValue));
					}
				});
			}
			foreach (var pair in attr.AttrDict)
			{
				if (pair.Key == EHeroAttribute.CON)
					pair.Value.SetMinMax(5, 90);
				else
				{
					pair.Value.SetMinMax(0, 90);
				}
			}
			CreateRoleData.Attribute = attr;

			//额外属性
			for (var i = 0; i < AttrList.Count; i++)
			{
				var element = AttrList[i];
				var value = element.ExtraValue;
				switch (element.ExtraAttribute)
				{
					case ERoleExtraAttribute.CurrentHp:
						CreateRoleData.Hp.Assign(value, 0, value);
						break;
					case ERoleExtraAttribute.CurrentMp:
						CreateRoleData.Mp.Assign(value, 0, value);

						break;
					case ERoleExtraAttribute.CurrentSan:
						CreateRoleData.San.Assign(value, 0, 100);
						break;
				}
			}

			
			
			
			//设置
			CreateRoleData.DamageBonus = new DiceValueData();
			CreateRoleData.DamageBonus.FreshDiceValue(CreateRoleData.AddDamage);
			if (!cover)
			{
				CreateRoleData.Custom_Name = Text_RoleName.text;
				CreateRoleData.Luck.Assign(CurrentLuckPoint);
				CreateRoleData.BaseWeapon = new MOD_Dynamic_Item() { Id = 100 };
				CreateRoleData.StrikeBackSkill = new BattleSkillData() { Id = 1 };
				CreateRoleData.BattleSkills = new List<BattleSkillData>();
				// Takes the battle skills that are either not bound to a character or bound to a
				// hero.
				var agiList = Singleton<ResManager>.Instance.CharacterBattleSkillData.FindAll(o => !o.BindingCharacter || (o.BindingCharacter && o.BindingHero));
				if (agiList != null)
				{
					for (int i = 0; i < agiList.Count; i++)
					{
						var data = new BattleSkillData();
						data.Install(agiList[i]);
						CreateRoleData.BattleSkills.Add(data);
					}
				}
			}
			CreateRoleData.Custom_CareerNameKeyData = CreateRoleData.Career.Name;
			CreateRoleData.MagicUnlockRecord = BattleHelper.GetHeroMagicUnlockList();
	
			//创造角色模板
			if (!cover)
			{
				CreateRoleData.IsCustomRole = true;
				var hallRole = new RoleLibraryData();
				//记录当前角色信息
				for (var i = 0; i < CreateRoleData.RoleSkills.Count; i++)
				{
					var skill = CreateRoleData.RoleSkills[i];
					skill.SkillValue.Assign(skill.SkillValue.Value);
				}
				// The flag stays set for the crazy-state check and each trait addition; blank
				// traits with Id 0 are skipped.
				IsAddingInitTrait = true;
				await CreateRoleData.CheckCrazyTraitState();
				for (int i = 0; i < TraitDataList.Count; i++)
				{
					var trait = TraitDataList[i];
					if (trait.Id == 0) continue;
					await TraitHelper.AddTrait(CreateRoleData, trait.Id, false, false,false);
				}
				IsAddingInitTrait = false;
				await CreateRoleData.FreshMagicSkill();
				hallRole.BaseData = CreateRoleData;
				// Every chosen ending is inherited first; then each ending triggers FinishModule
				// on every trait, so two endings fire it twice per trait.
				for (var i = 0; i < EndingDataList.Count; ++i)
				{
					hallRole.InheritExperience(EndingDataList[i]);
				}
				for (var i = 0; i < EndingDataList.Count; ++i)
				{
					for (var j = 0; j < hallRole.BaseData.Traits.Count; ++j)
					{
						await hallRole.BaseData.Traits[j].TriggerTrait(EGameEvent_GamePlay.FinishModule,hallRole.BaseData);
					}
				}
				
				hallRole.BaseData.UnlockMythicalItem(EMythicalItemPriceGrade.First);
				// Interlude time grows with the number of inherited endings, for example three
				// endings give three times InterludeRecoverTime.
				hallRole.BaseData.SetInterludeTimePoint(EndingDataList.Count * BattleConfig.Instance.InterludeRecoverTime);
				HallWorld.Instance.AddLibraryRole(hallRole);
			}
			else
			{
				// In cover mode each skill gets a new value object set from the slider element's
				// current value before the role is cloned into the library entry and the hall data
				// is saved.
				for (var i = 0; i < SkillClassList.Count; i++)
				{
					for (var j = 0; j < SkillClassList[i].SkillList.Count; j++)
					{
						var skillElement = SkillClassList[i].SkillList[j];
						skillElement.Skill.SkillValue =new DiceVariableData();
						skillElement.Skill.SkillValue.Assign(skillElement.CurrentValue);
					}
				}
				await CreateRoleData.FreshMagicSkill();
				_coverLibData.BaseData = GameHelper.Clone(CreateRoleData);
				Singleton<SaveManager>.Instance.SaveHallData();
			}
			CreateRoleData.LimitSkillRange();
			BackToWorld();
			
		}
		catch (Exception e)
		{
			IsAddingInitTrait = false;
			Debug.LogException(e);
		}
		
	}

	#region 属性页
	
	#region 男主角界面
	/// <summary>
	/// Unselects every appearance card and destroys the first model under the model holder.
	/// </summary>
	private void _ClearRoleModel()
	{
		for (var i = 0; i < RoleCardList.Count; ++i)
		{
			RoleCardList[i].SetSelectState(false);
		}
		if (Trans_RoleModel.transform.childCount != 0)
			Destroy(Trans_RoleModel.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Stores the chosen appearance, with a model name taking precedence over a model reference,
	/// and always clones the head icon. It then loads the model the same way and places it under
	/// the model holder.
	/// </summary>
	public async void SetModelAndHead(UIChooseRoleModelElement element)
	{
		var data = element.Data;
		if (!string.IsNullOrEmpty(data.RoleModelName))
		{
			CreateRoleData.Custom_RoleModelName = data.RoleModelName;
		}
		else if (data.RoleModelReference != null && !string.IsNullOrEmpty(data.RoleModelReference.Key))
		{
			CreateRoleData.Custom_ModelReference = GameHelper.Clone(data.RoleModelReference);
		}
		CreateRoleData.Custom_IconReference = GameHelper.Clone(data.HeadIconReferenece);
		_ClearRoleModel();
		GameObject loadObj = null;
		if (!string.IsNullOrEmpty(data.RoleModelName))
		{
			await MODHelper.LoadRoleModel(data.RoleModelName, (o) => loadObj = o);
		}
		else if(data.RoleModelReference != null && !string.IsNullOrEmpty(data.RoleModelReference.Key))
		{
			await ResourceLibraryHelper.GetResLoad(data.RoleModelReference, true,  (o) => loadObj = o);
		}
		if (loadObj != null)
		{
			GameHelper.RestTransform(loadObj.transform, Trans_RoleModel);
			// If the model has a sprite at Scale/Sprite_Render, it gets the default sprite
			// material, Unity's built-in UI layer (5), the UI sorting layer at order 15, and a 60x
			// scale so it shows inside the panel.
			var transformSprite = loadObj.transform.Find("Scale/Sprite_Render");
			if (transformSprite != null)
			{
				var spriteRenderer = transformSprite.GetComponent<SpriteRenderer>();
				if(spriteRenderer !=null)
				{
					Material defaultMaterial = new Material(Shader.Find("Sprites/Default"));
					spriteRenderer.material = defaultMaterial;
					spriteRenderer.gameObject.layer = 5;
					spriteRenderer.sortingLayerName = "UI";
					spriteRenderer.sortingOrder = 15;
					loadObj.transform.localScale = new Vector3(60f,60f,1f);
				}
			}
		}
	}
	#endregion
   
	/// <summary>
	/// Turns a slider move into a point change: target value minus current value, limited to the
	/// points left. For example, slider 7 targets 55; from 35 that is 20, but with only 10 left it
	/// returns 10. Lowering a slider gives a negative change, which returns points.
	/// </summary>
	public int OnAttrChange(UIAttrPointDistributElement element)
	{
		// ReSharper disable once PossibleLossOfFraction
		int changeValue = (int)(element.LimitedSlider_Attr.value * ATTR_DELTA_POINT) +
						  ATTR_MIN_POINT - element.AttrValue;
		if (LastAttrPoint < changeValue) changeValue = LastAttrPoint;
		FreshLastAttrPoint(-changeValue);
		return changeValue;
	}

	public void FreshLastAttrPoint(int value = 0)
	{
		// The addition happens inside Clamp, and the clamped result is stored back, keeping the
		// budget within 0..170.
		LastAttrPoint = Mathf.Clamp(LastAttrPoint += value, 0, ATTR_POINT);

		GameHelper.SetLocalization(Text_LastAttrPoint, "属性分配点数提示", LastAttrPoint);
	}
	#endregion

	#region 技能页
	/// <summary>
	/// A positive value spends points and a negative value refunds them; the result is clamped to
	/// 0..SKILL_POINT before the squares and the detail pane are redrawn.
	/// </summary>
	public void ChangeSkillValue(int value, UISkillValueElement skillElement)
	{
		LastSkillPoint = Mathf.Clamp(LastSkillPoint - value, 0, SKILL_POINT);
		_FreshLastSkillPoint(LastSkillPoint);
		_FreshCurrentSkill(skillElement);
	}

	/// <summary>
	/// Ignored while the panel is closed.
	/// </summary>
	public void SetCurrentSkill(UISkillValueElement skillValueElement)
	{
		if (!IsOpen) return;
		ActiveSkillElementSelect(skillValueElement);
		_FreshCurrentSkill(skillValueElement);
	}

	/// <summary>
	/// Rebuilds the detail pane for one skill: one rectangle per square of the skill, labelled 10,
	/// 20, 30 and so on. Clicking a rectangle asks the skill element to set that index and plays
	/// the fail sound if it refuses. A null element hides the pane and blanks its text.
	/// </summary>
	public void _FreshCurrentSkill(UISkillValueElement skillElement = null)
	{
		GlobalSkillData skillGlobal= new GlobalSkillData();
		SkillPoints.ForEach(o =>
		{
			Pool_CurrentSkill.Recycle(o.transform);
		});
		SkillPoints.Clear();
		Trans_AddSkillRight.gameObject.SetActive(skillElement != null);
		if (skillElement != null)
		{
			for (var i = 0; i < skillElement.SquareList.Count; i++)
			{
				var element = Pool_CurrentSkill.Alloc<UIRectangleElement>();
				element.Fresh(skillElement.SquareList[i], (i + 1) * 10);
				element.Button_Clcik.onClick.RemoveAllListeners();
				element.Button_Clcik.onClick.AddListener(() =>
				{
					if (skillElement != null)
					{
						if (!skillElement.AddSubSkillValue(element.Index, false))
						{
							AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail);
							return;
						}
						AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
					}
				});
				SkillPoints.Add(element);	
			}
			skillGlobal =  Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.
				Find(o => o.Id == (int)skillElement.Skill.SkillType);
			GameHelper.SetLocalization(Text_SkillName, skillGlobal.Name);
			GameHelper.SetLocalization(Text_SkillDes, skillGlobal.Des);
			var isGoodAt = skillElement.IsGoodAt;
			// The image indexes are tens: a current value of 40 shows image 4 and a maximum of 70
			// shows image 7; the good-at or the normal frame is shown, never both.
			var currentIdx = skillElement.CurrentValue / 10;
			ImageSwitch_MaxSkill.SetImage(skillElement.MaxValue / 10);
			Trans_GoodAt.gameObject.SetActive(isGoodAt);
			Trans_Normal.gameObject.SetActive(!isGoodAt);
			ImageSwitch_GoodAtSkill.SetImage(currentIdx);
			ImageSwitch_NormalSkill.SetImage(currentIdx);
		}
		else
		{
			GameHelper.SetLocalization(Text_SkillName,"");
			GameHelper.SetLocalization(Text_SkillDes,"");

		}
	}
	public void AddCoverValue(int value)
	{
		_coverValue += value;
	}
	/// <summary>
	/// Draws the budget squares (14 for a new role, _coverValue / 10 in cover mode) with image 1,
	/// then marks the first point / 10 of them with image 4. For example, 60 points left marks 6 of
	/// 14. The point count must not exceed the squares drawn.
	/// </summary>
	private void _FreshLastSkillPoint(int point)
	{
		LastSkillList.ForEach(o =>
		{
			Pool_LastSkill.Recycle(o.transform);
		});
		LastSkillList.Clear();
		var count = 0;
		if(!_isCover){
			count = 14;
		}
		else{
			count = _coverValue / 10;
		}
		for (var i = 0; i < count; i++)
		{
			var square = Pool_LastSkill.Alloc<UISquareElement>();
			square.SetImage(1);
			LastSkillList.Add(square);
		}
		for (var i = 0; i < point / 10; i++)
		{
			LastSkillList[i].SetImage(4);
		}
	}
	#endregion
	
	#region 帧运算
	
	/// <summary>
	/// Used by the roll button and on entering the information page; each roll also plays the click
	/// sound.
	/// </summary>
	public void FreshLuck()
	{
		_PlayClickSound();
		CurrentLuckPoint = GetSingleNumner();
		Text_Luck.text = ":" + CurrentLuckPoint.ToString();
	}
	#endregion
   
	public void SetButtonText(string str)
	{
		GameHelper.SetLocalization(Text_Continue, str);
	}

	/// <summary>
	/// Resets the trait picks and the button label and prepares CreateRoleData. LastAttrPoint must
	/// be set to the full budget before _InitAttrPage subtracts the default allocations.
	/// </summary>
	public void Init(RoleLibraryData data)
	{
		TraitDataList = new List<TraitData>();
		SetButtonText("继续");
		if (data != null) CreateRoleData = GameHelper.Clone(data.BaseData);
		else
		{
			CreateRoleData = new HeroRoleData();
			CreateRoleData.ConfigData = new CharacterData(); 
		}
		LastAttrPoint = ATTR_POINT;
		_InitAttrPage();
		_InitInformationPage();
	}

	/// <summary>
	/// Does nothing if the panel is already open.
	/// </summary>
	public void Open(bool activeLib = true, RoleLibraryData data = null)
	{
		if (IsOpen) return;
		EndingDataList = new List<ModuleEndingData>();
		_moduleList = new List<StoryModuleData>();
		_moduleList = HallWorld.Instance.GetEndingModuleList();
		if (_moduleList != null && _moduleList.Count > 0)
		{
			// Walks backwards so removing a prefab module does not skip the next entry.
			for (int i = _moduleList.Count - 1; i >= 0; i--)
			{
				var module = _moduleList[i];
				if(module!=null && module.IsPrefab) _moduleList.Remove(module);
			}
		}
		_isCover = data != null;
		_coverLibData = data;
		// Zeroing this lets the first FreshSkillPage of this session capture the covered role's
		// skill total.
		_coverValue = 0;
		//管理打开的窗口
		IsOpen = true;
		IsAddingInitTrait = false;
		ActiveTransSkill(false);
		ActiveTransInformation(false);
		ActiveTransModuleEnding(false);
		ActiveTransAttr(true);
		Init(data);
		_ClearRoleModel();
		AudioManager.Instance.SetBgmFadeInOut(Bgm);
		PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
		_SetCurState(ECreateCharacterState.Attr);
		Anim_Content.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the skill, attribute and ending pages, deregisters from the UI root and the input
	/// listener, and marks the panel closed.
	/// </summary>
	public void Close()
	{
		ActiveTransSkill(false);
		ActiveTransAttr(false);
		ActiveTransModuleEnding(false);
		PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
		UnRegister();
		IsOpen = false;
		Anim_Content.gameObject.SetActive(false);
	}

	/// <summary>
	/// Toggles one ending. Another ending of the same module is dropped first, so a module has at
	/// most one chosen ending. The same ending chosen again is removed and its element shows
	/// not-inherited; otherwise the ending is added and the element shows its name. The ending
	/// panel's button text is then updated.
	/// </summary>
	public void AddReduceEnding(ModuleEndingData data)
	{
		if(data == null) return;
		var result = EndingDataList.Find(o => o != null && o.ModuleKey==data.ModuleKey && o.NameKeyData != null && data.NameKeyData != null && o.NameKeyData.InputText != data.NameKeyData.InputText);
		if (result != null) EndingDataList.Remove(result);
		var question = EndingELementList.Find(o => o.CurModuleData != null && o.CurModuleData.Key == data.ModuleKey);
		var check = EndingDataList.Find(o =>o != null && o.ModuleKey == data.ModuleKey && o.NameKeyData != null && data.NameKeyData != null && o.NameKeyData.InputText == data.NameKeyData.InputText);
		if (check != null)
		{
			EndingDataList.Remove(check);
			if (question != null)
			{
				question.SetState(new LocalizationGlobalKeyData(){TarKey = "未继承",InputText = "未继承"}, false);
			}
		}
		else
		{
			EndingDataList.Add(data);
			if (question != null)
			{
				if (data.NameKeyData != null && !string.IsNullOrEmpty(data.NameKeyData.InputText))
				{
					question.SetState(data.NameKeyData, true);
				}
			}
		}
		var str = "继承结局";
		if (EndingCheck(data)) str = "取消继承";
		UIModuleEndingPanel.Instance.SetEnterText(str);
	}

	/// <summary>
	/// Matches by module key and the name's input text; returns false while the panel is closed.
	/// </summary>
	public bool EndingCheck(ModuleEndingData data)
	{
		if(!IsOpen) return false;
		return EndingDataList.Find(o => data!=null && o.ModuleKey == data.ModuleKey && o.NameKeyData != null && data.NameKeyData != null && o.NameKeyData.InputText == data.NameKeyData.InputText) != null;
	}
	public void OnKeyDownEscape()
	{
		OnReturnClick();
	}
	
	/// <summary>
	/// Resumes the current room's music if it has one, closes this panel and opens the library
	/// panel.
	/// </summary>
	public void BackToWorld()
	{
		if(BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.
			Config.Auido!=null){BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido.PlayBgm();}
		Close();
		UILibraryPanel.Instance.Open();
	}
	/// <summary>
	/// Recycles the trait selectors and removes the career buttons and role cards from the input
	/// listener.
	/// </summary>
	public void UnRegister()
	{
		_ClearTraitOptionElements();
		ProfessionList.ForEach(o => InputListenerManager.UnSelectRegisterAdjustPlatform(o.LimitedButton_Click.gameObject));
		RoleCardList.ForEach(o => InputListenerManager.UnSelectRegisterAdjustPlatform(o.Button_Click.gameObject)); 
	}

	#region 选中回调

	public void RestSkill(bool active){
		if(_IsSetSkill == active) return;
		_IsSetSkill = active;
	}

	/// <summary>
	/// Attributes and careers share one focus: highlighting an attribute clears every career frame,
	/// and ActiveProElementSelect does the reverse.
	/// </summary>
	public void ActiveAttrElementSelect(UIAttrPointDistributElement attrElement = null)
	{
		for (var i = 0; i < AttrList.Count; i++)
		{
			if (attrElement != AttrList[i])
			{
				AttrList[i].ActiveFrame(false);
			}
			else
			{
				AttrList[i].ActiveFrame(true);
			}
		}
		for (var i = 0; i < ProfessionList.Count; i++)
		{
			ProfessionList[i].ActiveFrame(false);
		}
	}

	public void ActiveProElementSelect(UIProfessionButtonElement proElement = null)
	{
		for (int i = 0; i < ProfessionList.Count; i++)
		{
			var career = ProfessionList[i];
			if (career != proElement)
				career.ActiveFrame(false);
			else
				career.ActiveFrame(true);
		}
		for (var i = 0; i < AttrList.Count; i++)
		{
			AttrList[i].ActiveFrame(false);
		}
	}

	/// <summary>
	/// Highlights one skill element across all classes; passing null clears every highlight.
	/// </summary>
	public void ActiveSkillElementSelect(UISkillValueElement skillElement = null)
	{
		for (var i = 0; i < SkillClassList.Count; i++)
		{
			SkillClassList[i].SkillList.ForEach(o =>
			{
				if (o != skillElement)
				{
					o.ActiveFrame(false);
				}
				else
				{
					o.ActiveFrame(true);
				}
			});
		}
	}

	/// <summary>
	/// Only the given selector shows its frame and option switch; all selector lists are checked
	/// together.
	/// </summary>
	public void ActiveTraitElementSelect(UISpecialityElement traitElement)
	{
		var elementList = new List<UISpecialityElement>();
		elementList.AddRange(SingleTraitElements);
		elementList.AddRange(ExpTraitElements);
		elementList.AddRange(InheritTraitElements);
		for (var i = 0; i < elementList.Count; i++)
		{
			var element = elementList[i];
			var isSelected = element == traitElement;
			element.ActiveFrame(isSelected);
			element.ActiveOptSwitch(isSelected);
		}
	}

	/// <summary>
	/// Highlights the selector and shows the details of its current pick.
	/// </summary>
	public void SelectTraitElement(UISpecialityElement traitElement)
	{
		ActiveTraitElementSelect(traitElement);
		FreshCurTraitInfo(traitElement.CurTrait);
	}

	public void ActiveRoleModelElement(UIChooseRoleModelElement roleElement)
	{
		for (int i = 0; i < RoleCardList.Count; i++)
		{
			var career = RoleCardList[i];
			if (career != roleElement)
				career.ActiveFrame(false);
			else
				career.ActiveFrame(true);
		}
	}

	public void ActiveSkillClassElementFrame(UISkillClassElement classElement)
	{
		for (int i = 0; i < SkillClassList.Count; i++)
		{
			var element = SkillClassList[i];
			if (element != classElement)
				element.ActiveFrame(false);
			else
				element.ActiveFrame(true);
		}
	}

	public void ActiveEndingELementFrame(UIModuleInheritElement element)
	{
		for (var i = 0; i < EndingELementList.Count; i++)
		{
			var endingElement = EndingELementList[i];
			endingElement.ActiveFrame(endingElement == element);
		}
	}

	public void ActiveNameButtonFrame(bool active)
	{
		Image_NameButtonFrame.gameObject.SetActive(active);
	}

	public void ActiveLuckButtonFrame(bool active)
	{
		Image_LuckButtonFrame.gameObject.SetActive(active);
	}

	/// <summary>
	/// Shows the frame on the attribute column and hides it on the career column; SelectCareer does
	/// the opposite.
	/// </summary>
	public void SelectAttr()
	{
		Trans_AttrFrame.gameObject.SetActive(true);
		Trans_ProFrame.gameObject.SetActive(false);
	}

	public void SelectCareer()
	{
		Trans_AttrFrame.gameObject.SetActive(false);
		Trans_ProFrame.gameObject.SetActive(true);
	}
	#endregion

	#region 名字操作

	/// <summary>
	/// Opens the text input with the current name and SetRoleName as the callback.
	/// </summary>
	public async void OnNameButtonClick()
	{
		await UIInputNumPanel.Instance.Open("输入角色名字",Text_RoleName.text, SetRoleName, false,true);
	}

	/// <summary>
	/// The prompt shows only while the name is empty; the name button is selected again afterwards.
	/// </summary>
	public void SetRoleName(string name)
	{
		Trans_NameInputTip.gameObject.SetActive(string.IsNullOrEmpty(name));
		Text_RoleName.text = name;
		Button_Name.Select();
	}


	/// <summary>
	/// The trait frame and the role info frame are never shown together.
	/// </summary>
	public void ActiveTraitFrame(bool active)
	{
		Image_TraitFrame.gameObject.SetActive(active);
		Image_RoleInfoFrame.gameObject.SetActive(!active);
	}
	#endregion

	#region 组件绑定

	/// <summary>
	/// Binds every reference by a fixed child path, so a renamed or moved child in the prefab makes
	/// Find return null and GetComponent throw; base.Awake runs after all bindings.
	/// </summary>
	protected override void Awake()
	{
		var root = gameObject.transform;
		Pool_AttrPointDistribut = root.Find("Pool_AttrPointDistribut").GetComponent<FastPrefabPool>();
		Pool_Professions = root.Find("Pool_Professions").GetComponent<FastPrefabPool>();
		Pool_SkillClass = root.Find("Pool_SkillClass").GetComponent<FastPrefabPool>();
		Pool_LastSkill = root.Find("Pool_LastSkill").GetComponent<FastPrefabPool>();
		Pool_CurrentSkill = root.Find("Pool_CurrentSkill").GetComponent<FastPrefabPool>();
		Pool_SelectRole = root.Find("Pool_SelectRole").GetComponent<FastPrefabPool>();
		Pool_TraitOnly = root.Find("Pool_TraitOnly").GetComponent<FastPrefabPool>();
		Pool_TraitExp = root.Find("Pool_TraitExp").GetComponent<FastPrefabPool>();
		Pool_TraitInherit = root.Find("Pool_TraitInherit").GetComponent<FastPrefabPool>();
		Pool_TraitInfo = root.Find("Pool_TraitInfo").GetComponent<FastPrefabPool>();
		Pool_ModuleEnding = root.Find("Pool_ModuleEnding").GetComponent<FastPrefabPool>();
		Anim_Content = root.Find("Anim_Content").GetComponent<Animator>();
		Trans_SubContent = root.Find("Anim_Content/Trans_SubContent").GetComponent<Transform>();
		Trans_SetAttr = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr").GetComponent<Transform>();
		Trans_AttrContent = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Left/Trans_AttrContent").GetComponent<Transform>();
		Text_LastAttrPoint = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Left/Text_LastAttrPoint").GetComponent<Text>();
		Trans_AttrFrame = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Left/Trans_AttrFrame").GetComponent<Transform>();
		Text_CareerName = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareerInformation/Top/CareerName/Text_CareerName").GetComponent<Text>();
		Text_CareerDes = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareerInformation/Top/Scroll View/Viewport/Content/Text_CareerDes").GetComponent<Text>();
		Text_SkillGoodAt = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareerInformation/Bottom/Scroll View/Viewport/Content/Text_SkillGoodAt").GetComponent<Text>();
		ScrollView_Career = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareeChoose/ScrollView_Career").GetComponent<ScrollRect>();
		Trans_ProContent = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareeChoose/ScrollView_Career/Viewport/Trans_ProContent").GetComponent<Transform>();
		Trans_CareerArrow = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/CareeChoose/Trans_CareerArrow").GetComponent<Transform>();
		Trans_ProFrame = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Right/Trans_ProFrame").GetComponent<Transform>();
		Trans_AttrCareTip = root.Find("Anim_Content/Trans_SubContent/Trans_SetAttr/Trans_AttrCareTip").GetComponent<Transform>();
		Trans_AddSkills = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills").GetComponent<Transform>();
		Trans_AddSkillRight = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight").GetComponent<Transform>();
		Text_SkillName = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/Text_SkillName").GetComponent<Text>();
		Trans_SkillValue = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue").GetComponent<Transform>();
		ImageSwitch_MaxSkill = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue/ImageSwitch_MaxSkill").GetComponent<UIImageSwitch>();
		Trans_GoodAt = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue/Trans_GoodAt").GetComponent<Transform>();
		ImageSwitch_GoodAtSkill = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue/Trans_GoodAt/ImageSwitch_GoodAtSkill").GetComponent<UIImageSwitch>();
		Trans_Normal = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue/Trans_Normal").GetComponent<Transform>();
		ImageSwitch_NormalSkill = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Top/SkillPoint/Trans_SkillValue/Trans_Normal/ImageSwitch_NormalSkill").GetComponent<UIImageSwitch>();
		Text_SkillDes = root.Find("Anim_Content/Trans_SubContent/Trans_AddSkills/Trans_AddSkillRight/Bottom/Scroll View/Viewport/Content/Text_SkillDes").GetComponent<Text>();
		Trans_Information = root.Find("Anim_Content/Trans_SubContent/Trans_Information").GetComponent<Transform>();
		Image_TraitFrame = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Left/Image_TraitFrame").GetComponent<Image>();
		Trans_InfoLeft = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Left/Trans_InfoLeft").GetComponent<Transform>();
		Trans_InfoRight = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight").GetComponent<Transform>();
		Image_RoleInfoFrame = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/Image_RoleInfoFrame").GetComponent<Image>();
		Button_Name = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Name").GetComponent<Button>();
		Trans_NameInputTip = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Name/Trans_NameInputTip").GetComponent<Transform>();
		Text_RoleName = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Name/Text_RoleName").GetComponent<Text>();
		Image_NameButtonFrame = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Name/Image_NameButtonFrame").GetComponent<Image>();
		Trans_RoleModel = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Trans_RoleModel").GetComponent<Transform>();
		Text_Luck = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/LuckValue/Text_Luck").GetComponent<Text>();
		Button_Roll = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Roll").GetComponent<Button>();
		Image_LuckButtonFrame = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/top/Button_Roll/Image_LuckButtonFrame").GetComponent<Image>();
		ScrollView_RoleModel = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoRight/bottom/ScrollView_RoleModel").GetComponent<ScrollRect>();
		Trans_InfoCareTip = root.Find("Anim_Content/Trans_SubContent/Trans_Information/Trans_InfoCareTip").GetComponent<Transform>();
		Trans_ModuleExp = root.Find("Anim_Content/Trans_SubContent/Trans_ModuleExp").GetComponent<Transform>();
		ScrollView_ModuleInherit = root.Find("Anim_Content/Trans_SubContent/Trans_ModuleExp/BG/ScrollView_ModuleInherit").GetComponent<ScrollRect>();
		Button_Continue = root.Find("Anim_Content/Button_Continue").GetComponent<Button>();
		Text_Continue = root.Find("Anim_Content/Button_Continue/Text_Continue").GetComponent<Text>();
		Button_Close = root.Find("Anim_Content/Button_Close").GetComponent<Button>();
		Image_Esc = root.Find("Anim_Content/Button_Close/Image_Esc").GetComponent<Image>();
		base.Awake();
	}
	#endregion
}
