/*
 * Frightens each target according to its role type. Humans, investigators, partners and monsters
 * flee. They move to their side's escaped list and leave the active lists, their model plays the
 * escape animation and is hidden, the escape is logged, and the fight-over check runs. Mythical
 * creatures do not flee but lose their queued action instead. Other role types and null targets
 * are skipped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using NPOI.HSSF.Record;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 恐惧注入术效果(非通用效果)
    /// </summary>
    [LabelText("恐惧注入术效果(非通用效果)")]
    public class ScareMagicEffectOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || data.Targets == null)
            {
                return;
            }
            for (int i = 0;  i < data.Targets.Count;  i++)
            {
                BattleRole target = data.Targets[i];
                if (target == null)
                {
                    continue;
                }
                
                switch (target.Data.RoleType)
                {
                    case ERoleType.Human:
                    case ERoleType.Investigator:
                    case ERoleType.Partner:
                    case ERoleType.Monster:
                    {
                        // An ally is added to the escaped list before it leaves the ally lists and
                        // triggers its quit-team buffs.
                        if (target.IsAlly)
                        {
                            BattleHelper.FightContent.EscapeAllies.Add(target);
                            BattleHelper.FightContent.Allies.Remove(target);
                            BattleHelper.FightContent.AllAllies.Remove(target);
                            await target.TriggerBuffs(EBuffTriggerType.QuitTeam);
                        }
                        else
                        {
                            // Only NPC enemies move between the enemy lists. A non-NPC enemy stays
                            // in them but still has its model hidden and its escape logged.
                            BattleNpcRole npc = target as BattleNpcRole;
                            if (npc != null)
                            {
                                BattleHelper.FightContent.EscapeEnemies.Add(npc);
                                BattleHelper.FightContent.CurWaveEnemies.Remove(npc);
                                BattleHelper.FightContent.AllEnemies.Remove(npc);
                                await npc.TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                            }
                        }
                        
                        // HUD icons and buff displays are closed before the escape animation, and
                        // then the map model is deactivated.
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

                        // Log entries are written only during a battle with a recorder, while the
                        // list changes above happen in every case.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                        {
                            BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                            { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Escape };
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target);
                        }
                        // Runs after every fleeing target, because each flight changes the active
                        // lists.
                        await BattleHelper.FightContent.CheckFightOver();
                    }
                        break;
                    case ERoleType.MythicalCreature:
                    {
                        // A mythical creature without behaviour data is left unchanged, and
                        // nothing is logged for it.
                        if (target.CurrentBehaviourData != null)
                        {
                            // The acting role's buffs react only when the cleared action belonged
                            // to a role on the other side.
                            bool triggerBuff = data.Self.IsAlly != target.IsAlly;
                            await target.CurrentBehaviourData.Clear();
                            if (triggerBuff)
                            {
                                await data.Self.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, target);
                            }
                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                            {
                                BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                                {
                                    LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ActionClear
                                };
                                BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target);
                            }
                        }
                    }
                        break;
                }
            }
        }
    }
}
