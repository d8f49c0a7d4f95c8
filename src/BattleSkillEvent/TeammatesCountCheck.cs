/*
 * Passes when the source's side has room for another member. For an ally source it counts the
 * allies list, otherwise the current wave's enemies, in both cases with no death check. The count
 * is compared against the configured MaxTeammateCount; for example, 3 of 4 passes and 4 of 4
 * fails.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
namespace BattleSkillEvent
{
    [LabelText("战斗中队伍空位检测")]
    public class TeammatesCountCheck : BattleSkillBaseCheck
    {
        [HideInInspector]
        public int Id;
        
        public override bool IsReach(Game.BattleRole source)
        {
            int teammatesCount;
            int teammatesLimitCount = BattleConfig.Instance.MaxTeammateCount;
            if (source.IsAlly)
            {
                teammatesCount = BattleHelper.FightContent.Allies.Count;
            }
            else
            {
                teammatesCount = BattleHelper.FightContent.CurWaveEnemies.Count;
            }

            if (teammatesCount < teammatesLimitCount)
            {
                return true;
            }
            return false;
        }
    }
}
