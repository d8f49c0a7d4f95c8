/*
 * Buff option that takes a target that has already died out of the current battle's ally list or
 * current-wave enemy list. For human roles that have a model, it plays the death animation first.
 * Living targets, and calls made outside battle, are ignored.
 */
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;


namespace MOD
{
    [LabelText("立即清理死亡角色(用于buff角色死亡后)")]
    public class Buff_ClearDeathRoleImmediately : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target == null || !BattleHelper.IsInBattle)
            {
                return;
            }

            if (!target.IsDeath)
            {
                return;
            }

            if (target.Data != null && target.Model != null && target.Data.IsHuman)
            {
                await target.Model.PlayDeathModelAnim();
            }
            
            // Allies are checked first. A role found in neither list is left in place.
            if (BattleHelper.FightContent.Allies.Contains(target))
            {
                BattleHelper.FightContent.Allies.Remove(target);
            }
            else if (BattleHelper.FightContent.CurWaveEnemies.Contains(target))
            {
                // The enemy list holds BattleNpcRole, so the role is removed through a cast.
                BattleHelper.FightContent.CurWaveEnemies.Remove(target as Game.BattleNpcRole);
                
            }
        }
    }
}
