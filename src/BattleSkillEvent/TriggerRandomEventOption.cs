/*
 * Triggers the random event with the given Id for the caster through the fight's random event
 * recorder and awaits it. Does nothing outside battle.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;

namespace BattleSkillEvent
{ 
    [LabelText("触发指定随机事件（非通用效果）")]
    public class TriggerRandomEventOption : BattleSkillBaseOption
    { 
        [LabelText("事件id")]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(BattleHelper.IsInBattle == true)
            {
                await BattleHelper.FightContent.RandomEventRecorder.TriggerRandomEvent(data.Self, this.Id);
            }
         
        }
    }
}
