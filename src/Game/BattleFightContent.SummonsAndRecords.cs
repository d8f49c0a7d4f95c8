using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using MOD;
using UnityEngine;
using UnityEngine.Events;

namespace Game
{
    public partial class BattleFightContent
    {
        /// <summary>
        /// Walks backwards from the current control role to the nearest earlier role in this
        /// round's list that can still act and is not grabbed, and hands control to it. When
        /// ignoreSelectFinish is false, roles that already finished choosing are skipped too. If
        /// nothing earlier qualifies, or the current role is first or absent (IndexOf gives 0 or
        /// -1), control stays where it is.
        /// </summary>
        public void UpdatePreviousControlRole(bool ignoreSelectFinish = false)
        {
            if (CurRoundControlRoleList.Count > 0)
            {
                int curIndex = CurRoundControlRoleList.IndexOf(CurControlRole);
                // The lower bound of 1 covers both "already the first role" and "not in the list
                // at all", so the loop only runs when an earlier entry exists.
                if (curIndex > 0 && curIndex < CurRoundControlRoleList.Count)
                {
                    for (int i = curIndex - 1; i >= 0 ; i--)
                    {
                        BattleRole role = CurRoundControlRoleList[i];
                        bool needRefresh = false;//忽略掉已经死的角色
                        if (ignoreSelectFinish)
                        {
                            needRefresh = !role.IsUnableAct && !role.IsGrabbed;
                        }
                        else
                        {
                            needRefresh = !role.IsUnableAct && !role.IsGrabbed && !role.IsActionSelectionFinish;
                        }
                        
                        if (needRefresh)
                        {
                            // IsHero is cleared on the old role before the switch and set on the
                            // new one after it, so at most one role in the round carries the flag
                            // at a time.
                            CurControlRole.IsHero = false;
                            SetCurrentControlRole(role);
                            CurControlRole.IsHero = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every ally that has finished choosing an action is marked as decided. Allies that have
        /// not finished keep their current IsActionDecision value; it is never reset to false here.
        /// </summary>
        public void CheckAllAllyActionFinish()
        {
            if (Allies != null)
            {
                Allies.ForEach(o =>
                {
                    if (o.IsActionSelectionFinish)
                    {
                        o.IsActionDecision = true;
                    }
                });
            }
        }

        /// <summary>
        /// active true means dialogue is over and the HUDs come back; false hides them.
        /// IsInNovelState is always the inverse of active, both here and on the battle panel.
        /// </summary>
        public void ActiveAllRoleHUDOnDialogInBattle(bool active)
        {
            IsInNovelState = !active;
            //设置状态面板是否在剧情对话时开启
            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            }

            // Only current allies and enemies of the current wave are touched. Escaped roles and
            // roles from other waves keep their HUD state.
            for (int i = 0; i < Allies.Count; i++)
            {
                var entity = Allies[i];
                if (entity.Model != null && entity.Model.Hud != null)
                {
                    entity.Model.Hud.ActiveUIOnDialogInBattle(active);
                }
            }
            
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                var entity = CurWaveEnemies[i];
                if (entity.Model != null && entity.Model.Hud != null)
                {
                    entity.Model.Hud.ActiveUIOnDialogInBattle(active);
                }
            }

            
            // HasInstance is checked first so this call does not create the battle panel when it
            // is not open.
            if (PrefabSingleton<UIBattlePanel>.HasInstance)
            {
                PrefabSingleton<UIBattlePanel>.Instance.HideBattleMessagePanel(false);
                PrefabSingleton<UIBattlePanel>.Instance.ActiveBattleLogButtonInActionPerformState(active);
                PrefabSingleton<UIBattlePanel>.Instance.IsInNovelState = !active;
            }
        }

        //角色逃跑
        public async Task EscapeBattle(BattleRole role, bool isSelfActionEscape)
        {
            // Escapes a role from battle. The role is moved into the escape list before any
            // animation plays, so fight-over checks and list lookups already treat it as gone
            // while the animation runs.
            if (role == null)
            {
                return;
            }
            
            //加入逃跑的List
            if (role.IsAlly)
            {
                // An ally is taken out of both Allies and AllAllies, so it no longer counts for
                // this wave or for the whole battle. RestoreBattleRole is the reverse of this
                // step.
                BattleHelper.FightContent.EscapeAllies.Add(role);
                BattleHelper.FightContent.Allies.Remove(role);
                BattleHelper.FightContent.AllAllies.Remove(role);
                await role.TriggerBuffs(EBuffTriggerType.QuitTeam);
            }
            else
            {
                // A non-ally that is not a BattleNpcRole is not added to any escape list and
                // triggers no buffs, but the animation, log and fight-over check below still run
                // for it.
                if (role is BattleNpcRole npcRole)
                {
                    BattleHelper.FightContent.EscapeEnemies.Add(npcRole);
                    BattleHelper.FightContent.CurWaveEnemies.Remove(npcRole);
                    BattleHelper.FightContent.AllEnemies.Remove(npcRole);
                    await npcRole.TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                }
            }
            
            //角色逃跑动作
            if (role.Model != null && role.Model.MapModel != null)
            {
                if (role.Model.Hud != null)
                {
                    // HUD elements are closed before the escape animation, so skill icons and buff
                    // displays do not float over an empty spot.
                    await role.Model.Hud.CloseSkillIcon(true);
                    role.Model.Hud.CloseBuffShow();
                    role.Model.Hud.CloseBuffShowElement();
                }
                await role.Model.PlayEscapeAnim();
                await role.Model.MapModel.SetActive(false);
                // PlayIdle runs after the map model is hidden, leaving the animator in a neutral
                // state in case the role is restored later.
                role.Model.PlayIdle(false);
            }

            // The active-escape flag is set only when the role chose to flee itself and is either
            // the hero or a role whose AI can be controlled. Escapes forced by an effect do not
            // set it.
            if (isSelfActionEscape && role.Data != null)
            {
                if (role.IsHero || role.Data.CanControlAI)
                {
                    role.IsActiveEscape = true;
                }
            }

            if (BattleHelper.IsInBattle)
            {
                if (BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.Escape,
                    };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, role);
                }
            }

            // The fight-over check runs after the lists have changed, so a side that has just lost
            // its last role ends the battle. The crazy trait trigger comes after this check.
            await BattleHelper.FightContent.CheckFightOver(false,true);
            await TraitHelper.TriggerCrazyTrait(role, ECrazyTraitTrigger.EscapeInBattle,0);
        }

        /// <summary>
        /// Finds the role whose GrabData points at the given role. The search order is allies, then
        /// enemies, then escaped allies, then escaped enemies, then temporary enemies. It returns
        /// null if the role is not grabbed or no holder is found.
        /// </summary>
        public BattleRole GetGrabSource(BattleRole role)
        {
            BattleRole source = null;
            if (role != null && role.IsGrabbed)
            {
                source = AllAllies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                if (source == null)
                {
                    source = AllEnemies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                    if (source == null)
                    {
                        // This repeats the AllEnemies search just above, so it can only return
                        // null when it is reached.
                        source = AllEnemies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                        if (source == null)
                        {
                            source = EscapeAllies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                            if (source == null)
                            {
                                source = EscapeEnemies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                                if (source == null)
                                {
                                    source = TmpEnemies.Find(o => o.GrabData != null && o.GrabData.Role == role);
                                }
                            }
                        }
                    }
                }
            }

            return source;
        }

#if OTHER_VERSION // another version's RemoveBattleRole/RestoreBattleRole (ConfigData.PlaceHolder, no key); the game's are in BattleFightContent.RemoveAndRestore.cs
        /// <summary>
        /// Removes a role from AllAllies or AllEnemies only; Allies and CurWaveEnemies are left as
        /// they are. It plays the same exit animation as an escape, then reports through callBack
        /// that the role waiting for support has entered.
        /// </summary>
        public async Task RemoveBattleRole(BattleRole role,UnityAction<string> callBack)
        {
            if (role == null)
            {
                return;
            }

            // A role is assumed to be in at most one of the two lists, so only the first match is
            // removed.
            if (AllAllies.Contains(role))
            {
                AllAllies.Remove(role);
            }
            else if (AllEnemies.Contains(role))
            {
                AllEnemies.Remove(role);
            }

            //角色逃跑动作
            if (role.Model != null && role.Model.MapModel != null)
            {
                if (role.Model.Hud != null)
                {
                    await role.Model.Hud.CloseSkillIcon(true);
                    role.Model.Hud.CloseBuffShow();
                    role.Model.Hud.CloseBuffShowElement();
                }
                await role.Model.PlayEscapeAnim();
                await role.Model.MapModel.SetActive(false);
                role.Model.PlayIdle(false);
            }

            if (role.Data != null && role.Data.ConfigData != null)
            {
                // The callback is skipped when the role has no config data, so callers cannot
                // count on it always firing.
                callBack?.Invoke("待" + role.Data.ConfigData.Name + "支援的角色已经登场");
            }
        }

        /// <summary>
        /// Brings an escaped role back, matching on its config PlaceHolder. If no escaped role has
        /// that key, nothing happens.
        /// </summary>
        public async Task RestoreBattleRole(string key,bool isAlly)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (isAlly)
            {
                // Find returns the first match, so only one role comes back even when several
                // escaped roles share a placeholder.
                BattleRole role = EscapeAllies.Find(o => o.Data != null && o.Data.ConfigData != null && o.Data.ConfigData.PlaceHolder == key);
                if (role != null)
                {
                    EscapeAllies.Remove(role);
                    Allies.Add(role);
                    AllAllies.Add(role);

                    if (role.Model != null)
                    {
                        role.Model.Hud.SetActiveState(true);
                        role.Model.PlayIdle(false);
                    }
                    // This reads role.Model.Hud without checking Model for null, so it depends on
                    // the role still having a model.
                    if (role.Model.Hud != null)
                    {
                        role.Model.Hud.ActiveUIOnDialogInBattle(true);
                    }
                    if (BattleHelper.MapContent != null)
                    {
                        await role.Model.MapModel.SetActive(true);
                        await role.Model.MapModel.SetAlpha(0,1,0.4f);
                        BattleHelper.FightContent.ChangeRolePositionInBattle(role, role.PositionInBattle);
                        // A role restored during the action stage is marked as decided, so it does
                        // not ask for input in the current round.
                        if (CurrentPhase == EFightPhase.ActionStage)
                        {
                            role.IsActionDecision = true;
                        }
                    }
                }
            }
            else
            {
                BattleNpcRole role = EscapeEnemies.Find(o => o.Data != null && o.Data.ConfigData != null && o.Data.ConfigData.PlaceHolder == key);
                if (role != null)
                {
                    EscapeEnemies.Remove(role);
                    CurWaveEnemies.Add(role);
                    AllEnemies.Add(role);

                    if (role.Model != null)
                    {
                        role.Model.SetHudActiveState(true,0);
                        role.Model.Hud.ActiveUIOnDialogInBattle(true);
                        role.Model.Hud.SetActiveState(true);
                        // The fight module is rebuilt, and the life state set to Real, while auto
                        // sorting is on. Sorting is turned off again once positioning is done.
                        role.BuildFightModule(0);
                        role.Model.SetAutoSortingLayer(true);
                        if (BattleHelper.MapContent != null)
                        {
                            BattleHelper.FightContent.ChangeRolePositionInBattle(role, role.PositionInBattle);
                            await role.ChangeLifeState((int) ELifeState.Real,true);
                        }
                        role.Model.SetAutoSortingLayer(false);
                    }
                    if (BattleHelper.MapContent != null)
                    {
                        await role.Model.MapModel.SetActive(true);
                        await role.Model.MapModel.SetAlpha(0,1,0.4f);
                        if (CurrentPhase == EFightPhase.ActionStage)
                        {
                            role.IsActionDecision = true;
                        }
                    }
                }
            }
        }
#endif

