/*
 * Decides whether the living role with the configured character id currently has one of the listed
 * AI strategy keys. IsReach searches the living allies first and searches the current wave's
 * living enemies only if no ally matched, and in each list the last match wins. The found role's
 * key is read from the fight's strategy-key table and compared with each entry of StrategyKeys.
 * Not inverts the final answer, including the case where no role is found.
 */
using MOD;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("AI策略组key检查")]
    [HelpLink("https://wiki.example/battle-checks#cS875")]
    public class AIStrategyKeyCheck : BattleSkillBaseCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("角色Id")]
        public int CharacterId;

        [LabelText("策略组key")]
        public List<string> StrategyKeys;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            // Stays false when no role matches, when the role has no AI data, or when no listed
            // key equals the table entry.
            bool result = false;
            Game.BattleRole target = null;
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                Game.BattleRole ally = BattleHelper.FightContent.Allies[i];
                if(ally.IsDeath == true) continue;
                if(ally.Data.ConfigId == this.CharacterId)
                {
                    target = ally;
                }
            }

            // Enemies are searched only when no living ally carries the id, so an ally is chosen
            // over an enemy with the same config id.
            if (target == null)
            {
               for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
               {
                   Game.BattleNpcRole enemy = BattleHelper.FightContent.CurWaveEnemies[i];
                   if(enemy.IsDeath == true) continue;
                   if(enemy.Data.ConfigId == this.CharacterId)
                   {
                       target = enemy;
                   }
               }
            }

            if (target != null && target.Data.AI != null)
            {
                // Defaults to empty when the table is missing or has no entry for this id, and the
                // loop below then compares the listed keys against that default.
                string key = "";
                if (BattleHelper.FightContent != null && BattleHelper.FightContent.BattleAIStrategyKeyTable != null)
                {
                    if (BattleHelper.FightContent.BattleAIStrategyKeyTable.ContainsKey(target.Data.ConfigId))
                    {
                        key = BattleHelper.FightContent.BattleAIStrategyKeyTable[target.Data.ConfigId];
                    }
                }
                
                for (int i = 0; i < this.StrategyKeys.Count; i++)
                {
                    if (key == this.StrategyKeys[i])
                    {
                        result = true;
                        break;
                    }
                }
            }

            // With Not set, a missing role or a role without AI data makes the check pass.
            if (this.Not)
            {
                return !result;
            }
            else
            {
                return result;
            }
        }
    }
}
