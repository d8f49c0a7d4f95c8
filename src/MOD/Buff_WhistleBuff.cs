/*
 * Kills the target when its CON attribute is zero or below. It sets the death life state, then
 * deactivates the map model. During battle it also removes the role from the allies list or the
 * current wave's enemies, depending on its side.
 */
using System;
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("王之哨效果")]
    public class Buff_WhistleBuff : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && target.Model != null && target.Data.GetAttributeValue(EHeroAttribute.CON) <= 0)
            {
                //播放被控制的角色的死亡动画和特效。
                await target.SetLiftState(ELifeState.Death);
                await target.Model.MapModel.SetActive(false);
                if (BattleHelper.IsInBattle)
                {
                    // Each removal happens only if the list contains the role, and an enemy is
                    // matched by casting the target to BattleNpcRole.
                    if (target.IsAlly && BattleHelper.FightContent.Allies.Contains(target))
                    {
                        BattleHelper.FightContent.Allies.Remove(target);
                    }
                    else if (!target.IsAlly && BattleHelper.FightContent.CurWaveEnemies.Contains(target as BattleNpcRole))
                    {
                        BattleHelper.FightContent.CurWaveEnemies.Remove(target as BattleNpcRole);
                    }
                }
            }
        }
    }
}