        /// <summary>
        /// Summons a role beside target. If target is grabbed, its grabber is used as the anchor
        /// instead. When the side is full, the earliest summon is removed first. Positions after
        /// the anchor are shifted up by one before the new role is placed.
        /// </summary>
        public async Task AddSummonRole(BattleRole target, int id, bool isFront, bool isPartner, string coverRoleKey = "", BattleRole orginRole = null, UnityAction<BattleRole> callBack = null, BattleSkillEvent.RoleEffectShowData finalEffect = null)
        {
            //召唤怪物进入第一回合
            if (target == null)
            {
                return;
            }

            BattleRole finalTarget = target;
            if (target.IsGrabbed)
            {
                // When the grab source cannot be found, finalTarget is null and the method ends at
                // the error log below without summoning anything.
                finalTarget = GetGrabSource(target);
            }
            
            if (finalTarget != null)
            {
                // 如果超过最大数量的人，就移除时间最早的的人。
                bool checkIsMax = false;
                if (finalTarget.IsAlly)
                {
                    // The cap compares the current Allies or CurWaveEnemies count against
                    // MAX_ONE_SIDE_ROLE_COUNT. Escaped roles and roles from other waves do not
                    // count.
                    checkIsMax = Allies.Count >= MAX_ONE_SIDE_ROLE_COUNT;
                }
                else
                {
                    checkIsMax = CurWaveEnemies.Count >= MAX_ONE_SIDE_ROLE_COUNT;
                }
                
                if (checkIsMax)
                {
                    await RemoveEarliestSummonRole(finalTarget.IsAlly);
                }

                int toAddPos = 0;
                bool stopAddPosLogic = false;
                //将角色靠后一位
                if (finalTarget.IsAlly)
                {
                    // Roles behind the anchor are captured before anything moves, so the anchor
                    // itself is never part of this shift.
                    List<BattleRole> overPosRoles = Allies.Where(o => o.PositionInBattle > finalTarget.PositionInBattle).ToList();
                    // An anchor that died and has already left the list gives up its own slot to
                    // the summon, and nothing else is shifted.
                    if (finalTarget.IsDeath && !Allies.Contains(finalTarget))
                    {
                        toAddPos = finalTarget.PositionInBattle;
                        stopAddPosLogic = true;
                    }
                    else if (isFront)
                    {
                        // isFront means opposite things on the two sides. For allies it puts the
                        // summon at anchor+1. For enemies it puts the summon at the anchor's slot
                        // and pushes the anchor back. Example: with the anchor at 2, an ally
                        // summon lands at 3, while an enemy summon lands at 2 and the anchor moves
                        // to 3.
                        toAddPos = finalTarget.PositionInBattle + 1;
                    }
                    else
                    {
                        toAddPos = finalTarget.PositionInBattle;
                        finalTarget.SetPositionInBattle(finalTarget.PositionInBattle + 1);
                        if (target.IsGrabbed)
                        {
                            // The grab source is looked up again after the anchor's position
                            // changed.
                            finalTarget = GetGrabSource(target);
                        }
                    }

                    if (overPosRoles.Count > 0 && !stopAddPosLogic)
                    {
                        overPosRoles.ForEach(o => o.SetPositionInBattle(o.PositionInBattle + 1));
                    }

                    // The position worked out above is handed to the overload that builds and
                    // places the role. TriggerBattleEnhanceEffect then runs after every successful
                    // summon, so entry buffs apply to the new role.
                    await AddSummonRole(id, toAddPos, isPartner, coverRoleKey, orginRole, callBack,finalEffect);
                }
                else
                {
                    List<BattleNpcRole> overPosRoles = CurWaveEnemies.Where(o => o.PositionInBattle > finalTarget.PositionInBattle).ToList();
                    if (finalTarget.IsDeath && !CurWaveEnemies.Contains(finalTarget))
                    {
                        toAddPos = finalTarget.PositionInBattle;
                        stopAddPosLogic = true;
                    }
                    else if (isFront)
                    {
                        toAddPos = finalTarget.PositionInBattle;
                        finalTarget.SetPositionInBattle(finalTarget.PositionInBattle + 1);
                    }
                    else
                    {
                        toAddPos = finalTarget.PositionInBattle + 1;
                    }

                    if (overPosRoles.Count > 0 && !stopAddPosLogic)
                    {
                        overPosRoles.ForEach(o => o.SetPositionInBattle(o.PositionInBattle + 1));
                    }

                    await AddSummonRole(id, toAddPos, isPartner, coverRoleKey, orginRole, callBack,finalEffect);
                }

                //出场后要检查一下进场的BUFF
                await TriggerBattleEnhanceEffect();
            }
            else
            {
                // target.Data is read without a null check in this error path.
                Debug.LogError("无法找到角色的抓取源头:" + target.Data.ConfigId);
            }
        }

#if OTHER_VERSION // another version's summon (Data_NpcData, Init_Simple, BuffManager); the game's is in BattleFightContent.SummonAndQuit.cs
        /// <summary>
        /// Builds a new NPC role from character config id and puts it at posIndex. It copies loot
        /// or limit break from orginRole, assigns a fight id and a global summon order, installs
        /// the model, then places it.
        /// </summary>
        public async Task AddSummonRole(int id, int posIndex, bool isPartner, string coverRoleKey = "", BattleRole orginRole = null, UnityAction<BattleRole> callBack = null, BattleSkillEvent.RoleEffectShowData finalEffect = null)
        {
            //召唤怪物进入第一回合
            Data_NpcData tempData = new Data_NpcData();
            tempData.ConfigId = id;
            tempData.ConfigData =
                Singleton<ResManager>.Instance.CharacterData.Find(o => o.Id == id);
            
            BattleNpcRole tempRole = new BattleNpcRole();
            tempRole.Init_Simple(tempData);

            if (!tempRole.IsAlly)
            {
                if (orginRole != null)
                {
                    // A summon that replaces an origin role marks that origin as not losing EXP.
                    // The same flag is set on an enemy summon further down.
                    orginRole.IsLoseEXPInBattle = false;
                    tempRole.CopyLoot(orginRole);
                }
                
                //为敌方人员属性添加随机数值
                if (CurWaveEnemies.Count != 0)
                {
                    int addRate = Singleton<GameRandom>.Instance.RandomNext(1, 100);
                    if (addRate <= Singleton<GameWorld>.Instance.GameConfig.CombatConfig.EnemyStatsJumpRate)
                    {
                        tempRole.AddJumpValue(Singleton<GameWorld>.Instance.GameConfig.CombatConfig.EnemyStatsMax);
                    }
                    else
                    {
                        tempRole.AddRandomValue();
                    }
                }
            }
            else
            {
                if (orginRole != null)
                {
                    orginRole.IsLoseEXPInBattle = false;
                    tempRole.Data.CopyLimitBreak(orginRole.Data);
                }
            }
            
            int coverPos = posIndex;
            //填充相应的角色
            if (tempRole.IsAlly)
            {
                tempRole.IsPartner = isPartner;
            }

            // The fight id packs several counts into decimal digits. Example: id 7, 3 roles in the
            // round, 2 allies and position 4 gives 700000+4000+300+40 = 704340. Once a part goes
            // past its digit range it runs into the next part, so two summons can get the same id.
            int fightID = id*100000 + (CurRoundControlRoleList.Count + 1)*1000 + (Allies.Count + 1)*100 + coverPos*10;
            await BattleHelper.FightContent.InitBattleRoleData(tempRole, fightID, orginRole, true);

            //在这里初始化了召唤角色的Buff的施放者
            tempRole.InitBattleBuff(null);
            tempRole.IsSummonRole = true;
            // SummonIndex comes from a counter on BuffManager that only ever goes up.
            // RemoveEarliestSummonRole uses it to find the oldest summon.
            tempRole.SummonIndex = Singleton<BuffManager>.Instance.SummonCount;
            Singleton<BuffManager>.Instance.SummonCount += 1;
            if (tempRole.IsAlly)
            {
                tempRole.Data.ConfigData.Skill.ToList().ForEach(o =>
                {
                    // Ally summons start every skill at the configured initial cooldown minus one,
                    // so each skill is one round nearer ready than it would be from config alone.
                    tempRole.SetSkillCutDownRound(o, Singleton<GameWorld>.Instance.GameConfig.SkillTypeInitCoolDownRound - 1);
                });
            }
            
            await tempRole.Install(tempRole.IsHero, false, 0.4f, finalEffect,tempRole.IsAlly ? coverRoleKey : null);
            
            //设置敌方属性
            if (!tempRole.IsAlly)
            {
                if (orginRole != null)
                {
                    tempRole.Model.Ins.localScale = orginRole.Model.Ins.localScale;
                    tempRole.IsLoseEXPInBattle = false;
                    tempRole.IsAutoSettleProperty = true;
                    tempRole.SetLiftState(ELifeState.Real);
                }
            }
            else
            {
                tempRole.Model.Ins.localScale = BattleHelper.GameDataContent.AllyRoleScale;
            }
            
            if (tempRole.IsAlly)
            {
                // InsertRoleToPosition is awaited here, so its moves are done before callBack
                // fires.
                await InsertRoleToPosition(tempRole, coverPos);
            }
            else
            {
                // startIndex starts at posIndex and is kept if an enemy already sits exactly there.
                int startIndex = posIndex;
                for (int i = CurWaveEnemies.Count - 1; i >= 0 ; i--)
                {
                    var enemy = CurWaveEnemies[i];
                    if (enemy.PositionInBattle == posIndex)
                    {
                        startIndex = enemy.PositionInBattle;
                        break;
                    }
                }
                
                await AddRoleToPosition(tempRole, startIndex);
            }

            if (callBack != null)
            {
                callBack(tempRole);
            }
            
            // Effect endpoints and the log entry are written only when both the effect and the
            // origin role exist.
            if (finalEffect != null && orginRole != null)
            {
                finalEffect.Enter_To = tempRole;
                finalEffect.Execute_End = orginRole;
                
                if (BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.RoleEffectPlayData,
                        SkillShowData = finalEffect
                    };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData);
                }
            }
        }
