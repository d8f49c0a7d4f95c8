/*
 * Runs the game world's map instance and the lifecycle of each battle fought in it. Install and
 * Reload build a fresh WorldInstance. EnterBattle stores cloned snapshots of every combatant's
 * data, starts a BattleFightContent and holds its awaiting caller until the battle ends.
 * ExitBattle records the outcome, tears the fight down, releases the snapshots and returns to the
 * map. RestartBattle rebuilds the same fight from those snapshots. IsExitBattle,
 * _isRestartingBattle, IsUninstalling and _isBacking stop these flows from running twice at once,
 * and FightContent being non-null marks a battle as active.
 */
using Cinemachine;
using DG.Tweening;
using Game;
using MOD;
using Rewired;
using Sirenix.OdinInspector;
using Steamworks;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityWeld;
using UnityWeld.Binding;
using Object = UnityEngine.Object;

public class GameWorld : Singleton<GameWorld>
{
    /// <summary>
    /// Cloned ally data, one entry per FightCreateInfo.Allies slot in the same order. The hero slot
    /// holds null because the hero is stored in HeroData, so AlliesData[i] lines up with
    /// info.Allies[i] in RestartBattle.
    /// </summary>
    public List<NpcRoleData> AlliesData = new List<NpcRoleData>();
    /// <summary>
    /// Cloned enemy data for non-wave battles, indexed in parallel with FightCreateInfo.Enemeys.
    /// </summary>
    public List<NpcRoleData> EnemiesData = new List<NpcRoleData>();

    /// <summary>
    /// One list per custom enemy wave, parallel to FightCreateInfo.CustomWaveEnemeys. A null wave
    /// still gets an empty list so that later waves keep their index.
    /// </summary>
    public List<List<NpcRoleData>> CustomWaveEnemiesData = new List<List<NpcRoleData>>();

    /// <summary>
    /// Emptied when a battle is entered and again when it is exited.
    /// </summary>
    public List<BattleEnhanceRecordData> BattleEnhanceRecords = new List<BattleEnhanceRecordData>();
    /// <summary>
    /// Non-null from EnterBattle until the end of ExitBattle. While it is set, a second EnterBattle
    /// is refused.
    /// </summary>
    public BattleFightContent FightContent;

    /// <summary>
    /// Copied from FightContent.CurrentResult in ExitBattle before the fight is uninstalled, and
    /// reset to None on entry and on restart.
    /// </summary>
    public EFightResult FightResult;
    public bool IsAnyAllyEscape;
    public bool IsAllEnemyEscape;

    /// <summary>
    /// Pristine clone of the hero's data taken on battle entry. RestartBattle clones it again for
    /// each restart, so the snapshot itself is never changed by the fight.
    /// </summary>
    public HeroRoleData HeroData;
    /// <summary>
    /// Set during RestartBattle and cleared by Reload, Install, EnterBattle and ExitBattle.
    /// </summary>
    public bool IsRestartBattle;
    /// <summary>
    /// Re-entry guard for ExitBattle. It stays true until ExitBattle has finished its whole
    /// teardown.
    /// </summary>
    public bool IsExitBattle;
    /// <summary>
    /// Re-entry guard for RestartBattle. It is cleared on success, on an exception, and on every
    /// entry or exit.
    /// </summary>
    private bool _isRestartingBattle;

    public int BattleEnhanceSelectCount;

    public WorldInstance GameInstance;

    public CommonSignal Sign;

