using Cysharp.Threading.Tasks;
using GamePlayEvent;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MOD;
using Record = GamePlayEvent.Record;

namespace Game
{
    /// <summary>
    /// 战斗内容
    /// </summary>
    public partial class BattleFightContent
    {
        //进入战斗
        public async void Install(FightCreateInfo createInfo, bool isRestart = false, bool enableBattleEnhance = false)
        {
            // The method is async void, so a caller cannot await it or catch its errors. Every
            // failure lands in this catch and is shown as a message with its stack trace.
            try
            {
                Singleton<GamePlayStateManager>.Instance.SetPlotSpeedUp(false);
                Singleton<GamePlayStateManager>.Instance.SetPlotAutoPlay(false);
                IsRestartBattleBreak = false;
	            IsGiveUpBattleBreak = false;
                EnableBattleOverShow = true;
                BattlePerformPause = false;
                EnterRoomFinish = false;
                EnableRandomEvent = false;
                IsInNovelState = false;
                SummonRoleIndex = 0;
                BattleRecords = new List<MapRecordValue>();
                ChangePositionCount = 1;
                CurrentResult = EFightResult.None;
                CurrentPhase = EFightPhase.None;
                IsFightOver = false;
                CurWave = 0;
                // On a restart the stored CreateInfo from the first entry is kept. The scene key
                // used when building a room is read from this.CreateInfo, while the rest of the
                // method reads the createInfo argument.
                if (!isRestart) this.CreateInfo = createInfo;
                LogRecorder = new BattleLogRecorder();
                LogRecorder.Install();
                RandomEventRecorder = new BattleRandomEventRecorder();
                RandomEventRecorder.Install();
                BattleAIStrategyKeyTable = new Dictionary<int, string>();
                ImmuDeathTable = new Dictionary<Game.BattleRole, int>();
                AllGrabbedRoles = new List<Game.BattleRole>();
                NewSkillRecords = new List<int>();
                CheckedNewSkillRecords = new List<int>();
                AllRemovedRoles = new List<BattleRemovedRole>();
                ActiveBehaviorRewardOrPunishDice = new Dictionary<Game.BattleRole, int>();
                DefenceBehaviorRewardOrPunishDice = new Dictionary<Game.BattleRole, int>();
                RemoveItemsOnBattleEnd = new Dictionary<Game.BattleRole, List<int>>();
                EnemyEquipItemList = new List<BattleEnemyItemRecord>();
                EnemyBagItemList = new List<BattleEnemyItemRecord>();
                EnemyTokenList = new List<BattleEnemyItemRecord>();
                AllEnemies = new List<BattleNpcRole>();
                // Custom waves are flattened into one list of every enemy across all waves. A null
                // wave entry is skipped. For example, waves of 3, null and 2 give 5 enemies.
                if (createInfo.IsCustomWaveEnemy)
                {
                    for (int i = 0; i < createInfo.CustomWaveEnemeys.Count; i++)
                    {
                        List<BattleNpcRole> enemies = createInfo.CustomWaveEnemeys[i];
                        if (enemies != null)
                        {
                            AllEnemies.AddRange(enemies);
                        }
                    }
                }
                else
                {
                    AllEnemies.AddRange(createInfo.Enemeys);
                }
                CurWaveEnemies = new List<Game.BattleNpcRole>();
                //初始化敌人
                await UpdateCurrentWaveEnemies(false);
                // EnemyCount counts the enemies of every wave, not just the current wave.
                EnemyCount = AllEnemies.Count;
                AllAllies = new List<Game.BattleRole>();
                AllAllies.AddRange(createInfo.Allies);
                //初始化友方
                Allies = new List<BattleRole>();
                Allies.AddRange(createInfo.Allies);
                //逃跑的角色
                EscapeAllies = new List<BattleRole>();
                EscapeEnemies = new List<BattleNpcRole>();
                //临时
                TmpEnemies = new List<BattleNpcRole>();
                // These per-battle records are cleared on every entry, including restarts, so
                // state from an earlier fight does not carry over. Roles without a map model skip
                // the record cleanup.
                AllAllies.ForEach(o =>
                {
                    o.InitBattleTempDataOnEnterBattle();
                    o.LastSkillRecord = null;
                    o.InitLuckAtkState();
                    if (o.Model != null && o.Model.MapModel != null)
                    {
                        MOD_Entity_Role modArchive = o.Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, Record.ERecordType.Element, modArchive);
                        RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, Record.ERecordType.Element, modArchive);
                    }
                });
                AllEnemies.ForEach(o =>
                {
                    o.InitBattleTempDataOnEnterBattle();
                    o.LastSkillRecord = null;
                    o.InitLuckAtkState();
                    if (o.Model != null && o.Model.MapModel != null)
                    {
                        MOD_Entity_Role modArchive = o.Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, Record.ERecordType.Element, modArchive);
                        RecordHelper.DeleteRecord(GameConstants.FIRST_AID_REVIVE_EFFECT_KEY, Record.ERecordType.Element, modArchive);
                    }
                });

