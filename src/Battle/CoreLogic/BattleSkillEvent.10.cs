/*
 * Declares the serializable option data for reducing an action cost: a change amount and a flag
 * for triggering the action-cost effect.
 */
using System;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class ReduceRuleModuleActionCostOption : BattleSkillBaseOption
        {
            //改变的数值
            public int ChangeValue;
            //是否触发行动消耗效果
            public bool TriggerActionCostEffect;
        }
    }
}