#endif

        /// <summary>
        /// Kills and uninstalls the summon with the lowest SummonIndex on the given side, then
        /// renumbers that side. Allies become 0..n-1 and enemies become
        /// MAX_ONE_SIDE_ROLE_COUNT+0.., so no gaps are left. The renumbering runs even if there was
        /// no summon to remove.
        /// </summary>
        public async Task RemoveEarliestSummonRole(bool isAlly)
        {
            BattleRole firstSummonRole = null;
            List<BattleRole> recordRoles = new List<BattleRole>();
            if (isAlly)
            {
                recordRoles = Allies.Where(o => o.IsSummonRole).ToList();
            }
            else
            {
                recordRoles = CurWaveEnemies.Where(o => o.IsSummonRole).Cast<BattleRole>().ToList();
            }

            recordRoles.Sort((x,y) => x.SummonIndex.CompareTo(y.SummonIndex));
            if (recordRoles.Count > 0)
            {
                firstSummonRole = recordRoles[0];
            }
            
            if (firstSummonRole != null)
            {
                await firstSummonRole.SetLiftState(ELifeState.Death, false, true);
                if (firstSummonRole.Model != null)
                {
                    await firstSummonRole.Model.PlayDeathModelAnim();
                }
                if (isAlly)
                {
                    Allies.Remove(firstSummonRole);
                    AllAllies.Remove(firstSummonRole);
                    // An ally removed during the action stage is taken out of the round's control
                    // list only if its AI can be controlled and it is still listed. The control
                    // position is then updated so the turn pointer stays valid.
                    if (CurrentPhase == EFightPhase.ActionStage 
                        && firstSummonRole.Data != null 
                        && firstSummonRole.Data.CanControlAI 
                        && CurRoundControlRoleList.Contains(firstSummonRole))
                    {
                        CurRoundControlRoleList.Remove(firstSummonRole);
                        UpdateCurrentRoundControlPosition();
                    }
                    await firstSummonRole.TriggerBuffs(EBuffTriggerType.QuitTeam);
                }
                else
                {
                    CurWaveEnemies.Remove(firstSummonRole as BattleNpcRole);
                    AllEnemies.Remove(firstSummonRole as BattleNpcRole);
                }
                
                // This reads firstSummonRole.Model without the null check used a few lines
                // earlier.
                if (firstSummonRole.Model.Hud != null)
                {
                    firstSummonRole.Model.Hud.gameObject.SetActive(false);
                }
                
                firstSummonRole.UnInstall();
            }

            if (isAlly)
            {
                Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                //为了让4号位的CT人员进入战斗阶段
                for (int i = 0; i < Allies.Count; i++)
                {
                    Allies[i].SetPositionInBattle(i);
                }
                
                if (CurrentPhase == EFightPhase.ActionStage)
                {
                    UpdateCurrentRoundControlPosition();
                }
            }
            else
            {
                CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    // Enemy positions are offset by MAX_ONE_SIDE_ROLE_COUNT.
                    // ChangeRolePositionInBattle subtracts the same offset for enemies.
                    CurWaveEnemies[i].SetPositionInBattle(i + BattleFightContent.MAX_ONE_SIDE_ROLE_COUNT);
                }
            }
        }

        /// <summary>
        /// Kills and uninstalls every summon on both sides. playFadeAnim only controls whether the
        /// death animation plays. The dead summons stay in Allies and CurWaveEnemies, and are still
        /// counted during the renumbering below.
        /// </summary>
        public async Task RemoveAllSummonRoles(bool playFadeAnim)
        {
            //移除所有友方召唤角色
            List<BattleRole> recordRoles = Allies.Where(o => o.IsSummonRole).ToList();
            for (int i = 0; i < recordRoles.Count; i++)
            {
                var recordRole = recordRoles[i];
                await recordRole.SetLiftState(ELifeState.Death, false, true);
                if (recordRole.Model != null)
                {
                    if (playFadeAnim)
                    {
                        await recordRole.Model.PlayDeathModelAnim();
                    }
                    if (recordRole.Model.Hud != null)
                    {
                        recordRole.Model.Hud.gameObject.SetActive(false);
                    }
                    recordRole.UnInstall();
                }
            }
            
            //移除敌方召唤的怪物
            recordRoles = CurWaveEnemies.Where(o => o.IsSummonRole).Cast<BattleRole>().ToList();
            for (int i = 0; i < recordRoles.Count; i++)
            {
                var recordRole = recordRoles[i];
                await recordRole.SetLiftState(ELifeState.Death, false, true);
                if (recordRole.Model != null)
                {
                    if (playFadeAnim)
                    {
                        await recordRole.Model.PlayDeathModelAnim();
                    }
                    if (recordRole.Model.Hud != null)
                    {
                        recordRole.Model.Hud.gameObject.SetActive(false);
                    }
                    recordRole.UnInstall();
                }
            }

            Allies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
            //为了让4号位的CT人员进入战斗阶段
            for (int i = 0; i < Allies.Count; i++)
            {
                Allies[i].SetPositionInBattle(i);
            }
                
            if (CurrentPhase == EFightPhase.ActionStage)
            {
                UpdateCurrentRoundControlPosition();
            }

            CurWaveEnemies.Sort((x, y) => x.PositionInBattle.CompareTo(y.PositionInBattle));
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                CurWaveEnemies[i].SetPositionInBattle(i + BattleFightContent.MAX_ONE_SIDE_ROLE_COUNT);
            }
        }

        /// <summary>
        /// Shifts every ally at or after index up by one slot, places role at index, then adds it
        /// to both ally lists.
        /// </summary>
        public async Task InsertRoleToPosition(BattleRole role, int index)
        {
            if (role == null)
            {
                return;
            }
            
            List<BattleRole> roles = Allies.Where(o => o.PositionInBattle >= index).ToList();
            // ForEach with an async lambda does not wait for the moves, so the shifts run at the
            // same time as the placement on the next line.
            roles.ForEach(async o => await ChangeRolePositionInBattle(o, o.PositionInBattle + 1));
            await ChangeRolePositionInBattle(role, index);
            Allies.Add(role);
            AllAllies.Add(role);
        }

        /// <summary>
        /// Adds role to the lists of its own side, skipping duplicates. Enemy summons placed
        /// through here land in CurWaveEnemies and AllEnemies.
        /// </summary>
        public async Task AddRoleToPosition(BattleRole role, int index)
        {
            if (role == null)
            {
                return;
            }
            
            if (!role.IsAlly && role is BattleNpcRole npcRole)
            {
                if (!CurWaveEnemies.Contains(npcRole))
                {
                    CurWaveEnemies.Add(npcRole);
                }
                if (!AllEnemies.Contains(npcRole))
                {
                    AllEnemies.Add(npcRole);
                }
            }
            else
            {
                if (!Allies.Contains(role))
                {
                    Allies.Add(role);
                }
                if (!AllAllies.Contains(role))
                {
                    AllAllies.Add(role);
                }
            }
            
            await ChangeRolePositionInBattle(role, index);
        }

        /// <summary>
        /// The source position is saved before the first move, because that move overwrites it.
        /// </summary>
        public async Task SwitchRolePosition(BattleRole sourceRole, BattleRole targetRole)
        {
            if (sourceRole == null || targetRole == null)
            {
                return;
            }
            
            int tempPos = sourceRole.PositionInBattle;
            await ChangeRolePositionInBattle(sourceRole, targetRole.PositionInBattle);
            await ChangeRolePositionInBattle(targetRole, tempPos);
        }

        //记录战斗信息。
        public void AddBattleRecord(string key, int count = 1, float value = 0)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            
            MapRecordValue record = BattleRecords.Find(o => o.Key == key);
            if (record == null)
            {
                MapRecordValue newValue = new MapRecordValue();
                newValue.Key = key;
                newValue.Count = count;
                newValue.Value = value;
                BattleRecords.Add(newValue);
            }
            else
            {
                record.Count += count;
                record.Value += value;
            }
        }

        public void RemoveBattleRecord(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            
            MapRecordValue record = BattleRecords.Find(o => o.Key == key);
            if (record != null)
            {
                BattleRecords.Remove(record);
            }
        }

        public bool HaveBattleRecord(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            
            MapRecordValue record = BattleRecords.Find(o => o.Key == key);
            if (record != null)
            {
                return true;
            }

            return false;
        }

        public MapRecordValue GerBattleRecord(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            
            MapRecordValue record = BattleRecords.Find(o => o.Key == key);
            if (record != null)
            {
                return record;
            }
            return null;
        }

