/*
 * Decides whether a battle role meets one configured condition on its own stats. IsReach reads a
 * current value from the role's data. The source is the first selector that is not None, checked
 * in the order base attribute, skill, extra attribute. It then picks the right-hand value: the
 * fixed CompareValue, the same stat's maximum scaled by MaxValueRatio, or another of the role's
 * own stats. It passes both values to BattleHelper.CheckCompareResult. CanCompareWithMax and the
 * ShowIf expressions only decide which fields the inspector shows.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

// 选择检查
[LabelText("自身数值检测")]
public class ChooseRole_SelfValueCheck : BaseChooseRoleCheck
{
    /// <summary>
    /// 任务要求属性
    /// </summary>
    [ShowIfAttribute("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None", true)]
    // 基础属性
    [LabelText("基础属性")]
    public EHeroAttribute Attribute;

    /// <summary>
    /// 任务要求技能
    /// </summary>
    [ShowIfAttribute("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None", true)]
    // 技能
    [LabelText("技能")]
    public GamePlayEvent.EExploreSkill Skill = default;

    /// <summary>
    /// 任务要求的额外属性
    /// </summary>
    [ShowIfAttribute("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None", true)]
    [LabelText("额外属性")]
    public ERoleExtraAttribute ExtraAttr;

    /// <summary>
    /// 对比类型
    /// </summary>
    // 比较类型
    [LabelText("对比类型")]
    public MOD.ECompareType CompareType;

    /// <summary>
    /// 对比值
    /// </summary>
    [LabelText("对比数量")]
    [ShowIfAttribute("@CompareWithMaxValue == false && CompareWithOtherAttr == false", true)]
    // 目标值
    public int CompareValue;


    /// <summary>
    /// 打开最大值比对
    /// </summary>
    public bool CanCompareWithMax
    {
        // True for any base attribute or skill, but for extra attributes only for current HP, MP
        // and San; the inspector uses it to offer the maximum comparison.
        get
        {
            if (Attribute != EHeroAttribute.None)
                return true;
            if (Skill != GamePlayEvent.EExploreSkill.None)
                return true;
            if (ExtraAttr != ERoleExtraAttribute.None)
            {
                if (ExtraAttr==ERoleExtraAttribute.CurrentHp
                    ||ExtraAttr==ERoleExtraAttribute.CurrentMp
                    ||ExtraAttr==ERoleExtraAttribute.CurrentSan
                    )
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 最大值比例
    /// </summary>
    [LabelText("最大值比例")]
    [ShowIfAttribute("@CanCompareWithMax == true && CompareWithMaxValue == true && CompareWithOtherAttr == false", true)]
    public float MaxValueRatio = 1f;



    /// <summary>
    /// 使用最大值比较
    /// </summary>
    [LabelText("和最大值比较")]
    [ShowIfAttribute("@CanCompareWithMax == true && CompareWithOtherAttr == false", true)]
    public bool CompareWithMaxValue;

    /// <summary>
    /// 是否使用自身其他数值对比
    /// </summary>
    [LabelText("和自身其他数值对比")]
    [ShowIfAttribute("@CompareWithMaxValue == false", true)]
    public bool CompareWithOtherAttr;

    /// <summary>
    /// Second-side selectors, read only when CompareWithOtherAttr is set. As on the first side,
    /// base attribute wins over skill, and skill over extra attribute.
    /// </summary>
    [LabelText("对比基础属性")]
    [ShowIfAttribute("@CompareWithOtherAttr == true && CompareSkill == EExploreSkill.None && CompareExtraAttr == ERoleExtraAttribute.None", true)]
    public EHeroAttribute CompareAttribute;

    [LabelText("对比技能")]
    [ShowIfAttribute("@CompareWithOtherAttr == true && CompareAttribute == EHeroAttribute.None && CompareExtraAttr == ERoleExtraAttribute.None", true)]
    public GamePlayEvent.EExploreSkill CompareSkill;

    [LabelText("对比额外属性")]
    [ShowIfAttribute("@CompareWithOtherAttr == true && CompareSkill == EExploreSkill.None && CompareAttribute == EHeroAttribute.None", true)]
    public ERoleExtraAttribute CompareExtraAttr;

    /// <summary>
    /// 是否达到任务要求
    /// </summary>
    public override bool IsReach(Game.BattleRole role)
    {
        // A missing role never meets the condition.
        if (role == null)
        {
            return false;
        }
        // The fixed value is the default right-hand side. It remains when neither mode is on, or
        // when the chosen mode finds no selector set.
        float compareValue = CompareValue;
        // The current value stays 0 when no selector is set.
        float currentValue = 0f;
        if (Attribute != EHeroAttribute.None)
        {
            currentValue = role.Data.GetAttributeValue(Attribute);
        }
        else if (Skill != GamePlayEvent.EExploreSkill.None)
        {
            currentValue = role.Data.GetSkillValue(Skill);
        }
        else if (ExtraAttr != ERoleExtraAttribute.None)
        {
            currentValue = role.Data.GetRoleExtraAttrValue(ExtraAttr);
        }
        if (CompareWithMaxValue)
        {
            if (Attribute != EHeroAttribute.None)
            {
                // Example: a maximum of 80 with MaxValueRatio 0.5 gives a compare value of 40, so
                // a role at 30 is compared against 40.
                compareValue = role.Data.Attribute.GetMaxValue(Attribute) * MaxValueRatio;
            }
            else if (Skill != GamePlayEvent.EExploreSkill.None)
            {
                compareValue = role.Data.GetSkillMaxValue(Skill) * MaxValueRatio;
            }
            else if (ExtraAttr != ERoleExtraAttribute.None)
            {
                compareValue = role.Data.GetRoleExtraAttrMaxValue(ExtraAttr) * MaxValueRatio;
            }
        }
        else if (CompareWithOtherAttr)
        {
            // Maximum mode takes precedence; this branch runs only when CompareWithMaxValue is
            // false.
            if (CompareAttribute != EHeroAttribute.None)
            {
                compareValue = role.Data.GetAttributeValue(CompareAttribute);
            }
            else if (CompareSkill != GamePlayEvent.EExploreSkill.None)
            {
                compareValue = role.Data.GetSkillValue(CompareSkill);
            }
            else if (CompareExtraAttr != ERoleExtraAttribute.None)
            {
                compareValue = role.Data.GetRoleExtraAttrValue(CompareExtraAttr);
            }
        }
        // The compare value goes in as the second argument and the role's current value as the
        // third; the result is returned unchanged.
        if (BattleHelper.CheckCompareResult(CompareType, compareValue, currentValue))
        {
            return true;
        }
        return false;
    }
}
