/*
 * Pauses the skill's effect chain for DelayTime seconds by awaiting a Unity WaitForSeconds. It
 * reads neither data nor param and has no in-battle check.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("延迟")]
    [HelpLink("https://help.example/battle-skill-options#kBoMW")]
    public class DelayOption : BattleSkillBaseOption
    {
        [LabelText("等待时间")]
        public float DelayTime;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            WaitForSeconds ws = new WaitForSeconds(this.DelayTime);
            await ws;
        }
    }
}
