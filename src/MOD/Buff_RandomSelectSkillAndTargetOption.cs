/*
 * Makes a non-hero AI role pick its skills and targets at random while the buff lasts, and turns
 * that off again on removal.
 */
using Game;
using GamePlayEvent;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 致盲效果（仅对非玩家角色生效）
    /// 强制角色随机选择可用技能和目标
    /// </summary>
    [LabelText("致盲效果(仅对非玩家角色生效)")]
    public class Buff_RandomSelectSkillAndTargetOption : BaseBuffOption
    {
        [HideInInspector]
        public int Id;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Heroes and null targets are ignored both when applying and when removing.
            if (target == null || target.IsHero)
                return;
            if (target.Data.AI != null)
            {
                // Only the AI flag is set; roles without AI are left unchanged.
                target.Data.AI.RandomSelectSkillAndTargets = true;
            }

            await Task.CompletedTask;
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target == null || target.IsHero)
                return;
            if (target.Data.AI != null)
            {
                // Clears the flag even if another source had also set it.
                target.Data.AI.RandomSelectSkillAndTargets = false;
            }

            await Task.CompletedTask;
        }

       
    }
}
