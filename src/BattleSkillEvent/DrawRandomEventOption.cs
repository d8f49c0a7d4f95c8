/*
 * Draws Count random events for the caster from the fight's random event recorder and runs every
 * effect of each drawn event in order, awaiting each one before the next. A Count of zero or less
 * draws nothing, and an event with no effect list is skipped. It has no in-battle check and reads
 * BattleHelper.FightContent directly.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;

namespace BattleSkillEvent
{
    [LabelText("从随机池中抽取（非通用效果）")]
    public class DrawRandomEventOption : BattleSkillBaseOption
    {
        [LabelText("抽取数量")]
        public int Count;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        { 
            if (this.Count > 0)
            {
                List<MOD.BattleRandomEventData> eventDatas = BattleHelper.FightContent.RandomEventRecorder.GetRandomEvents(data.Self, this.Count);
                if (eventDatas.Count > 0)
                {
                    for (int i = 0; i < eventDatas.Count; i++)
                    {
                        MOD.BattleRandomEventData eventData = eventDatas[i];
                        if(eventData.EventEffects != null)
                        {
                            for (int j = 0; j < eventData.EventEffects.Count; j++)
                            {
                                // Effects run against data.Self only; the skill's targets are not
                                // passed on.
                                await eventData.EventEffects[j].Run(data.Self);
                            } 
                        }
                                        
                    }
                }
            }
        }
    }
}
