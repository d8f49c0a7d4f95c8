/*
 * Compares one of a role's values (a base attribute, an explore skill or an extra attribute) with
 * a reference picked by the settings. The reference is a fixed CompareValue, the same value from
 * last round's snapshot, the value's maximum scaled by MaxValueRatio, or another value of the
 * acting role. With CheckAllAlly, each hero-team role is tried in turn, and the check passes as
 * soon as one comparison succeeds. The ShowIf expressions let the inspector show only one source
 * value and one reference mode at a time, but IsReach follows only the priority order of its
 * if-else chains.
 */
using System;
using System.Collections.Generic;
using Game;
using GamePlayEvent;

using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("数值检测")]
public class Initiative_SelfValueCheck: BaseInitiativeSkillCheck
{
    [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None"), LabelText("基础属性")]
    public EHeroAttribute Attribute;

    [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None"), LabelText("技能")] 
    public EExploreSkill Skill;

    [ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None"), LabelText("额外属性")]
    public ERoleExtraAttribute ExtraAttr;

    [LabelText("对比类型")]
    public MOD.ECompareType CompareType;

    [ShowIf("@IsRoundCompareType == false && CompareWithMaxValue == false && CompareWithOtherAttr == false"), LabelText("对比数量")]
    public int CompareValue;

    /// <summary>
    /// Multiplies the maximum: with 0.5 and a maximum HP of 20, the reference is 10.
    /// </summary>
    [ShowIf("@CanCompareWithMax == true && CompareWithMaxValue == true && CompareWithOtherAttr == false"), LabelText("最大值比例")]
    public float MaxValueRatio = 1f;

    [ShowIf("@CanCompareWithMax == true && CompareWithOtherAttr == false"), LabelText("和最大值比较")]
    public bool CompareWithMaxValue;

    [ShowIf("@CompareWithOtherAttr == false"), LabelText("现在值与上回合值对比")]
    public bool IsRoundCompareType;

    /// <summary>
    /// Inspector gate for the maximum comparison: off in round mode, on for any base attribute or
    /// skill, and for extra attributes only for current HP, MP and San.
    /// </summary>
    public bool CanCompareWithMax
    {
        get
        {
            if (IsRoundCompareType)
            {
                return false;
            }

            if (Attribute != EHeroAttribute.None)
            {
                return true;
            }

            if (Skill != EExploreSkill.None)
            {
                return true;
            }

            if (ExtraAttr != ERoleExtraAttribute.None && (ExtraAttr == ERoleExtraAttribute.CurrentHp || ExtraAttr == ERoleExtraAttribute.CurrentMp || ExtraAttr == ERoleExtraAttribute.CurrentSan))
            {
                return true;
            }

            return false;
        }
    }

    [LabelText("和自身其他数值对比"), ShowIf("@CompareWithMaxValue == false")]
    public bool CompareWithOtherAttr;

    [ShowIf("@CompareWithOtherAttr == true && CompareSkill == EExploreSkill.None && CompareExtraAttr == ERoleExtraAttribute.None"), LabelText("对比基础属性")]
    public EHeroAttribute CompareAttribute;

    [ShowIf("@CompareWithOtherAttr == true && CompareAttribute == EHeroAttribute.None && CompareExtraAttr == ERoleExtraAttribute.None"), LabelText("对比技能")]
    public EExploreSkill CompareSkill;

    [ShowIf("@CompareWithOtherAttr == true && CompareSkill == EExploreSkill.None && CompareAttribute == EHeroAttribute.None"), LabelText("对比额外属性")]
    public ERoleExtraAttribute CompareExtraAttr;

    [LabelText("所有友方角色检查")]
    public bool CheckAllAlly;

    public override bool IsReach(Game.BattleRole role)
    {
        if (role == null)
        {
            return false;
        }

        List<Game.BattleRole> checkList = new List<BattleRole>();
        if (CheckAllAlly)
        {
            checkList.AddRange(BattleHelper.GetHeroTeamRoleList());
        }
        else
        {
            checkList.Add(role);
        }

        for (int i = 0; i < checkList.Count; i++)
        {
            var target = checkList[i];
            // Starts from the fixed CompareValue; a mode below replaces it, and if that mode finds
            // no value field set, the fixed number is kept.
            float curCompareValue = CompareValue;

            float selfHaveValue = 0;
            // Priority is Attribute, then Skill, then ExtraAttr; with none of them set, the role's
            // own value is 0.
            if (Attribute != EHeroAttribute.None)
            {
                selfHaveValue = target.Data.GetAttributeValue(Attribute);
            }
            else if (Skill != EExploreSkill.None)
            {
                selfHaveValue = target.Data.GetSkillValue(Skill);
            }
            else if (ExtraAttr != ERoleExtraAttribute.None)
            {
                selfHaveValue = target.Data.GetRoleExtraAttrValue(ExtraAttr);
            }

            // Reference-mode priority: round snapshot, then maximum, then other value, then the
            // fixed number.
            if (IsRoundCompareType)
            {
                Game.BattleRole preRoleData = null;
                // A non-hero is matched by config id, first among last round's allies and then
                // among its enemies; the hero is matched to the first hero in last round's allies.
                if (!target.IsHero)
                {
                    preRoleData = BattleHelper.FightContent.PreRoundAllies.Find(o => o.Data.ConfigId == target.Data.ConfigId);
                    if (preRoleData == null)
                    {
                        preRoleData = BattleHelper.FightContent.PreRoundEnemies.Find(o => o.Data.ConfigId == target.Data.ConfigId);
                    }
                }
                else
                {
                    preRoleData = BattleHelper.FightContent.PreRoundAllies.Find(o => o.IsHero);
                }

                if (preRoleData != null)
                {
                    if (Attribute != EHeroAttribute.None)
                    {
                        curCompareValue = preRoleData.Data.GetAttributeValue(Attribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        curCompareValue = preRoleData.Data.GetSkillValue(Skill);
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curCompareValue = preRoleData.Data.GetRoleExtraAttrValue(ExtraAttr);
                    }
                }
                else
                {
                    // A role with no snapshot from last round is skipped, and later allies are
                    // still tried.
                    continue;
                }
            }
            else if (CompareWithMaxValue)
            {
                if (Attribute != EHeroAttribute.None)
                {
                    curCompareValue = target.Data.Attribute.GetMaxValue(Attribute) * MaxValueRatio;
                }
                else if (Skill != EExploreSkill.None)
                {
                    curCompareValue = target.Data.GetSkillMaxValue(Skill) * MaxValueRatio;
                }
                else if (ExtraAttr != ERoleExtraAttribute.None)
                {
                    curCompareValue = target.Data.GetRoleExtraAttrMaxValue(ExtraAttr) * MaxValueRatio;
                }
            }
            else if (CompareWithOtherAttr)
            {
                // The other value is read from the acting role, not from target, so in all-ally
                // mode each ally is compared with the acting role's value.
                if (CompareAttribute != EHeroAttribute.None)
                {
                    curCompareValue = role.Data.GetAttributeValue(CompareAttribute);
                }
                else if (CompareSkill != EExploreSkill.None)
                {
                    curCompareValue = role.Data.GetSkillValue(CompareSkill);
                }
                else if (CompareExtraAttr != ERoleExtraAttribute.None)
                {
                    curCompareValue = role.Data.GetRoleExtraAttrValue(CompareExtraAttr);
                }
            }

            // The reference is passed first and the role's own value second.
            if (BattleHelper.CheckCompareResult(CompareType, curCompareValue, selfHaveValue))
            {
                return true;
            }
        }

        // An empty check list, or no successful comparison, gives false.
        return false;
    }
}
