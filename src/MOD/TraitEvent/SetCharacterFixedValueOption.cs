/*
 * Pins one attribute of a role to FixedValue while the trait is active. Active and UnActive call
 * ChangeFixedValue with the same value, source key and targets, differing only in the leading
 * flag, so removal addresses the same record that activation set.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;


namespace MOD.TraitEvent
{
    /// <summary>
    /// 设置属性固定值
    /// </summary>
    [LabelText("设置固定值")]
    public class SetCharacterFixedValueOption:BaseTraitOption
    {
        /// <summary>
        /// Only one of the three targets is meant to be set; the inspector hides each field once
        /// another is not None, and all three are passed through as they are.
        /// </summary>
        [LabelText("基础属性")]
        [ShowIf("@this.Skill == EExploreSkill.None && this.ExtraAttr == ERoleExtraAttribute.None")]
        public EHeroAttribute Attribute;

        [LabelText("技能")]
        [ShowIf("@this.Attribute == EHeroAttribute.None && this.ExtraAttr == ERoleExtraAttribute.None")]
        public EExploreSkill Skill;

        [LabelText("二级属性")]
        [ShowIf("@this.Skill == EExploreSkill.None && this.Attribute == EHeroAttribute.None")]
        public ERoleExtraAttribute ExtraAttr;

        [LabelText("固定值")]
        public string FixedValue;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                await role.ChangeFixedValue(true, FixedValue,trait.SourceKey,this.Attribute, this.Skill, this.ExtraAttr);
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null)
            {
                await role.ChangeFixedValue(false, FixedValue, trait.SourceKey, this.Attribute, this.Skill, this.ExtraAttr);
            }
        }
    }
}
