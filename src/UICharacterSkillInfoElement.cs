/*
 * Draws one skill row in the character skill panel: the skill name, a coloured
 * success-rate/maximum text, and a row of pooled squares. The row has one square per ten points of
 * the rate, then one per ten points still below the maximum. Pointer and selection events go to
 * callbacks that the owner registers through SetPointerEventCallBack. Fresh always recycles the
 * previous squares through Reset before building new ones, so a pooled row can be refreshed
 * repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MOD;

/// <summary>
/// 角色信息技能面板中的各技能条目
/// </summary>
public class UICharacterSkillInfoElement : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector: colorBlue marks the name of a good-at skill, colorWhiteTitle is the
    /// plain text colour, and the value colours mark raised or lowered numbers.
    /// </summary>
    public Color colorBlue;
    public Color colorWhiteTitle;
    public Color ValuePositiveColor;
    public Color ValueNegativeColor;
    /// <summary>
    /// Owner callbacks; any of them may be null, and the matching method then does nothing.
    /// </summary>
    private UnityAction<UICharacterSkillInfoElement> _onPointerEnter = null;
    private UnityAction<UICharacterSkillInfoElement> _onPointerExit = null;
    private UnityAction<UICharacterSkillInfoElement> _onSelected = null;
    private UnityAction<UICharacterSkillInfoElement> _deSelected = null;

    /// <summary>
    /// Squares taken from Pool_Square by Fresh; Reset returns them all.
    /// </summary>
    public List<UICharacterSkillInfoSquareElement> _cacheElements = new List<UICharacterSkillInfoSquareElement>();

    public RoleSkill RoleSkill;

    public FastPrefabPool Pool_Square;
    public Image Image_Frame;
    public Transform Trans_Root;
    public Button Button_Select;
    public Transform Trans_SkillPointIcon;
    public Image Image_BG;
    public Transform Trans_SkillPointNum;
    public Text Text_Name;
    public Image Image_01;
    public Text Text_Num;

    /// <summary>
    /// 设置鼠标事件回调
    /// </summary>
    public void SetPointerEventCallBack(UnityAction<UICharacterSkillInfoElement> enterCallback, UnityAction<UICharacterSkillInfoElement> exitCallback,UnityAction<UICharacterSkillInfoElement> onSelected,UnityAction<UICharacterSkillInfoElement> deSelected)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
        _onSelected = onSelected;
        _deSelected = deSelected;
    }

    /// <summary>
    /// 指针进入时
    /// </summary>
    public void OnPointerEnter()
    {
        _onPointerEnter?.Invoke(this);
    }

    /// <summary>
    /// 指针离开时
    /// </summary>
    public void OnPointerExit()
    {
        _onPointerExit?.Invoke(this);
    }

    public void OnSelected()
    {
        _onSelected?.Invoke(this);
    }

    public void DeSelected()
    {
        _deSelected?.Invoke(this);
    }

    /// <summary>
    /// Gets the final base value, the change details and the success rate for the skill from
    /// BattleHelper, then builds the text and the squares from them.
    /// </summary>
    public void Fresh(Game.BattleRole CurRole, RoleSkill skill, bool isGoodAt,LocalizationKeyData name)
    {
        ActiveFrame(false);
        Reset();
        this.RoleSkill = skill;
        VariableData<int> basevalue = new VariableData<int>();
        DiceVariableData modEffect = new DiceVariableData();
        string lvStr = string.Empty;
        string variableStr = string.Empty;
        basevalue = this.RoleSkill.SkillValue;
        modEffect = this.RoleSkill.SkillValue;
        //技能数值
        int skillNum = 0;
        //技能变化详细
        List<CheckDetailData> skillDetailData = new List<CheckDetailData>();
        CheckDetailAdditionalData additionalData = new CheckDetailAdditionalData();
        
        int finalAttrBaseValue = BattleHelper.GetFinalCheckDetailBaseValue(CurRole, EDiceValueType.Attr, (int)this.RoleSkill.SkillType, basevalue, 0, 1.0f);
        skillDetailData = BattleHelper.GetValueChangeDetailList(CurRole, basevalue, additionalData, finalAttrBaseValue);
        float successRate = BattleHelper.GetCheckDetailSuccessRate(CurRole, EDiceValueType.Attr, (int)this.RoleSkill.SkillType, basevalue, finalAttrBaseValue, skillDetailData, null);
        // With the invariant culture, P0 prints a rate of 0.65 as 65 %; removing the sign and
        // trimming leaves 65, which is parsed into skillNum.
        string successRateStr = string.Format(CultureInfo.InvariantCulture, "{0:P0}", successRate).Replace("%", "").Trim();
        if (int.TryParse(successRateStr.TrimEnd('%'), NumberStyles.Integer, CultureInfo.InvariantCulture, out skillNum))
        {
            Color colorMain = Color.white;
            Color colorGreen = ValuePositiveColor;
            Color colorRed = ValueNegativeColor;
            var colorMainStr = ColorUtility.ToHtmlStringRGB(colorMain);
            var colorGreenStr = ColorUtility.ToHtmlStringRGB(colorGreen);
            var colorRedStr = ColorUtility.ToHtmlStringRGB(colorRed);

            // The parsed rate above the final base value is coloured green and below it red; an
            // equal rate is left uncoloured.
            int def = (int)(skillNum - finalAttrBaseValue);
            // Compares MaxValue with the raw _maxValue to see whether the maximum was changed; the
            // shown maximum is coloured the same way.
            int maxDef = (int)(basevalue.MaxValue - (float)basevalue._maxValue);

            if (def != 0)
            {
                if (def > 0)
                {
                    lvStr = "<color=#" + colorGreenStr + ">" + successRateStr + "</color>";
                }
                else
                {
                    lvStr = "<color=#" + colorRedStr + ">" + successRateStr + "</color>";
                }
            }
            else
            {
                lvStr = successRateStr;
            }
            if (maxDef != 0)
            {
                if (maxDef > 0)
                {
                    variableStr = "<color=#" + colorGreenStr + ">" + basevalue.MaxValue.ToString() + "</color>";
                }
                else
                {
                    variableStr = "<color=#" + colorRedStr + ">" + basevalue.MaxValue.ToString() + "</color>";
                }
            }
            else
            {
                variableStr = basevalue.MaxValue.ToString();
            }
        }
        else
        {
            // On parse failure lvStr and variableStr stay empty, so Text_Num shows only the slash
            // and skillNum stays 0.
            GameHelper.MyDebug("角色信息int转换UICharacterBaseInfoPanel解析失败，处理错误情况");
        }

        GameHelper.SetLocalization(Text_Name, name);
        Text_Num.text = lvStr + "/" + variableStr;

        // Integer division by ten. Example: rate 65 and MaxValue 80 give 6 filled squares and 8 -
        // 6 = 2 unlearned; a negative count draws nothing.
        int skillLevel = skillNum / 10;
        int unlearnedNum = basevalue.MaxValue / 10 - skillNum / 10;

        #region 擅长与否的元素处理
        // Good-at skills get Pro squares and a colorBlue name, others get Normal squares and the
        // title colour; unlearned squares are the same in both cases.
        if (isGoodAt)
        {
            Text_Name.color = colorBlue;
            Text_Num.color = colorWhiteTitle;
            for (int i = 0; i < skillLevel; i++)
            {
                var go = Pool_Square.Alloc<UICharacterSkillInfoSquareElement>();
                go.FreshView(EUICharacterSkillInfoSquareElementShowType.Pro);
                _cacheElements.Add(go);
            }
            for (int i = 0; i < unlearnedNum; i++)
            {
                var go = Pool_Square.Alloc<UICharacterSkillInfoSquareElement>();
                go.FreshView(EUICharacterSkillInfoSquareElementShowType.Unlearned);
                _cacheElements.Add(go);
            }
        }
        else
        {
            Text_Name.color = colorWhiteTitle;
            Text_Num.color = colorWhiteTitle;
            for (int i = 0; i < skillLevel; i++)
            {
                var go = Pool_Square.Alloc<UICharacterSkillInfoSquareElement>();
                go.FreshView(EUICharacterSkillInfoSquareElementShowType.Normal);
                _cacheElements.Add(go);
            }
            for (int i = 0; i < unlearnedNum; i++)
            {
                var go = Pool_Square.Alloc<UICharacterSkillInfoSquareElement>();
                go.FreshView(EUICharacterSkillInfoSquareElementShowType.Unlearned);
                _cacheElements.Add(go);
            }
        }
        #endregion
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Returns every square to the pool and drops the skill reference; Fresh calls it before
    /// rebuilding.
    /// </summary>
    public void Reset()
    {
        ActiveFrame(false);
        RoleSkill = null;
        for (int i = 0; i < _cacheElements.Count; i++)
        {
            Pool_Square.Recycle(_cacheElements[i].transform);
        }
        _cacheElements.Clear();
    }

    public void Awake()
    {
        // Fields are bound by hierarchy path, so the prefab must contain every path below.
        Pool_Square = gameObject.transform.Find("Pool_Square").GetComponent<FastPrefabPool>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Trans_Root = gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Button_Select = gameObject.transform.Find("Trans_Root/Button_Select").GetComponent<Button>();
        Trans_SkillPointIcon = gameObject.transform.Find("Trans_Root/Trans_SkillPointIcon").GetComponent<Transform>();
        Image_BG = gameObject.transform.Find("Trans_Root/Trans_SkillPointIcon/Image_BG").GetComponent<Image>();
        Trans_SkillPointNum = gameObject.transform.Find("Trans_Root/Trans_SkillPointNum").GetComponent<Transform>();
        Text_Name = gameObject.transform.Find("Trans_Root/Trans_SkillPointNum/GameObject/Text_Name").GetComponent<Text>();
        Image_01 = gameObject.transform.Find("Trans_Root/Trans_SkillPointNum/GameObject/Image/Image_01").GetComponent<Image>();
        Text_Num = gameObject.transform.Find("Trans_Root/Trans_SkillPointNum/GameObject/Text_Num").GetComponent<Text>();
    }
}
