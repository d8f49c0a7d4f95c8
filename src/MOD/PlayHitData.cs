/*
 * Plays nothing: Play has an empty body, so this entry ignores both the initiator and the targets.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("播放受击数据(调用受击回调)")]
    public class PlayHitData : EffectShowBaseData
    {
        public override async void Play(Game.BattleRole self, List<Game.BattleRole> targets)
        {
        }
    }
}
