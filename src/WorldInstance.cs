/*
 * Installs a module world for play: after the base install it clears the map, sets up the scenario
 * presenter when module data exists, and then takes one of two paths chosen by the record's
 * IsExitRecord flag. The fresh path copies the module key, teammates and module data into the
 * record, creates the hero, runs rule-module stage setup and clue carry-over, raises EnterModule,
 * places the hero in the born room and spawns the entering teammates. The reload path restores the
 * hero, items, stage, teammates, camera and music from the record. Both paths then close loading,
 * set IsInitOver and refresh volume and record content, and only after that is the saved room's
 * enter event fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;
using Object = System.Object;

public class WorldInstance : GameWorldInstance
{
    public GameWorldCreateInfo CreateInfo;
    /// <summary>
    /// Install writes through both createInfo.RecordData and this property, so it relies on
    /// CreateInfo holding the same create info that was passed to Install.
    /// </summary>
    public ModuleRecordData Data => CreateInfo.RecordData;

    public override async Task Install<T>(GameWorldCreateInfo createInfo)
    {
        IsInitOver = false;
        IsAddingTeammate = false;
        await base.Install<T>(createInfo);
        var stages = World.GetStages();
        await ClearMap();

        var config = World.GetModuleData();
        // The presenter is created and installed only when the world has module data; its IsRun
        // flag later decides whether its EnterModule runs.
        if (config != null)
        {
            MonoSingleton<AvgPresenter>.CreateInstance();
            await MonoSingleton<AvgPresenter>.Instance.Install(config.Type);
        }

        // Set only on reload, and its enter-room event is held back until after init is flagged
        // done and record content is refreshed.
        MOD_Entity_BaseRoom needTriggerRoom = null;
        // IsExitRecord marks a record that has already been set up, so setting it here sends any
        // later install of this record down the reload branch.
        if (!createInfo.RecordData.IsExitRecord)
        {
            createInfo.RecordData.IsExitRecord = true;
            createInfo.RecordData.ModuleKey = createInfo.ModuleKey;
            // A new list is built, so adding or removing record teammates later does not change
            // the createInfo.Teammates list.
            createInfo.RecordData.Teammates = new List<EnterModuleTeammateData>();
            createInfo.RecordData.Teammates.AddRange(createInfo.Teammates);
            createInfo.RecordData.ModuleData = createInfo.CurModuleData;
            if (stages.Count > 0)
            {
                // The given player role is used only when it carries Data; otherwise the world's
                // initial player is used.
                if (createInfo.PlayerRole != null && createInfo.PlayerRole.Data != null)
                {
                    Data.HeroRole = createInfo.PlayerRole;
                }
                else
                {
                    Data.HeroRole = World.GetInitPlayer();
                }
                await CreateCharacer(Data.HeroRole, "Model_Custom_000");
                
                if (Singleton<GameWorld>.HasInstance)
                {
                    // Rule modules start at the configured default stage trigger when one exists;
                    // otherwise they start at the stage for the first clue classify key, or an
                    // empty key when there are none.
                    if (BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                    { 
                        if (config.MeshMap != null && config.MeshMap.RuleModuleStageTriggers != null &&
                            config.MeshMap.RuleModuleStageTriggers.Find(o=>o.IsDefaultStage) != null)
                        {
                            await config.MeshMap.RuleModuleStageTriggers.Find(o=>o.IsDefaultStage).TriggerOptions(BattleHelper.MapHero);
                        }
                        else
                        {
                            if (BattleHelper.World != null && BattleHelper.World.World != null)
                            {
                                if (BattleHelper.World.World.RecordSign != null)
                                {
                                    string classifyKey = "";
                                    var classifyies = BattleHelper.World.World.RecordSign.RuleModuleClueClassifies;
                                    if (classifyies != null && classifyies.Count > 0)
                                    {
                                        classifyKey = classifyies[0].ClassifyKey;
                                    }
                                    await SetRuleModuleStage(classifyKey,Data, true);
                                }
                            }
                        }

                        // A fresh rule-module entry restarts the counters at zero action cost and
                        // round 1.
                        BattleHelper.Record.AccumulateActionCost = 0;
                        BattleHelper.Record.RuleModuleRounds = 1;
                            var libRole = Singleton<HallWorld>.Instance.GetLibRole();
                        
                            // Clues carry over only when a module key is set and the hall has a
                            // library role: the hero's list is cleared and then refilled with the
                            // library role's clues for this module, each taking its config's
                            // InheritState.
                            if (!string.IsNullOrEmpty(createInfo.ModuleKey) && libRole != null)
                            {
                                // 这里是初始化角色提取出来的线索
                                BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Clear();
                                var clueDatas = libRole.RuleModuleClueDatas;
                                List<RuleModuleClueConfig> clueConfigs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs;
                                if (clueDatas != null)
                                {
                                    var comModuleClues = clueDatas.FindAll(
                                        o =>{return o.ModuleKey.Equals(createInfo.ModuleKey);});
                                    if (comModuleClues != null)
                                    {
                                        foreach (var clueData in comModuleClues)
                                        {
                                            var clueConfig = clueConfigs.Find(o => o.Key.Equals(clueData.Key));
                                            // A clue key with no matching config is logged and
                                            // keeps its old state, and the clue itself stays in
                                            // the filtered list.
                                            if (clueConfig == null)
                                            {
                                                Debug.LogError("出现空的线索Key: " + clueData.Key);
                                                continue;
                                            }
                                            clueData.State = clueConfig.InheritState;
                                        }
                                    }
                                    BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.AddRange(comModuleClues);
                                }
                            }

                    }
                }
                Data.ReloadRuleModuleActionCostTriggerData(config);
                if (Data.HeroRole != null)
                {
                    TraitHelper.ClearConceptTraitRecords(Data.HeroRole);
                }
                await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.EnterModule,
                    BattleHelper.SceneHeroInfo as Object);
                if (Data.HeroRole != null && Data.HeroRole.Data != null)
                {
                    await Data.HeroRole.Data.FreshMagicSkill();
                }
                string key = createInfo.BornRoom;
                int index = 0;
                // Inside the creator tool, the test config's born room key and branch replace
                // createInfo.BornRoom and index 0.
                if (MonoSingleton<CreatorProjectManager>.HasInstance)
                {
                    key = createInfo.TestConfig.BornRoom.RoomKey;
                    index = createInfo.TestConfig.BornRoom.Branch;
                }
                await SetStage(stages[0], Data, key, index);
                
                var worldT = World;
                // Only the first room flagged IsBornRoom is entered; teammates are added after
                // this, into the transit storage room.
                for (int i = 0; i < worldT.Rooms.Count; i++)
                {
                    if (worldT.Rooms[i].IsBornRoom)
                    {
                        await worldT.HeroModel.EnterRoom(worldT.Rooms[i], worldT.Rooms[i].InitPos);
                        break;
                    }
                }
                await _AddEnterModuleTeammates(Data, World.TransitStorageRoom);
            }
        }
        else
        {
            Data.ReloadRuleModuleActionCostTriggerData(config);
            World.ReloadPlayer(Data);
            await CreateCharacer(Data.HeroRole, "Model_Custom_000");
            if (Data.HeroRole != null && Data.HeroRole.Data != null)
            {
                await Data.HeroRole.Data.FreshMagicSkill();
            }
            Data.ReloadUnitRecordItem();
            await SetStage(stages.Find(o => o.Name == Data.StageKey), Data);
            await _ReloadTeammate(Data);
            // The saved active room keeps the hero where the record left it and is remembered so
            // its enter event fires after install; without one, the hero starts in the born room.
            if (BattleHelper.WorldContent.CurrentActiveRoom != null)
            {
                needTriggerRoom = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity;
                BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
            }
            else
            {
                var worldT = World;
                for (int i = 0; i < worldT.Rooms.Count; i++)
                {
                    if (worldT.Rooms[i].IsBornRoom)
                    {
                        await worldT.HeroModel.EnterRoom(worldT.Rooms[i], worldT.Rooms[i].InitPos);
                        break;
                    }
                }
            }
            // An older BGM path is turned into a reference and used only if it has a non-empty
            // key; whatever BGMReference then holds fades in.
            if (!string.IsNullOrEmpty(Data.BGM))
            {
                var bgmReference = ResourceLibraryHelper.OldPathToNewReference(Data.BGM, EAudioReferenceType.Bgm);
                if (bgmReference != null && !string.IsNullOrEmpty(bgmReference.Key))
                {
                    Data.BGMReference = bgmReference;
                }
            }
            if (Data.BGMReference != null)
            {
                PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(new AudioClipData()
                {
                    AudioReference = Data.BGMReference
                }, 1);
            }
        }

        // The presenter's EnterModule runs before the loading screen closes.
        if (MonoSingleton<AvgPresenter>.Instance.IsRun)
        {
            await MonoSingleton<AvgPresenter>.Instance.EnterModule();
        }
        await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        IsInitOver = true;
        World.FreshVolume();
        await BattleHelper.MapContent.OnRecordChange();
        if (needTriggerRoom != null)
        {
            needTriggerRoom.TriggerEnterRoomEvent();
        }
    }
    /// <summary>
    /// Rebuilds each saved module role as a new NPC in the transit storage room, installs it from
    /// its saved data, and reloads and hides its entity. EnterModuleRoles is then replaced with
    /// only the roles that were created, so a role whose spawn callback gave nothing is dropped.
    /// IsAddingTeammate is true only while each AddHeroNpc call runs.
    /// </summary>
    private async Task _ReloadTeammate(ModuleRecordData data)
    {
        if (data == null)
            return;
        List<BattleNpcRole> roles = new List<BattleNpcRole>();
        var room = World.TransitStorageRoom;
        List<MOD_Entity_Npc> teamNpc = new List<MOD_Entity_Npc>();
        for (int i = 0; i < data.EnterModuleRoles.Count; i++)
        {
           var role = data.EnterModuleRoles[i];
           var libraryRoleKey = role.RoleLibraryKey;
           BattleNpcRole newRole = null;
           IsAddingTeammate = true;
           await room.AddHeroNpc(libraryRoleKey, o =>
           {
               newRole = o;
           }, role.IsPartner);
           IsAddingTeammate = false;
           if (newRole != null)
           {
               await newRole.Install(role.Data, true, libraryRoleKey);
               var npcEntity = newRole.Model.MapModel as MOD_Entity_Npc;
               if (npcEntity != null)
               {
                   await npcEntity.Reload();
                   await npcEntity.SetActive(false);
                   teamNpc.Add(npcEntity);
               }
               roles.Add(newRole);
           }
        }
        data.EnterModuleRoles.Clear();
        data.EnterModuleRoles.AddRange(roles);
        // Hidden NPC entities that are not already in the storage room are moved there, and then
        // the room's cache map is regenerated.
        for (int i = 0; i < teamNpc.Count; i++)
        {
            if (teamNpc[i].Room != room)
            {
                await teamNpc[i].EnterRoom(room, teamNpc[i].transform.position, false);
            }
        }
        await room.GenCacheMap();
    }

    /// <summary>
    /// Spawns the record's teammates into room on a fresh entry and ignores types other than the
    /// three listed. Each spawned teammate gets zero gold, an EnterModule event, and a hidden
    /// entity placed at the room's start position. The method returns early on a null record, hero
    /// or room.
    /// </summary>
    private async Task _AddEnterModuleTeammates(ModuleRecordData data, BattleRoom room)
    {
        if(data == null)
            return;
        if (data.HeroRole == null)
            return;
        if(room == null)
            return;
        // Replaced, so the list holds only the roles spawned by this call.
        data.EnterModuleRoles = new List<BattleNpcRole>();
        var heroData = data.HeroRole.Data as HeroRoleData;
        for (int i = 0; i < data.Teammates.Count; i++)
        {
            var teammate = data.Teammates[i];
            switch (teammate.Type)
            {
                case EEnterModuleTeammateType.Investigator:
                case EEnterModuleTeammateType.Partner:
                case EEnterModuleTeammateType.RTETest:
                {
                    BattleNpcRole editorRole = null;
                    await room.AddHeroNpc(teammate.Key, o =>
                    {
                        editorRole = o;
                    }, teammate.Type == EEnterModuleTeammateType.Partner);
                    if (editorRole != null)
                    {
                        // A teammate joins TeamMate while it holds fewer than two roles and
                        // becomes a backup otherwise; for example, with an empty team the first
                        // two spawned join and the third is a backup.
                        if (heroData.TeamMate.Count < 2)
                        {
                            heroData.AddTeamRole(teammate.Key);
                        }
                        else
                        {
                            heroData.AddBackupTeammate(teammate.Key);
                        }

                        editorRole.Data.Gold = 0;
                        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.EnterModule , editorRole as Object);
                        if (data.HeroRole != null)
                        {
                            // Concept trait records are cleared on the hero, not on the teammate,
                            // after each teammate's EnterModule event.
                            TraitHelper.ClearConceptTraitRecords(data.HeroRole);
                        }

                        MOD_Entity_Npc npcEntity = BattleHelper.GetTarNpcModel(teammate.Key);
                        if (npcEntity != null)
                        {
                            await npcEntity.EnterRoom(room, room.InitPos, false);
                            await npcEntity.SetActive(false);
                        }

                        data.EnterModuleRoles.Add(editorRole);
                    }
                }
                    break;
            }
        }
    }
}
