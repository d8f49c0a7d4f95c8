/*
 * During battle, sets the number of extra attacks on the target's current behaviour, and resets it
 * to zero on removal.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    [LabelText("设置额外攻击次数")]
    public class Buff_SetExtraAttackCount:BaseBuffOption
    {
        /// <summary>
        /// 次数
        /// </summary>
        [LabelText("次数")]
        public int Count;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle || target == null || target.CurrentBehaviourData == null)
                return;

            // This assigns the count instead of adding to it, so the last option applied wins.
            target.CurrentBehaviourData.ExtraAttackCount = Count;

            await Task.CompletedTask;
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (!BattleHelper.IsInBattle || target == null || target.CurrentBehaviourData == null)
                return;

            // Reset to zero, not to the value held before the buff was applied.
            target.CurrentBehaviourData.ExtraAttackCount = 0;

            await Task.CompletedTask;
        }
    }
}
