/*
 * Sets the caster's count of spells cast without cost to Count, overwriting any earlier value
 * rather than adding to it. Returns early when there is no caster.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("修改无消耗施放法术的次数")]
    [HelpLink("https://help.example/battle-skill-options#OkqcZ")]
    public class ChangeMagicSkipCostCountOption : BattleSkillBaseOption
    {
        [LabelText("次数")]
        public int Count;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        { 
            if (data == null || data.Self == null)
            { 
                return;
            } 
            data.Self.Data.MagicSkipCostCount = this.Count;
        }
    }
}
