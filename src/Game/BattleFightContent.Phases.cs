/*
 * Drives one battle round through its phases. EnterPhase records the new phase and refreshes the
 * battle panel, then runs the work for that phase over the allies first and then the current
 * wave's enemies. LookStage and PreprepareStage reset per-round attack state and fire
 * BeforeRoundStart buffs. ActionStage lets every role act and waits until each has reported back.
 * ResultStage resolves contests, computes the outcome, fires round-end effects and clears
 * per-round data. Most role calls are awaited one by one, and the fields read and written here
 * (CurrentPhase, IsFightOver, CurrentResult, NewSkillRecords) are shared with the rest of the
 * partial class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using static Game.FixedSkill;

namespace Game
{
    /// <summary>
    /// 当前阶段
    /// </summary>
    public enum EFightPhase
    {
        /// <summary>
        /// None has no case in EnterPhase, so entering it only sets CurrentPhase and updates the
        /// panel's phase info.
        /// </summary>
        None,
        /// <summary>
        /// 观察阶段
        /// </summary>
        LookStage,
        /// <summary>
        /// 准备阶段
        /// </summary>
        PreprepareStage,
        /// <summary>
        /// 战斗阶段
        /// </summary>
        ActionStage,
        /// <summary>
        /// 结算阶段
        /// </summary>
        ResultStage,
        /// <summary>
        /// Like None, UserActionStage and EnemyAttackStage have no case in EnterPhase, so entering
        /// them only records the phase and refreshes the panel.
        /// </summary>
        UserActionStage,
        EnemyAttackStage
    }

    public partial class BattleFightContent
    {
        /// <summary>
        /// 回合开始
        /// </summary>
        /// <param name="phase"></param>
        public async Task EnterPhase(EFightPhase phase)
        {
            // Re-entering the current phase does nothing, so a phase's work runs once per
            // transition. Once the fight is over nothing runs, and CurrentPhase is left unchanged.
            if (CurrentPhase == phase)
            {
                return;
            }
            if (IsFightOver)
            {
                return;
            }
            // The phase is set before the panel update and before any role work, so code reached
            // during the awaits below already sees the new phase.
            CurrentPhase = phase;
            await PrefabSingleton<UIBattlePanel>.Instance.UpdateBattlePhaseInfo(phase);
            // These lists are copies of Allies and CurWaveEnemies taken at entry. Roles removed or
            // added by awaited calls, for example by _ClearDeathRole in ResultStage, do not change
            // what the loops below iterate over.
            List<BattleRole> curAllies = new List<BattleRole>();
            curAllies.AddRange(Allies);
            List<BattleNpcRole> curEnemies = new List<BattleNpcRole>();
            curEnemies.AddRange(CurWaveEnemies);
            switch (phase)
            {
                // Every role, living or not, gets its luck-attack state reset, its same-skill flag
                // cleared, its first-round hook and its BeforeRoundStart buffs, with allies
                // handled before enemies.
                case EFightPhase.LookStage:
                    for (int i = 0; i < curAllies.Count; i++)
                    {
                        curAllies[i].InitLuckAtkState();
                        curAllies[i].UseSameSkillWithLast = false;
                        await curAllies[i].OnBattleFirstRound();
                        await curAllies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundStart);
                    }
                    for (int i = 0; i < curEnemies.Count; i++)
                    {
                        curEnemies[i].InitLuckAtkState();
                        curEnemies[i].UseSameSkillWithLast = false;
                        await curEnemies[i].OnBattleFirstRound();
                        await curEnemies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundStart);
                    }
                    break;
                case EFightPhase.PreprepareStage:
                    // The wave is refreshed first and the enemy copy is rebuilt from it. Enemies
                    // brought in by this update get the checks below, and enemies no longer in
                    // CurWaveEnemies do not.
                    await UpdateCurrentWaveEnemies(true);
                    curEnemies.Clear();
                    curEnemies.AddRange(CurWaveEnemies);
                    for (int i = 0; i < curAllies.Count; i++)
                    {
                        curAllies[i].InitLuckAtkState();
                        curAllies[i].InstallConCheck();
                        curAllies[i].InstallPowCheck();
                        curAllies[i].UseSameSkillWithLast = false;
                    }
                    for (int i = 0; i < curEnemies.Count; i++)
                    {
                        curEnemies[i].InitLuckAtkState();
                        curEnemies[i].InstallConCheck();
                        curEnemies[i].InstallPowCheck();
                        curEnemies[i].UseSameSkillWithLast = false;
                    }
                    // The coma check runs after every role's Con and Pow checks are installed and
                    // before any buff fires. The loops that follow skip roles with IsDeath set, so
                    // a role marked dead by then gets no BeforeRoundStart buffs.
                    await _CheckRoleComaProcess();
                    for (int i = 0; i < curAllies.Count; i++)
                    {
                        if (!curAllies[i].IsDeath)
                        {
                            await curAllies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundStart);
                        }
                    }
                    for (int i = 0; i < curEnemies.Count; i++)
                    {
                        if (!curEnemies[i].IsDeath)
                        {
                            await curEnemies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundStart);
                        }
                    }
                    break;
                case EFightPhase.ActionStage:
                    {
                        // 默认取消卡死
                        ResetReorganizeItemCount();
                        // 更新控制角色
                        UpdateControlRoleOnRoundStart();
                        // Round-level state is reset before any role acts: the perform pause is
                        // lifted and NewSkillRecords is emptied, so the previous round's records
                        // are not seen this round.
                        BattlePerformPause = false;
                        NewSkillRecords.Clear();
                        for (int i = 0; i < curAllies.Count; i++)
                        {
                            await _UpdateRoleItems(curAllies[i]);
                            await curAllies[i].OnRecoverConCheckOver();
                            // Cover links reset every round to no covered role and a cover count
                            // of one.
                            curAllies[i].CoveredRole = null;
                            curAllies[i].CoverCount = 1;
                        }
                        for (int i = 0; i < curEnemies.Count; i++)
                        {
                            await _UpdateRoleItems(curEnemies[i]);
                            await curEnemies[i].OnRecoverConCheckOver();
                            curEnemies[i].CoveredRole = null;
                            curEnemies[i].CoverCount = 1;
                        }
                        // If the controlled role is in any of these five blocking states, the
                        // action UI is not opened and the role's LastSkillRecord is dropped
                        // instead.
                        if (!CurControlRole.IsRemoved && !CurControlRole.IsUnableAct && !CurControlRole.IsEscape && !CurControlRole.SkipBattleAction && !CurControlRole.IsGrabbed)
                        {
                            await PrefabSingleton<UIBattlePanel>.Instance.SwitchToShow(UIBattlePanel.EShowType.ActionShow);
                        }
                        else
                        {
                            CurControlRole.LastSkillRecord = null;
                        }
                        // 更新顺序
                        BattleHelper.FightContent.IsOpenEnemeyDes = true;
                        // handleNumber counts the roles whose completion callback has fired, and
                        // totalCount is the number of roles in the two copies. With 3 allies and 4
                        // enemies, totalCount is 7, and the wait below ends after the seventh
                        // callback.
                        var handleNumber = 0;
                        var totalCount = curEnemies.Count + curAllies.Count;
                        for (int i = 0; i < curAllies.Count; i++)
                        {
                            // RoleEnterActionStage is called without await. Each role reports
                            // completion only through this callback, which increments the counter
                            // captured by the lambda.
                            RoleEnterActionStage(curAllies[i], () =>
                            {
                                handleNumber += 1;
                            });
                        }
                        for (int i = 0; i < curEnemies.Count; i++)
                        {
                            RoleEnterActionStage(curEnemies[i], () =>
                            {
                                handleNumber += 1;
                            });
                        }
                        await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                        // Polls once per frame until every role has called back or CurrentResult
                        // leaves Unknown, so a decided fight ends the wait even if some roles have
                        // not reported.
                        while (handleNumber < totalCount && CurrentResult == EFightResult.Unknown)
                        {
                            await new WaitForEndOfFrame();
                        }
                        // The control role is reset only after the wait, once the loop above has
                        // exited.
                        ResetControlRole();
                    }
                    break;
                case EFightPhase.ResultStage:
                    {
                        // 移除出场
                        _ClearDeathRole();
                        // 添加buff触发
                        for (int i = 0; i < curAllies.Count; i++)
                        {
                            // RoundStart buffs fire first. IsDeath is checked again before the
                            // skill-option and equipment triggers, so a role dead after its buffs
                            // is skipped. The copies still hold roles that _ClearDeathRole
                            // removed, which is why each step checks IsDeath itself.
                            if (!curAllies[i].IsDeath)
                            {
                                await curAllies[i].TriggerBuffs(EBuffTriggerType.RoundStart);
                            }
                            if (!curAllies[i].IsDeath)
                            {
                                if (curAllies[i].CurrentBehaviourData != null)
                                {
                                    await curAllies[i].CurrentBehaviourData.TriggeOptionEffect(EBattleSkillTrigger.RoundStart);
                                    await curAllies[i].TriggerEquipItemsEffect(ESkillTriggerType.RoundStart);
                                }
                            }
                        }
                        for (int i = 0; i < curEnemies.Count; i++)
                        {
                            if (!curEnemies[i].IsDeath)
                            {
                                await curEnemies[i].TriggerBuffs(EBuffTriggerType.RoundStart);
                            }
                            if (!curEnemies[i].IsDeath)
                            {
                                if (curEnemies[i].CurrentBehaviourData != null)
                                {
                                    await curEnemies[i].CurrentBehaviourData.TriggeOptionEffect(EBattleSkillTrigger.RoundStart);
                                    await curEnemies[i].TriggerEquipItemsEffect(ESkillTriggerType.RoundStart);
                                }
                            }
                        }
                        // 拼点处理
                        for (int i = 0; i < curAllies.Count; i++)
                        {
                            // Contest resolution runs for every role in the copies, dead or alive,
                            // allies first. Afterwards only the enemies have their hit type
                            // cleared.
                            await curAllies[i].ResultAction();
                        }
                        for (int i = 0; i < curEnemies.Count; i++)
                        {
                            await curEnemies[i].ResultAction();
                        }
                        curEnemies.ForEach(o => o.ClearHitType());
                        // 计算结果
                        if (CurrentResult == EFightResult.Unknown)
                        {
                            // The action-sequence check and the result calculation run only while
                            // no result has been decided.
                            await CheckActionSequence();
                            await OnCalculationResult();
                        }
                        // 战斗结束检测
                        if (!IsFightOver)
                        {
                            // 回合结束
                            for (int i = 0; i < curAllies.Count; i++)
                            {
                                // Dead roles are skipped for BeforeRoundEnd unless they carry the
                                // buff with FIRST_AID_BUFF_ID. The same exception applies to
                                // RoundEnd buffs further down.
                                if (curAllies[i].IsDeath && !BuffHelper.HaveBuff(curAllies[i], GameConstants.FIRST_AID_BUFF_ID))
                                {
                                    continue;
                                }
                                await curAllies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundEnd);
                            }
                            for (int i = 0; i < curEnemies.Count; i++)
                            {
                                if (curEnemies[i].IsDeath && !BuffHelper.HaveBuff(curEnemies[i], GameConstants.FIRST_AID_BUFF_ID))
                                {
                                    continue;
                                }
                                await curEnemies[i].TriggerBuffs(EBuffTriggerType.BeforeRoundEnd);
                            }
                        }
                        // 回合清空
                        for (int i = 0; i < curAllies.Count; i++)
                        {
                            // Cleanup runs for every role whether or not the fight is over.
                            // Luck-attack state and items are reset, and RoundEnd skill and
                            // equipment effects fire only for living roles with behaviour data.
                            // Behaviour and defence data are cleared even for dead roles.
                            curAllies[i].InitLuckAtkState();
                            await _UpdateRoleItems(curAllies[i]);
                            if (curAllies[i].CurrentBehaviourData != null)
                            {
                                if (!curAllies[i].IsDeath)
                                {
                                    await curAllies[i].CurrentBehaviourData.TriggeOptionEffect(EBattleSkillTrigger.RoundEnd);
                                    await curAllies[i].TriggerEquipItemsEffect(ESkillTriggerType.RoundEnd);
                                }
                                await curAllies[i].CurrentBehaviourData.Clear();
                            }
                            if (curAllies[i].CurrentDefenceData != null)
                            {
                                await curAllies[i].CurrentDefenceData.Clear();
                            }
                            // A grab is released only when the grabbed role has died; a grab on a
                            // living role carries over to the next round.
                            if (curAllies[i].GrabData != null && curAllies[i].GrabData.Role != null && curAllies[i].GrabData.Role.IsDeath)
                            {
                                await ClearGrabRoleData(curAllies[i]);
                            }
                            // The record under FOCUK_SKILL_2_RECORD_KEY tied to the role's map
                            // entity is deleted at every round end, so it does not carry into the
                            // next round.
                            if (curAllies[i].Model != null && curAllies[i].Model.MapModel != null)
                            {
                                MOD_Entity_Role entity = curAllies[i].Model.MapModel;
                                RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, entity);
                            }
                        }
                        for (int i = 0; i < curEnemies.Count; i++)
                        {
                            // Enemy cleanup mirrors the ally loop above step for step, including
                            // the grab release and the record deletion.
                            curEnemies[i].InitLuckAtkState();
                            await _UpdateRoleItems(curEnemies[i]);
                            if (curEnemies[i].CurrentBehaviourData != null)
                            {
                                if (!curEnemies[i].IsDeath)
                                {
                                    await curEnemies[i].CurrentBehaviourData.TriggeOptionEffect(EBattleSkillTrigger.RoundEnd);
                                    await curEnemies[i].TriggerEquipItemsEffect(ESkillTriggerType.RoundEnd);
                                }
                                await curEnemies[i].CurrentBehaviourData.Clear();
                            }
                            if (curEnemies[i].CurrentDefenceData != null)
                            {
                                await curEnemies[i].CurrentDefenceData.Clear();
                            }
                            if (curEnemies[i].GrabData != null && curEnemies[i].GrabData.Role != null && curEnemies[i].GrabData.Role.IsDeath)
                            {
                                await ClearGrabRoleData(curEnemies[i]);
                            }
                            if (curEnemies[i].Model != null && curEnemies[i].Model.MapModel != null)
                            {
                                MOD_Entity_Role entity = curEnemies[i].Model.MapModel;
                                RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, entity);
                            }
                        }
                        // The per-round dice lists are emptied, dead roles are removed again and
                        // skill records are cleared, all before the ActionEnd event fires, so
                        // listeners see the round already cleared.
                        ActiveBehaviorRewardOrPunishDice.Clear();
                        DefenceBehaviorRewardOrPunishDice.Clear();
                        _ClearDeathRole();
                        NewSkillRecords.Clear();
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattleTrigger.ActionEnd);
                        // Restarting or giving up ends the fight as an enemy win, overwriting any
                        // result computed above.
                        if (IsRestartBattleBreak || IsGiveUpBattleBreak)
                        {
                            BattleHelper.FightContent.CurrentResult = EFightResult.EnemeyWin;
                            BattleHelper.FightContent.IsFightOver = true;
                        }
                        if (!IsFightOver)
                        {
                            // CheckFightOver runs only if the fight is still open, and its outcome
                            // decides whether the round-end block below runs.
                            await CheckFightOver(true);
                        }
                        if (!IsFightOver)
                        {
                            // The PreRound lists are rebuilt each round from clones made before
                            // the RoundEnd buffs and the buff-disable check run for that role.
                            PreRoundAllies.Clear();
                            PreRoundEnemies.Clear();
                            for (var i = 0; i < curAllies.Count; i++)
                            {
                                PreRoundAllies.Add(GameHelper.Clone<BattleRole>(curAllies[i]));
                                if (!curAllies[i].IsDeath || BuffHelper.HaveBuff(curAllies[i], GameConstants.FIRST_AID_BUFF_ID))
                                {
                                    await curAllies[i].TriggerBuffs(EBuffTriggerType.RoundEnd);
                                    await curAllies[i].CheckBuffDisableStateOnRoundEnd();
                                }
                                // PriorToSelfEnemyCount goes back to zero for every role, dead or
                                // alive.
                                curAllies[i].PriorToSelfEnemyCount = 0;
                            }
                            for (var i = 0; i < curEnemies.Count; i++)
                            {
                                PreRoundEnemies.Add(GameHelper.Clone<BattleNpcRole>(curEnemies[i]));
                                if (!curEnemies[i].IsDeath || BuffHelper.HaveBuff(curEnemies[i], GameConstants.FIRST_AID_BUFF_ID))
                                {
                                    await curEnemies[i].TriggerBuffs(EBuffTriggerType.RoundEnd);
                                    await curEnemies[i].CheckBuffDisableStateOnRoundEnd();
                                }
                                curEnemies[i].PriorToSelfEnemyCount = 0;
                            }
                        }
                        // The short 0.1-second wait and the hiding of the battle log and message
                        // panel run even when the fight has ended.
                        await new WaitForSeconds(0.1f);
                        PrefabSingleton<UIBattlePanel>.Instance.HideBattleLog();
                        PrefabSingleton<UIBattlePanel>.Instance.HideBattleMessagePanel(true);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
