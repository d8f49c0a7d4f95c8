/*
 * Shows a dice check's breakdown for a battle role as a singleton panel: the check name, the final
 * check value, the success rate, and one pooled row per modifier, with pooled separator lines
 * between groups. Open stores the role, value type, check id and extra data, places the scroll
 * view, then has ShowCheckDetailElements look up the check's data and draw the rows. Close, Reset
 * and Uninitialize recycle every row and line back to its pool through _ClearElements and clear
 * the stored state. Awake caches the controls by hierarchy path and records the scroll view's
 * starting position, so it has to run before Open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UICheckDetailPanel/UICheckDetailPanel")] [AsyncLoadEnable(false)]
public class UICheckDetailPanel : PrefabSingleton<UICheckDetailPanel>
{
    #region 结构参数
    /// <summary>
    /// Open sets this to true before it starts drawing, and Close sets it to false; Reset leaves it
    /// unchanged.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Open sets these four fields and ShowCheckDetailElements reads them, so that method only
    /// draws between an Open and the next Reset.
    /// </summary>
    private BattleRole _role;
    private EDiceValueType _valueType = EDiceValueType.None;
    private int _checkId;
    /// <summary>
    /// Open puts the caller's object here, and the luck-attack path in ShowCheckDetailElements
    /// writes LuckAtkType into it, so the caller sees that change. It must be non-null, because
    /// ShowCheckDetailElements reads it without a check.
    /// </summary>
    private CheckDetailAdditionalData _addData;
    #endregion
    

    #region 控件
    public Animator Anim_Content;
    public FastPrefabPool Pool_DetailElement;
    public FastPrefabPool Pool_LineElement;
    public Transform Trans_Content;
    public ScrollRect ScrollView_CheckDetail;
    public Transform Trans_CheckDetailContent;
    public Transform Trans_CheckDetailInfoRoot;
    public Transform Trans_CheckNameAndValueRoot;
    public Text Text_CheckName;
    public Text Text_CheckValue_BG;
    public Text Text_CheckValue;
    public Transform Trans_FinalSuccessRateRoot;
    public Text Text_SuccessRateValue;
    public Transform Trans_ScrollContentResponse;
    public Transform Trans_LeftPos;
    #endregion

    /// <summary>
    /// Every row and separator handed out by the two pools is tracked here, so _ClearElements can
    /// return exactly those objects.
    /// </summary>
    private List<UICheckDetailElement> _detailElements = new List<UICheckDetailElement>();
    private List<Transform> _lineElements = new List<Transform>();
    /// <summary>
    /// Holds the scroll view's localPosition from the prefab, captured in Awake before Open can
    /// move it.
    /// </summary>
    private Vector3 _rightPos;

    protected override void Initialize()
    {
        
    }

    /// <summary>
    /// Recycles any rows still shown before the singleton is torn down.
    /// </summary>
    protected override void Uninitialize()
    {
        Reset();
    }

    /// <summary>
    /// Returns without changing anything if role is null or valueType is None. In that case IsOpen
    /// and any rows already on screen stay as they were.
    /// </summary>
    public async Task Open(BattleRole role, EDiceValueType valueType, int checkId, CheckDetailAdditionalData addData, bool isRightPos = false)
    {
        if (role == null || valueType == EDiceValueType.None) return;
        IsOpen = true;
        // Reset clears the stored fields, so it has to run before the new values are assigned. In
        // the other order the new state would be wiped.
        Reset();
        _role = role;
        _valueType = valueType;
        _checkId = checkId;
        _addData = addData;
        Trans_Content.gameObject.SetActive(true);
        // The left position comes from Trans_LeftPos. When isRightPos is true the scroll view goes
        // back to the localPosition it had in the prefab.
        if (!isRightPos)
        {
            ScrollView_CheckDetail.transform.localPosition = Trans_LeftPos.localPosition;
        }
        else
        {
            ScrollView_CheckDetail.transform.localPosition = _rightPos;
        }
        // ShowCheckDetailElements contains no await, so the task it returns is already complete
        // when it returns.
        await ShowCheckDetailElements();
    }
    
    /// <summary>
    /// Hides the content and recycles the rows, but leaves the scroll view wherever Open last put
    /// it.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        Trans_Content.gameObject.SetActive(false);
        Reset();
    }

    /// <summary>
    /// Public and reusable on its own: it empties the rows and state, but does not hide
    /// Trans_Content or change IsOpen.
    /// </summary>
    public void Reset()
    {
        _ClearElements();
        _role = null;
        _valueType = EDiceValueType.None;
        _checkId = 0;
        _addData = null;
    }

    /// <summary>
    /// Each detail row is reset before it goes back to its pool, so a row taken again does not
    /// carry old text. Separator lines hold no data and are recycled as plain transforms.
    /// </summary>
    private void _ClearElements()
    {
        if (_detailElements != null)
        {
            _detailElements.ForEach(o =>
            {
                o.Reset();
                Pool_DetailElement.Recycle(o.transform);
            });
            _detailElements.Clear();
        }

        if (_lineElements != null)
        {
            _lineElements.ForEach(o =>
            {
                Pool_LineElement.Recycle(o);
            });
            _lineElements.Clear();
        }
    }

    /// <summary>
    /// Works in three stages. It first resolves the check's value data, dice data and name from the
    /// value type and id. It then computes the check value and success rate through BattleHelper.
    /// Finally it sorts the modifiers into six groups and lays them out as pooled rows with
    /// separators.
    /// </summary>
    public async Task ShowCheckDetailElements()
    {
        if (_role == null || _role.Data == null || _valueType == EDiceValueType.None)
            return;
        // These defaults are passed on unchanged when a lookup fails, for example an attribute
        // missing from AttrDict or no matching skill, and in that case the name key stays empty.
        var checkValueData = new VariableData<int>();
        var checkDiceData = new DiceVariableData();
        LocalizationKeyData checkNameKeyData = new LocalizationKeyData();
        switch (_valueType)
        {
            case EDiceValueType.Attr:
                // _checkId means something different for each value type. Here it is cast to an
                // attribute; below it is cast to an explore skill or an extra attribute.
                var attrType = (EHeroAttribute)_checkId;
                if(attrType != EHeroAttribute.None && _role.Data.Attribute != null &&  _role.Data.Attribute.AttrDict != null &&
                   _role.Data.Attribute.AttrDict.ContainsKey(attrType))
                {
                    // The same dictionary entry supplies both the value data and the dice data.
                    checkValueData = _role.Data.Attribute.AttrDict[attrType];
                    checkDiceData = _role.Data.Attribute.AttrDict[attrType];
                    checkNameKeyData = BattleHelper.GetLocalizationKeyData(attrType);
                }
                break;
            case EDiceValueType.Skill:
            // Skill and Unite checks share this lookup. Find returns the first skill in RoleSkills
            // whose type matches.
            case EDiceValueType.Unite:
                var skillType =(GamePlayEvent.EExploreSkill) _checkId;
                if (skillType != GamePlayEvent.EExploreSkill.None && _role.Data.RoleSkills != null)
                {
                    var exploreSkill = _role.Data.RoleSkills.Find(o => o.SkillType == skillType);
                    if (exploreSkill != null)
                    {
                        checkValueData = exploreSkill.SkillValue;
                        checkDiceData = exploreSkill.SkillValue;
                        checkNameKeyData = BattleHelper.GetLocalizationKeyData(skillType);
                    }
                }
                break;
            case EDiceValueType.ExtraAttr:
                var extraAttrType = (ERoleExtraAttribute)_checkId;

                // Only CurrentSan and Dodge supply dice data; every other extra attribute keeps
                // the empty DiceVariableData. The named cases use the role's own fields, while the
                // final else copies a computed value into the fresh VariableData with Assign.
                if (extraAttrType == ERoleExtraAttribute.CurrentHp)
                    checkValueData = _role.Data.Hp;
                else if(extraAttrType == ERoleExtraAttribute.CurrentMp)
                    checkValueData = _role.Data.Mp;
                else if (extraAttrType == ERoleExtraAttribute.CurrentSan)
                {
                    checkValueData = _role.Data.San;
                    checkDiceData = _role.Data.CurrentSanExDice;
                }
                else if (extraAttrType == ERoleExtraAttribute.Dodge)
                {
                    checkValueData = _role.Data.ExtraDodgeValue;
                    checkDiceData = _role.Data.DodgeExDice;
                }
                else if (extraAttrType == ERoleExtraAttribute.Armor)
                    checkValueData = _role.Data.Armor;
                else if (extraAttrType == ERoleExtraAttribute.Luck)
                    checkValueData = _role.Data.Luck;
                else
                    checkValueData.Assign(_role.Data.GetRoleExtraAttrValue(extraAttrType));
                // The name key is set for every extra attribute, including the fallback case.
                checkNameKeyData = BattleHelper.GetLocalizationKeyData(extraAttrType);
                break;
        }
        
        // OverrideCheckValue and CheckRatio from _addData go into the base value, which is why
        // _addData must not be null here.
        int checkValue = BattleHelper.GetFinalCheckDetailBaseValue(_role, _valueType, _checkId, checkValueData, _addData.OverrideCheckValue , _addData.CheckRatio);
        

        // The check's localized name is put into the format slot of a localized template.
        Text_CheckName.text = 
            string.Format(Singleton<LocalizationHandler>.Instance.GetValue("使用技能提示"), checkNameKeyData.GetValue());
        // The same number goes into the background text and the text drawn over it.
        Text_CheckValue_BG.text = checkValue.ToString();
        Text_CheckValue.text = checkValue.ToString();

        // Dodge is the only extra attribute that asks the value-change list to include
        // the dodge check entry; every other check passes false.
        var hasProtectResist = _valueType == EDiceValueType.ExtraAttr && _checkId == (int)ERoleExtraAttribute.Dodge;
        var checkValueElements = BattleHelper.GetValueChangeDetailList(_role, checkValueData, _addData, checkValue, hasProtectResist);
        List<CheckDetailData> valueIncreaseElements = new List<CheckDetailData>();
        List<CheckDetailData> valueReduceElements = new List<CheckDetailData>();
        var checkDiceElements = BattleHelper.GetDiceChangeDetailList(_role, _valueType, _checkId, checkDiceData, _addData);
        List<CheckDetailData> diceIncreaseElements = new List<CheckDetailData>();
        List<CheckDetailData> diceReduceElements = new List<CheckDetailData>();
        List<CheckDetailData> diceToValueIncreaseElements = new List<CheckDetailData>();
        List<CheckDetailData> diceToValueReduceElements = new List<CheckDetailData>();

        // The first rate uses both the value modifiers and the dice modifiers.
        var successRate = BattleHelper.GetCheckDetailSuccessRate(_role, _valueType, _checkId, checkValueData, checkValue, checkValueElements, checkDiceElements);
        // With a luck attack in battle, the rate is computed again without dice modifiers, and
        // that result picks LuckAtkType, which is stored in _addData. The final rate then comes
        // from CalculateSuccessRate using BattleHeroInfo instead of _role. Both modifier lists are
        // rebuilt after that, because they read _addData, so the assignment has to come first.
        if (BattleHelper.IsInBattle && _role.UseLuckAtk)
        {
            var tempSuccessRate = BattleHelper.GetCheckDetailSuccessRate(_role, _valueType, _checkId, checkValueData, checkValue, checkValueElements,
                new List<CheckDetailData>());
            _addData.LuckAtkType = BattleHelper.GetLuckAtkResultType(tempSuccessRate);
            successRate = BattleHelper.CalculateSuccessRate(BattleHelper.BattleHeroInfo, _valueType, _checkId, _addData);
            checkValueElements = BattleHelper.GetValueChangeDetailList(_role, checkValueData, _addData, checkValue, hasProtectResist);
            checkDiceElements = BattleHelper.GetDiceChangeDetailList(_role, _valueType, _checkId, checkDiceData, _addData);
        }
        // P0 rounds to a whole percent in the current culture, so 0.756 shows as 76%.
        Text_SuccessRateValue.text = string.Format("{0:P0}", successRate);
        
        // Entries whose ChangeValue is 0 land in neither value group and are not shown.
        if (checkValueElements.Count > 0)
        {
            valueIncreaseElements = checkValueElements.Where(o => o.ChangeValue > 0).ToList();
            valueReduceElements = checkValueElements.Where(o => o.ChangeValue < 0).ToList();
        }

        // The dice modifiers split four ways by IsReduceDice and the sign of ChangeValue: not
        // reduce and positive, reduce and negative, not reduce and negative, reduce and positive.
        // Zero changes are dropped, as with the value groups.
        diceIncreaseElements = checkDiceElements.Where(o => !o.IsReduceDice && o.ChangeValue > 0).ToList();
        diceReduceElements = checkDiceElements.Where(o => o.IsReduceDice && o.ChangeValue < 0).ToList();
        diceToValueReduceElements = checkDiceElements.Where(o => !o.IsReduceDice && o.ChangeValue < 0).ToList();
        diceToValueIncreaseElements = checkDiceElements.Where(o => o.IsReduceDice && o.ChangeValue > 0).ToList();
        // Only when all six groups are empty, including the case where every change is zero, does
        // the else branch show one empty-state row.
        if (valueIncreaseElements.Count > 0 || valueReduceElements.Count > 0 ||
                         diceIncreaseElements.Count > 0 ||diceReduceElements.Count > 0 || 
                         diceToValueReduceElements.Count > 0 || diceToValueIncreaseElements.Count > 0)
        {
            if (valueIncreaseElements.Count > 0)
            {
                for (int i = 0; i < valueIncreaseElements.Count; i++)
                {
                    var data = valueIncreaseElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    cell.SetValueElement(data.GetName(), data.ChangeValue);
                    _detailElements.Add(cell);
                }
            }
            if (valueReduceElements.Count > 0)
            {
                // A separator is added only when rows already exist, so the list never starts with
                // a line.
                if (_detailElements.Count > 0)
                {
                    var lineElement = Pool_LineElement.Alloc<Transform>();
                    _lineElements.Add(lineElement);
                }
                for (int i = 0; i < valueReduceElements.Count; i++)
                {
                    var data = valueReduceElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    cell.SetValueElement(data.GetName(), data.ChangeValue);
                    _detailElements.Add(cell);
                }
            }

            if (diceIncreaseElements.Count > 0)
            {
                if (_detailElements.Count > 0)
                {
                    var lineElement = Pool_LineElement.Alloc<Transform>();
                    _lineElements.Add(lineElement);
                }
                
                for (int i = 0; i < diceIncreaseElements.Count; i++)
                {
                    var data = diceIncreaseElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    // IsReduceDice is passed through so the row can show which kind of dice change
                    // it is.
                    cell.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _detailElements.Add(cell);
                }
            }
            
            if (diceReduceElements.Count > 0)
            {
                // This group follows the group above without a line between them. It gets its own
                // separator only when that group is empty and earlier rows exist. For example, two
                // value increases, one dice increase and one dice reduction give the rows V, V,
                // line, D+, D−: four rows and one line.
                if (diceIncreaseElements.Count == 0 && _detailElements.Count > 0)
                {
                    var lineElement = Pool_LineElement.Alloc<Transform>();
                    _lineElements.Add(lineElement);
                }
                
                for (int i = 0; i < diceReduceElements.Count; i++)
                {
                    var data = diceReduceElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    cell.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _detailElements.Add(cell);
                }
            }

            if (diceToValueReduceElements.Count > 0)
            {
                // This group always gets a separator when rows are already present, which sets it
                // apart from both dice groups above.
                if (_detailElements.Count > 0)
                {
                    var lineElement = Pool_LineElement.Alloc<Transform>();
                    _lineElements.Add(lineElement);
                }
                for (int i = 0; i < diceToValueReduceElements.Count; i++)
                {
                    var data = diceToValueReduceElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    cell.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _detailElements.Add(cell);
                }
            }
            
            if (diceToValueIncreaseElements.Count > 0)
            {
                // Same pairing rule as the dice reduction group: it shares the preceding separator
                // unless the group before it is empty.
                if (diceToValueReduceElements.Count == 0 && _detailElements.Count > 0)
                {
                    var lineElement = Pool_LineElement.Alloc<Transform>();
                    _lineElements.Add(lineElement);
                }
                
                for (int i = 0; i < diceToValueIncreaseElements.Count; i++)
                {
                    var data = diceToValueIncreaseElements[i];
                    var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
                    cell.SetDiceElement(data.GetName(), data.ChangeValue, data.IsReduceDice);
                    _detailElements.Add(cell);
                }
            }
        }
        else
        {
            // Stored in _detailElements like the other rows, so _ClearElements recycles it too.
            var cell = Pool_DetailElement.Alloc<UICheckDetailElement>();
            cell.SetEmptyShow();
            _detailElements.Add(cell);
        }
    }

    /// <summary>
    /// Every control is found by its path in the prefab hierarchy. If a node is renamed or moved,
    /// Find returns null and the GetComponent call on it throws.
    /// </summary>
    protected override void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Pool_DetailElement = gameObject.transform.Find("Anim_Content/Pool_DetailElement").GetComponent<FastPrefabPool>();
        Pool_LineElement = gameObject.transform.Find("Anim_Content/Pool_LineElement").GetComponent<FastPrefabPool>();
        Trans_Content = gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        ScrollView_CheckDetail = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail").GetComponent<ScrollRect>();
        Trans_CheckDetailContent = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent").GetComponent<Transform>();
        Trans_CheckDetailInfoRoot = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot").GetComponent<Transform>();
        Trans_CheckNameAndValueRoot = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot").GetComponent<Transform>();
        Text_CheckName = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Text_CheckName").GetComponent<Text>();
        Text_CheckValue_BG = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_CheckValue_BG").GetComponent<Text>();
        Text_CheckValue = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/ValueRoot/Text_CheckValue_BG/Text_CheckValue").GetComponent<Text>();
        Trans_FinalSuccessRateRoot = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot").GetComponent<Transform>();
        Text_SuccessRateValue = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/Text_SuccessRateValue").GetComponent<Text>();
        Trans_ScrollContentResponse = gameObject.transform.Find("Anim_Content/Trans_Content/ScrollView_CheckDetail/Trans_ScrollContentResponse").GetComponent<Transform>();
        Trans_LeftPos = gameObject.transform.Find("Anim_Content/Trans_Content/Trans_LeftPos").GetComponent<Transform>();
        // This has to be read here, before any Open moves the scroll view. Open's right-position
        // case restores this value.
        _rightPos = ScrollView_CheckDetail.transform.localPosition;
        base.Awake();
    }
}
