/*
 * Runs scripted NPC event options, each through an async Run on the element that triggered it:
 * starting a battle, a Medicine dice check, moving the map hero toward a target, setting an NPC's
 * type and setting a relation state. EnterFightOption does the most work. It builds the ally side,
 * moving teammates to backup when the team would go over three. It builds enemies as one list or
 * as waves and checks both sides. It then runs the pre-battle options and awaits
 * GameWorld.EnterBattle. Afterwards it removes the NPCs it spawned and runs the victory, escape or
 * failure options chosen from GameWorld.FightResult. Its stored configuration is the
 * List<BaseOption> fields; the IOptionFunction properties rebuild private cached lists from them
 * on each read. The smaller options resolve a TargetData against the element and skip their work
 * when nothing usable comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using MOD;
using UnityEngine.Playables;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    /// <summary>
    /// Event option that starts a battle. It picks the allies, enemies, scene, end condition and
    /// trigger keys, awaits the battle, then runs the option lists that match the outcome.
    /// </summary>
    [LabelText("进入战斗")]
    [HelpLink("https://docs.example/event-guide#QA6q9")]
    public class EnterFightOption : BaseOption
    {

        /// <summary>
        /// When false, Run fights the element's own NPC with the current hero team and ignores the
        /// custom ally and enemy fields.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("自定义敌人")]
        public bool CustomBattleCotent = false;

        /// <summary>
        /// Each id goes to BattleHelper.CreateNpc. The spawned roles are also tracked so Run can
        /// remove them from the room after the battle.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("敌人-配置生成"), ValueDropdown("@MODHelper.EditorConfigCharacterList"), ShowIf("@CustomBattleCotent == true && CustomEnemyWave == false")]
        public List<int> MonsterCfgIds = new List<int>();

        /// <summary>
        /// Resolved on every run and added after the config-spawned enemies, but only while the
        /// enemy list holds fewer than three. If the ids spawned two roles, only the first key that
        /// resolves is added.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("敌人-模组角色"), ShowIf("@CustomBattleCotent == true && CustomEnemyWave == false")]
        public List<TargetData> Target_EnemyKeys = new List<TargetData>();

        /// <summary>
        /// Run also reads this flag outside the custom branch. When it is set, the emptiness check
        /// looks at the wave roles instead of the flat enemy list.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("自定义敌人波次"), ShowIf("@CustomBattleCotent == true")]
        public bool CustomEnemyWave = false;

        /// <summary>
        /// The outer list holds waves and each inner list holds that wave's enemies. Null waves and
        /// null entries are skipped, and a wave that yields no roles is dropped, so later waves
        /// move up one index.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("敌人-自定义波次"), ShowIf("@CustomBattleCotent == true && CustomEnemyWave == true")]
        public List<List<CustomWaveEnemyData>> CustomWaveMonsters = new List<List<CustomWaveEnemyData>>();

        /// <summary>
        /// A key reaches the battle only if every one of its Checks passes for the element. A key
        /// with no checks always passes, and a key that repeats is added once.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("事件传递标识"), ShowIf("@CustomBattleCotent == true")]
        public List<Game.BattleTriggerKeyData> BattleTriggerKeys = new List<Game.BattleTriggerKeyData>();

        [TabGroup("基础")]
        [LabelText("自定义友方人员")]
        public bool IsCustomPlayContent = false;

        /// <summary>
        /// Only a resolved unit's Npc.BattleRole is used. Units without an Npc are skipped, and the
        /// ally side never grows past three.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("友方-模组角色"), ShowIf("@IsCustomPlayContent == true")]
        public List<TargetData> Target_PlayKeys = new List<TargetData>();

        /// <summary>
        /// Passed to EnterBattle, and it also shows the escape options in the inspector.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("能否逃脱")]
        public bool CanEscape = false;

        [TabGroup("基础")]
        [LabelText("逃脱敌方关闭模型"), ShowIf("@CanEscape==true")]
        public bool DisableEscapeEnemy = false;

        [TabGroup("基础")]
        [LabelText("激活ob位")]
        public bool EnableObserver = false;

        /// <summary>
        /// Copied into a fresh list only while EnableObserver is set; otherwise EnterBattle gets an
        /// empty list.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("ob位配置"), ShowIf("@EnableObserver == true")]
        public List<BattleObserverConfigData> ObserverDatas = new List<BattleObserverConfigData>();

        [TabGroup("基础")]
        [LabelText("修改结束战斗条件")]
        public bool CustomCheckData = false;

        /// <summary>
        /// Used as-is when CustomCheckData is set; otherwise each run builds a new default
        /// BattleOverCheckData.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("结束条件"), ShowIf("@CustomCheckData == true")]
        public Game.BattleOverCheckData CheckData = new Game.BattleOverCheckData();

        /// <summary>
        /// When this is null or empty, the scene key comes from the current room's config, asked
        /// with the element.
        /// </summary>
        [TabGroup("音画")]
        [LabelText("场景"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.BattleScenes")]
        public string BattleSceneKey;

        /// <summary>
        /// Starts with a reference marked as the Bgm type, so a new option already points at
        /// background music.
        /// </summary>
        [TabGroup("音画")]
        [LabelText("背景音乐")]
        public AudioClipData BGM = new AudioClipData()
        {
            AudioReference = new AudioResourceReference()
            {
                ReferenceType = EAudioReferenceType.Bgm
            }
        };

        [TabGroup("音画")]
        [LabelText("离开战斗保持背景音乐")]
        public bool KeepCurBgmOnExitBattle;

        [TabGroup("结果事件")]
        [LabelText("进入战斗前事件")]
        public List<BaseOption> ConfigBeforeBattleOpts = new List<BaseOption>();
        /// <summary>
        /// The getter refills the private cache from the config list through
        /// GameHelper.BaseOptionToList and returns that cache. The setter gives the assigned
        /// functions to GameHelper.BaseOptionAddList and stores the list it returns.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> BeforeBattleOpts { get { GameHelper.BaseOptionToList(ref _cachBeforeBattleOpts, ConfigBeforeBattleOpts); return _cachBeforeBattleOpts; } set { ConfigBeforeBattleOpts = GameHelper.BaseOptionAddList(ConfigBeforeBattleOpts, value); } }

        /// <summary>
        /// Passed straight into EnterBattle along with ConfigAfterBattleOpts; Run never runs either
        /// list itself.
        /// </summary>
        [TabGroup("结果事件")]
        [LabelText("战斗开始前事件")]
        public List<BaseOption> ConfigBeforeBattleStartOpts = new List<BaseOption>();

        [TabGroup("结果事件")]
        [LabelText("战斗结束后事件")]
        public List<BaseOption> ConfigAfterBattleOpts = new List<BaseOption>();

        [TabGroup("结果事件")]
        [LabelText("胜利事件")]
        public List<BaseOption> ConfigSuc_Opt = new List<BaseOption>();
        /// <summary>
        /// Runs on a hero win without escape. It also runs on a win with escape when no escape
        /// options are set.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Suc_Opt { get { GameHelper.BaseOptionToList(ref _cachSuc_Opt, ConfigSuc_Opt); return _cachSuc_Opt; } set { ConfigSuc_Opt = GameHelper.BaseOptionAddList(ConfigSuc_Opt, value); } }

        [TabGroup("结果事件")]
        [LabelText("失败事件")]
        public List<BaseOption> ConfigFail_Opt = new List<BaseOption>();
        /// <summary>
        /// Whether this list is empty is read before the battle and passed to EnterBattle negated.
        /// On an enemy win it runs even when empty.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Fail_Opt { get { GameHelper.BaseOptionToList(ref _cachFail_Opt, ConfigFail_Opt); return _cachFail_Opt; } set { ConfigFail_Opt = GameHelper.BaseOptionAddList(ConfigFail_Opt, value); } }

        [TabGroup("结果事件")]
        [LabelText("逃脱事件"), ShowIf("@CanEscape == true")]
        public List<BaseOption> ConfigEscape_Opt = new List<BaseOption>();
        /// <summary>
        /// Takes priority over Suc_Opt on a win in which any ally or all enemies escaped.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Escape_Opt { get { GameHelper.BaseOptionToList(ref _cachEscape_Opt, ConfigEscape_Opt); return _cachEscape_Opt; } set { ConfigEscape_Opt = GameHelper.BaseOptionAddList(ConfigEscape_Opt, value); } }

        [HideInInspector]
        [ES3NonSerializable]
        public bool IsActiveAttack = false;

        /// <summary>
        /// Excluded from Easy Save serialization and set at runtime; passed to EnterBattle.
        /// </summary>
        [HideInInspector]
        [ES3NonSerializable]
        public bool IsRoleRelationTrigger = false;

        /// <summary>
        /// Backing caches for the obsolete-read properties. They are not saved and are refilled
        /// from the config lists on every getter call.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachBeforeBattleOpts = new List<IOptionFunction>();

        [ES3NonSerializable]
        private List<IOptionFunction> _cachSuc_Opt = new List<IOptionFunction>();

        [ES3NonSerializable]
        private List<IOptionFunction> _cachFail_Opt = new List<IOptionFunction>();

        [ES3NonSerializable]
        private List<IOptionFunction> _cachEscape_Opt = new List<IOptionFunction>();

        /// <summary>
        /// One enemy slot in a custom wave. UseConfigId chooses between spawning ConfigId and using
        /// the NPC that EnemyTargetData resolves to.
        /// </summary>
        public class CustomWaveEnemyData : MOD_ES3Data
        {
            [LabelText("使用配置id")]
            public bool UseConfigId;

            [LabelText("敌人-配置生成"), ValueDropdown("@MODHelper.EditorConfigCharacterList"), ShowIf("@UseConfigId == true")]
            public int ConfigId;

            [LabelText("敌人-模组角色"), ShowIf("@UseConfigId == false")]
            public TargetData EnemyTargetData = new TargetData();
        }

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // createNpcs collects only roles spawned from config ids, because those are the ones
            // removed and uninstalled after the battle.
            var playRole = new List<Game.BattleRole>();
            var enemyRole = new List<Game.BattleNpcRole>();
            var customWaveEnemyRoles = new List<List<Game.BattleNpcRole>>();
            var createNpcs = new List<Game.BattleNpcRole>();
            if (CustomBattleCotent)
            {
                List<Game.BattleRole> curHeroTeam = BattleHelper.GetHeroTeamRoleList();
                if (IsCustomPlayContent && Target_PlayKeys != null && Target_PlayKeys.Count > 0)
                {
                    // Allies are capped at three. When the current team plus the requested units
                    // would go over that, teammates are moved to the backup list before the new
                    // units are added.
                    if((curHeroTeam.Count + Target_PlayKeys.Count) > 3)
                    {
                        //快速投放超过上限,按顺序替换志愿者
                        //1.志愿者永远替换掉战场友军
                        //2.根据投放数量替换掉多余的玩家在场所有队友
                        int replaceType = 0;
                        // Team of 2 with at least 2 units, or team of 3 with 1 unit, gives type 1.
                        // Team of 3 with at least 2 units gives type 2. Any other overflow, such
                        // as a team of 1 with 3 units, gives type 0, which keeps only the hero.
                        if(curHeroTeam.Count == 2 && Target_PlayKeys.Count >= 2)
                        {
                            replaceType = 1;
                        }
                        else if(curHeroTeam.Count == 3)
                        {
                            if (Target_PlayKeys.Count == 1)
                            {
                                replaceType = 1;
                            }
                            else if(Target_PlayKeys.Count >= 2)
                            {
                                replaceType = 2;
                            }
                        }
                        // Positions are sorted by value, so teammates are gathered in that order
                        // and type 1 removes the first one found.
                        var curTeamPosRoleDic = BattleHelper.SceneHeroData.TeamPosTable.OrderBy(o => o.Value).ToDictionary(o => o.Key, p => p.Value);
                        var posRoleDic = new Dictionary<string, Game.BattleRole>();
                        var toRemoveRoles = new List<string>();
                        foreach (var teamRole in curTeamPosRoleDic)
                        {
                            // The "hero" slot maps to SceneHeroInfo and is never a removal
                            // candidate. Other slots count only if they are in TeamMate and
                            // resolve to a role.
                            if(teamRole.Key == "hero")
                            {
                                posRoleDic.Add(teamRole.Key, BattleHelper.SceneHeroInfo);
                            }
                            else
                            {
                                if (BattleHelper.SceneHeroData.TeamMate.Contains(teamRole.Key))
                                {
                                    Game.BattleRole heroRole = BattleHelper.GetTarNpcRole(teamRole.Key);
                                    if (heroRole != null)
                                    {
                                        toRemoveRoles.Add(teamRole.Key);
                                        posRoleDic.Add(teamRole.Key, heroRole);
                                    }
                                }
                            }
                        }
                        if(replaceType > 0)
                        {
                            if(replaceType == 1)
                            {
                                if(toRemoveRoles.Count > 0)
                                {
                                    // The removed teammate becomes a backup and is dropped from
                                    // posRoleDic so it stays out of playRole. If no teammate was
                                    // found, playRole stays empty here and only the units below
                                    // fill it.
                                    string toRemoveKey = toRemoveRoles[0];
                                    await BattleHelper.SceneHeroData.RemoveTeamRole(toRemoveKey, false, false);
                                    BattleHelper.SceneHeroData.AddBackupTeammate(toRemoveKey);
                                    if (posRoleDic.ContainsKey(toRemoveKey))
                                    {
                                        posRoleDic.Remove(toRemoveKey);
                                    }
                                    foreach (var posToRole in posRoleDic)
                                    {
                                        playRole.Add(posToRole.Value);
                                    }
                                }
                            }
                            else
                            {
                                if(toRemoveRoles.Count > 0)
                                {
                                    foreach (var o in toRemoveRoles) {
                                        await BattleHelper.SceneHeroData.RemoveTeamRole(o, false, false);
                                        BattleHelper.SceneHeroData.AddBackupTeammate(o);
                                    }
                                }
                                // Type 2 moves every gathered teammate to backup and keeps only
                                // the hero.
                                playRole.Add(BattleHelper.SceneHeroInfo);
                            }
                        }
                        else
                        {
                            playRole.Add(BattleHelper.SceneHeroInfo);
                        }
                       
                    }
                    else
                    {
                        playRole.AddRange(curHeroTeam);
                    }
                    // Fills up to three, skipping units that don't resolve and roles already
                    // present. Example: hero alone plus 3 units gives the hero and the first 2
                    // valid units.
                    for (int i = 0; i < Target_PlayKeys.Count; i++)
                    {
                        var playRoleUnit = Target_PlayKeys[i].GetTarget(element);
                        if (playRole.Count < 3 && playRoleUnit != null && playRoleUnit.Npc != null && !playRole.Contains(playRoleUnit.Npc.BattleRole))
                        {
                            playRole.Add(playRoleUnit.Npc.BattleRole);
                        }
                    }
                }
                else
                {
                    // Without custom allies, the current hero team fights unchanged.
                    playRole.AddRange(curHeroTeam);
                }
                if (CustomEnemyWave)
                {
                    if (CustomWaveMonsters != null)
                    {
                        for (int i = 0; i < CustomWaveMonsters.Count; i++)
                        {
                            var waveEnemys = CustomWaveMonsters[i];
                            if(waveEnemys != null)
                            {
                                var curWaveEnemy = new List<Game.BattleNpcRole>();
                                for (int j = 0; j < waveEnemys.Count; j++)
                                {
                                    var waveEnemyCfg = waveEnemys[j];
                                    if (waveEnemyCfg != null)
                                    {
                                        if (waveEnemyCfg.UseConfigId)
                                        {
                                            var curEnemyRoles = new List<Game.BattleNpcRole>();
                                            // Spawns one id at a time, so every spawned role lands
                                            // both in its wave and in createNpcs.
                                            await BattleHelper.CreateNpc(new List<int>() { waveEnemyCfg.ConfigId }, curEnemyRoles);
                                            if(curEnemyRoles != null)
                                            {
                                                curWaveEnemy.AddRange(curEnemyRoles);
                                                createNpcs.AddRange(curEnemyRoles);
                                            }
                                        }
                                        else
                                        {
                                            if(waveEnemyCfg.EnemyTargetData != null)
                                            {
                                                var enemyTargetUnit = waveEnemyCfg.EnemyTargetData.GetTarget(element);
                                                if (enemyTargetUnit != null && enemyTargetUnit.Npc != null)
                                                {
                                                    curWaveEnemy.Add(enemyTargetUnit.Npc.BattleRole);
                                                }
                                            }
                                        }
                                    }
                                }
                                if(curWaveEnemy.Count > 0)
                                {
                                    // Each wave is stored as its own copy, and a wave with no
                                    // roles is never added.
                                    var waveDatas = new List<Game.BattleNpcRole>();
                                    waveDatas.AddRange(curWaveEnemy);
                                    customWaveEnemyRoles.Add(waveDatas);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (MonsterCfgIds != null)
                    {
                        await BattleHelper.CreateNpc(MonsterCfgIds, enemyRole);
                        createNpcs.AddRange(enemyRole);
                    }
                    if (Target_EnemyKeys != null)
                    {
                        for (int i = 0; i < Target_EnemyKeys.Count; i++)
                        {
                            var monsterUnit = Target_EnemyKeys[i].GetTarget(element);
                            // The cap of three counts config-spawned enemies too. Npc is preferred
                            // over BindNpc for each unit.
                            if (enemyRole.Count < 3 && monsterUnit != null)
                            {
                                if (monsterUnit.Npc != null)
                                {
                                    enemyRole.Add(monsterUnit.Npc.BattleRole);
                                }
                                else if (monsterUnit.BindNpc != null)
                                {
                                    enemyRole.Add(monsterUnit.BindNpc.BattleRole);
                                }
                            }
                        }
                    }
                    
                }
            }
            else
            {
                // The default path needs the element itself to be an NPC; otherwise nothing
                // happens.
                if(element.Npc == null)
                {
                    return;
                }
                playRole = BattleHelper.GetHeroTeamRoleList();
                enemyRole = new List<Game.BattleNpcRole>() { element.Npc.BattleRole };
            }

            // The check uses the waves when CustomEnemyWave is set and the flat enemy list
            // otherwise.
            bool isContinue = false;
            if (CustomEnemyWave)
            {
                isContinue = customWaveEnemyRoles.Count > 0;
            }
            else
            {
                isContinue = enemyRole.Count > 0;
            }
            
            // With no allies or no enemies, Run logs and returns before running any option or
            // entering battle.
            if (playRole.Count <= 0 || !isContinue)
            {
                Debug.LogError("错误的战斗数据");
                return;
            }

            List<string> battleTriggerKeys = new List<string>();
            if (BattleTriggerKeys != null && BattleTriggerKeys.Count > 0)
            {
                for (int i = 0; i < BattleTriggerKeys.Count; i++)
                {
                    Game.BattleTriggerKeyData curData = BattleTriggerKeys[i];
                    bool result = true;
                    if(curData.Checks != null && curData.Checks.Count > 0)
                    {
                        for (int j = 0; j < curData.Checks.Count; j++)
                        {
                            if (!curData.Checks[j].IsReach(element))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                    if (result)
                    {
                        if (!battleTriggerKeys.Contains(curData.Key))
                        {
                            battleTriggerKeys.Add(curData.Key);
                        }
                    }
                }
            }
            Game.BattleOverCheckData overCheck;
            if (CustomCheckData)
            {
                overCheck = CheckData;
            }
            else
            {
                overCheck = new Game.BattleOverCheckData();
            }

            var sceneKey = BattleSceneKey;
            if (string.IsNullOrEmpty(sceneKey))
            {
                sceneKey = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.GetBattleSceneKey(element);
            }
            // Read before the battle so EnterBattle knows whether a failure handler exists.
            // Reading Fail_Opt also refreshes its cache.
            bool haveFailOpt = Fail_Opt != null && Fail_Opt.Count > 0;
            // Awaited in full before the battle starts.
            if (BeforeBattleOpts != null && BeforeBattleOpts.Count > 0)
            {
                await BattleHelper.TriggerOpts(BeforeBattleOpts, element);
            }
            var tempObQueue = new List<BattleObserverConfigData>();
            if (EnableObserver)
            {
                tempObQueue.AddRange(ObserverDatas);
            }
            // Awaited until the battle ends; FightResult and the escape flags are read afterwards.
            await Singleton<GameWorld>.Instance.EnterBattle(sceneKey, playRole, enemyRole, overCheck, CanEscape, DisableEscapeEnemy,
                  !haveFailOpt, BGM,
                  battleTriggerKeys, KeepCurBgmOnExitBattle, IsRoleRelationTrigger,
                  ConfigBeforeBattleStartOpts, ConfigAfterBattleOpts, element, tempObQueue,
                  CustomEnemyWave, customWaveEnemyRoles);
            // On a forced break, Run returns at once and skips both the cleanup of spawned NPCs
            // and every result option.
            if (BattleHelper.GameOptionIsBreak)
            {
                //强制退出游戏
                return;
            }
            // A spawned role with a map NPC is removed from the element's room, and its save
            // record is dropped if it has unit data. Every spawned role is then uninstalled either
            // way.
            for (int i = 0; i < createNpcs.Count; i++)
            {
                if (createNpcs[i].Model != null && createNpcs[i].Model.MapModel != null && createNpcs[i].Model.MapModel.Npc != null)
                {
                    element.Room.RemoveNpc(createNpcs[i].Model.MapModel.Npc);
                    if (createNpcs[i].Model.MapModel.Npc.GetNpcUnitData() != null)
                    {
                        BattleHelper.Record.AllUnitSaveRecordMap.Remove(createNpcs[i].Model.MapModel.Npc.Key);
                    }
                }
                createNpcs[i].UnInstall();
            }
            var fightResult = Singleton<GameWorld>.Instance.FightResult;
            switch (fightResult)
            {
                case Game.EFightResult.HeroWin:
                    // A win in which any ally escaped or all enemies escaped counts as an escape.
                    if (Singleton<GameWorld>.Instance.IsAnyAllyEscape || Singleton<GameWorld>.Instance.IsAllEnemyEscape)
                    {
                        if (Escape_Opt != null && Escape_Opt.Count > 0)
                        {
                            await BattleHelper.TriggerOpts(Escape_Opt, element);
                        }
                        else
                        {
                            await BattleHelper.TriggerOpts(Suc_Opt, element);
                        }
                    }
                    else
                    {
                        await BattleHelper.TriggerOpts(Suc_Opt, element);
                    }
                    break;
                case Game.EFightResult.EnemeyWin:
                    // A dead hero is set to severe wound instead. The map hero is then reactivated
                    // and an open switch panel is closed before the failure options run.
                    if (BattleHelper.SceneHeroInfo.IsDeath)
                    {
                        await BattleHelper.SceneHeroInfo.SetLiftState(ELifeState.SevereWound);
                    }
                    await BattleHelper.MapHero.SetActive(true);
                    if (PrefabSingleton<UISwitchPanel>.Instance.IsOpen) PrefabSingleton<UISwitchPanel>.Instance.Close(true);
                    await BattleHelper.TriggerOpts(Fail_Opt, element);
                    break;
                // Any other result logs an error and runs no options.
                default:
                    Debug.LogError("错误的战斗结果");
                    break;
            }
        }
    }


    /// <summary>
    /// Event option for a Medicine skill dice check between the hero and a resolved NPC. IsToHero
    /// decides which side treats and which is treated.
    /// </summary>
    [LabelText("角色被医学救治(过时)")]
    public class MedicineOption : BaseOption
    {
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("主角被救治")]
        public bool IsToHero;

        [LabelText("禁用大成功/大失败")]
        public bool IgnoreGreatResult = false;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc self = null;
            if (Target_Role != null)
            {
                var unit = Target_Role.GetTarget(element);
                self =  unit != null ? unit.Npc : null;
            }
            if (self != null)
            {
                DamageData damageData;
                Game.BattleRole role = null;
                Game.BattleRole target = null;
                // With IsToHero the NPC treats the hero; otherwise the hero treats the NPC.
                if (IsToHero)
                {
                    role = self.BattleRole;
                    target = BattleHelper.SceneHeroInfo;
                }
                else
                {
                    role = BattleHelper.SceneHeroInfo;
                    target = self.BattleRole;
                }
                var checkData = new CheckDiceData(role,
                new List<Game.BattleRole>() { target }, EExploreSkill.Medicine, false);
                // The NotBigAll display type is used when great results are to be left out of the
                // roll.
                if (IgnoreGreatResult)
                {
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, checkData, false, EDiceResult.Success, -1);
                }
                else
                {
                    await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, checkData, false, EDiceResult.Success, -1);
                }

                // A single random amount is drawn for every outcome. Great success heals three
                // times it, so a draw of 2 heals 6, while success heals the draw itself. Both also
                // clear the abnormal state.
                int count = BattleHelper.RandomRange(1, 4);
                switch (PrefabSingleton<UIDicePanel>.Instance.CurrentResult)
                {
                    case EDiceResult.GreatSuccess:
                        await target.RecoverSelf(count * 3);
                        await target.SetAbnormalState(EAbnormalState.None);
                        break;
                    case EDiceResult.Success:
                        await target.RecoverSelf(count);
                        await target.SetAbnormalState(EAbnormalState.None);
                        break;
                    case EDiceResult.GreatFail:
                        // On a great failure, the treater's base weapon damage plays against the
                        // patient, and the patient takes a hit equal to the drawn amount.
                        damageData = role.Data.BaseWeapon.WeaponDamageData;
                        await damageData.Play(role, target, async () =>
                        {
                            await target.OnHit(role, count, damageData, null, null);
                        }, role != target,false);
                        break;
                    case EDiceResult.Fail:
                        break;
                    default:
                        break;
                }
                // The dice panel is closed after every outcome, including a plain failure.
                PrefabSingleton<UIDicePanel>.Instance.Close();
            }
        }
    }

    /// <summary>
    /// Event option that calls OnNearTarget on the map hero for the resolved target, and does
    /// nothing if the target doesn't resolve.
    /// </summary>
    [LabelText("主人公靠近目标(过时)")]
    public class RoleUseTransPosOption : BaseOption
    {
        public TargetData Target = new TargetData();
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var target = Target.GetTarget(element);
            if (target != null)
            {
                BattleHelper.MapHero.OnNearTarget(target);
            }
        }
    }

    /// <summary>
    /// Event option that writes a new NpcType into the NPC's record, then changes its behaviour to
    /// match. Types not named in the switch change only the record.
    /// </summary>
    [LabelText("角色设置Npc类型")]
    [HelpLink("https://docs.example/event-guide#rr9xC")]
    public class SetRoleNpcTypeOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("类型")]
        public ENpcType Type;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc model = null;
            if (Target_Role != null)
            {
                var unit = Target_Role.GetTarget(element);
                model = unit != null ? unit.Npc : null;
            }
            if (model != null)
            {
                model.CurrentRecordData.NpcRecord.NpcType = Type;
                switch (Type)
                {
                    case ENpcType.Neutral:
                    case ENpcType.Death:
                        // Neutral and dead NPCs drop back to the Wait AI state.
                        model.EnterAIState(MOD_Entity_Role.EState.Wait);
                        break;
                    case ENpcType.Enemey:
                        // An enemy first refreshes its alert state. It turns to face the hero only
                        // if it shares the map hero's room and its facing isn't Fixed.
                        await model.FreshAlertState();
                        if (model.Room == BattleHelper.MapHero.Room)
                        {
                            if (model.CurrentRecordData.Loaction.Dir != ERoleDir.Fixed)
                            {
                                model.LookAtHero(false);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Event option that sets an NPC's relation state. Target_Relation is optional: when it is null
    /// or doesn't resolve, null is passed as the relation target.
    /// </summary>
    [LabelText("角色设置关系状态")]
    [HelpLink("https://docs.example/event-guide#u9aqZ")]
    public class SetRoleRelationStateOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("使用配置")]
        public TargetData Target_Relation = new TargetData();

        [LabelText("目标关系状态")]
        public ERelationState TargetState;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Npc model = null;
            if (Target_Role != null)
            {
                var unit = Target_Role.GetTarget(element);
                model = unit != null ? unit.Npc : null;
            }
            if (model == null)
            {
                return;
            }

            MOD_Entity_BaseUnit target = null;
            if (Target_Relation != null)
            {
                target = Target_Relation.GetTarget(element);
            }
            await model.SetRelationState(TargetState, target);
        }
    }
}
