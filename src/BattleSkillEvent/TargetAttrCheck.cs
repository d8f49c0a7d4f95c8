/*
 * Compares one attribute of each chosen target against a reference value, and passes as soon as
 * any target meets the comparison. The attribute is an extra attribute, a base attribute or an
 * explore skill. The reference is a fixed number, the source's own value of that attribute, or a
 * ratio of the source's maximum. Targets are the current behaviour's targets or, with
 * CheckCurDiceTarget, only the current dice-check targets.
 */
using System.Collections.Generic;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
namespace BattleSkillEvent
{
    [LabelText("目标属性检测")]
    [HelpLink("https://wiki.example/battle-checks#DIiq4")]
    public class TargetAttrCheck : BattleSkillBaseCheck
    {
        /// <summary>
        /// Each operator compares the target's value on the left with the reference on the right;
        /// for example, Less means value &lt; reference.
        /// </summary>
        public enum EType{
            [LabelText("小于")]
            Less,
            [LabelText("小于等于")]
            LessEqual,
            [LabelText("等于")]
            Equal,
            [LabelText("大于")]
            Greater,
            [LabelText("大于等于")]
            GreaterEqual,
        }
        /// <summary>
        /// In the inspector each of the three selector fields is shown only while the other two are
        /// None.
        /// </summary>
        [ShowIf("@EheroType== EHeroAttribute.None&&EskillType== EExploreSkill.None")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute EattrType;
        [ShowIf("@EattrType== ERoleExtraAttribute.None&&EskillType== EExploreSkill.None")]
        [LabelText("基础属性")]
        public EHeroAttribute EheroType;
        [ShowIf("@EattrType== ERoleExtraAttribute.None&&EheroType== EHeroAttribute.None")]
        [LabelText("技能")]
        public EExploreSkill EskillType;
        [LabelText("对比类型")]
        public EType Type;
        [LabelText("和发起者对比")]
        public bool CompareWithSource;
        [LabelText("对比值")]
        [ShowIf("@!CompareWithSource")]
        public int TargetValue;

        /// <summary>
        /// Shown only where CanCompareWithMax is true. When set, it takes priority over
        /// CompareWithSource in IsReach.
        /// </summary>
        [ShowIf("@CanCompareWithMax == true&&!CompareWithSource")]
        [LabelText("和最大值比较")]
        public bool CompareWithMaxValue;
        
        [ShowIf("@CanCompareWithMax == true && CompareWithMaxValue == true&&!CompareWithSource")]
        [LabelText("最大值比例")]
        public float MaxValueRatio = 1f;
        
        [ShowIf("@!CompareWithSource")]
        [LabelText("仅检查当前检定目标")]
        public bool CheckCurDiceTarget;
        /// <summary>
        /// True for any base attribute or skill, but among extra attributes only for current HP, MP
        /// and sanity. It drives whether the max-value options are visible.
        /// </summary>
        public bool CanCompareWithMax
        {
            get
            {
                if (this.EheroType != EHeroAttribute.None)
                {
                    return true;
                }
                if (this.EskillType != EExploreSkill.None)
                {
                    return true;
                }
                if (this.EattrType != ERoleExtraAttribute.None)
                {
                    return this.EattrType == ERoleExtraAttribute.CurrentHp ||
                           this.EattrType == ERoleExtraAttribute.CurrentMp ||
                           this.EattrType == ERoleExtraAttribute.CurrentSan;
                }
                return false;
            }
        }
        public override bool IsReach(Game.BattleRole source)
        {
            int value;
            var targets = new List<BattleRole>();
            // With CheckCurDiceTarget, missing behaviour or dice targets leave the list empty and
            // the check fails. Otherwise the behaviour's Targets are copied.
            if (this.CheckCurDiceTarget)
            {
                if (source != null && source.CurrentBehaviourData != null && source.CurrentBehaviourData.CurDiceCheckTargets != null)
                {
                    targets.AddRange(source.CurrentBehaviourData.CurDiceCheckTargets);
                }
            }
            else
            {
                targets.AddRange(source.CurrentBehaviourData.Targets);
            }

            for (int i = 0; i < targets.Count; i++)
            {
                BattleRole target = targets[i];
                // Reset for each target. If several selectors are set, the later branch wins
                // (skill over base attribute over extra attribute), and if none is set the value
                // stays 0.
                value = 0;
                if (this.EattrType != ERoleExtraAttribute.None)
                {
                    value = target.Data.GetRoleExtraAttrValue(this.EattrType);
                }
                if (this.EheroType != EHeroAttribute.None)
                {
                    value = target.Data.GetAttributeValue(this.EheroType);
                }
                if (this.EskillType != EExploreSkill.None)
                {
                    value = target.Data.GetSkillValue(this.EskillType);
                }
                // The reference starts as TargetValue. The max-value comparison is tried first,
                // and when it applies CompareWithSource is not consulted.
                int myValue = this.TargetValue;
                if (this.CompareWithMaxValue)
                {
                    // Here the order is base attribute, then skill, then extra attribute, and the
                    // maximum comes from the source. Example: a target at 8 HP against a source
                    // max HP of 20 with ratio 0.5 and Less passes, since 8 < 10.
                    if (this.EheroType != EHeroAttribute.None)
                    {
                        myValue = (int)(source.Data.Attribute.GetMaxValue(this.EheroType) * this.MaxValueRatio);
                    }
                    else if (this.EskillType != EExploreSkill.None)
                    {
                        myValue = (int)(source.Data.GetSkillMaxValue(this.EskillType) * this.MaxValueRatio);
                    }
                    else if (this.EattrType != ERoleExtraAttribute.None)
                    {
                        myValue = (int)(source.Data.GetRoleExtraAttrMaxValue(this.EattrType) * this.MaxValueRatio);
                    }
                }
                else if (this.CompareWithSource)
                {
                    // Uses the source's current value of the same attribute, checking the extra
                    // attribute first, which differs from the order used for the target's value.
                    if (this.EattrType != ERoleExtraAttribute.None)
                    {
                        myValue = source.Data.GetRoleExtraAttrValue(this.EattrType);
                    }
                    else if (this.EheroType != EHeroAttribute.None)
                    {
                        myValue = source.Data.GetAttributeValue(this.EheroType);
                    }
                    else if (this.EskillType != EExploreSkill.None)
                    {
                        myValue = source.Data.GetSkillValue(this.EskillType);
                    }
                }

                // Any target that meets the operator returns true at once. A Type with no matching
                // case moves on to the next target.
                switch (this.Type)
                {
                    case EType.Less:
                        if (value < myValue)
                        {
                            return true;
                        }

                        break;
                    case EType.LessEqual:
                        if (value <= myValue)
                        {
                            return true;
                        }

                        break;
                    case EType.Equal:
                        if (value == myValue)
                        {
                            return true;
                        }

                        break;
                    case EType.Greater:
                        if (value > myValue)
                        {
                            return true;
                        }

                        break;
                    case EType.GreaterEqual:
                        if (value >= myValue)
                        {
                            return true;
                        }

                        break;
                }
            }

            // Reached when no target matched or the target list was empty.
            return false;
        }
    }
}