#if OTHER_VERSION // another version's show models (RenderModel, WorldMapNpcModel, PrefabPoolManager); the game's are in BattleFightContent.MovesAndShowModels.cs
        /// <summary>
        /// Turns a world entity into a temporary show model tied to source. If source is holding a
        /// grabbed role, the model is loaded under the grabbed role's model; otherwise it is bound
        /// to the show render. Only one record is kept per source. A repeat call still re-binds the
        /// model but returns before a new record is made.
        /// </summary>
        public async Task CreateShowModule(BattleRole source,MOD_Entity_Role roleEntity, PrefabResoureReference modelRes,bool invisibleOnCreate, ERoleDir dir)
        {
            if (source == null)
            {
                return;
            }

            if (roleEntity != null)
            {
                await roleEntity.DestroyRenderModel();
                if (source.Model != null)
                {
                    if (!source.Model.gameObject.activeSelf)
                    {
                        source.Model.gameObject.SetActive(true);
                    }
                    await source.Model.UnBindNPCRenderModel();
                    if (!source.Model.MapModel.gameObject.activeSelf)
                    {
                        source.Model.MapModel.gameObject.SetActive(true);
                    }
                    source.Model.Hud.gameObject.SetActive(false);
                    await source.Model.BindNPCRenderModel(BattleHelper.MapContent.ShowCharacterRender.transform);
                    roleEntity.Role = source;
                }
            }

            if (TmpCreateShowModels != null && TmpCreateShowModels.ContainsKey(source))
            {
                return;
            }
            
            BattleTmpModelRecord record = new BattleTmpModelRecord();
            record.RoleEntity = roleEntity;
            record.RoleHUD = source.Model.Hud;
            record.ModelRes = modelRes;
            record.EntityModel = null;
            // Every temporary model uses the first render layer.
            record.ModelRenderLayer = BattleHelper.FightContent.RoleRenderLayerList[0];
            record.Invisible = invisibleOnCreate;
            record.Direction = dir;

            if (source.GrabData != null && source.GrabData.Role != null)
            {
                InvokeMethod invokeMethod = new InvokeMethod();
                record.GrabModule = source.GrabData.Role.Model;
                var model = await invokeMethod.LoadInvokeMethodAddDynamicRoot("GrabModule", record.ModelRes, record.ModelRenderLayer.name, record.GrabModule.Ins.gameObject);
                if (model != null)
                {
                    record.GrabModel = model.GetComponent<RoleModel>();
                    record.GrabModel.Init();

                    WorldMapPlayerModel worldModel = record.GrabModel.GetComponent<WorldMapPlayerModel>();
                    if (worldModel != null && record.RoleEntity != null)
                    {
                        worldModel.CurCharacterID = record.RoleEntity.CharacterId.ToString();
                        worldModel.CurModelId = record.RoleEntity.ModelId.ToString();
                        worldModel.Entity = record.RoleEntity;
                    }
                    record.GrabModel.ControlInvokeMethod = invokeMethod;
                    // The old render model is recycled to the pool only after the entity points at
                    // the new one, so the entity never holds a recycled object.
                    WorldMapNpcModel readyDestroyModel = roleEntity.RenderModel;
                    roleEntity.RenderModel = record.GrabModel.MapModel as WorldMapNpcModel;
                    if (readyDestroyModel != null)
                    {
                        PrefabPoolManager.Instance.Recycle(readyDestroyModel.Module.gameObject);
                    }
                }
            }
            else
            {
                var model = await BattleHelper.MapContent.ShowCharacterRender.BindNPCRenderModel(roleEntity.RenderModel.gameObject);
                if (model != null)
                {
                    record.EntityModel = roleEntity.RenderModel;
                    record.InvokeMethod = null;
                    WorldMapNpcModel readyDestroyModel = roleEntity.RenderModel;
                    roleEntity.RenderModel = model;
                    PrefabPoolManager.Instance.Recycle(readyDestroyModel.Module.gameObject);
                }
            }
            
            record.Action = "Standby";
            record.Direction = dir;
            // Animator.Update(0) applies the current pose right away, so the first visible frame
            // is not the default pose.
            record.RoleEntity.RenderModel.Animator.Update(0);
            record.ModelRenderLayer.SetActive(true);
            roleEntity.RenderModel.SetDirection(dir);
            roleEntity.RenderModel.gameObject.SetActive(!invisibleOnCreate);
            await roleEntity.RenderModel.MapModel.SetActive(!invisibleOnCreate);

            if (source.Model.Hud != null && source.Model.Hud.isActiveAndEnabled)
            {
                await source.Model.Hud.CloseSkillIcon(false);
                source.Model.Hud.gameObject.SetActive(false);
            }
            
            record.ShowPlatformOrFloor = true;
            if (TmpCreateShowModels != null)
            {
                TmpCreateShowModels.Add(source, record);
            }
            
            //不要用IsDeath属性，因为死亡未释放的角色还会出现在战局表演中
            if (TmpEnemies != null && CurRoundControlRoleList != null && CurRoundControlRoleList.Contains(source) && TmpEnemies.Contains(source as BattleNpcRole))
            {
                if (TmpEnemies.Count == 1)
                {
                    TmpEnemies.Clear();
                    CurRoundControlRoleList.Clear();
                }
            }
        }

        /// <summary>
        /// Creates a spectator model at ObserverPositions[obPosIndex] and stores it by that index.
        /// Dictionary.Add throws if that index is already in use.
        /// </summary>
        public async Task CreateObserverModel(MOD_Entity_Role roleEntity, PrefabResoureReference modelRes,bool invisibleOnCreate, ERoleDir dir,int obPosIndex)
        {
            if (roleEntity != null)
            {
                await roleEntity.DestroyRenderModel();
            }
            
            BattleTmpModelRecord record = new BattleTmpModelRecord();
            record.RoleEntity = roleEntity;
            record.RoleHUD = null;
            record.ModelRes = modelRes;
            record.EntityModel = null;
            record.ModelRenderLayer = BattleHelper.FightContent.RoleRenderLayerList[0];
            record.Invisible = invisibleOnCreate;
            record.Direction = dir;
            
            var model = await BattleHelper.MapContent.ShowCharacterRender.BindNPCRenderModel(roleEntity.RenderModel.gameObject);
            if (model != null)
            {
                record.EntityModel = roleEntity.RenderModel;
                record.InvokeMethod = null;
                WorldMapNpcModel readyDestroyModel = roleEntity.RenderModel;
                roleEntity.RenderModel = model;
                PrefabPoolManager.Instance.Recycle(readyDestroyModel.Module.gameObject);
            }
            
            record.Action = "Standby";
            record.Direction = dir;
            record.RoleEntity.RenderModel.Animator.Update(0);
            record.ModelRenderLayer.SetActive(true);
            record.ModelRenderLayer.transform.localPosition =
                BattleHelper.GameDataContent.ObserverPositions[obPosIndex];
            roleEntity.RenderModel.SetDirection(dir);
            roleEntity.RenderModel.gameObject.SetActive(!invisibleOnCreate);
            await roleEntity.RenderModel.MapModel.SetActive(!invisibleOnCreate);
            
            record.ShowPlatformOrFloor = true;
            if (TmpObserverModels != null)
            {
                TmpObserverModels.Add(obPosIndex,record);
            }
        }
