/*
 * Shows a breakdown panel for one of a role's checked values (an attribute, a skill or an extra
 * attribute): its name, base value and maximum at the top, then pooled rows listing the modifiers,
 * then a success rate and current maximum at the bottom. Open stores the role, value kind, check
 * id, extra data and display flags, places the scroll view at the left or right anchor, and awaits
 * ShowCheckDetailElements. That method reads the values from role.Data, asks BattleHelper for the
 * modifier lists, and allocates rows and separator lines from two pools. Close and Reset send
 * every allocated row and line back to its pool and clear the stored state. Awake binds the UI
 * references by hierarchy path, and two plain data classes follow the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using MOD;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton panel whose rows come from pools and must go back through _ClearElements, which both
/// Close and Reset reach.
/// </summary>
[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterNumDetailPanel/UICharacterNumDetailPanel", false)]
[AsyncLoadEnable(false)]
public class UICharacterNumDetailPanel : PrefabSingleton<UICharacterNumDetailPanel>
{
	protected override void Initialize() { }

	/// <summary>
	/// Resetting on teardown returns any rows still shown to their pools.
	/// </summary>
	protected override void Uninitialize()
	{
		this.Reset();
	}

	/// <summary>
	/// Invalid input returns before any state changes, so a panel already on screen stays as it
	/// was. Otherwise Reset clears rows left by an earlier Open first, so opening twice does not
	/// stack rows.
	/// </summary>
	public async Task Open(global::Game.BattleRole role, EDiceValueType valueType, int checkId, global::MOD.CheckDetailAdditionalData addData = null, bool isRightPos = false, bool showMinMax = true)
	{
		if(role == null || valueType == EDiceValueType.None)
		{
			return;
		}
		this.IsOpen = true;
		this.Reset();
		this._role = role;
		this._valueType = valueType;
		this._checkId = checkId;
		this._addData = addData;
		// Must come after Reset, because Reset puts ShowMinMax back to true.
		this.ShowMinMax = showMinMax;
		this.Trans_Content.gameObject.SetActive(true);
		// Copies the chosen anchor's localPosition onto the scroll view; it does not reparent it.
		if(isRightPos)
		{
			this.ScrollView_CheckDetail.transform.localPosition = this.Trans_RightPos.localPosition;
		}
		else
		{
			this.ScrollView_CheckDetail.transform.localPosition = this.Trans_LeftPos.localPosition;
		}
		// ShowCheckDetailElements contains no await, so this task finishes synchronously once the
		// rows are built.
		await this.ShowCheckDetailElements();
	}

	/// <summary>
	/// Does nothing when the panel is not open. Otherwise it hides the content and then recycles
	/// rows through Reset.
	/// </summary>
	public void Close()
	{
		if(!this.IsOpen)
		{
			return;
		}
		this.IsOpen = false;
		this.Trans_Content.gameObject.SetActive(false);
		this.Reset();
	}

	/// <summary>
	/// Leaves IsOpen and the content's active state alone, which lets Open call it without hiding
	/// the panel.
	/// </summary>
	public void Reset()
	{
		this._ClearElements();
		this._role = null;
		this._valueType = EDiceValueType.None;
		this._checkId = 0;
		this._addData = null;
		this.ShowMinMax = true;
	}

	/// <summary>
	/// Each detail row is reset before its transform goes back to Pool_DetailElement. Clearing both
	/// lists matters because ShowCheckDetailElements decides where separators go by checking
	/// _detailElements.Count.
	/// </summary>
	private void _ClearElements()
	{
		if (this._detailElements != null)
		{
			this._detailElements.ForEach(delegate(UICharacterNumDetailElement o)
			{
				o.Reset();
				this.Pool_DetailElement.Recycle(o.transform);
			});
			this._detailElements.Clear();
		}
		if (this._lineElements != null)
		{
			this._lineElements.ForEach(delegate(Transform o)
			{
				this.Pool_LineElement.Recycle(o);
			});
			this._lineElements.Clear();
		}
	}

	/// <summary>
	/// Appends rows to the tracking lists without clearing them first, so callers are expected to
	/// Reset beforehand, as Open does. Returns silently when no role, role data or value kind is
	/// set.
	/// </summary>
	public async Task ShowCheckDetailElements()
	{
		if(this._role == null || this._role.Data == null || this._valueType == EDiceValueType.None)
		{
			return;
		}
		// These empty defaults stay in place when a lookup below finds nothing. The panel then
		// shows the default name and whatever these empty objects report.
		VariableData<int> attrData = new VariableData<int>();
		DiceVariableData diceData = new DiceVariableData();
		LocalizationKeyData nameLocalKeyData = new LocalizationKeyData();
		switch (this._valueType)
		{
			case EDiceValueType.Attr:
			{
				// _checkId is reinterpreted as the enum for the current value kind. The same
				// number means different things in each case.
				EHeroAttribute attrType = (EHeroAttribute)this._checkId;
				if(attrType != EHeroAttribute.None && this._role.Data.Attribute != null && this._role.Data.Attribute.AttrDict != null && this._role.Data.Attribute.AttrDict.ContainsKey(attrType))
				{
					attrData = this._role.Data.Attribute.AttrDict[attrType];
					// The same dictionary entry supplies both the value data and the dice data.
					diceData = this._role.Data.Attribute.AttrDict[attrType];
					nameLocalKeyData = BattleHelper.GetLocalizationKeyData(attrType);
				}
				break;
			}
			case EDiceValueType.Skill:
			// Skill and Unite share one lookup. Find takes the first skill of that type, and when
			// none matches the defaults are kept.
			case EDiceValueType.Unite:
			{
				EExploreSkill attrType = (EExploreSkill)this._checkId;
				if(attrType != EExploreSkill.None && this._role.Data.RoleSkills != null)
				{
					RoleSkill skillData = this._role.Data.RoleSkills.Find((RoleSkill o)=>
					{
						return o.SkillType == attrType;
					});
					if(skillData != null)
					{
						attrData = skillData.SkillValue;
						diceData = skillData.SkillValue;
						nameLocalKeyData = BattleHelper.GetLocalizationKeyData(attrType);
					}
				}
				break;
			}
			case EDiceValueType.ExtraAttr:
			{
				ERoleExtraAttribute attrType = (ERoleExtraAttribute)this._checkId;
				// Only CurrentSan and Dodge supply dice data here; the other branches leave
				// diceData as the empty default. The name key is set after every branch, including
				// the fallback.
				if(attrType == ERoleExtraAttribute.CurrentHp)
				{
					attrData = this._role.Data.Hp;
				}
				else if(attrType == ERoleExtraAttribute.CurrentMp)
				{
					attrData = this._role.Data.Mp;
				}
				else if(attrType == ERoleExtraAttribute.CurrentSan)
				{
					attrData = this._role.Data.San;
					diceData = this._role.Data.CurrentSanExDice;
				}
				else if(attrType == ERoleExtraAttribute.Dodge)
				{
					attrData = this._role.Data.ExtraDodgeValue;
					diceData = this._role.Data.DodgeExDice;
				}
				else if(attrType == ERoleExtraAttribute.Armor)
				{
					attrData = this._role.Data.Armor;
				}
				else if(attrType == ERoleExtraAttribute.Luck)
				{
					attrData = this._role.Data.Luck;
				}
				else
				{
					// The fallback copies the computed value into the fresh VariableData through
					// Assign instead of pointing at role data.
					attrData.Assign(this._role.Data.GetRoleExtraAttrValue(attrType));
				}
				nameLocalKeyData = BattleHelper.GetLocalizationKeyData(attrType);
				break;
			}
		}

		// This base value fills the top-left texts. Later it is compared with the shown success
		// rate to color the bottom-left text.
		int checkBaseValue = BattleHelper.GetFinalCheckDetailBaseValue(this._role, this._valueType, this._checkId, attrData);
		this.Text_TopName.text = nameLocalKeyData.GetValue();
		// Each number goes into both a _BG text and its child text, so the two layers always show
		// the same string.
		this.Text_TopLeftValue_BG.text = checkBaseValue.ToString();
		this.Text_TopLeftValue.text = checkBaseValue.ToString();
		if(ShowMinMax)
		{
            // The top uses the _maxValue field while the bottom uses the MaxValue property. The
            // difference between the two sets the bottom-right color.
            this.Text_TopRightValue_BG.text = attrData._maxValue.ToString();
            this.Text_TopRightValue.text = attrData._maxValue.ToString();
        }
		else
		{
            this.Text_TopRightValue_BG.text = "???";
            this.Text_TopRightValue.text = "???";
        }
		
		// isReduceDice is true only for ExtraAttr with check id 118, and it is passed to the
		// value-change list.
		bool isReduceDice = this._valueType == EDiceValueType.ExtraAttr && this._checkId == 118;
		List<CheckDetailData> attrChangelist = BattleHelper.GetValueChangeDetailList(this._role, attrData, this._addData, checkBaseValue, isReduceDice);

		List<CheckDetailData> trueAttrChangelist = new List<CheckDetailData>();
		List<CheckDetailData> falseAttrChangelist = new List<CheckDetailData>();
		// Entries are split by the sign of ChangeValue, so entries with a change of zero are
		// dropped from both lists.
		if (attrChangelist.Count > 0)
		{
			trueAttrChangelist = attrChangelist.Where(o=>o.ChangeValue > 0).ToList();
			falseAttrChangelist = attrChangelist.Where(o=>o.ChangeValue < 0).ToList();
		}

		List<CheckDetailData> maxValueList = BattleHelper.GetMaxSourceDetailValueDatas(this._role, attrData);
		List<CheckDetailData> maxValueTrueList = new List<CheckDetailData>();
		List<CheckDetailData> maxValueFalseList = new List<CheckDetailData>();
		if (maxValueList.Count > 0)
		{
			maxValueTrueList = maxValueList.Where(o=>o.ChangeValue > 0).ToList();
			maxValueFalseList = maxValueList.Where(o=>o.ChangeValue < 0).ToList();
		}

		// Dice changes are split four ways by the IsReduceDice flag and the sign of the change;
		// zero changes again go nowhere.
		List<CheckDetailData> diceChangelist = BattleHelper.GetDiceChangeDetailList(this._role, this._valueType, this._checkId, diceData, this._addData);
		List<CheckDetailData> falseDiceChangelist = new List<CheckDetailData>();
		List<CheckDetailData> falseDiceIncreaseList = new List<CheckDetailData>();
		List<CheckDetailData> falseDiceReduceList = new List<CheckDetailData>();
		List<CheckDetailData> trueDiceReduceList = new List<CheckDetailData>();
		falseDiceChangelist = diceChangelist.Where(o=>!o.IsReduceDice && o.ChangeValue > 0).ToList();
		falseDiceIncreaseList = diceChangelist.Where(o=>o.IsReduceDice && o.ChangeValue < 0).ToList();
		falseDiceReduceList = diceChangelist.Where(o=>!o.IsReduceDice && o.ChangeValue < 0).ToList();
		trueDiceReduceList = diceChangelist.Where(o=>o.IsReduceDice && o.ChangeValue > 0).ToList();

		// Groups are shown in a fixed order: attr gains, attr losses, max gains, max losses,
		// non-reduce dice gains, reduce dice losses, non-reduce dice losses, reduce dice gains. A
		// separator goes before each group that follows existing rows. The sixth group skips its
		// separator when the fifth had rows, and the eighth skips it when the seventh had rows.
		// Example: two attr gains and one max loss give row, row, line, row.
		if(trueAttrChangelist.Count > 0 || falseAttrChangelist.Count > 0 || falseDiceChangelist.Count > 0 || falseDiceIncreaseList.Count > 0 || falseDiceReduceList.Count > 0 || trueDiceReduceList.Count > 0 || maxValueTrueList.Count > 0 || maxValueFalseList.Count > 0)
		{
			if(trueAttrChangelist.Count > 0)
			{
				for(int i=0; i< trueAttrChangelist.Count; ++i)
				{
					CheckDetailData trueAttrData = trueAttrChangelist[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					// The last argument is false for the attr groups and true for the max groups,
					// which is how SetValueElement tells the two kinds apart.
					element.SetValueElement(trueAttrData.GetName(), trueAttrData.ChangeValue, false);
					this._detailElements.Add(element);
				}
			}
			if(falseAttrChangelist.Count > 0)
			{
				if(this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< falseAttrChangelist.Count; ++i)
				{
					CheckDetailData falseAttrData = falseAttrChangelist[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetValueElement(falseAttrData.GetName(), falseAttrData.ChangeValue, false);
					this._detailElements.Add(element);
				}
			}
			if(maxValueTrueList.Count > 0)
			{
				if(this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< maxValueTrueList.Count; ++i)
				{
					CheckDetailData trueData = maxValueTrueList[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetValueElement(trueData.GetName(), trueData.ChangeValue, true);
					this._detailElements.Add(element);
				}
			}
			if(maxValueFalseList.Count > 0)
			{
				if(this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< maxValueFalseList.Count; ++i)
				{
					CheckDetailData falseData = maxValueFalseList[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetValueElement(falseData.GetName(), falseData.ChangeValue, true);
					this._detailElements.Add(element);
				}
			}
			if(falseDiceChangelist.Count > 0)
			{
				if(this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< falseDiceChangelist.Count; ++i)
				{
					CheckDetailData diceAdd = falseDiceChangelist[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetDiceElement(diceAdd.GetName(), diceAdd.ChangeValue, diceAdd.IsReduceDice);
					this._detailElements.Add(element);
				}
			}
			if(falseDiceIncreaseList.Count > 0)
			{
				// Shares the block of the group above: a line is only added when that group was
				// empty and earlier rows exist.
				if(falseDiceChangelist.Count == 0 && this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< falseDiceIncreaseList.Count; ++i)
				{
					CheckDetailData diceReduce = falseDiceIncreaseList[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetDiceElement(diceReduce.GetName(), diceReduce.ChangeValue, diceReduce.IsReduceDice);
					this._detailElements.Add(element);
				}
			}
			if(falseDiceReduceList.Count > 0)
			{
				if(this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< falseDiceReduceList.Count; ++i)
				{
					CheckDetailData diceReduce = falseDiceReduceList[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetDiceElement(diceReduce.GetName(), diceReduce.ChangeValue, diceReduce.IsReduceDice);
					this._detailElements.Add(element);
				}
			}
			if(trueDiceReduceList.Count > 0)
			{
				// Same pairing as above, with the non-reduce losses group.
				if(falseDiceReduceList.Count == 0 && this._detailElements.Count > 0)
				{
					Transform line = this.Pool_LineElement.Alloc<Transform>(null);
					this._lineElements.Add(line);
				}
				for(int i=0; i< trueDiceReduceList.Count; ++i)
				{
					CheckDetailData diceReduce = trueDiceReduceList[i];
					UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
					element.SetDiceElement(diceReduce.GetName(), diceReduce.ChangeValue, diceReduce.IsReduceDice);
					this._detailElements.Add(element);
				}
			}
		}
		else
		{
			// With no modifiers at all, a single empty-state row is shown, so the list is never
			// blank.
			UICharacterNumDetailElement element = this.Pool_DetailElement.Alloc<UICharacterNumDetailElement>(null);
			element.SetEmptyShow();
			this._detailElements.Add(element);
		}

		this.Text_ButtomName.text = Singleton<LocalizationHandler>.Instance.GetValue("当前值:");
		float successRate = BattleHelper.GetCheckDetailSuccessRate(this._role, this._valueType, this._checkId, attrData, checkBaseValue, attrChangelist);
		// The rate is formatted as a whole percent and the percent sign is removed. Example: 0.654
		// gives "65%", which becomes "65".
		string rateValue = $"{successRate:P0}".Replace("%", "");
		if (int.TryParse(rateValue.TrimEnd('%'), out int shownRate))
		{
			// Example: a shown rate of 70 with a base value of 50 gives +20, so the text takes the
			// positive color. At 0 it is white.
			float rateChange = shownRate - checkBaseValue;
			// The difference between MaxValue and _maxValue sets the bottom-right color; when the
			// two are equal the color is white.
			float checkChange = attrData.MaxValue - attrData._maxValue;
			if (rateChange != 0)
			{
                this.Text_ButtomLeftValue.color = rateChange > 0 ? _valuePositiveColor : _valueNegativeColor;
			}
			else
			{
				this.Text_ButtomLeftValue.color = Color.white;
			}
			if (checkChange != 0)
			{
				this.Text_BottomRightValue.color = checkChange > 0 ? _valuePositiveColor : _valueNegativeColor;
			}
			else
			{
				this.Text_BottomRightValue.color = Color.white;
			}
		}
		else
		{
			// On a parse failure the colors keep whatever they were set to last. The text below is
			// still set from rateValue.
			GameHelper.MyDebug("角色信息int转换UICharacterNumDetailPanel解析失败，处理错误情况", 0);
		}

		this.Text_ButtomLeftValue_BG.text = rateValue;
		this.Text_ButtomLeftValue.text = rateValue;
		// With ShowMinMax off, the maximum is replaced by a placeholder both here and at the top.
		if(ShowMinMax)
		{
			this.Text_BottomRightValue_BG.text = attrData.MaxValue.ToString();
			this.Text_BottomRightValue.text = attrData.MaxValue.ToString();
		}
		else
		{
			this.Text_BottomRightValue_BG.text = "???";
			this.Text_BottomRightValue.text = "???";
		}
	}

	/// <summary>
	/// Public, so callers may change it, but Open overwrites it and Reset puts it back to true.
	/// </summary>
	public bool ShowMinMax = true;
	/// <summary>
	/// Tracks the rows and separators taken from the pools so _ClearElements can return them. Both
	/// lists are created here and only cleared afterwards.
	/// </summary>
	private List<UICharacterNumDetailElement> _detailElements = new List<UICharacterNumDetailElement>();
	private List<Transform> _lineElements = new List<Transform>();
	/// <summary>
	/// Set by Open only after its arguments pass validation, and cleared by Close. Reset does not
	/// touch it.
	/// </summary>
	public bool IsOpen;
	private global::Game.BattleRole _role;
	private EDiceValueType _valueType;
	/// <summary>
	/// Holds the EHeroAttribute, EExploreSkill or ERoleExtraAttribute number, depending on
	/// _valueType.
	/// </summary>
	private int _checkId;
	private CheckDetailAdditionalData _addData;
	/// <summary>
	/// Inspector-set colors for the bottom values when they differ from their reference numbers.
	/// </summary>
	[SerializeField] private Color _valuePositiveColor;
	[SerializeField] private Color _valueNegativeColor;

	public Animator Anim_Content;
	public FastPrefabPool Pool_DetailElement;
	public FastPrefabPool Pool_LineElement;
	public Transform Trans_Content;
	public ScrollRect ScrollView_CheckDetail;
	public Transform Trans_CheckDetailContent;
	public Transform Trans_CheckDetailInfoRoot;
	public Transform Trans_CheckNameAndValueRoot;
	public Text Text_TopName;
	public Text Text_TopLeftValue_BG;
	public Text Text_TopLeftValue;
	public Text Text_TopRightValue_BG;
	public Text Text_TopRightValue;
	public Transform Trans_FinalSuccessRateRoot;
	public Text Text_ButtomName;
	public Text Text_ButtomLeftValue_BG;
	public Text Text_ButtomLeftValue;
	public Text Text_BottomRightValue_BG;
	public Text Text_BottomRightValue;
	public Transform Trans_ScrollContentResponse;
	public Transform Trans_LeftPos;
	public Transform Trans_RightPos;

	/// <summary>
	/// Each reference is found by its full path under this object. A renamed or moved node makes
	/// Find return null, and the GetComponent call on it then throws. base.Awake runs last, after
	/// every reference is bound.
	/// </summary>
	protected override void Awake()
	{
		this.Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
		this.Pool_DetailElement = base.gameObject.transform.Find("Anim_Content/Pool_DetailElement").GetComponent<FastPrefabPool>();
		this.Pool_LineElement = base.gameObject.transform.Find("Anim_Content/Pool_LineElement").GetComponent<FastPrefabPool>();
		this.Trans_Content = base.gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
		this.ScrollView_CheckDetail = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail").GetComponent<ScrollRect>();
		this.Trans_CheckDetailContent = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent").GetComponent<Transform>();
		this.Trans_CheckDetailInfoRoot = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot").GetComponent<Transform>();
		this.Trans_CheckNameAndValueRoot = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot").GetComponent<Transform>();
		this.Text_TopName = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Text_TopName").GetComponent<Text>();
		this.Text_TopLeftValue_BG = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_TopLeftValue_BG").GetComponent<Text>();
		this.Text_TopLeftValue = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_TopLeftValue_BG/Text_TopLeftValue").GetComponent<Text>();
		this.Text_TopRightValue_BG = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_TopRightValue_BG").GetComponent<Text>();
		this.Text_TopRightValue = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_TopRightValue_BG/Text_TopRightValue").GetComponent<Text>();
		this.Trans_FinalSuccessRateRoot = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot").GetComponent<Transform>();
		this.Text_ButtomName = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/Text_ButtomName").GetComponent<Text>();
		this.Text_ButtomLeftValue_BG = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_ButtomLeftValue_BG").GetComponent<Text>();
		this.Text_ButtomLeftValue = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_ButtomLeftValue_BG/Text_ButtomLeftValue").GetComponent<Text>();
		this.Text_BottomRightValue_BG = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_BottomRightValue_BG").GetComponent<Text>();
		this.Text_BottomRightValue = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/ValueRoot/Text_BottomRightValue_BG/Text_BottomRightValue").GetComponent<Text>();
		this.Trans_ScrollContentResponse = base.gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Trans_ScrollContentResponse").GetComponent<Transform>();
		this.Trans_LeftPos = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_LeftPos").GetComponent<Transform>();
		this.Trans_RightPos = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_RightPos").GetComponent<Transform>();
		base.Awake();
	}
}

/// <summary>
/// Plain holder pairing an EExploreSkill with two flags and an integer; it has no behavior of its
/// own.
/// </summary>
public class CharGenSkillData
{
	public EExploreSkill Skill;
	public bool IsGoodAt;
	public bool IsAtLeast;
	public int Value;
}

/// <summary>
/// Plain holder pairing a string key with a ModuleEndingData; it has no behavior of its own.
/// </summary>
public class CharGenModuleEndingData
{
	public string ModuleKey;
	public ModuleEndingData Data;
}
