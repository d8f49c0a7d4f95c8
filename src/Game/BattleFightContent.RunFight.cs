/*
 * Drives one battle from start to finish as an async loop over fight phases. It first snapshots
 * the living allies and current-wave enemies into PreRoundAllies and PreRoundEnemies and fires
 * their battle-start buffs, then advances CurrentPhase once per frame until CurrentResult is set.
 * When the fight is over it removes battle-scoped items, refreshes item state, plays death
 * animations and clears per-role action data. It then closes the battle UI and either restarts or
 * shows the result panel. IsRunning blocks a second concurrent run and is cleared on each normal
 * exit of a run that got past that guard.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public partial class BattleFightContent
    {
        /// <summary>
        /// Being async void, callers cannot await the battle, so completion is seen only through
        /// IsRunning, CurrentResult and the panels opened at the end.
        /// </summary>
        private async void Run()
        {
            if (IsRunning)
                return;
            IsRunning = true;
            PreRoundAllies = new List<BattleRole>();
            PreRoundEnemies = new List<BattleNpcRole>();
            // The locals keep the lists this run created, so the Clear calls at the end empty
            // these exact lists even if the properties are reassigned while the battle is awaited.
            var preRoundAllies = PreRoundAllies;
            var preRoundEnemies = PreRoundEnemies;
            //战斗开始前 用于删除不能触发“当前回合有效”
            var cacheAllies = new List<BattleRole>();
            // Iterating a copy keeps the indices stable if a triggered buff adds or removes
            // entries in Allies.
            cacheAllies.AddRange(Allies);
            for (int i = 0; i < cacheAllies.Count; i++)
            {
                if (cacheAllies[i].IsDeath)
                    continue;
                if (cacheAllies[i].Model.Hud != null)
                    cacheAllies[i].Model.Hud.gameObject.SetActive(true);
                // The clone is taken before any start buff fires, so the snapshot holds the role
                // as it was before its BeforeBattleStart and BattleStart effects.
                PreRoundAllies.Add(cacheAllies[i].Clone());
                // Triggers run role by role: ally 0 gets both BeforeBattleStart and BattleStart
                // before ally 1 gets BeforeBattleStart, so a later role's effects can see an
                // earlier role's start effects.
                await cacheAllies[i].TriggerBuffs(EBuffTriggerType.BeforeBattleStart);
                await cacheAllies[i].TriggerBuffs(EBuffTriggerType.BattleStart);
            }

            var cacheNpcEnemies = new List<BattleNpcRole>();
            // Only the current wave is snapshotted and triggered here, and enemy HUDs are not
            // switched on as the ally HUDs are.
            cacheNpcEnemies.AddRange(CurWaveEnemies);
            for (int i = 0; i < cacheNpcEnemies.Count; i++)
            {
                if (cacheNpcEnemies[i].IsDeath)
                    continue;
                PreRoundEnemies.Add(cacheNpcEnemies[i].Clone());
                await cacheNpcEnemies[i].TriggerBuffs(EBuffTriggerType.BeforeBattleStart);
                await cacheNpcEnemies[i].TriggerBuffs(EBuffTriggerType.BattleStart);
            }


            // If this check already sets CurrentResult, the loop below never runs and the
            // end-of-battle path follows at once.
            await CheckFightOver(false, true);
            // Each iteration takes one phase step: None, LookStage, ActionStage, ResultStage, then
            // every later round cycles PreprepareStage, ActionStage, ResultStage, so LookStage
            // happens only in the first round.
            while (CurrentResult == EFightResult.None)
            {
                // Leaving here skips all end-of-battle cleanup and leaves the snapshot lists
                // filled.
                if (!Singleton<GameWorld>.HasInstance)
                {
                    IsRunning = false;
                    return;
                }
                switch (CurrentPhase)
                {
                    case EFightPhase.None:
                        await EnterPhase(EFightPhase.LookStage);
                        break;
                    case EFightPhase.LookStage:
                        await EnterPhase(EFightPhase.ActionStage);
                        break;
                    case EFightPhase.PreprepareStage:
                        await EnterPhase(EFightPhase.ActionStage);
                        break;
                    case EFightPhase.ActionStage:
                        await EnterPhase(EFightPhase.ResultStage);
                        break;
                    case EFightPhase.ResultStage:
                        // Round grows only when leaving ResultStage, before RoundChange fires, so
                        // listeners see the new number; if the result is set during the first
                        // ActionStage, Round keeps its starting value.
                        Round += 1;
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattleTrigger.RoundChange);
                        await EnterPhase(EFightPhase.PreprepareStage);
                        break;
                }

                // Waiting for the end of the frame puts at least one frame between phase changes.
                await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForEndOfFrame());
            }

            //如果能跑出循环，说明战斗结束了
            //玩家输或者赢的梗概
            if (CurrentResult != EFightResult.None && IsFightOver)
            {
                ResetControlRole();
                // Each entry maps a role to item ids, and every held item matching an id is
                // removed, so two copies of the same id both go; entries with a null role or list
                // are skipped.
                foreach (var pair in RemoveItemsOnBattleEnd)
                {
                    if (pair.Key == null || pair.Value == null)
                        continue;
                    var role = pair.Key;
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        var itemId = pair.Value[i];
                        var items = role.GetCurrentAllItem().FindAll((o) => o.Id == itemId);
                        if (items == null)
                            continue;
                        for (int j = 0; j < items.Count; j++)
                        {
                            await items[j].RemoveItem(role);
                        }
                    }
                }

                // Emptying the map after use stops the same removals from being applied again in a
                // later battle.
                RemoveItemsOnBattleEnd.Clear();

                // Dead roles are skipped for item updates, but they still get the death animation
                // and data clears below.
                for (int i = 0; i < Allies.Count; i++)
                {
                    if (Allies[i].IsDeath)
                        continue;
                    await _UpdateRoleItems(Allies[i]);
                }

                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    if (CurWaveEnemies[i].IsDeath)
                        continue;
                    await _UpdateRoleItems(CurWaveEnemies[i]);
                }

                await _UpdateEnemyItems(AllEnemies);
                await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForEndOfFrame());
                for (int i = 0; i < Allies.Count; i++)
                {
                    if (Allies[i].IsDeath && Allies[i].Model != null)
                    {
                        Allies[i].Model.PlayDeathModelAnim();
                        if (Allies[i].Model.Hud != null)
                            Allies[i].Model.Hud.gameObject.SetActive(false);
                    }
                }

                for (int i = 0; i < CurWaveEnemies.Count; i++)
                {
                    if (CurWaveEnemies[i].IsDeath && CurWaveEnemies[i].Model != null)
                    {
                        CurWaveEnemies[i].Model.PlayDeathModelAnim();
                        if (CurWaveEnemies[i].Model.Hud != null)
                            CurWaveEnemies[i].Model.Hud.gameObject.SetActive(false);
                    }
                }

                // These clears cover AllAllies, AllEnemies and both escape lists, so fled roles
                // also lose pending behaviour, defence and grab data, not just the living current
                // wave.
                for (int i = 0; i < AllAllies.Count; i++)
                {
                    if (AllAllies[i].CurrentBehaviourData != null)
                    {
                        await AllAllies[i].CurrentBehaviourData.Clear();
                    }

                    if (AllAllies[i].CurrentDefenceData != null)
                    {
                        await AllAllies[i].CurrentDefenceData.Clear();
                    }

                    await ClearGrabRoleData(AllAllies[i]);
                }

                for (int i = 0; i < EscapeAllies.Count; i++)
                {
                    if (EscapeAllies[i].CurrentBehaviourData != null)
                    {
                        await EscapeAllies[i].CurrentBehaviourData.Clear();
                    }

                    if (EscapeAllies[i].CurrentDefenceData != null)
                    {
                        await EscapeAllies[i].CurrentDefenceData.Clear();
                    }

                    await ClearGrabRoleData(EscapeAllies[i]);
                }

                for (int i = 0; i < AllEnemies.Count; i++)
                {
                    if (AllEnemies[i].CurrentBehaviourData != null)
                    {
                        await AllEnemies[i].CurrentBehaviourData.Clear();
                    }

                    if (AllEnemies[i].CurrentDefenceData != null)
                    {
                        await AllEnemies[i].CurrentDefenceData.Clear();
                    }

                    await ClearGrabRoleData(AllEnemies[i]);
                }

                for (int i = 0; i < EscapeEnemies.Count; i++)
                {
                    if (EscapeEnemies[i].CurrentBehaviourData != null)
                    {
                        await EscapeEnemies[i].CurrentBehaviourData.Clear();
                    }

                    if (EscapeEnemies[i].CurrentDefenceData != null)
                    {
                        await EscapeEnemies[i].CurrentDefenceData.Clear();
                    }

                    await ClearGrabRoleData(EscapeEnemies[i]);
                }

                // Looping effects stop first, then battle-end effects and role state updates run,
                // and only after that are the HUDs torn down.
                _ClearLoopFXAndAudio();
                await TriggerBattleEndEffect();
                await _UpdateRoleStateOnBattleEnd();
                ActiveRoleHUDElementTargetSelect(false);
                ClearAllRoleHUDOnBattleFinish();
                // IsRunning drops only after the half-second pause, so a Run started during the
                // pause returns at once.
                await IEnumeratorAwaitExtensions.GetAwaiter(new WaitForSeconds(0.5f));
                IsRunning = false;
                PrefabSingleton<UIBattlePanel>.Instance.Close();

                // A restart request takes precedence over the result panel, and with neither flag
                // set no panel opens after the battle panel closes.
                if (IsRestartBattleBreak)
                {
                    await PrefabSingleton<UIBattleOverPanel>.Instance.RestartBattle(false);
                }
                else if (EnableBattleOverShow)
                {
                    await PrefabSingleton<UIBattleOverPanel>.Instance.Open();
                }
            }
            else
            {
                // Reached when the loop ended but IsFightOver is false; only IsRunning is reset,
                // and none of the cleanup above runs.
                IsRunning = false;
                Debug.LogError("[Error]战斗结果为None");
            }

            preRoundAllies.Clear();
            preRoundEnemies.Clear();
        }
    }
}
