/*
 * Spends action points in a rule module, and only when map content exists. With
 * TriggerActionCostEffect set, the map content handles a cost of ChangeValue together with its
 * related effects. Otherwise, if a record exists, its current action points drop by one and are
 * clamped at zero.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("规则模组中减少行动力（已废弃）")]
    public class ReduceRuleModuleActionCostOption : BattleSkillBaseOption
    {
        [LabelText("消耗值")]
        public int ChangeValue;

        [LabelText("是否触发行动力消耗相关效果")]
        public bool TriggerActionCostEffect;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(BattleHelper.MapContent != null)
            {
                if (this.TriggerActionCostEffect)
                {
                    await BattleHelper.MapContent.TriggerActionPointCostInRuleModule(this.ChangeValue);
                }
                else if(BattleHelper.Record != null)
                {
                    BattleHelper.Record.CurActionPoint -= 1;
                    // The clamp keeps the count from going negative: at 0 it would fall to -1 and
                    // is reset to 0.
                    if (BattleHelper.Record.CurActionPoint < 0)
                    {
                        BattleHelper.Record.CurActionPoint = 0;
                    }
                } 
            }
        }
    }
}