                // The first ally flagged as hero wins. If that ally is not a BattlePlayerRole, the
                // cast gives null and the fallback below applies.
                for (int i = 0; i < Allies.Count; i++)
                {
                    //获取玩家
                    if (Allies[i].IsHero)
                    {
                        Hero = Allies[i] as BattlePlayerRole;
                        break;
                    }
                }
                //Hero可能在战斗中出发Model死亡，用记录中的HeroRole临时替代
                if (Hero == null)
                {
                    Hero = BattleHelper.Record.HeroRole;
                }
                //初始化待机位置
                await UpdateAlliesPos();
                await UpdateEnemiesPos();

                // A restart reuses the existing Room and only builds a new one if none exists yet.
                if (!isRestart || Room == null)
                {
                  
                    BattleRoom tempRoom = new BattleRoom();
                    if (!createInfo.UseDefaultSceneBattle)
                    {
                        await tempRoom.CreateRoom(new LevelRoomData() { ModuleKey = "战斗场景", DataKey = this.CreateInfo.SceneKey }, 0);
                    }
                    else
                    {
                        /// 克隆 GamePlay 场景至战斗房间
                        BattleRoom gRoom = createInfo.TriggerRoom as BattleRoom;
                        ExploreRoomConfig roomConfig = gRoom.RoomEntity.Config as ExploreRoomConfig;
                        // Without a battle config in the trigger room, entry stops here. The fight
                        // state above has already been reset, and no room or UI is opened.
                        if (roomConfig == null || roomConfig.BattleConfig == null)
                        {
                            Debug.LogError("当前场景没有战斗配置,无法进入战斗" + gRoom.Data.DataKey);
                            return;
                        }
                        await tempRoom.CloneToBattleRoom(gRoom, createInfo.BattleSceneBranchIndex);


                    }
                    await tempRoom.CreateMap();
                    // Room is assigned only after the map is fully created, so a failed build
                    // keeps the previous value.
                    Room = tempRoom;
                }


