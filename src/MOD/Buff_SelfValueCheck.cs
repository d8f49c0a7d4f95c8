/*
 * Buff condition that reads one value from each role resolved by the base GetTargets and passes if
 * any role's value satisfies the comparison. The reference is CompareValue by default. With
 * IsRoundCompareType set it is the same value from the role's previous-round copy; with
 * CompareWithMaxValue set it is the role's maximum scaled by MaxValueRatio. IsReach does not
 * consult CanCompareWithMax; it checks CompareWithMaxValue alone.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 自身数值检测
    /// </summary>
    [LabelText("自身数值检测")]
    public class Buff_SelfValueCheck : BaseBuffCheck
    {
        [LabelText("生效目标")]
        public BaseBuffOption.EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BaseBuffOption.BuffTargetAdditionalData TargetAddData = new BaseBuffOption.BuffTargetAdditionalData();

        /// <summary>
        /// The ShowIf rules let the inspector set only one of Attribute, Skill and ExtraAttr, but
        /// IsReach reads them in that priority order. A serialized Attribute therefore wins over
        /// the other two, and with all three None the value read is 0.
        /// </summary>
        [LabelText("基础属性")]
        [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute Attribute;
        
        [LabelText("技能")]
        [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        public GamePlayEvent.EExploreSkill Skill;
        
        [LabelText("额外属性")]
        [ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
        public ERoleExtraAttribute ExtraAttr;
        
        [LabelText("对比类型")]
        public ECompareType CompareType;

        /// <summary>
        /// Applied only in max mode: a maximum of 80 with ratio 0.5 makes the reference 40.
        /// </summary>
        [LabelText("最大值比例")]
        [ShowIf("@CanCompareWithMax == true && CompareWithMaxValue == true")]
        public float MaxValueRatio = 1f;
        
        [LabelText("对比数量")]
        [ShowIf("@IsRoundCompareType == false && CompareWithMaxValue == false")]
        public int CompareValue;

        [LabelText("和最大值比较")]
        [ShowIf("@CanCompareWithMax == true")]
        public bool CompareWithMaxValue;

        [LabelText("现在值与上回合值对比")] 
        public bool IsRoundCompareType;

        /// <summary>
        /// Round mode rules it out. Any base attribute or skill qualifies, while extra attributes
        /// qualify only for current HP, MP or San.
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
                else if (Skill != GamePlayEvent.EExploreSkill.None)
                {
                    return true;
                }
                else if (ExtraAttr != ERoleExtraAttribute.None)
                {
                    return ExtraAttr == ERoleExtraAttribute.CurrentHp || ExtraAttr == ERoleExtraAttribute.CurrentMp || ExtraAttr == ERoleExtraAttribute.CurrentSan;
                }

                return false;
            }
        }

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff == null || buff.TargetRole == null)
            {
                return false;
            }

            var targetRoles = GetTargets(buff, buff.TargetRole, TargetType, TargetAddData);
            for (int i = 0; i < targetRoles.Count; i++)
            {
                // Reset each iteration because the round and max branches overwrite it per target.
                var compareValue = (float)CompareValue;
                var target = targetRoles[i];
                float value = 0f;
                if (Attribute != EHeroAttribute.None)
                {
                    value = target.Data.GetAttributeValue(Attribute);
                }
                else if (Skill != GamePlayEvent.EExploreSkill.None)
                {
                    value = target.Data.GetSkillValue(Skill);
                }
                else if (ExtraAttr != ERoleExtraAttribute.None)
                {
                    value = target.Data.GetRoleExtraAttrValue(ExtraAttr);
                }

                if (IsRoundCompareType)
                {
                    // Non-hero roles are matched by ConfigId, checking the allies' previous copies
                    // first and then the enemies'. A hero matches the first hero in
                    // PreRoundAllies. Several roles sharing one ConfigId all compare against the
                    // first copy found.
                    BattleRole preRoundTarget = null;
                    if (!target.IsHero)
                    {
                        preRoundTarget = BattleHelper.FightContent.PreRoundAllies.Find(o => o.Data.ConfigId == target.Data.ConfigId);
                        if (preRoundTarget == null)
                        {
                            preRoundTarget = BattleHelper.FightContent.PreRoundEnemies.Find(o => o.Data.ConfigId == target.Data.ConfigId);
                        }
                    }
                    else
                    {
                        preRoundTarget = BattleHelper.FightContent.PreRoundAllies.Find(o => o.IsHero);
                    }

                    if (preRoundTarget != null)
                    {
                        if (Attribute != EHeroAttribute.None)
                        {
                            compareValue = preRoundTarget.Data.GetAttributeValue(Attribute);
                        }
                        else if (Skill != GamePlayEvent.EExploreSkill.None)
                        {
                            compareValue = preRoundTarget.Data.GetSkillValue(Skill);
                        }
                        else if (ExtraAttr != ERoleExtraAttribute.None)
                        {
                            compareValue = preRoundTarget.Data.GetRoleExtraAttrValue(ExtraAttr);
                        }
                    }
                    else
                    {
                        // A target with no previous-round copy is skipped, and targets later in
                        // the list are still tested.
                        continue;
                    }
                }
                else if (CompareWithMaxValue)
                {
                    // Max mode is reached only when round mode is off. It is not gated by
                    // CanCompareWithMax, so any extra attribute still asks
                    // GetRoleExtraAttrMaxValue for a maximum.
                    if (Attribute != EHeroAttribute.None)
                    {
                        compareValue = target.Data.Attribute.GetMaxValue(Attribute) * MaxValueRatio;
                    }
                    else if (Skill != GamePlayEvent.EExploreSkill.None)
                    {
                        compareValue = target.Data.GetSkillMaxValue(Skill) * MaxValueRatio;
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        compareValue = target.Data.GetRoleExtraAttrMaxValue(ExtraAttr) * MaxValueRatio;
                    }
                }

                // Arguments go in the order type, reference, current value, matching the other
                // checks. The first target that passes returns true, and an empty target list
                // gives false.
                if (BattleHelper.CheckCompareResult(CompareType, compareValue, value))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
