/*
 * Describes one spell cost: DataType picks which of the attribute, extra attribute, skill or item
 * filter fields applies, and the inspector shows only that one.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class MagicCostData : MOD_ES3Data
    {
        [LabelText("数据类型")]
        public ERoleDataChangeType DataType;
        [LabelText("基础属性")]
        [ShowIf("@DataType == ERoleDataChangeType.Attr")]
        public EHeroAttribute Attribute;
        [LabelText("二级属性")]
        [ShowIf("@DataType == ERoleDataChangeType.Extra")]
        public ERoleExtraAttribute ExtraAttr;
        [LabelText("技能")]
        [ShowIf("@DataType == ERoleDataChangeType.Skill")]
        public GamePlayEvent.EExploreSkill Skill;
        [LabelText("道具筛选")]
        [ShowIf("@DataType == ERoleDataChangeType.Item")]
        public BattleSkillEvent.BattleItemFilter.SelfItemFilterData ItemFilter;
        /// <summary>
        /// Kept as a string; nothing here parses it into a number.
        /// </summary>
        [LabelText("消耗数量")]
        public string Count;
        /// <summary>
        /// Defaults to Once when not set.
        /// </summary>
        [LabelText("消耗类型")]
        public EMagicCostType CostType = EMagicCostType.Once;
    }
}
