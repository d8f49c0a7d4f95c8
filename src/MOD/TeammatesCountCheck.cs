/*
 * Passes when the buff target's side holds fewer roles than BattleConfig's MaxTeammateCount,
 * meaning a slot is free. Allies count the Allies list, and other roles count the current wave's
 * enemies.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("战斗中队伍空位检测")]
    public class TeammatesCountCheck : BaseBuffCheck
    {
        [HideInInspector]
        public int Id = 0;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            int count = 0;
            int max = BattleConfig.Instance.MaxTeammateCount;
            // Buff and TargetRole are dereferenced here without a null check.
            if (buff.TargetRole.IsAlly)
            {
                count = BattleHelper.FightContent.Allies.Count;
            }
            else
            {
                count = BattleHelper.FightContent.CurWaveEnemies.Count;
            }
            // E.g. with a maximum of 4, 3 allies gives true and 4 gives false.
            if (count < max)
            {
                return true;
            }
            return false;
        }
    }
}
