/*
 * Runs three per-round battle steps: constitution checks for comatose roles, bringing in the next
 * enemy wave, and carrying out queued actions in turn order. The coma step gathers dice from
 * allies and current-wave enemies, resolves and animates them as one batch, then notifies each
 * checked role. The wave step refills CurWaveEnemies when the current wave is empty, or fully dead
 * while other enemies live, and can place the new wave in the room. The action loop takes roles
 * from the front of SequenceList until it empties, a result is set, the fight ends, or a restart
 * or give-up break is raised.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
    public partial class BattleFightContent
    {
        /// <summary>
        /// Allies' dice come before enemies' dice in the combined list, and both the resolver and
        /// the animation get that one list.
        /// </summary>
        private async Task _CheckRoleComaProcess()
        {
            List<DiceResultData> diceList = new List<DiceResultData>();
            List<DiceResultData> eDiceList = new List<DiceResultData>();
        
            for (int i = 0; i < Allies.Count; i++)
            {
                if (Allies[i].CheckComaNeedConCheck())
                {
                    diceList.Add(Allies[i].RollConDice);
                }
            }

            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                if (CurWaveEnemies[i].CheckComaNeedConCheck())
                {
                    eDiceList.Add(CurWaveEnemies[i].RollConDice);
                }
            }
        
            // When no role needs a check, the battle message panel is hidden instead and no delay
            // is added.
            if(eDiceList.Count > 0 || diceList.Count > 0)
            {
                List<DiceResultData> allDiceList = new List<DiceResultData>();
                allDiceList.AddRange(diceList);
                allDiceList.AddRange(eDiceList);
                await BattleHelper.UpdateDiceResultData(allDiceList);
                await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(allDiceList);
                        
                // The roles are queried again here rather than remembered from the first pass, and
                // OnComaConCheckOver runs only after UpdateDiceResultData and the dice animation
                // have both completed.
                for (int i = 0; i < Allies.Count; i++)
                {
                    if (Allies[i].CheckComaNeedConCheck())
                    {
                        Allies[i].OnComaConCheckOver();
                    }
                }
                
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    if (CurWaveEnemies[i].CheckComaNeedConCheck())
                    {
                        CurWaveEnemies[i].OnComaConCheckOver();
                    }
                }
                
                // Short pause after the checks finish, before the round continues.
                await new WaitForSeconds(0.2f);
            }
            else
            {
                PrefabSingleton<UIBattlePanel>.Instance.HideBattleMessagePanel(true);
            }
        }
	
        public async Task UpdateCurrentWaveEnemies(bool setRoomPos = false)
        {   
            // Refills only when the list is empty, or when every current-wave enemy is dead and at
            // least one enemy in AllEnemies still lives; if every enemy is dead the list is left
            // as it is.
            if (CurWaveEnemies.Count == 0 || (CurWaveEnemies.Find(o => !o.IsDeath) == null &&
                                              AllEnemies.Find(o => !o.IsDeath) != null))
            {
                CurWaveEnemies.Clear();
                
                if (CreateInfo != null && CreateInfo.IsCustomWaveEnemy)
                {
                    await _UpdateCustomWaveCurrentWaveEnemies();
                }
                else
                {
                    for (int i = 0; i < AllEnemies.Count; i++)
                    {
                        BattleNpcRole cur = AllEnemies[i];
                        // Once three enemies are taken, every later entry in AllEnemies, alive or
                        // dead, has its map model hidden; with five living enemies the first three
                        // are shown and added and the last two hidden. Dead enemies met before the
                        // cap are skipped without changing visibility.
                        if (CurWaveEnemies.Count == 3)
                        {
                            if (cur.Model != null && cur.Model.MapModel != null)
                            {
                                await AllEnemies[i].Model.MapModel.SetActive(false);
                            }
                            continue;
                        }
                    
                        if (AllEnemies[i].IsDeath)
                        {
                            continue;
                        }
                        
                        if (cur.Model != null && cur.Model.MapModel != null)
                        {
                            await AllEnemies[i].Model.MapModel.SetActive(true);
                        }
                    
                        CurWaveEnemies.Add(AllEnemies[i]);
                    }
                
                    // The wave counter only advances in the default branch, not for custom waves.
                    CurWave += 1;
                }
                
                // Hides the models of all dead enemies, then hands the new wave to the room
                // entity, used as a battle room when it is one and otherwise as an explore room.
                if (setRoomPos)
                {
                    for (int i = 0; i < AllEnemies.Count; i++)
                    {
                        if (AllEnemies[i].IsDeath && AllEnemies[i].Model != null && AllEnemies[i].Model.MapModel != null)
                        {
                            await AllEnemies[i].Model.MapModel.SetActive(false);
                        }
                    }

                    List<BattleRole> roleList = new List<BattleRole>();
                    roleList.AddRange(CurWaveEnemies);
                    MOD_Entity_BattleRoom entityBattleRoom = Room.RoomEntity as MOD_Entity_BattleRoom;
                    MOD_Entity_ExploreRoom entityExploreRoom = Room.RoomEntity as MOD_Entity_ExploreRoom;
                    if (entityBattleRoom == null)
                    {
                        await entityExploreRoom.SetRole(roleList, false);
                    }
                    else
                    {
                        await entityBattleRoom.SetRole(roleList, false);
                    }
                    
                    // Positions are updated after the room has received the roles.
                    await UpdateEnemiesPos();
                    
                    // Each new enemy fades in and gets its first-round setup, then the method
                    // waits 1.25 seconds before returning.
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        CurWaveEnemies[i].Model.PlayModelAnim("FadeIn", 0);
                        CurWaveEnemies[i].OnBattleFirstRound();
                    }

                    await new WaitForSeconds(1.25f);
                }
            }
        }

        public async Task OnCalculationResult()
        {
            while (SequenceList.Count > 0)
            {
                // Cleared at the start of each pass so no role is marked as acting while the loop
                // waits or skips.
                CurActionRole = null;
                if (CurrentResult != EFightResult.None)
                {
                    break;
                }

                BattleRole role = SequenceList[0];
                await new WaitForSeconds(0.3f);

                // An escaped role is removed without acting, but the fight-over check still runs
                // so the battle can end on its departure.
                if (role.IsEscape)
                {
                    if (SequenceList.Count > 0)
                    {
                        SequenceList.RemoveAt(0);
                    }
                    
                    if (!IsFightOver)
                    {
                        await CheckFightOver(true);
                    }
                    
                    if (IsFightOver)
                    {
                        break;
                    }

                    continue;
                }
                
                CurActionRole = role;
                
                EBattleActionType actionType = EBattleActionType.None;
                SkillData.BattleSkillData skillData = null;
                SkillData.MagicSkillData magicData = null;
                ETargetSelect eTargetSelect = ETargetSelect.None;
                List<BattleRole> tsList = new List<BattleRole>();
                // The action type, skill, magic, target mode and a snapshot of the targets are
                // captured before Run; the selection record is saved only when these show a typed
                // action with a skill or magic and a target mode.
                if (role.CurrentBehaviourData != null)
                {
                    if (role.CurrentBehaviourData.BattleSkillData == null || role.CurrentBehaviourData.MagicData == null)
                    {
                        actionType = role.CurrentBehaviourData.ActionType;
                        skillData = role.CurrentBehaviourData.BattleSkillData;
                        magicData = role.CurrentBehaviourData.MagicData;
                        eTargetSelect = role.CurrentBehaviourData.TargetSelectType;
                        tsList.AddRange(role.CurrentBehaviourData.Targets);
                    }
                }
                
                // 行动开始的事件触发，和对行动单位的处理   
                await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_BattleTrigger>(EGameEvent_BattleTrigger.ActionStart);
                // ActionStart runs after the battle-trigger event and before the HUD refresh, so
                // the HUD reflects the acting role.
                await role.ActionStart();
                await _UpdateHUDSkillShow();
                // 行动
                await role.CurrentBehaviourData.Run();
                
                // 记录对象选择记录
                if (actionType != EBattleActionType.None
                    && (skillData != null ||  magicData != null)
                 && eTargetSelect != ETargetSelect.None)
                {
                    SaveRoleSkillSelectRecord(role, actionType, skillData, magicData, eTargetSelect, tsList);
                }

                await role.ActionEnd();
                
                CurActionRole = null;
                await _UpdateHUDSkillShow(false);

                // Removal comes after ActionEnd, so SequenceList[0] stays the acting role for the
                // whole action.
                if (SequenceList.Count > 0)
                {
                    SequenceList.RemoveAt(0);
                }

                // Waits frame by frame while the performance pause is set, before any break or
                // fight-over check.
                while (BattlePerformPause)
                {
                    await new WaitForEndOfFrame();
                }

                // A restart or give-up break leaves the loop without running the fight-over check.
                if (IsRestartBattleBreak || IsGiveUpBattleBreak)
                {
                    break;
                }
                
                // CheckFightOver is called only if the fight is not already over, and the loop
                // stops as soon as IsFightOver is set.
                if (!IsFightOver)
                {
                    await CheckFightOver(true);
                }
                    
                if (IsFightOver)
                {
                    break;
                }
            }
        }
    }
}
