/*
 * Moves each target to the other side of the battle, or out of the battle when that side is full.
 * Each target first loses its queued action. A target that joins a side is added to the
 * FightContent lists, and one that cannot is recorded as escaped. Its model is then hidden with
 * the escape animation, the receiving side's positions are refreshed and set again in the current
 * room, and the fight-over check runs after every target. Nothing happens outside a battle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using NPOI.HSSF.Record;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 心灵支配术效果(非通用效果)
    /// </summary>
    [LabelText("心灵支配术效果(非通用效果)")]
    public class PsychicDominationOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Buff ID
        /// </summary>
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || data.Targets == null)
            {
                return;
            }

            if (BattleHelper.IsInBattle)
            {
                for (int i = 0; i < data.Targets.Count; i++)
                {
                    BattleRole target = data.Targets[i];
                    // needRefreshPos marks that the target joined a side, and freshEnemy says
                    // which side to refresh: true means the enemies.
                    bool needRefreshPos = false;
                    bool freshEnemy = false;

                    if (target != null)
                    {
                        // Read before the target changes lists, so it reflects the sides at the
                        // time of casting. The acting role's buffs react only when the cleared
                        // action belonged to an opposing role.
                        bool triggerBuff = data.Self.IsAlly != target.IsAlly;
                        await target.CurrentBehaviourData.Clear();
                        if (triggerBuff)
                        {
                            await data.Self.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, target);
                        }

                        // An ally leaves both ally lists and triggers its quit-team buffs before
                        // it goes anywhere else.
                        if (target.IsAlly)
                        {
                            {
                                BattleHelper.FightContent.Allies.Remove(target);
                                BattleHelper.FightContent.AllAllies.Remove(target);
                                await target.TriggerBuffs(EBuffTriggerType.QuitTeam);

                                // The enemy wave takes at most three roles here. Example: with two
                                // enemies in the current wave, an NPC ally joins as the third;
                                // with three, it is recorded as an escaped ally.
                                if (target is BattleNpcRole && BattleHelper.FightContent.CurWaveEnemies.Count < 3)
                                {
                                    // The target is cast to BattleNpcRole here. An ally that is
                                    // not one is recorded as escaped instead.
                                    BattleHelper.FightContent.CurWaveEnemies.Add(target as BattleNpcRole);
                                    BattleHelper.FightContent.AllEnemies.Add(target as BattleNpcRole);
                                    needRefreshPos = true;
                                    freshEnemy = true;
                                }
                                else
                                {
                                    BattleHelper.FightContent.EscapeAllies.Add(target);
                                }
                            }
                        }
                        else
                        {
                            // Only NPC enemies are removed from the enemy lists and trigger their
                            // quit buffs. A non-NPC enemy keeps its enemy entries but can still
                            // join the allies.
                            BattleNpcRole npc = target as BattleNpcRole;
                            if (npc != null)
                            {
                                BattleHelper.FightContent.CurWaveEnemies.Remove(npc);
                                BattleHelper.FightContent.AllEnemies.Remove(npc);
                                await npc.TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                            }
                            // The same three-role cap applies to the ally list, and it is checked
                            // after the enemy removal.
                            if (BattleHelper.FightContent.Allies.Count < 3)
                            {
                                BattleHelper.FightContent.Allies.Add(target);
                                BattleHelper.FightContent.AllAllies.Add(target);
                                needRefreshPos = true;
                                freshEnemy = false;
                            }
                            else
                            {
                                BattleHelper.FightContent.EscapeEnemies.Add(npc);
                            }
                        }
                        
                        // Runs for every target, whether it changed sides or escaped.
                        if (target.Model != null && target.Model.MapModel != null)
                        {
                            if (target.Model.Hud != null)
                            {
                                await target.Model.Hud.CloseSkillIcon(true);
                                target.Model.Hud.CloseBuffShow();
                                target.Model.Hud.CloseBuffShowElement();
                            }
                            await target.Model.PlayEscapeAnim();
                            await target.Model.MapModel.SetActive(false);
                            target.Model.PlayIdle(false);
                        }
                        
                        if (needRefreshPos)
                        {
                            // The room entity is tried as a battle room first, and the
                            // explore-room cast is used when that cast fails.
                            MOD_Entity_BattleRoom battleRoom = BattleHelper.FightContent.Room.RoomEntity as MOD_Entity_BattleRoom;
                            MOD_Entity_ExploreRoom explorRoom = BattleHelper.FightContent.Room.RoomEntity as MOD_Entity_ExploreRoom;
                            
                            if (freshEnemy)
                            {
                                // For enemies, SetRole gets a new BattleRole list built from the
                                // current wave and false; the ally branch passes the ally list
                                // itself and true.
                                await BattleHelper.FightContent.UpdateEnemiesPos();
                                if (battleRoom == null)
                                {
                                    await explorRoom.SetRole(Singleton<GameWorld>.Instance.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList(), false);;
                                }
                                else
                                {
                                    await battleRoom.SetRole(Singleton<GameWorld>.Instance.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList(), false);
                                }
                            }
                            else
                            {
                                await BattleHelper.FightContent.UpdateAlliesPos();
                                if (battleRoom == null)
                                {
                                    await explorRoom.SetRole(Singleton<GameWorld>.Instance.FightContent.Allies, true);
                                }
                                else
                                {
                                    await battleRoom.SetRole(Singleton<GameWorld>.Instance.FightContent.Allies, true);
                                }
                            }
                        }
                        // Checked after each target, because each move changes the sides' lists.
                        await BattleHelper.FightContent.CheckFightOver();
                    }
                }
            }
        }
    }
}
