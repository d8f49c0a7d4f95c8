/*
 * Base type for random-event reward options: Run is the hook subclasses override, and GetTargets
 * turns a target kind into living roles from the shared BattleHelper.FightContent lists. Sides are
 * judged from the caller's point of view, so a charmed role treats the opposite side as its
 * allies. Random kinds draw one index through BattleHelper.RandomRange from a filtered list of
 * living roles. A new list is built on each call, and it comes back empty when self is null or no
 * living role matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    public class BattleRandomEventBaseOption: MOD_ES3Data
    {
        /// <summary>
        /// Target kinds chosen in the editor; "ally" and "enemy" are relative to the role passed as
        /// self after charm is taken into account.
        /// </summary>
        public enum ETargetType
        {
            [LabelText("自身")]
            Self,
            [LabelText("全体友方")]
            AllAlly,
            [LabelText("全体敌方")]
            AllEnemy,
            [LabelText("随机友方")]
            RandomAlly,
            [LabelText("随机敌方")]
            RandomEnemy,
        }
        /// <summary>
        /// The default reward does nothing; subclasses apply their effect to targets derived from
        /// role.
        /// </summary>
        public virtual async Task Run(BattleRole role)
        {

        }
        
        /// <summary>
        /// Returns the living roles for type, judged from self's side. Example: an enemy (IsAlly
        /// false) carrying BeCharmed passes the side test, so AllAlly resolves to
        /// FightContent.Allies and its effects land on the player's side.
        /// </summary>
        public List<BattleRole> GetTargets(BattleRole self, ETargetType type)
        {
            var targets = new List<BattleRole>();
            // Without a source there is no side to judge from, so an empty list is returned before
            // FightContent is touched.
            if (self == null)
            {
                return targets;
            }

            // Charm flips sides: each side test below is true when self is an uncharmed ally or a
            // charmed enemy, which amounts to IsAlly XOR isCharm.
            var isCharm = self.HaveRoleTag(ERoleTag.BeCharmed);
            switch (type)
            {
                case ETargetType.Self:
                {
                    // A dead self gives an empty list, so Self effects never land on a dead role.
                    if (self.IsDeath == false)
                    {
                        targets.Add(self);
                    }
                    break;
                }
                case ETargetType.AllAlly:
                {
                    if ((self.IsAlly && isCharm == false) || (self.IsAlly == false && isCharm))
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            if (BattleHelper.FightContent.Allies[i].IsDeath == false)
                            {
                                targets.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }
                    }
                    else
                    {
                        // Enemies come only from the current wave, so roles outside CurWaveEnemies
                        // are never targeted.
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            if (BattleHelper.FightContent.CurWaveEnemies[i].IsDeath == false)
                            {
                                targets.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }
                    }
                    break;
                }
                case ETargetType.AllEnemy:
                {
                    if ((self.IsAlly && isCharm == false) || (self.IsAlly == false && isCharm))
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            if (BattleHelper.FightContent.CurWaveEnemies[i].IsDeath == false)
                            {
                                targets.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            if (BattleHelper.FightContent.Allies[i].IsDeath == false)
                            {
                                targets.Add(BattleHelper.FightContent.Allies[i]);
                            }
                        }
                    }
                    break;
                }
                case ETargetType.RandomAlly:
                {
                    if ((self.IsAlly && isCharm == false) || (self.IsAlly == false && isCharm))
                    {
                        // Dead roles are filtered out before the draw, so the random index can
                        // only pick a living role.
                        List<BattleRole> allies = BattleHelper.FightContent.Allies.Where(o => o.IsDeath == false).ToList();
                        // When every role on that side is dead, no draw is made and the result
                        // stays empty.
                        if (allies.Count > 0)
                        {
                            var random = BattleHelper.RandomRange(0, allies.Count);
                            targets.Add(allies[random]);
                        }
                    }
                    else
                    {
                        List<BattleNpcRole> enemies = BattleHelper.FightContent.CurWaveEnemies.Where(o => o.IsDeath == false).ToList();
                        if (enemies.Count > 0)
                        {
                            var random = BattleHelper.RandomRange(0, enemies.Count);
                            targets.Add(enemies[random]);
                        }
                    }
                    break;
                }
                case ETargetType.RandomEnemy:
                {
                    // This is the same side test as RandomAlly, with the enemy and ally lists
                    // swapped.
                    if ((self.IsAlly && isCharm == false) || (self.IsAlly == false && isCharm))
                    {
                        List<BattleNpcRole> enemies = BattleHelper.FightContent.CurWaveEnemies.Where(o => o.IsDeath == false).ToList();
                        if (enemies.Count > 0)
                        {
                            var random = BattleHelper.RandomRange(0, enemies.Count);
                            targets.Add(enemies[random]);
                        }
                    }
                    else
                    {
                        List<BattleRole> allies = BattleHelper.FightContent.Allies.Where(o => o.IsDeath == false).ToList();
                        if (allies.Count > 0)
                        {
                            var random = BattleHelper.RandomRange(0, allies.Count);
                            targets.Add(allies[random]);
                        }
                    }
                    break;
                }
            }

            return targets;
        }
    }
}