    /// <summary>
    /// Left empty; setup happens in Install instead.
    /// </summary>
    protected override void Initialize()
    {
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// 初始化游戏世界
    /// </summary>
    public async Task Install(GameWorldCreateInfo createInfo)
    {        
        // Reload assigns GameInstance again, so the instance made here is replaced by the one
        // Reload creates.
        GameInstance = new WorldInstance();
        GameInstance.CreateInfo = createInfo;
        //主世界（地图）
        await Reload(createInfo);
        //初始化战斗相关变量，只有发生初始化时才重置
        AlliesData = new List<NpcRoleData>();
        EnemiesData = new List<NpcRoleData>();
        CustomWaveEnemiesData = new List<List<NpcRoleData>>();
        IsRestartBattle = false;
        IsExitBattle = false;
        _isRestartingBattle = false;        
    }

    /// <summary>
    /// 重载游戏世界
    /// </summary>
    /// <param name="createInfo"></param>
    /// <returns></returns>
    public async Task Reload(GameWorldCreateInfo createInfo)
    {
        // Clears the uninstall guard so that a world reloaded after teardown can be uninstalled
        // again.
        IsUninstalling = false;
        IsRestartBattle = false;
        IsExitBattle = false;
        _isRestartingBattle = false;

        GameInstance = new WorldInstance();
        GameInstance.CreateInfo = createInfo;

        //主世界（地图）
        await GameInstance.Install<GameWorldRecord>(createInfo);        
    }

    /// <summary>
    /// Guard for UnInstall, so overlapping calls return at once.
    /// </summary>
    public bool IsUninstalling = false;

    /// <summary>
    /// 卸载一个世界
    /// 可以为主世界、战斗场景
    /// 若为战斗场景则会切换至主场景
    /// 退回主场景
    /// </summary>
    public async Task UnInstall(bool unInstallRole = false)
    {
        // A second call made while teardown is still awaiting returns immediately instead of
        // releasing things twice.
        if (IsUninstalling)
        {
            return;
        }
        IsUninstalling = true;
        //卸载战斗场景
        await ExitBattle(unInstallRole);        

        // The battle is exited first, then buffs on every branch NPC in every room and on the
        // scene hero are cleared, and finally the world content's volume is closed.
        if (BattleHelper.WorldContent != null)
        {
            foreach (var room in BattleHelper.WorldContent.Rooms)
            {
                if (room == null)
                {
                    continue;
                }
                
                foreach(var branchNpc in room.AllBranchNpcs)
                {
                    if (branchNpc != null)
                    {
                        await BuffHelper.ClearAllBuff(branchNpc.BattleRole);
                    }
                }
            }
            
            if(BattleHelper.SceneHeroData != null)
            {
                await BattleHelper.SceneHeroData.ClearAllBuff();
            }

            BattleHelper.WorldContent.CloseVolume();
        }
        
        if (GameInstance != null)
        {
            await GameInstance.UnInstall();
        }

        if (Sign != null)
        {
            Sign.Unstall();
        }

        // Waits one second before destroying the singleton, so the awaited teardown above has
        // finished before the instance goes away.
        await new WaitForSeconds(1f);

        Singleton<GameWorld>.DestroyInstance();
        IsUninstalling = false;
    }

    /// <summary>
    /// 重开
    /// </summary>
    public void ReStartGame()
    {
        // With no module save data the hall world restarts the game; otherwise the nearest save is
        // loaded.
        if (!Singleton<SaveManager>.Instance.CheackHaveMoudleSaveData(false))
        {
            Singleton<HallWorld>.Instance.RestartGame(true);
            return;
        }

        Singleton<SaveManager>.Instance.LoadNearistSave();
    }

    /// <summary>
    /// 进入战斗
    /// </summary>
    /// <param name="sceneKey">场景键</param>
    /// <param name="allies">己方队伍键</param>
    /// <param name="enemeys">敌方队伍键</param>
    public async Task EnterBattle(string sceneKey, List<BattleRole> allies, List<BattleNpcRole> enemeys, BattleOverCheckData overCheck, bool canEscape = false, bool disableEscapeEnemy = false, bool openDeathPanelOnHeroDeath = true, 
        AudioClipData overrideBgm = null, List<string> battleTriggerKey = null, bool keepCurBgmOnExitBattle = false, bool isRoleRelationTrigger = false, List<GamePlayEvent.BaseOption> beforeBattleStartOpts = null, 
        List<GamePlayEvent.BaseOption> battleEndOpts = null, MOD_Entity_BaseUnit element = null, List<GamePlayEvent.BattleObserverConfigData> observerDatas = null,
        bool customWaveEnemy = false, List<List<BattleNpcRole>> customWaveEnemyList = null)
    {
        // A new battle starts with none of the exit or restart flags set from an earlier one.
        IsExitBattle = false;
        IsRestartBattle = false;
        _isRestartingBattle = false;

        if(BattleHelper.WorldContent != null)
        {
            // Puts the map hero into the Idle state before the battle loads.
            BattleHelper.WorldContent.HeroModel.EnterState(EMapRoleState.Idle, true);
        }

        // The outer list is new, but its inner wave lists are the same objects the caller passed
        // in.
        List<List<BattleNpcRole>> enemyWaveList = new List<List<BattleNpcRole>>();
        if(customWaveEnemyList != null)
        {
            //这里添加不能是引用传递，老担心出现问题
            enemyWaveList.AddRange(customWaveEnemyList);
        }
        var createInfo = new FightCreateInfo(sceneKey, allies, enemeys, overCheck, customWaveEnemy, enemyWaveList);
        createInfo.CanEscape = canEscape;
        createInfo.DisableEscapeEnemy = disableEscapeEnemy;
        createInfo.OpenDeathPanelOnHeroDeath = openDeathPanelOnHeroDeath;
        createInfo.BGM = overrideBgm;
        createInfo.KeepCurBgmOnExitBattle = keepCurBgmOnExitBattle;
        createInfo.IsRoleRelationTrigger = isRoleRelationTrigger;
        createInfo.BeforeBattleStartOptions = beforeBattleStartOpts;
        createInfo.BattleEndOptions = battleEndOpts;
        createInfo.CacheOptElement = element;
        createInfo.ObserverDatas = observerDatas;
        if(battleTriggerKey != null)
        {
            // The trigger keys are copied into a new list rather than keeping a reference to the
            // caller's list.
            createInfo.BattleTriggerKeys = new List<string>();
            createInfo.BattleTriggerKeys.AddRange(battleTriggerKey);
        }
        await EnterBattle(createInfo);
    }
    
    /// <summary>
    /// Completes only after the battle is over, because of the frame-wait loop near the end.
    /// Callers that await it resume after ExitBattle, the death panel or a gameplay option break.
    /// </summary>
    public async Task EnterBattle(FightCreateInfo info)
    {
        // At least a scene key or a trigger room is needed to build the fight.
        if (string.IsNullOrEmpty(info.SceneKey) && info.TriggerRoom == null)
        {
            Debug.LogError("场景不存在");
            return;
        }        
                
        if (FightContent != null)
        {
            Debug.LogError($"重复战斗：{info.SceneKey}");
            return;
        }
        bool isMythicalCreature = false;
        if (info != null)
        {
            for (int i = 0; i < info.Allies.Count; i++)
            {
                // Each ally runs its EnterBattle buffs before its data is cloned, so the snapshot
                // includes whatever those buffs change.
                await info.Allies[i].TriggerBuffs(EBuffTriggerType.EnterBattle);
                if (info.Allies[i].IsHero)
                {
                    // The hero's data goes to HeroData and a null placeholder keeps AlliesData's
                    // indices aligned. With allies [Hero, A, B], AlliesData becomes [null, A',
                    // B'].
                    HeroData = GameHelper.Clone(info.Allies[i].Data) as HeroRoleData;
                    AlliesData.Add(null);
                }
                else
                {
                    AlliesData.Add(GameHelper.Clone(info.Allies[i].Data) as NpcRoleData);
                }                
            }
            if (info.IsCustomWaveEnemy)
            {
                for (int j = 0; j < info.CustomWaveEnemeys.Count; j++)
                {
                    var dataWave = info.CustomWaveEnemeys[j];
                    var npcWaveList = new List<NpcRoleData>();
                    if (dataWave != null)
                    {
                        for (int i = 0; i < dataWave.Count; i++)
                        {
                            var enemy = dataWave[i];
                            // If any enemy of either type appears in any wave, an autosave is
                            // scheduled after the battle through _BackToSave.
                            if (enemy.Data.RoleType == ERoleType.MythicalCreature || enemy.Data.RoleType == ERoleType.GreatOldOnes)
                            {
                                isMythicalCreature = true;
                            }

                            await enemy.TriggerBuffs(EBuffTriggerType.EnterBattle);
                            npcWaveList.Add(GameHelper.Clone(enemy.Data) as NpcRoleData);
                        }
                    }
                    CustomWaveEnemiesData.Add(npcWaveList);
                }
            }
            else
            {
                for (int i = 0; i < info.Enemeys.Count; i++)
                {
                    var enemy = info.Enemeys[i];
                    if (enemy.Data.RoleType == ERoleType.MythicalCreature || enemy.Data.RoleType == ERoleType.GreatOldOnes)
                    {
                        isMythicalCreature = true;
                    }

                    await enemy.TriggerBuffs(EBuffTriggerType.EnterBattle);
                    EnemiesData.Add(GameHelper.Clone(enemy.Data) as NpcRoleData);
                }
            }

        }


        // The battle record's random state is reloaded for the new fight; RestartBattle does the
        // same after reinstalling.
        BattleHelper.Record.ReloadRandom();
        FightResult = EFightResult.None;
        IsAnyAllyEscape = false;
        IsAllEnemyEscape = false;

        if(BattleEnhanceRecords != null)
        {
            BattleEnhanceRecords.Clear();
        }
        else
        {
            BattleEnhanceRecords = new List<BattleEnhanceRecordData>();
        }
        
        BattleEnhanceSelectCount = 0;
        FightContent = new BattleFightContent();

        // The loading panel opens before the map is left and the fight is installed.
        await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();

        // Cleared by ExitBattle, which is what ends the wait loop below.
        IsWaitBattleOverCheck = true;
        GameInstance.Content.LeaveMap();

        if(MonoSingleton<AvgPresenter>.Instance.IsRun)
        {
            // A running AVG presenter is hidden during battle; ExitBattle shows it again.
            await MonoSingleton<AvgPresenter>.Instance.SetActive(false);
        }
        FightContent.Install(info);

        // Polls once per frame until the death panel opens, a gameplay option breaks, or
        // ExitBattle clears IsWaitBattleOverCheck.
        while(PrefabSingleton<UIDeathPanel>.Instance.IsOpen == false
            && BattleHelper.GameOptionIsBreak == false)
        {
            await new WaitForEndOfFrame();
            if(IsWaitBattleOverCheck == false)
            {
                break;
            }
        }

        // Fire-and-forget: EnterBattle does not wait for the save.
        if(isMythicalCreature)
        {
            _BackToSave();
        }
    }

    bool _isBacking = false;
    /// <summary>
    /// async void, so its exceptions are caught inside the method and callers cannot await it. Once
    /// the hero can be controlled again, it autosaves unless an autosave is already very recent.
    /// </summary>
    async void _BackToSave()
    {
        if(_isBacking)
        {
            return;
        }
        _isBacking = true;

        if(BattleHelper.MapHero == null)
        {
            return;
        }

        try
        {
            // Waits frame by frame until map control is given back to the player. It stops if the
            // GameWorld singleton has been destroyed in the meantime.
            while(BattleHelper.MapHero.IsEnableControl == false)
            {
                if (!Singleton<GameWorld>.HasInstance)
                {
                    return;
                }
                await new WaitForEndOfFrame();
            }
            _isBacking = false;
            PlayerSaveRecord data = Singleton<SaveManager>.Instance.GetStorageData();

            bool saveOn = true;
            if(data != null && data.AutoData != null)
            {
                SaveData autoSaveData = data.AutoData;
                if (autoSaveData.IsEmpty == false)
                {
                    // Age of the last autosave in seconds. For example, an autosave made 3 seconds
                    // ago gives 3 < 5, so this save is skipped; one made 10 seconds ago lets it go
                    // ahead.
                    var time = (System.DateTime.Now - autoSaveData.SaveTime).TotalSeconds;
                    if(time < 5)
                    {
                        saveOn = false;
                    }
                }
            }

            if(saveOn)
            {
                await Singleton<SaveManager>.Instance.AutoSave(true);
            }
        }
        catch
        {
            _isBacking = false;
        }
    }

    /// <summary>
    /// 退出战斗
    /// 1、卸载战斗场景
    /// 2、切换至主场景
    /// 3、获取战斗剧集至主世界
    /// 4、恢复BGM
    /// </summary>
    public async Task ExitBattle(bool unInstallRole = false)
    {
        // Does nothing outside a battle, which lets UnInstall call it unconditionally.
        if (BattleHelper.IsInBattle)
        {
            if(IsExitBattle)
            {
                return;
            }
            IsExitBattle = true;
            IsRestartBattle = false;
            _isRestartingBattle = false;

            if(PrefabSingleton<UIBattlePanel>.HasInstance
                && PrefabSingleton<UIBattlePanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIBattlePanel>.Instance.Close();
            }
            // The battle panel is destroyed, not only closed, so each battle gets a fresh one.
            PrefabSingleton<UIBattlePanel>.DestroyInstance();


            FightCreateInfo createInfo = null;
            if (FightContent != null)
            {
                createInfo = FightContent.CreateInfo;
                // The outcome is read before FightContent.UnInstall runs, while the fight state is
                // still present.
                FightResult = FightContent.CurrentResult;

                IsAnyAllyEscape = FightContent.HaveActiveEscapeAlly;
                // True only when no enemies remain and the escaped count equals EnemyCount. With
                // EnemyCount 3, three escapes give true; two escapes and one defeat give false.
                IsAllEnemyEscape = FightContent.AllEnemies.Count == 0 && FightContent.EscapeEnemies.Count == FightContent.EnemyCount;

                await FightContent.UnInstall(unInstallRole);
            }
            
            if (BattleHelper.SceneHeroInfo != null)
            {
                if (BattleHelper.SceneHeroInfo.CurrentBehaviourData != null)
                {
                    await BattleHelper.SceneHeroInfo.CurrentBehaviourData.Clear();
                }
                // The scene hero's buff effects are rebuilt for the map after combat.
                await BattleHelper.SceneHeroData.ReloadBuffFX();
            }

            if (HeroData != null)
            {
                await HeroData.UnInstall();
            }
            HeroData = null;


            if (AlliesData != null)
            {
                for (int i = 0; i < AlliesData.Count; i++)
                {
                    // Skips the null placeholder left in the hero's slot.
                    if (AlliesData[i] != null)
                    {
                        await AlliesData[i].UnInstall();
                    }
                }
                AlliesData.Clear();
            }

            if (EnemiesData != null)
            {
                for (int i = 0; i < EnemiesData.Count; i++)
                {
                    await EnemiesData[i].UnInstall();
                }
                EnemiesData.Clear();
            }

            if (CustomWaveEnemiesData != null)
            {
                for (int i = 0; i < CustomWaveEnemiesData.Count; i++)
                {
                    var dataWave = CustomWaveEnemiesData[i];
                    if (dataWave != null)
                    {
                        for (int j = 0; j < dataWave.Count; j++)
                        {
                            await dataWave[j].UnInstall();
                        }
                        // Each wave's snapshots are uninstalled and emptied before the outer list
                        // is cleared.
                        dataWave.Clear();
                    }
                }
                CustomWaveEnemiesData.Clear();
            }
            if(BattleEnhanceRecords != null)
            {
                BattleEnhanceRecords.Clear();
            }
            BattleEnhanceSelectCount = 0;

            if (MonoSingleton<AvgPresenter>.Instance.IsRun)
            {
                await MonoSingleton<AvgPresenter>.Instance.SetActive(true);
            }
            
            // Map state is restored in order: NPC model bindings are refreshed, the map is
            // entered, and the battle root is reactivated.
            BattleHelper.MapContent.RefreshBindNpcModel();
            BattleHelper.MapContent.EnterMap();
            BattleHelper.WorldContent.BattleRoot.gameObject.SetActive(true);
            // Releases the wait loop in EnterBattle.
            IsWaitBattleOverCheck = false;
            
            if (BattleHelper.SceneHeroInfo != null
                && BattleHelper.SceneHeroInfo.Data != null)
            {
                // A hero that is still in Stealth or MobileStealth plays the Hide animation again
                // on the map.
                if (BattleHelper.SceneHeroInfo.Data.HideState.HasFlag(ERoleHideState.MobileStealth)
                    || BattleHelper.SceneHeroInfo.Data.HideState.HasFlag(ERoleHideState.Stealth))
                {
                    BattleHelper.SceneHeroInfo.Model.PlayModelAnim("Hide");
                }
            }
            bool keepCurBgm = false;
            
            // KeepCurBgmOnExitBattle is read only when there are end options. Without end options
            // the room BGM is always restored.
            if(createInfo != null 
                && createInfo.BattleEndOptions != null)
            {
                keepCurBgm = createInfo.KeepCurBgmOnExitBattle;
                await BattleHelper.TriggerOpts(createInfo.BattleEndOptions, createInfo.CacheOptElement);
            }
            if(keepCurBgm == false)
            {
                BattleHelper.MapContent.BackRoomBgm();
            }
            // Clearing FightContent last lets the next EnterBattle pass its guard. IsExitBattle is
            // reset only after that.
            FightContent = null;
            IsExitBattle = false;
        }
    }

    /// <summary>
    /// 重启战斗
    /// </summary>    
    public async Task RestartBattle(bool fullState = false)
    {
        if(_isRestartingBattle)
        {
            return;
        }
        _isRestartingBattle = true;
        await new WaitForSeconds(1f);
        try
        {
            BattleHelper.MapContent.LeaveMap();

            IsRestartBattle = true;

            // The scene choice is captured before UninstallOnRestart and written back into info
            // before Install, so the restart uses the same battle scene branch.
            var defaultScene = false;
            var sceneIndex = 0;

            PrefabSingleton<UIBattlePanel>.DestroyInstance();

            if (FightContent != null)
            {
                defaultScene = FightContent.CreateInfo.UseDefaultSceneBattle;
                sceneIndex = FightContent.CreateInfo.BattleSceneBranchIndex;
                await FightContent.UninstallOnRestart();

                BattleHelper.MapContent.RefreshBindNpcModel();

                if (FightContent.CreateInfo != null)
                {
                    var info = FightContent.CreateInfo;

                    for (int i = 0; i < info.Allies.Count; i++)
                    {
                        var ally = info.Allies[i];
                        if(ally.IsHero)
                        {
                            if (HeroData != null)
                            {
                                // The hero gets a fresh clone of HeroData, so repeated restarts
                                // all start from the state at battle entry.
                                ally.Data = GameHelper.Clone(HeroData);

                                await ally.Reload();
                                await ally.CurrentBehaviourData.Clear();
                                await ReloadRoleOnRestartBattle(ally, fullState);
                            }

                            continue;
                        }
                        // Relies on AlliesData[i] matching info.Allies[i], which holds because of
                        // the hero's null placeholder.
                        var dataRole = AlliesData[i];
                        if (dataRole != null)
                        {
                            bool isHero = (ally as BattleNpcRole).IsHeroNpc;
                            var roleKey = (ally as BattleNpcRole).RoleLibraryKey;
                            // NPC allies are reinstalled with a clone of their snapshot, keeping
                            // their hero-NPC flag and library key.
                            await (ally as BattleNpcRole).Install(GameHelper.Clone(dataRole), isHero, roleKey);

                            await ally.Reload();
                            await ally.CurrentBehaviourData.Clear();
                            await ReloadRoleOnRestartBattle(ally, fullState);
                        }
                    }


                    if(info.IsCustomWaveEnemy)
                    {
                        for (int j = 0; j < info.CustomWaveEnemeys.Count; j++)
                        {
                            var dataWave = info.CustomWaveEnemeys[j];
                            // Wave snapshot j lines up with wave j of info, because EnterBattle
                            // added a list for each wave, including empty ones for null waves.
                            var dataRoleWaveList = CustomWaveEnemiesData[j];
                            if (dataWave != null
                                && dataRoleWaveList != null)
                            {       
                                for (int i = 0; i < dataWave.Count; i++)
                                {
                                    var enemy = dataWave[i];
                                    var dataRole = dataRoleWaveList[i];
                                    if (dataRole != null)
                                    {
                                        await enemy.Install(GameHelper.Clone(dataRole));

                                        await enemy.Reload();
                                        await enemy.CurrentBehaviourData.Clear();
                                        // Enemies are reloaded without fullState; only allies
                                        // receive the full HP restore.
                                        await ReloadRoleOnRestartBattle(enemy);
                                    }

                                    if (enemy.Model != null
                                        && enemy.Model.MapModel != null)
                                    {
                                        // The enemy's map model is hidden while the battle is
                                        // rebuilt.
                                        await enemy.Model.MapModel.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < info.Enemeys.Count; i++)
                        {
                            var enemy = info.Enemeys[i];
                            var dataRole = EnemiesData[i];
                            if (dataRole != null)
                            {
                                await enemy.Install(GameHelper.Clone(dataRole));

                                await enemy.Reload();
                                await enemy.CurrentBehaviourData.Clear();
                                await ReloadRoleOnRestartBattle(enemy);
                            }

                            if (enemy.Model != null
                                && enemy.Model.MapModel != null)
                            {
                                await enemy.Model.MapModel.SetActive(false);
                            }
                        }
                    }
                    
                    FightResult = EFightResult.None;
                    IsAnyAllyEscape = false;
                    IsAllEnemyEscape = false;
                    info.BattleSceneBranchIndex = sceneIndex;
                    info.UseDefaultSceneBattle = defaultScene;
                    // The second argument marks this install as a restart, and fullState is passed
                    // through.
                    FightContent.Install(info, true, fullState);

                    BattleHelper.Record.ReloadRandom();
                    
                }
            }
            _isRestartingBattle = false;
        }
        catch(Exception e)
        {
            _isRestartingBattle = false;
            // The full error text and stack trace are also shown to the player in the confirm
            // panel.
            Debug.LogError("Restart battle error:" + e.ToString() + "\n" + e.StackTrace);
            string errorTips = (e.Message + "\n" + e.StackTrace);
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.Show(errorTips);
        }        
    }

    /// <summary>
    /// Brings a reinstalled role's visuals back to their starting look. The data's custom model
    /// name takes priority over its ModelRes key, buff effects are rebuilt after the effect list is
    /// cleared, and with fullState the role also recovers HP equal to its CurrentHp maximum.
    /// </summary>
    public async Task ReloadRoleOnRestartBattle(BattleRole role, bool fullState = false)
    {
        if(role == null)
        {
            return;
        }

        if (role.Model != null)
        {
            if(role.Data != null && role.Model.MapModel != null)
            {
                if (!string.IsNullOrEmpty(role.Data.Custom_RoleModelName))
                {
                    await BattleHelper.SwitchRoleModel(role.Model.MapModel, role.Data.ModelRes, role.Data.Custom_RoleModelName);
                }
                else if (role.Data.ModelRes != null && !string.IsNullOrEmpty(role.Data.ModelRes.Key))
                {
                    await BattleHelper.SwitchRoleModel(role.Model.MapModel, role.Data.ModelRes);
                }
            }

            if (role.Model.Hud != null)
            {
                role.Model.Hud.gameObject.SetActive(true);
            }

            // Old effect objects are cleared before the data re-creates its buff effects, so
            // effects do not pile up across restarts.
            role.Model.ClearFxList();
            if (role.Data != null)
            {
                await role.Data.ReloadBuffFX();
            }

            //初始化显式
                        
            role.Model.ChangeModelAlpha(1f);
            // Visibility is reset to full opacity and the Idle clip first, before the
            // unit-specific animation is chosen below.
            role.Model.PlayModelAnim("Idle", 0);

            //播放动画
            string key = "";
            if(role.Model.MapModel != null
                && role.Model.MapModel.Npc != null
                && role.Model.MapModel.Npc.GetNpcUnitData() != null)    
            {
                var data = role.Model.MapModel.Npc.GetNpcUnitData();
                // A configured initial sprite animation is used only when it is marked for use in
                // battle; otherwise the role falls back to PlayIdle.
                if (data.InitAnim != null
                    && !string.IsNullOrEmpty(data.InitAnim.SpriteAnimName) 
                    && data.InitAnim.UseDefaultAnimInBattle
                    )
                {
                    key = data.InitAnim.SpriteAnimName;
                }
            }
            if(string.IsNullOrEmpty(key))
            {
                role.Model.PlayIdle(true);
            }
            else
            {
                role.Model.PlaySpriteAnim(key, 1f);
            }

            if (fullState)
            {
                await role.RecoverSelf(role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp), false);
            }
        }
    }


    /// <summary>
    /// Excluded from Easy Save serialization. It is true only while EnterBattle is waiting for the
    /// battle to end.
    /// </summary>
    [ES3NonSerializable]
    public bool IsWaitBattleOverCheck;
}
