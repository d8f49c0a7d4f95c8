/*
 * Puts every skill target into the death life state one after another, awaiting each before the
 * next.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("触发死亡效果")]
    [HelpLink("https://wiki.example/battle-skill-options#FgIf9")]
    public class TriggerDeathOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Targets come straight from the behaviour data, with no null or side filtering.
            for (int i = 0; i < data.Targets.Count;  i++)
            {
                await data.Targets[i].SetLiftState(ELifeState.Death, false, true);
            }
        }
    }
}
