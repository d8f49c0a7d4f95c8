/*
 * In a rule module only, spends the configured number of action points and then refreshes the rule
 * module display in the AVG presenter.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 规则模组消耗行动力
    /// </summary>
    [LabelText("规则模组消耗行动力")]
    public class Buff_TriggerRuleModuleActionCostOption : BaseBuffOption
    {
        /// <summary>
        /// 消耗行动力
        /// </summary>
        [LabelText("消耗行动力")]
        public int ActionCost;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Outside a rule module nothing is spent and the display is not touched.
            if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
                await BattleHelper.MapContent.TriggerActionPointCostInRuleModule(ActionCost, "");
                // Refreshing after the awaited cost means the display shows the updated points.
                MonoSingleton<AvgPresenter>.Instance.UpdateRuleModuleInfoDisplay();
            }
        }
    }
}