#endif

        /// <summary>
        /// Puts the entity back where it was when it used the current role; otherwise uninstalls
        /// the entity's role. The record is removed either way.
        /// </summary>
        public async Task RemoveShowModel(BattleRole source)
        {
            if (source == null)
            {
                return;
            }

            if (TmpCreateShowModels.ContainsKey(source) && TmpCreateShowModels[source] != null)
            {
                BattleTmpModelRecord record = TmpCreateShowModels[source];
                if (record.RoleEntity != null)
                {
                    if (record.UseCurRole)
                    {
                        await record.RoleEntity.UseLastLocationRecord();
                        BattleHelper.MapContent.RefreshBindNpcModel();
                    }
                    else
                    {
                        if (record.RoleEntity.Role != null)
                        {
                            await record.RoleEntity.Role.UnInstall();
                        }
                    }
                }
                TmpCreateShowModels.Remove(source);
            }
        }
        
        public async Task RemoveObserverModel(int index)
        {
            if (TmpObserverModels.ContainsKey(index) && TmpObserverModels[index] != null)
            {
                BattleTmpModelRecord record = TmpObserverModels[index];
                if (record.RoleEntity != null)
                {
                    if (record.UseCurRole)
                    {
                        await record.RoleEntity.UseLastLocationRecord();
                        BattleHelper.MapContent.RefreshBindNpcModel();
                    }
                    else
                    {
                        if (record.RoleEntity.Role != null)
                        {
                            await record.RoleEntity.Role.UnInstall();
                        }
                    }
                }
                TmpObserverModels.Remove(index);
            }
        }

        //更新敌方战斗介绍记录词条信息
        public void UpdateAllEnemyTips()
        {
            if (AllEnemyTips == null)
            {
                AllEnemyTips = new Dictionary<int, List<LocalizationCharacterKeyData>>();
            }
            AllEnemyTips.Clear();
            
            for (int i = 0; i < AllEnemies.Count; i++)
            {
                var enemy = AllEnemies[i];
                if (enemy.Data != null && enemy.Data.ConfigData != null)
                {
                    var tempCharData = enemy.Data.ConfigData;
                    if (!AllEnemyTips.ContainsKey(tempCharData.CharacterId))
                    {
                        if (tempCharData.BattleTips != null && tempCharData.BattleTips.Count > 0)
                        {
                            // The tips are copied into a new list so later changes do not affect
                            // the config data.
                            List<LocalizationCharacterKeyData> tempList = new List<LocalizationCharacterKeyData>();
                            tempList.AddRange(tempCharData.BattleTips);
                            AllEnemyTips.Add(tempCharData.CharacterId,tempList);
                        }
                    }
                }
                
                if (enemy.GrabData != null && enemy.GrabData.Role != null 
                                           && enemy.GrabData.Role.Data != null 
                                           && enemy.GrabData.Role.Data.ConfigData != null)
                {
                    var tempCharData = enemy.GrabData.Role.Data.ConfigData;
                    if (!AllEnemyTips.ContainsKey(tempCharData.CharacterId))
                    {
                        if (tempCharData.BattleTips != null && tempCharData.BattleTips.Count > 0)
                        {
                            List<LocalizationCharacterKeyData> tempList = new List<LocalizationCharacterKeyData>();
                            tempList.AddRange(tempCharData.BattleTips);
                            AllEnemyTips.Add(tempCharData.CharacterId,tempList);
                        }
                    }
                }
            }
        }
        
        //清理掉长时间循环播放的粒子特效与音乐（持续一回合的特效，由每回合的触发自己负责清除）
        private void _ClearLoopFXAndAudio()
        {
            if (BattleLoopEffectRecords != null)
            {
                for (int i = 0; i < BattleLoopEffectRecords.Count; i++)
                {
                    var record = BattleLoopEffectRecords[i];
                    if (record.FXGameobject != null)
                    {
                        GameHelper.Recycle(record.FXGameobject.transform);
                    }
                    // Only audio keys that parse as uint are stopped; other keys are skipped
                    // without any message.
                    if (!string.IsNullOrEmpty(record.AudioKey) && uint.TryParse(record.AudioKey, out var key))
                    {
                        PrefabSingleton<AudioManager>.Instance.StopSound(key);
                    }
                }
            }
        }

        /// <summary>
        /// Counts a role as in the current wave if it is on its own side's current list, or if it
        /// is held by any current ally or enemy, whichever side it belongs to.
        /// </summary>
        public bool CheckInCurWaveRoles(BattleRole role)
        {
            if (role == null)
            {
                return false;
            }
            
            if (role.IsAlly && Allies != null && Allies.Contains(role))
            {
                return true;
            }
            
            if (!role.IsAlly && CurWaveEnemies != null && CurWaveEnemies.Contains(role))
            {
                return true;
            }

            if (Allies != null)
            {
                for (int i = 0; i < Allies.Count; i++)
                {
                    BattleRole ally = Allies[i];
                    if (ally.GrabData != null && ally.GrabData.Role == role)
                    {
                        return true;
                    }
                }
            }

            if (CurWaveEnemies != null)
            {
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    BattleNpcRole ennemy = CurWaveEnemies[i];
                    if (ennemy.GrabData != null && ennemy.GrabData.Role == role)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        //保存角色的技能记录
        public void SaveRoleSkillSelectRecord(BattleRole role, EBattleActionType actionType, Game.SkillData.BattleSkillData battleSkill, Game.SkillData.MagicSkillData magicSkill, ETargetSelect targetSelect, List<BattleRole> actionTargets)
        {
            // Records the chosen skill and flags whether it repeats the last one. A repeat needs
            // the same action type and the same skill id, and for battle skills the same monster
            // flag as well.
            if (role == null || actionType == EBattleActionType.None ||
                (battleSkill == null && magicSkill == null))
            {
                return;
            }
            
            bool checkSame = false;
            if (role.LastSkillRecord != null)
            {
                if (battleSkill != null && role.LastSkillRecord.BattleSkillData != null)
                {
                    checkSame = role.LastSkillRecord.ActionType == actionType &&
                                role.LastSkillRecord.BattleSkillData.Id == battleSkill.Id
                                && role.LastSkillRecord.BattleSkillData.IsMonsterSkill == battleSkill.IsMonsterSkill;
                }
                else if (magicSkill != null && role.LastSkillRecord.MagicData != null)
                {
                    checkSame = role.LastSkillRecord.ActionType == actionType &&
                                role.LastSkillRecord.MagicData.Id == magicSkill.Id;
                }
            }
            
            // If the previous record was a battle skill and this one is magic, or the other way
            // round, checkSame stays false.
            role.UseSameSkillWithLast = checkSame;

            #region 技能记录
            if (battleSkill != null)
            {
                role.LastSkillRecord = new HeroSkillRecord()
                {
                    ActionType = actionType,
                    BattleSkillData = battleSkill,
                    TargetSelect = targetSelect,
                    Targets = actionTargets,
                };
            }
            else if (magicSkill != null)
            {
                role.LastSkillRecord = new HeroSkillRecord()
                {
                    ActionType = actionType,
                    MagicData = magicSkill,
                    TargetSelect = targetSelect,
                    Targets = actionTargets,
                };
            }
            #endregion
        }

        //敌人死亡后会触发剩余敌方的Buff0A(Buff的目标类型为角色:EScopeType.Self=0x0A)的效果
        public async Task TriggerEnemyDeathBuffEffect(BattleRole deathRole)
        {
            // Grabbed roles trigger no death buffs. The death of a role on one side fires
            // EnemyDeathInBattle on the living roles of the other side.
            if (deathRole == null || deathRole.IsGrabbed)
            {
                return;
            }

            if (deathRole.IsAlly)
            {
                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    var enemy = CurWaveEnemies[i];
                    if (!enemy.IsDeath)
                    {
                        await enemy.TriggerBuffs(EBuffTriggerType.EnemyDeathInBattle);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Allies.Count; i++)
                {
                    var enemy = Allies[i];
                    if (!enemy.IsDeath)
                    {
                        await enemy.TriggerBuffs(EBuffTriggerType.EnemyDeathInBattle);
                    }
                }
            }
        }
        
        //触发玩家登场的增幅特效
        public async Task TriggerBattleEnhanceEffect()
        {
            // Runs the advanced or base options of every stored enhance record, one after another.
            // Records whose config id has no match are skipped.
            if (Singleton<GameWorld>.Instance.BattleEnhanceRecords != null && Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count > 0)
            {
                var configs = Singleton<ResManager>.Instance.BattleEnhanceData;
                for (int i = 0; i < Singleton<GameWorld>.Instance.BattleEnhanceRecords.Count; i++)
                {
                    var record = Singleton<GameWorld>.Instance.BattleEnhanceRecords[i];
                    MOD.BattleEnhanceData config = configs.Find(o => o.Id == record.ConfigId);
                    if (config != null)
                    {
                        if (record.IsAdvanceEffect)
                        {
                            for (int j = 0; j < config.AdvanceOpts.Count; j++)
                            {
                                await config.AdvanceOpts[j].Run();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < config.BaseOpts.Count; j++)
                            {
                                await config.BaseOpts[j].Run();
                            }
                        }
                    }
                }
            }
        }
    }
}