                this.ResetReorganizeItemCount();
                this.UpdateControlRoleOnRoundStart();
                // Only a battle room entity can seat roles. Any other entity type ends the entry
                // at the else branch.
                MOD_Entity_BattleRoom roomEntity = Room.RoomEntity as MOD_Entity_BattleRoom;
                if (roomEntity != null)
                {
                    RandomEventRecorder.InitCanUseRandomEventsByBattleSceneType(roomEntity.RoomConfig.SceneType);
                    await roomEntity.SetRole(Singleton<GameWorld>.Instance.FightContent.Allies, true);
                    // Only the current wave's enemies are seated. Later waves are placed when they
                    // start.
                    await roomEntity.SetRole(Singleton<GameWorld>.Instance.FightContent.CurWaveEnemies.Cast<BattleRole>().ToList(), false);
                    //创建幻象
                    if (createInfo.ObserverDatas != null && createInfo.ObserverDatas.Count > 0)
                    {
                        for (int i = 0; i < createInfo.ObserverDatas.Count; i++)
                        {
                            BattleObserverConfigData observerData = createInfo.ObserverDatas[i];
                            // An observer bound to an existing NPC is created even when the lookup
                            // fails, with a null role after the error is logged.
                            if (observerData.UseCurNpc && observerData.TargetData != null)
                            {
                                MOD_Entity_Role targetRole = observerData.TargetData.GetTargetRole(Hero.Model.MapModel);
                                if (targetRole == null)
                                {
                                    Debug.LogError("找不到对应角色");
                                }

                                await CreateObserverModel(targetRole, observerData.ModelRes, observerData.InvisibleOnCreate, observerData.Dir, observerData.ObserverPosIndex);
                            }
                            else if (observerData.ModelRes != null)
                            {
                                await CreateObserverModel(null, observerData.ModelRes, observerData.InvisibleOnCreate, observerData.Dir, observerData.ObserverPosIndex);
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("房间类型为非战斗房间类型");
                    return;
                }
                //开启战斗场景
                if (createInfo.BGM != null && createInfo.BGM.AudioReference != null && !string.IsNullOrEmpty(createInfo.BGM.AudioReference.Key))
                {
                    await Room.OpenRoom(new AudioTrigger() { DefaultAudio = createInfo.BGM });
                }
                else
                {
                    await Room.OpenRoom();
                }

                // Target-select HUD and battle-start item effects are set up before the battle
                // panel exists.
                ActiveRoleHUDElementTargetSelect(true);
                await TriggerAllRoleItemBattleStart();
                await PrefabSingleton<UIBattlePanel>.CreateInstance();
                this.Round = 1;
                // The loading screen is closed first so the pre-battle options are visible to the
                // player.
                if (createInfo != null && createInfo.BeforeBattleStartOptions != null)
                {
                    await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
                    await BattleHelper.TriggerOpts(createInfo.BeforeBattleStartOptions, createInfo.CacheOptElement);
                }
                // The enhancement selection is offered only on a restart with enhancement enabled.
                await PrefabSingleton<UIBattlePanel>.Instance.Open(isRestart && enableBattleEnhance);
                if (PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
                {
                    await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
                }
                if (PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UISwitchPanel>.Instance.Close(true);
                }
                // This polls once per frame until the player finishes the enhancement choice, so
                // its effect is applied after the choice is made and before the battle starts.
                while (PrefabSingleton<UIBattlePanel>.Instance.IsInBattleEnhanceSelect)
                {
                    await new WaitForEndOfFrame();
                }
                await this.TriggerBattleEnhanceEffect();

                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattleTrigger.EnterBattle);
                // EnterRoomFinish is set and IsRunning is cleared before Run, so the battle loop
                // starts from a fresh state.
                EnterRoomFinish = true;
                IsRunning = false;
                Run();
                // Participant IDs are logged after the loop has started. Enemies without data are
                // left out. Every ally is expected to have data.
                if (createInfo != null)
                {
                    List<int> enemyIdList = new List<int>();
                    List<int> alliesIdList = new List<int>();
                    if (createInfo.IsCustomWaveEnemy)
                    {
                        for (int i = 0; i < createInfo.CustomWaveEnemeys.Count; i++)
                        {
                            List<BattleNpcRole> enemies = createInfo.CustomWaveEnemeys[i];
                            if (enemies != null)
                            {
                                for (int j = 0; j < enemies.Count; j++)
                                {
                                    BattleNpcRole enemyRole = enemies[j];
                                    if (enemyRole.Data != null)
                                    {
                                        enemyIdList.Add(enemyRole.Data.ConfigId);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < createInfo.Enemeys.Count; i++)
                        {
                            BattleNpcRole enemyRole = createInfo.Enemeys[i];
                            if (enemyRole.Data != null)
                            {
                                enemyIdList.Add(enemyRole.Data.ConfigId);
                            }
                        }
                    }
                    
                    for (int i = 0; i < createInfo.Allies.Count; i++)
                    {
                        int alliesId = createInfo.Allies[i].Data.ConfigId;
                        alliesIdList.Add(alliesId);
                    }

                    // The record stores the hero's life state as it is at battle start.
                    _combatRecord =   Singleton<GameRecordManager>.Instance.AddGameRecord(enemyIdList, alliesIdList, Hero.Data.LifeState);
                }
            }
            catch (Exception e)
            {
                string tip = e.Message + "\n" + e.StackTrace;
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(tip);
            }
           
        }

#if OTHER_VERSION // another version's item clean-up (BackPackItemList, GlobalEntityFactory, BagHelper); no callers, the game's is in BattleFightContent.RunFight.cs
        /// <summary>
        /// Deletes the items recorded for this role to be removed when the battle ends, both from
        /// its backpack and as entities.
        /// </summary>
        public void RefreshAndDependentItemResistance(Game.BattleRole battleRole)
        {
            List<int> itemIdList = RemoveItemsOnBattleEnd.GetValueWithDefault(battleRole);
            if (itemIdList != null)
            {
                // The entry is removed before the loop, so calling this twice for the same role
                // does nothing the second time.
                RemoveItemsOnBattleEnd.Remove(battleRole);
                for (int i = 0; i < itemIdList.Count; i++)
                {
                    int itemId = itemIdList[i];
	                MOD_Dynamic_Item item = battleRole.Model.MapModel.BackPackItemList.Find(o => o.Id == itemId);
	                if (item != null)
	                {
                        GlobalEntityFactory.RemoveEntity(item);
                        battleRole.Model.MapModel.BackPackItemList.Remove(item);
                    }
	                // Item-dependent effects are refreshed only once the whole dictionary is
	                // empty, meaning no role still has pending removals.
	                if (RemoveItemsOnBattleEnd.Count == 0)
	                {
                        BagHelper.RefreshItemDependentEffect(battleRole.Model.MapModel);
	                }
                }
            }
        }
#endif
    }
}
