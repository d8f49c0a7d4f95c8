namespace Game
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using UnityEngine;
    using MOD;

    public partial class BattleFightContent
    {
        /// <summary>
        /// 所属战场，正在进行战斗的场景
        /// </summary>
        public BattleRoom Room = null;

        /// <summary>
        /// 主角色
        /// </summary>
        public BattlePlayerRole Hero = null;

        /// <summary>
        /// 当前进行的战斗阶段
        /// </summary>
        public EFightPhase CurrentPhase = EFightPhase.None;

        /// <summary>
        /// 当前战斗结果
        /// </summary>
        public EFightResult CurrentResult = EFightResult.None;

        /// <summary>
        /// 战斗数据配置
        /// </summary>
        public FightCreateInfo CreateInfo = null;

        /// <summary>
        /// 当前战斗日志记录表
        /// </summary>
        public BattleLogRecorder LogRecorder = null;

        /// <summary>
        /// 敌人总数
        /// </summary>
        public int EnemyCount = 0;

        /// <summary>
        /// 当前敌军波次
        /// </summary>
        public int CurWave = 0;

        /// <summary>
        /// 当前回合
        /// </summary>
        public int Round = 0;

        public bool IsOpenEnemeyDes = false;

        /// <summary>
        /// 是否战斗已完成
        /// </summary>
        public bool IsFightOver = false;

        public bool EnterRoomFinish = false;

        public bool BattlePerformPause = false;

        public BattleRandomEventRecorder RandomEventRecorder = null;

        public bool EnableRandomEvent = false;

        public BattleRole CurControlRole = null;

        public BattleRole CurActionRole = null;

        public int SummonRoleIndex = 0;
        /// <summary>
        /// 检查战斗开始时的召唤、诅咒等逻辑是否替换了战斗前创建的敌人，如果是则需要重新开始战斗
        /// </summary>
        public bool IsRestartBattleBreak = false;

        public bool IsGiveUpBattleBreak = false;

        /// <summary>
        /// 是否正处在特殊剧情模式中，类似于《一步之遥》从刺杀进入转折模式。这个状态下不需要进行行动选择阶段
        /// </summary>
        public bool IsInNovelState = false;

        public bool IsRunning = false;

        public bool DirectDeathInBattle = false;

        private BaseRecordData _combatRecord = null;

        public bool HaveActiveEscapeAlly
        {
            get
            {
                if (EscapeAllies.Count > 0)
                {
                    for (int i = 0; i < EscapeAllies.Count; i++)
                    {
                        if (EscapeAllies[i].IsActiveEscape)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

#if OTHER_VERSION // another version's Install (AllyIds, ClientPlayer, AddAlly: not in this game); the game's is in BattleFightContent.Install.cs
        /// <summary>
        /// async void: callers cannot await completion. Resets per-fight state, builds allies
        /// according to BattleHeroInfo.Mode, then builds enemies wave by wave from CreateInfo.
        /// </summary>
        public async void Install(FightCreateInfo createInfo, bool isRestart, bool enableBattleEnhance)
        {
            CreateInfo = createInfo;
            IsGiveUpBattleBreak = false;

            CurrentPhase = EFightPhase.None;
            CurrentResult = EFightResult.None;
            IsFightOver = false;
            CurWave = 0;
            Round = 0;
            CurControlRole = null;
            CurActionRole = null;

            SummonRoleIndex = 0;

            if (string.IsNullOrEmpty(CreateInfo.BGM))
            {
                CreateInfo.BGM = BattleHelper.GetPresetBGM(CreateInfo.SceneConfigId);
            }

            AllAllies = new List<BattleRole>();
            int playerId = (int)EStaticTableIds.PLAYER_ID;

            if (BattleHelper.BattleHeroInfo.Mode == EBattleHero.Enemy)
            {
                //进入怀表传送副本时，判断是否击杀导师，是则指派拿怀表者做AI
                var reincarnated_player = GameWorld.Instance.ClientPlayer.GetMemberByBaseId(GameConstants.REINCARNATED_PLAYER_ID);
                var compare_id = 0;
                if (reincarnated_player != null)
                {
                    compare_id = GameConstants.REINCARNATED_PLAYER_ID;
                }
                else
                {
                    compare_id = playerId;
                }

                // When the flag is set, the first enemy NPC or NPC 3111 found in the room becomes
                // an ally, and allies are forced into a single slot. The flag is removed only on
                // the enemy branch.
                if (Singleton<GameWorld>.Instance.GetElementDataByKey(MapSpecialConstants.FLAG_TEACHER_GRAB_26052) != null)
                {
                    foreach (var item in Room.NpcList)
                    {
                        if (item.IsEnemy)
                        {
                            CreateInfo.AllyIds.Add(item.ConfigId);
                            GameWorld.Instance.ClientPlayer.RemoveElementData(MapSpecialConstants.FLAG_TEACHER_GRAB_26052);
                            break;
                        }
                        else if (item.ConfigId == 3111)
                        {
                            CreateInfo.AllyIds.Add(item.ConfigId);
                            // This branch runs reincarnated_player.Data without a null check, so
                            // it assumes that member exists whenever NPC 3111 is matched.
                            reincarnated_player.Data.RemoveBattleSkill(GameConstants.REINCARNATED_PLAYER_SKILL_ID);
                            break;
                        }
                    }
                    CreateInfo.AllyPosIndex.Clear();
                    CreateInfo.AllyPosIndex.Add((int)ECommonFifthLineIndex.One);
                }
                else
                {
                    var find_plot = GameWorld.Instance.StoryPlotGraph.CheckFinishPlotNode(62240);
                    if (find_plot != null)
                    {
                        CreateInfo.AllyIds.Clear();
                        CreateInfo.AllyIds.Add(compare_id);
                        CreateInfo.AllyPosIndex.Clear();
                        // The position index combines two enums as a tens digit and a units digit
                        // (line One * 10 + slot Five).
                        CreateInfo.AllyPosIndex.Add((int)ECommonFifthLineIndex.One * 10 + (int)ECommonSingleLineIndex.Five);
                    }
                    else
                    {
                        CreateInfo.AllyIds.Add(compare_id);
                        CreateInfo.AllyPosIndex.Add(0);
                    }
                    
                }
            }
            else if (BattleHelper.BattleHeroInfo.Mode == EBattleHero.PlayerEnemy)
            {
                CreateInfo.AllyIds.Clear();
                CreateInfo.AllyIds.Add(playerId);
                CreateInfo.AllyIds.Add(GameConstants.PLAYER_ENEMY_ID);
                CreateInfo.AllyPosIndex.Clear();
                CreateInfo.AllyPosIndex.Add((int)ECommonFifthLineIndex.One);
                CreateInfo.AllyPosIndex.Add((int)ECommonFifthLineIndex.Five);
            }
            else
            {
                // flag stays false when the fake player is in the party, so in that case the
                // configured AllyIds are also added in the else branch below.
                bool flag = false;
                //检查p1是否在队列中，如果是则直接创建，否则找index对应的队伍成员
                CharacterInfo charInfo = GameWorld.Instance.ClientPlayer.FindMember(GameConstants.FAKE_PLAYER_ID);
                if (charInfo != null)
                {
                    AddAlly(null, charInfo.Data);
                }
                else 
                {
                    int num = SystemElementConstants.VALUE_STRATEGY_ENTER_BATTLE_SELECT;
                    if (num == (int)EBattlePrepareIndex.Skip)
                    {
                        flag = false;
                    }
                    else if (num == (int)EBattlePrepareIndex.Open)
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    for (int i = 0; i < GameWorld.Instance.ClientPlayer.SquadLvUnlock; i++)
                    {
                        charInfo = GameWorld.Instance.ClientPlayer.GetMember(i);
                        if (charInfo != null)
                        {
                            bool isAddHero = charInfo.Data.ConfigId == playerId;
                            if (isAddHero)
                            {
                                // Adds the player id to AllyIds only when it is missing, so
                                // repeated installs do not list the hero twice.
                                if (!CreateInfo.AllyIds.Contains(playerId))
                                {
                                    CreateInfo.AllyIds.Add(playerId);
                                    CreateInfo.AllyPosIndex.Add(0);
                                }
                            }
                            AddAlly(null, charInfo.Data);
                            if (isAddHero)
                            {
                                // Hero must be set by the AddAlly call just above before its skill
                                // bag is used.
                                ActiveHeroSkills(Hero.Data.BattleSkillBag, false);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < createInfo.AllyIds.Count; i++)
                    {
                        // AllyIds and AllyPosIndex are indexed together, so AllyPosIndex must be
                        // at least as long as AllyIds.
                        AddAlly(null, createInfo.AllyIds[i], createInfo.AllyPosIndex[i], true);
                    }
                }
                if (!enableBattleEnhance)
                {
                    // With enhancement disabled, a clone is placed on each side at fixed slots 34
                    // (ally) and 33 (enemy).
                    AddAlly(null, GameConstants.STRONGER_CLONE_ENEMY_ID, 34);
                    AddEnemy(null, GameConstants.STRONGER_CLONE_ENEMY_ID, 33);
                }
            }

            EnemyCount = 0;
            AllEnemies = new List<BattleNpcRole>();

            List<int> sceneNpcList = new List<int>();
            List<int> enemyIndexList = new List<int>();
            if (Room != null && Room.NpcList != null && Room.NpcList.Count > 0)
            {
                for (int i = 0; i < Room.NpcList.Count; i++)
                {
                    if (BattleHelper.IsEnemyNpc(Room.NpcList[i]))
                    {
                        EnemyCount++;
                        sceneNpcList.Add(Room.NpcList[i].ConfigId);
                        enemyIndexList.Add(BattleHelper.GetRolePosIndex(Room.NpcList[i].ElementId, TableType.MAP_ELEMENT_ALLY));
                    }
                }
            }
            //走回怀表传送门触发战斗，强制插入31才能战斗 开始
            if (Singleton<GameWorld>.Instance.IsCurrentSceneInElementScene
                && Singleton<GameWorld>.Instance.CurrentElementScene.EleType == EElementSceneType.ReincarnatedDoor)
            {
                // The enemy is taken from the last battle record only when no scene NPC has id 31;
                // EnemyCount and both lists grow together so their indices stay aligned.
                if (sceneNpcList.IndexOf(31) == -1)
                {
                    Npc recordNpc = EnumExt.StringToObject<Npc>(BattleHelper.MapContent.LastBattleRecord.TargetInfo);
                    EnemyCount++;
                    sceneNpcList.Add(recordNpc.ConfigId);
                    enemyIndexList.Add(BattleHelper.GetRolePosIndex(recordNpc.ElementId, TableType.MAP_ELEMENT_ALLY));
                }
            }
            //走回怀表传送门触发战斗，强制插入31才能战斗 结束
            int[,] arrayPos31 = new int[2, 3] { { 301, 302, 303 }, { 311, 312, 313 } };
            int[,] arrayPos32 = new int[2, 3] { { 322, 321, 323 }, { 312, 311, 313 } };
            int[] arrayPos33Old = new int[3] { 11, 13, 33 };
            int[,] arrayPos33 = new int[2, 2] { { 301, 33 }, { 303, 23 } };
            int[] arrayPos35 = new int[4] { 32, 31, 34, 35 };
            for (int i = 0; i < createInfo.EnemyIds.Length; i++)
            {
                int[] ids = createInfo.EnemyIds[i];
                List<int> posIndex = createInfo.EnemyPositionIndex[i];
                List<int> posAbnormalStates = createInfo.EnemyPositionAbnormalStates[i];
                List<MapElementSwitchConfig> posSwitchs = createInfo.EnemyPositionSwitchs[i];
                List<float> currentLifes = createInfo.EnemyPositionCurrentLifes != null ? createInfo.EnemyPositionCurrentLifes[i] : null;
                // count is the shorter of the id list and the position list, so an id without a
                // position (or a position without an id) is skipped instead of indexing past the
                // end. Example: 4 ids and 3 positions create 3 enemies.
                int count = Mathf.Min(ids.Length, posIndex.Count);
                if (enemyIndexList.Contains((int)ECommonThirdLineIndex.One) && EnableFigure31Or32(ids))
                {
                    // Substitution only happens when every id in the wave is 31 or 32 (see
                    // EnableFigure31Or32); the replacement picks row 0 or row 1 of arrayPos31
                    // depending on EnableNormalSkill6513.
                    ids = EnableNormalSkill6513(ids) ? arrayPos31.GetIndex(0) : arrayPos31.GetIndex(1);
                }
                // Applies only when position Two is occupied in the scene and position Three is
                // not; if both this and the block above match, this one runs second and its result
                // wins.
                if (enemyIndexList.Contains((int)ECommonThirdLineIndex.Two) && !enemyIndexList.Contains((int)ECommonThirdLineIndex.Three) && EnableFigure31Or32(ids))
                {
                    ids = EnableNormalSkill6513(ids) ? arrayPos32.GetIndex(0) : arrayPos32.GetIndex(1);
                }
                // The arrayPos33 rows hold two ids, so count is clamped to the new length to keep
                // ids[j] within range.
                if (ids.EqualValue(arrayPos33Old))
                {
                    ids = EnableNormalSkill6513(ids) ? arrayPos33.GetIndex(0) : arrayPos33.GetIndex(1);
                    count = Mathf.Min(count, ids.Length);
                }
                if (ids.EqualValue(arrayPos35))
                {
                    ids = BattleHelper.CompareBattleFigureMotifType(EBattleFigureMotifType.Security) ?
                        BuriedMissionDataHelper.TheBuriedMissionData.InspectionCubeBattleInspection(ids) : ids;
                }
                // One fewer enemy is created per wave when this id is already a scene NPC, which
                // also covers the last position. Example: count 3 becomes 2, so only ids[0] and
                // ids[1] are created.
                if (sceneNpcList.Contains(GameConstants.STRONGER_CLONE_ENEMY_ID))
                {
                    count -= 1;
                }
                for (int j = 0; j < count; j++)
                {
                    // Ids already present as scene NPCs are not created again; those enemies come
                    // from the room instead. currentLifes defaults to 0f when no life list is
                    // configured.
                    if (!sceneNpcList.Contains(ids[j]))
                    {
                        AddEnemy(null, ids[j], posIndex[j], posAbnormalStates[j], posSwitchs[j], currentLifes == null ? 0f : currentLifes[j]);
                    }
                }
            }
            // CurWaveEnemies gets every enemy created above; later phases iterate CurWaveEnemies
            // rather than AllEnemies.
            CurWaveEnemies.AddRange(AllEnemies);
        }

        private bool EnableFigure31Or32(int[] source)
        {
            for (int i = 0; i < source.Length; i++)
            {
                if (!source[i].InArray(32, 31))
                {
                    return false;
                }
            }
            return true;
        }

        private bool EnableNormalSkill6513(int[] ids)
        {
            var ClientPlayer = GameWorld.Instance.ClientPlayer;
            if (ids.Take(3).Any(id => ClientPlayer.HasMember(id)))
            {
                return ClientPlayer.GetSkillLevel(GameConstants.MANAGE_ECHO_METING_6513, false) < GameConstants.MANAGE_SPECIAL_LEVEL;
            }
            return true;
        }
#endif

        /// <summary>
        /// Ends the fight: writes the combat record, restores map models to their pre-battle
        /// locations, clears every role list, and nulls CreateInfo, so CreateInfo must not be used
        /// after this returns.
        /// </summary>
        public async Task UnInstall(bool unInstallRole = false)
        {
            NewSkillRecords.Clear();
            CheckedNewSkillRecords.Clear();

            if (_combatRecord != null)
            {
                (_combatRecord as CombatRecord)?.SetValue(CurrentResult, Hero.Data.LifeState);
                _combatRecord = null;
            }

            // Read before the roles are cleared; CreateInfo is set to null at the end of this
            // method.
            bool disableEnemy = CreateInfo.DisableEscapeEnemy;
            bool isEscape = HaveActiveEscapeAlly || Singleton<GameWorld>.Instance.IsAllEnemyEscape;
            await RemoveAllSummonRoles(false);
            await _ClearTmpModelsOnUninstall(false);
            if (AllEnemies != null)
            {
                for (int i = 0; i < AllEnemies.Count; i++)
                {
                    // Temporary enemies are skipped here and uninstalled only in the TmpEnemies
                    // loop further down.
                    if (TmpEnemies != null && TmpEnemies.Contains(AllEnemies[i]))
                    {
                        continue;
                    }
                    AllEnemies[i].LinkRoleKey = "";
                    AllEnemies[i].PriorToSelfEnemyCount = 0;
                    AllEnemies[i].IsHero = false;
                    await BuffHelper.RemoveBuff(AllEnemies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllEnemies[i], GameConstants.BACK_POS_BUFF_ID);
                    if (AllEnemies[i].Model != null && AllEnemies[i].Model.MapModel != null)
                    {
                        var mapModel = AllEnemies[i].Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, mapModel);
                    }
                    // With unInstallRole, the role is uninstalled and its map model is not
                    // restored to its last location or animated.
                    if (unInstallRole)
                    {
                        AllEnemies[i].UnInstall();
                        continue;
                    }
                    // Model.MapModel is dereferenced without the null check used above, so every
                    // non-temporary enemy is expected to have a map model.
                    await AllEnemies[i].Model.MapModel.UseLastLocationRecord();
                    if (AllEnemies[i].IsDeath)
                    {
                        await AllEnemies[i].Model.MapModel.SetActive(false);
                    }
                    if (CreateInfo.CanEscape && isEscape && AllEnemies[i].Model.MapModel != null)
                    {
                        var mapModel = AllEnemies[i].Model.MapModel;
                        if (mapModel.Npc != null)
                        {
                            mapModel.Npc.EscapePassState = true;
                        }
                        // After escape, the map NPC's visibility follows DisableEscapeEnemy; this
                        // can re-show a dead enemy that was hidden just above.
                        await mapModel.SetActive(!disableEnemy);
                    }
                    AllEnemies[i].Model.PlayIdle();
                    AllEnemies[i].Model.PlayModelAnim("Idle");
                }
                AllEnemies.Clear();
            }
            if (EscapeEnemies != null)
            {
                for (int i = 0; i < EscapeEnemies.Count; i++)
                {
                    if (TmpEnemies != null && TmpEnemies.Contains(EscapeEnemies[i]))
                    {
                        continue;
                    }
                    EscapeEnemies[i].PriorToSelfEnemyCount = 0;
                    EscapeEnemies[i].IsHero = false;
                    await BuffHelper.RemoveBuff(EscapeEnemies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(EscapeEnemies[i], GameConstants.BACK_POS_BUFF_ID);
                    if (EscapeEnemies[i].Model != null && EscapeEnemies[i].Model.MapModel != null)
                    {
                        var mapModel = EscapeEnemies[i].Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, mapModel);
                    }
                    if (unInstallRole)
                    {
                        EscapeEnemies[i].UnInstall();
                        continue;
                    }
                    await EscapeEnemies[i].Model.MapModel.UseLastLocationRecord();
                    if (EscapeEnemies[i].IsDeath)
                    {
                        await EscapeEnemies[i].Model.MapModel.SetActive(false);
                    }
                    if (CreateInfo.CanEscape && isEscape && EscapeEnemies[i].Model.MapModel != null)
                    {
                        await EscapeEnemies[i].Model.MapModel.SetActive(!disableEnemy);
                    }
                    // Escaped enemies always end up hidden, overriding the SetActive call just
                    // above.
                    if (EscapeEnemies[i].Model.MapModel != null)
                    {
                        await EscapeEnemies[i].Model.MapModel.SetActive(false);
                    }
                    EscapeEnemies[i].Model.PlayIdle();
                    EscapeEnemies[i].Model.PlayModelAnim("Idle");
                }
                EscapeEnemies.Clear();
            }
            // Removed allies go back to the front of AllAllies so the loop below also resets them;
            // removed enemies are dropped.
            for (int i = 0; i < AllRemovedRoles.Count; i++)
            {
                var cur = AllRemovedRoles[i];
                if (cur.IsAlly)
                {
                    AllAllies.Insert(0, cur.Role);
                }
            }
            AllRemovedRoles.Clear();
            if (AllAllies != null)
            {
                for (int i = 0; i < AllAllies.Count; i++)
                {
                    AllAllies[i].LinkRoleKey = "";
                    AllAllies[i].PriorToSelfEnemyCount = 0;
                    // IsHero is kept only for the Hero instance and cleared on everyone else.
                    AllAllies[i].IsHero = AllAllies[i] == Hero;
                    await BuffHelper.RemoveBuff(AllAllies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllAllies[i], GameConstants.BACK_POS_BUFF_ID);
                    if (AllAllies[i].Model != null && AllAllies[i].Model.MapModel != null)
                    {
                        var mapModel = AllAllies[i].Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, mapModel);
                    }
                    if (unInstallRole)
                    {
                        AllAllies[i].UnInstall();
                        continue;
                    }
                    await AllAllies[i].Model.MapModel.UseLastLocationRecord();
                    AllAllies[i].Model.PlayIdle();
                    AllAllies[i].Model.PlayModelAnim("Idle");
                }
                AllAllies.Clear();
            }
            if (EscapeAllies != null)
            {
                for (int i = 0; i < EscapeAllies.Count; i++)
                {
                    EscapeAllies[i].PriorToSelfEnemyCount = 0;
                    EscapeAllies[i].IsHero = EscapeAllies[i] == Hero;
                    await BuffHelper.RemoveBuff(EscapeAllies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(EscapeAllies[i], GameConstants.BACK_POS_BUFF_ID);
                    if (EscapeAllies[i].Model != null && EscapeAllies[i].Model.MapModel != null)
                    {
                        var mapModel = EscapeAllies[i].Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, mapModel);
                    }
                    if (unInstallRole)
                    {
                        EscapeAllies[i].UnInstall();
                        continue;
                    }
                    EscapeAllies[i].Model.PlayIdle();
                    await EscapeAllies[i].Model.MapModel.UseLastLocationRecord();
                    EscapeAllies[i].Model.PlayModelAnim("Idle");
                    if (EscapeAllies[i].IsHero && BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                    {
                        // The escaped hero in an exploration module gets buff 342 after the fight.
                        await BuffHelper.AddBuff(EscapeAllies[i], EscapeAllies[i], 342, true);
                    }
                }
                EscapeAllies.Clear();
            }

            if (AllGrabbedRoles != null)
            {
                for (int i = 0; i < AllGrabbedRoles.Count; i++)
                {
                    AllGrabbedRoles[i].PriorToSelfEnemyCount = 0;
                    AllGrabbedRoles[i].IsHero = false;
                    await BuffHelper.RemoveBuff(AllGrabbedRoles[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllGrabbedRoles[i], GameConstants.BACK_POS_BUFF_ID);
                    if (AllGrabbedRoles[i].Model != null && AllGrabbedRoles[i].Model.MapModel != null)
                    {
                        var mapModel = AllGrabbedRoles[i].Model.MapModel;
                        RecordHelper.DeleteRecord(GameConstants.FOCUK_SKILL_2_RECORD_KEY, GamePlayEvent.Record.ERecordType.Element, mapModel);
                    }
                    // TmpEnemies is accessed without a null check here, unlike elsewhere.
                    if (!TmpEnemies.Contains(AllGrabbedRoles[i]))
                    {
                        if (unInstallRole)
                        {
                            AllGrabbedRoles[i].UnInstall();
                            continue;
                        }
                        await AllGrabbedRoles[i].Model.MapModel.UseLastLocationRecord();
                    }
                }
                AllGrabbedRoles.Clear();
            }

            if (TmpEnemies != null)
            {
                for (int i = 0; i < TmpEnemies.Count; i++)
                {
                    TmpEnemies[i].UnInstall();
                }
                TmpEnemies.Clear();
            }
            if (LogRecorder != null)
            {
                LogRecorder.UnInstall();
            }
            if (RandomEventRecorder != null)
            {
                RandomEventRecorder.UnInstall();
            }
            if (EnemyEquipItemList != null)
            {
                EnemyEquipItemList.Clear();
            }
            if (EnemyBagItemList != null)
            {
                EnemyBagItemList.Clear();
            }
            if (EnemyTokenList != null)
            {
                EnemyTokenList.Clear();
            }
            if (Room != null)
            {
                await Room.UnInstall(unInstallRole);
            }
            if (BattleAIStrategyKeyTable != null)
            {
                BattleAIStrategyKeyTable.Clear();
            }
            if (ImmuDeathTable != null)
            {
                ImmuDeathTable.Clear();
            }
            ActiveBehaviorRewardOrPunishDice.Clear();
            DefenceBehaviorRewardOrPunishDice.Clear();
            RemoveItemsOnBattleEnd.Clear();
            CreateInfo = null;
            
            BattleRecords.Clear();
        }

        /// <summary>
        /// Restart variant: unlike UnInstall it keeps CreateInfo and the Room, and uninstalls role
        /// Data so Install can rebuild the sides.
        /// </summary>
        public async Task UninstallOnRestart()
        {
            NewSkillRecords.Clear();
            CheckedNewSkillRecords.Clear();
            await RemoveAllSummonRoles(false);
            await _ClearTmpModelsOnUninstall(true);
            if (AllEnemies != null)
            {
                for (int i = 0; i < AllEnemies.Count; i++)
                {
                    AllEnemies[i].PriorToSelfEnemyCount = 0;
                    AllEnemies[i].IsHero = false;
                    await BuffHelper.RemoveBuff(AllEnemies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllEnemies[i], GameConstants.BACK_POS_BUFF_ID);
                    // Position buffs are removed even from temporary enemies before they are
                    // skipped; the TmpEnemies loop uninstalls them later.
                    if (TmpEnemies != null && TmpEnemies.Contains(AllEnemies[i]))
                    {
                        continue;
                    }
                    await AllEnemies[i].Model.MapModel.UseLastLocationRecord();
                    if (AllEnemies[i].Data != null)
                    {
                        await AllEnemies[i].Data.UnInstall();
                    }
                }
                AllEnemies.Clear();
            }
            if (EscapeEnemies != null)
            {
                for (int i = 0; i < EscapeEnemies.Count; i++)
                {
                    EscapeEnemies[i].PriorToSelfEnemyCount = 0;
                    EscapeEnemies[i].IsHero = false;
                    await BuffHelper.RemoveBuff(EscapeEnemies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(EscapeEnemies[i], GameConstants.BACK_POS_BUFF_ID);
                    if (TmpEnemies != null && TmpEnemies.Contains(EscapeEnemies[i]))
                    {
                        continue;
                    }
                    await EscapeEnemies[i].Model.MapModel.UseLastLocationRecord();
                    if (EscapeEnemies[i].Data != null)
                    {
                        await EscapeEnemies[i].Data.UnInstall();
                    }
                }
                EscapeEnemies.Clear();
            }
            if (AllAllies != null)
            {
                for (int i = 0; i < AllAllies.Count; i++)
                {
                    AllAllies[i].PriorToSelfEnemyCount = 0;
                    AllAllies[i].IsHero = AllAllies[i] == Hero;
                    await BuffHelper.RemoveBuff(AllAllies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllAllies[i], GameConstants.BACK_POS_BUFF_ID);
                    await AllAllies[i].Model.MapModel.UseLastLocationRecord();
                    if (AllAllies[i].Data != null)
                    {
                        await AllAllies[i].Data.UnInstall();
                    }
                }
                AllAllies.Clear();
            }
            if (EscapeAllies != null)
            {
                for (int i = 0; i < EscapeAllies.Count; i++)
                {
                    EscapeAllies[i].PriorToSelfEnemyCount = 0;
                    EscapeAllies[i].IsHero = EscapeAllies[i] == Hero;
                    await BuffHelper.RemoveBuff(EscapeAllies[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(EscapeAllies[i], GameConstants.BACK_POS_BUFF_ID);
                    await EscapeAllies[i].Model.MapModel.UseLastLocationRecord();
                    if (EscapeAllies[i].Data != null)
                    {
                        await EscapeAllies[i].Data.UnInstall();
                    }
                }
                EscapeAllies.Clear();
            }

            if (AllGrabbedRoles != null)
            {
                for (int i = 0; i < AllGrabbedRoles.Count; i++)
                {
                    AllGrabbedRoles[i].PriorToSelfEnemyCount = 0;
                    AllGrabbedRoles[i].IsHero = false;
                    await BuffHelper.RemoveBuff(AllGrabbedRoles[i], GameConstants.FRONT_POS_BUFF_ID);
                    await BuffHelper.RemoveBuff(AllGrabbedRoles[i], GameConstants.BACK_POS_BUFF_ID);
                    if (!TmpEnemies.Contains(AllGrabbedRoles[i]))
                    {
                        await AllGrabbedRoles[i].Model.MapModel.UseLastLocationRecord();
                        if (AllGrabbedRoles[i].Data != null)
                        {
                            await AllGrabbedRoles[i].Data.UnInstall();
                        }
                    }
                }
                AllGrabbedRoles.Clear();
            }

            if (TmpEnemies != null)
            {
                for (int i = 0; i < TmpEnemies.Count; i++)
                {
                    TmpEnemies[i].UnInstall();
                }
                TmpEnemies.Clear();
            }
            if (LogRecorder != null)
            {
                LogRecorder.UnInstall();
            }
            if (RandomEventRecorder != null)
            {
                RandomEventRecorder.UnInstall();
            }
            if (EnemyEquipItemList != null)
            {
                EnemyEquipItemList.Clear();
            }
            if (EnemyBagItemList != null)
            {
                EnemyBagItemList.Clear();
            }
            if (EnemyTokenList != null)
            {
                EnemyTokenList.Clear();
            }
            if (BattleAIStrategyKeyTable != null)
            {
                BattleAIStrategyKeyTable.Clear();
            }
            if (ImmuDeathTable != null)
            {
                ImmuDeathTable.Clear();
            }
            ActiveBehaviorRewardOrPunishDice.Clear();
            DefenceBehaviorRewardOrPunishDice.Clear();
            RemoveItemsOnBattleEnd.Clear();
            BattleRecords.Clear();
        }

#if OTHER_VERSION // another version's Run (Dispatcher, GameEventType); the game's is in BattleFightContent.RunFight.cs
        /// <summary>
        /// async void main loop. Each round goes control, order, round start, actions, action over,
        /// round over; IsFightOver is checked after each phase that can end the fight.
        /// </summary>
        public async void Run()
        {
            IsRunning = true;
            EnterRoomFinish = false;
            await EnterPhase(EFightPhase.EnterRoom);
            await EnterPhase(EFightPhase.RoleGetReady);
            while (!IsFightOver)
            {
                //回合不能一开始就加，否则角色UI下面的属性值会不对，出现异常（从曙光号地图进战斗，检查NPC和角色属性面板）
                Round += 1;
                this.Dispatcher<int>(GameEventType.Battle.UPDATE_BATTLE_ROUND_EVENT, Round);
                BattleHelper.CostItemOnRoundStart();
                this.Dispatcher<BattleFightContent>(GameEventType.Battle.BATTLE_ROUND_START_EVENT, this);
                ActiveBehaviorRewardOrPunishDice.Clear();
                DefenceBehaviorRewardOrPunishDice.Clear();
                // This only sets the result. IsFightOver is set later, when CheckFightOver runs.
                if (_AllLifeStateIsSevereWound())
                {
                    CurrentResult = EFightResult.EnemeyWin;
                }
                await EnterPhase(EFightPhase.RoleControl);
                if (IsFightOver)
                {
                    break;
                }
                // The sequence is rebuilt again after the control phase, because choices made
                // there can change speed or who is able to act.
                await CheckActionSequence();
                await EnterPhase(EFightPhase.RoleActionStart);
                await EnterPhase(EFightPhase.RoleAction);
                if (IsFightOver)
                {
                    break;
                }
                await EnterPhase(EFightPhase.RoleActionOver);
                if (IsFightOver)
                {
                    break;
                }
                BattleHelper.UpdateRoundEndState();
                await EnterPhase(EFightPhase.RoundOver);
            }
            await EnterPhase(EFightPhase.BattleEnd);
        }
#endif

        /// <summary>
        /// 检查战斗是否结束
        /// </summary>
        /// <returns></returns>
        public async Task CheckFightOver(bool includeRound = false, bool closeRoleIcon = true)
        {
            // Idempotent: once the fight is over, later calls change nothing.
            if (IsFightOver)
            {
                return;
            }
            // With escape allowed, an actively escaping ally or every enemy escaping counts as a
            // hero win. Escape is compared against EnemyCount, which counts only scene NPC
            // enemies.
            if (CreateInfo != null && CreateInfo.CanEscape)
            {
                if (HaveActiveEscapeAlly)
                {
                    CurrentResult = EFightResult.HeroWin;
                    IsFightOver = true;
                    return;
                }
                if (EscapeEnemies != null)
                {
                    if (EscapeEnemies.Count == EnemyCount)
                    {
                        CurrentResult = EFightResult.HeroWin;
                        IsFightOver = true;
                        return;
                    }
                }
            }
            // A result that was set earlier, such as by the severe-wound check in Run, is kept and
            // only triggers the close-out below.
            if (CurrentResult == EFightResult.None)
            {
                if (_CheckEnemyWin(includeRound))
                {
                    CurrentResult = EFightResult.EnemeyWin;
                }
                else if(_CheckSelfWin(includeRound))
                {
                    if (CreateInfo != null && CreateInfo.OverCheck != null && CreateInfo.OverCheck.VictoryCheckType == EBattleOverCheck.AllComa)
                    {
                        // Awaits the prompt. "Leave" sets HeroWin; "continue" turns off the coma
                        // victory check so later checks fall back to AllDead.
                        await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("敌人全部昏迷,是否继续战斗", "离开战斗", "继续战斗",
                            () =>
                            {
                                CurrentResult = EFightResult.HeroWin;
                            },
                            () =>
                            {
                                CreateInfo.OverCheck.VictoryCheckType = EBattleOverCheck.None;
                            });
                        // If every enemy is actually dead, the fight is won whatever was chosen.
                        if (_CheckEnemiesAllDead())
                        {
                            CurrentResult = EFightResult.HeroWin;
                        }
                    }
                    else
                    {
                        CurrentResult = EFightResult.HeroWin;
                    }
                }
            }
            if (CurrentResult != EFightResult.None && IsFightOver == false)
            {
                IsFightOver = true;
                if (closeRoleIcon)
                {
                    if (Allies != null)
                    {
                        for (int i = 0; i < Allies.Count; i++)
                        {
                            var role = Allies[i];
                            if (role.Model != null && role.Model.Hud != null)
                            {
                                await role.Model.Hud.CloseSkillIcon(true);
                            }
                        }
                    }
                    if (CurWaveEnemies != null)
                    {
                        for (int i = 0; i < CurWaveEnemies.Count; i++)
                        {
                            var role = CurWaveEnemies[i];
                            if (role.Model != null && role.Model.Hud != null)
                            {
                                await role.Model.Hud.CloseSkillIcon(true);
                            }
                        }
                    }
                }
            }
        }

        private bool _CheckEnemyWin(bool includeRound)
        {
            if (CreateInfo != null && CreateInfo.OverCheck != null)
            {
                switch (CreateInfo.OverCheck.FailCheckType)
                {
                    case EBattleOverCheck.None:
                    case EBattleOverCheck.HeroDead:
                        // None defaults to failing on the hero's death; Hero must be non-null.
                        return Hero.IsDeath;
                    case EBattleOverCheck.AllDead:
                        return _CheckSelfAllDead();
                    case EBattleOverCheck.AllComa:
                        bool isAllComa = true;
                        for (int i = 0; i < Allies.Count; i++)
                        {
                            if (Allies[i].Data.AbnormalState != EAbnormalState.Coma && !Allies[i].IsGrabbed)
                            {
                                isAllComa = false;
                            }
                        }
                        // If some ally is not in a coma but all allies are dead, this still counts
                        // as a loss. Grabbed allies count as in a coma.
                        if (!isAllComa && _CheckSelfAllDead())
                        {
                            return true;
                        }
                        else
                        {
                            return isAllComa;
                        }
                    case EBattleOverCheck.AllNearDeathForStory: //濒死导致死亡
                        bool isAllSevereWound = true;
                        for (int i = 0; i < Allies.Count; i++)
                        {
                            if (Allies[i].Data.LifeState != ELifeState.SevereWound && Allies[i].Data.LifeState != ELifeState.Death && !Allies[i].IsGrabbed)
                            {
                                isAllSevereWound = false;
                                break;
                            }
                        }
                        return isAllSevereWound;
                    case EBattleOverCheck.Rounds:
                        bool isRoundLimitReached = false;
                        int roundLimit;
                        // A round limit counts only when includeRound is set; an unparsable
                        // parameter never fails the fight. Example: FailParam "10" fails the fight
                        // on round 10 or later.
                        if (includeRound && int.TryParse(CreateInfo.OverCheck.FailParam, out roundLimit))
                        {
                            isRoundLimitReached = Round >= roundLimit;
                        }
                        return isRoundLimitReached;
                    case EBattleOverCheck.SpecRoleSevereWound:
                        bool isSpecRoleDown = false;
                        int specRoleId;
                        // The named config id is searched among both allies and current-wave
                        // enemies, so losing a protected enemy can also end the fight.
                        if (int.TryParse(CreateInfo.OverCheck.FailParam, out specRoleId))
                        {
                            for (int i = 0; i < Allies.Count; i++)
                            {
                                if (Allies[i].Data.ConfigId == specRoleId)
                                {
                                    if (Allies[i].Data.LifeState == ELifeState.SevereWound || Allies[i].Data.LifeState == ELifeState.Death)
                                    {
                                        if (!Allies[i].IsGrabbed)
                                        {
                                            isSpecRoleDown = true;
                                        }
                                    }
                                }
                            }
                            for (int i = 0; i < CurWaveEnemies.Count; i++)
                            {
                                if (CurWaveEnemies[i].Data.ConfigId == specRoleId)
                                {
                                    if (CurWaveEnemies[i].Data.LifeState == ELifeState.SevereWound || CurWaveEnemies[i].Data.LifeState == ELifeState.Death)
                                    {
                                        if (!CurWaveEnemies[i].IsGrabbed)
                                        {
                                            isSpecRoleDown = true;
                                        }
                                    }
                                }
                            }
                        }
                        return isSpecRoleDown;
                }
            }
            return false;
        }

        private bool _CheckSelfWin(bool includeRound)
        {
            if (CreateInfo != null && CreateInfo.OverCheck != null)
            {
                switch (CreateInfo.OverCheck.VictoryCheckType)
                {
                    case EBattleOverCheck.None:
                    case EBattleOverCheck.AllDead:
                        return _CheckEnemiesAllDead();
                    case EBattleOverCheck.AllComa:
                        bool isAllComa = true;
                        // Uses AllEnemies rather than CurWaveEnemies, so enemies from earlier
                        // waves also count.
                        for (int i = 0; i < AllEnemies.Count; i++)
                        {
                            if (AllEnemies[i].Data.AbnormalState != EAbnormalState.Coma && !AllEnemies[i].IsGrabbed)
                            {
                                isAllComa = false;
                            }
                        }
                        if (!isAllComa && _CheckEnemiesAllDead())
                        {
                            return true;
                        }
                        else
                        {
                            return isAllComa;
                        }
                    case EBattleOverCheck.AllNearDeathForStory:
                        bool isAllSevereWound = true;
                        for (int i = 0; i < AllEnemies.Count; i++)
                        {
                            if (AllEnemies[i].Data.LifeState != ELifeState.SevereWound && AllEnemies[i].Data.LifeState != ELifeState.Death && !AllEnemies[i].IsGrabbed)
                            {
                                isAllSevereWound = false;
                                break;
                            }
                        }
                        return isAllSevereWound;
                    case EBattleOverCheck.Rounds:
                        bool isRoundLimitReached = false;
                        int roundLimit;
                        if (includeRound && int.TryParse(CreateInfo.OverCheck.VictoryParam, out roundLimit))
                        {
                            isRoundLimitReached = Round >= roundLimit;
                        }
                        return isRoundLimitReached;
                    case EBattleOverCheck.SpecRoleSevereWound:
                        bool isSpecRoleDown = false;
                        int specRoleId;
                        if (int.TryParse(CreateInfo.OverCheck.VictoryParam, out specRoleId))
                        {
                            for (int i = 0; i < Allies.Count; i++)
                            {
                                if (Allies[i].Data.ConfigId == specRoleId)
                                {
                                    if (Allies[i].Data.LifeState == ELifeState.SevereWound || Allies[i].Data.LifeState == ELifeState.Death)
                                    {
                                        if (!Allies[i].IsGrabbed)
                                        {
                                            isSpecRoleDown = true;
                                        }
                                    }
                                }
                            }
                            for (int i = 0; i < CurWaveEnemies.Count; i++)
                            {
                                if (CurWaveEnemies[i].Data.ConfigId == specRoleId)
                                {
                                    if (CurWaveEnemies[i].Data.LifeState == ELifeState.SevereWound || CurWaveEnemies[i].Data.LifeState == ELifeState.Death)
                                    {
                                        if (!CurWaveEnemies[i].IsGrabbed)
                                        {
                                            isSpecRoleDown = true;
                                        }
                                    }
                                }
                            }
                        }
                        return isSpecRoleDown;
                }
            }
            return false;
        }

#if OTHER_VERSION // another version's EnterPhase and _CheckRoleComaProcess; the game's are in BattleFightContent.Phases.cs and BattleFightContent.RoundSteps.cs
        /// <summary>
        /// Sets CurrentPhase before running, so listeners see the new phase while its work is still
        /// in progress.
        /// </summary>
        public async Task EnterPhase(EFightPhase phase)
        {
            CurrentPhase = phase;
            switch (phase)
            {
                case EFightPhase.EnterRoom:
                    await UIHelper.OpenTableView<UIBattlePage>();
                    this.Dispatcher(GameEventType.Battle.REFRESH_BATTLE_UI_EVENT);
                    break;
                case EFightPhase.RoleGetReady:
                    for (int j = 0; j < Allies.Count; j++)
                    {
                        await Allies[j].GetReady();
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        BattleNpcRole role = CurWaveEnemies[i];
                        await role.GetReady();
                    }
                    this.Dispatcher<int>(GameEventType.Battle.STATISTIC_BATTLE_INFO_EVENT, (int)EStatisticType.InitCombatFormation);
                    break;
                case EFightPhase.FightStart:
                    this.Dispatcher(GameEventType.Battle.PLAY_FIGHT_START_AUDIO);
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        await Allies[i].RoleStart();
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        await CurWaveEnemies[i].RoleStart();
                    }
                    this.Dispatcher(GameEventType.Battle.BATTLE_START_EVENT);
                    break;
                case EFightPhase.BattlePerform:
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        Allies[i].Model.HideEffects();
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        CurWaveEnemies[i].Model.HideEffects();
                    }
                    List<Task> tasks = new List<Task>();
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        tasks.Add(Allies[i].OnPerformStart());
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        tasks.Add(CurWaveEnemies[i].OnPerformStart());
                    }
                    // Only the first escaping ally gets the notice and the effect, drawn 120 units
                    // to its left, run in parallel with the performance tasks.
                    if (HaveActiveEscapeAlly)
                    { 
                        BattleRole escapeRole = EscapeAllies.GetFirstItem();    //可能有多个人要逃跑，这里只抽一个出来，只检查逃跑者的属性面板覆盖
                        if (escapeRole.Model != null && escapeRole.Model.MapModel != null)
                        {
                            Vector2 targetPos = escapeRole.Model.MapModel.WorldPosition;
                            targetPos.x -= 120f;
                            OpenBattleEscapeNoticePanel();
                            tasks.Add(BattleHelper.SendEffect(BattleConstants.BATTLE_PROJECT_ID_ESCAPE, EFxAudio.None, escapeRole, 0, targetPos, escapeRole, false, false, true));
                        }
                    }
                    await Task.WhenAll(tasks);
                    tasks.Clear();
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        Allies[i].Model.ShowEffects();
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        CurWaveEnemies[i].Model.ShowEffects();
                    }
                    break;
                case EFightPhase.RoleControl:
                    await CheckActionSequence();
                    CloseBattleEscapeNoticePanel();
                    Hero.PreResetAction();
                    IsOpenEnemeyDes = PrefabSingleton<UIPoorManPage>.Instance.IsOpenEnemyDesInfo;
                    await OpenBattleCountDownPanel();
                    this.Dispatcher(GameEventType.Battle.BATTLE_ROUND_CONTROL_EVENT);
                    // When the control events end the fight, the coma and death animations are
                    // skipped.
                    if (IsFightOver == true) break;
                    await _CheckRoleComaProcess(); ;
                    break;
                case EFightPhase.RoleActionStart:
                    int startIndex = 0;
                    //回合开始时的效果需要单独立刻执行，目前角色身上的Debuff依赖角色的单帧Update处理来删除
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        await Allies[i].OnActionRoundStart(i + startIndex);
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        // Enemy indices continue after the allies, so every role gets a unique
                        // slot. Example: 3 allies make the first enemy index 3.
                        await CurWaveEnemies[i].OnActionRoundStart(i + Allies.Count + startIndex);
                    }
                    break;
                case EFightPhase.RoleAction: //角色轮流行动以及行动结束判定
                    // Roles are taken from the front one at a time. The list can be rebuilt while
                    // a role acts, since CheckFightOver and other phases call CheckActionSequence.
                    while (SequenceList.Count > 0)
                    {
                        CurActionRole = SequenceList[0];
                        SequenceList.RemoveAt(0);
                        var actionStageTcs = new TaskCompletionSource<bool>();
                        // RoleEnterActionStage is async void; the completion source lets this loop
                        // wait until the action finishes.
                        RoleEnterActionStage(CurActionRole, () => actionStageTcs.SetResult(true));
                        await actionStageTcs.Task;
                        if (IsFightOver)
                        {
                            break;
                        }
                        //下面这段代码仅限适用于跨回合召唤物的回合状态操作，用于避免特殊技能和召唤本体在行动顺序靠前的时候直接操作召唤物转场动画并转场死亡，需要配合BattleRole的IsRound属性使用
                        if (CurActionRole.Data != null && CurActionRole.Data.IsSummoned == true)
                        {
                            var summoner = GetSummonMaster(CurActionRole.Data.RoleId);
                            if (summoner != null && summoner.CurrentBehaviourData != null)
                            {
                                // A summon whose master's current behaviour did not hit it skips
                                // the damage update, flag reset, delay and fight-over check for
                                // this step.
                                if (!summoner.CurrentBehaviourData.OnHitRoleIds.Contains(CurActionRole.Data.RoleId))
                                {
                                    continue;
                                }
                            }
                        }
                        await BattleHelper.UpdateNextRoundDamageMul();
                        if (CurActionRole.Data != null)  //miss出去再加回来不会被删的bug，这个判断之前没加
                        {
                            CurActionRole.IsActionSelected = false;
                            CurActionRole.Data.CanOrder = false;
                        }
                        await Task.Delay(200);
                        await CheckFightOver();
                    }
                    break;
                case EFightPhase.RoleActionOver:
                    this.Dispatcher(GameEventType.Battle.BATTLE_ROUND_ACTION_OVER);
                    await CheckActionSequence();
                    break;
                case EFightPhase.RoundOver:
                    for (int i = 0; i < Allies.Count; i++)
                    {
                        await Allies[i].OnActionRoundOver(i);
                        
                    }
                    for (int i = 0; i < CurWaveEnemies.Count; i++)
                    {
                        await CurWaveEnemies[i].OnActionRoundOver(i + Allies.Count);
                    }
                    await BattleEventHelper.DestroyDelayEvents();
                    this.Dispatcher(GameEventType.Battle.BATTLE_ROUND_OVER_EVENT);
                    await Task.Delay(1000);
                    break;
                case EFightPhase.BattleEnd:
                    IsRunning = false;
                    this.Dispatcher<EFightResult>(GameEventType.Battle.BATTLE_END_EVENT, CurrentResult);
                    this.Dispatcher(GameEventType.Battle.HIDE_BATTLE_UI_EVENT);
                    break;
                default:
                    break;
            }
        }

        private async Task _CheckRoleComaProcess()
        {
            List<Task> loopAllyTasks = new List<Task>();
            List<Task> loopEnemyTasks = new List<Task>();
            for (int i = 0; i < Allies.Count; i++)
            {
                BattleRole role = Allies[i];
                if (role.Data.AbnormalState == EAbnormalState.Coma)
                {
                    loopAllyTasks.Add(role.OnComa());
                }
                else if(role.Data.LifeState == ELifeState.Death || role.Data.LifeState == ELifeState.SevereWound)
                {
                    loopAllyTasks.Add(role.OnDeath());
                }
            }
            for (int i = 0; i < CurWaveEnemies.Count; i++)
            {
                BattleRole role = CurWaveEnemies[i];
                if (role.Data.AbnormalState == EAbnormalState.Coma && (role.IsEnemy || role.IsPlayerOrNpcOrPlayerEnemy()))
                {
                    loopEnemyTasks.Add(role.OnComa());
                }
                else if (role.Data.LifeState == ELifeState.Death || role.Data.LifeState == ELifeState.SevereWound)
                {
                    loopEnemyTasks.Add(role.OnDeath());
                }
            }
            // Ally animations finish before enemy animations start; inside each side they run
            // together.
            await Task.WhenAll(loopAllyTasks);
            await Task.WhenAll(loopEnemyTasks);
        }
#endif

        public async void RoleEnterActionStage(BattleRole role, UnityEngine.Events.UnityAction callback)
        {
            await role.ActionSelect(role);
            if (callback != null)
            {
                callback();
            }
        }

        public async Task CheckActionSequence()
        {
            SequenceList.Clear();
            List<BattleRole> usefulAlliedRoles = Allies.Where(o => o.IsUnableAct == false).ToList();
            List<BattleNpcRole> usefulNpcRoles = CurWaveEnemies.Where(o => o.IsUnableAct == false).ToList();
            for (int i = 0; i < usefulAlliedRoles.Count; i++)
            {
                usefulAlliedRoles[i].InstallAgilityCheck();
            }
            for (int i = 0; i < usefulNpcRoles.Count; i++)
            {
                usefulNpcRoles[i].InstallAgilityCheck();
            }
            SequenceList.AddRange(usefulAlliedRoles);
            SequenceList.AddRange(usefulNpcRoles);
            // Sorted by speed, descending. OrderBy is stable, so ties keep allies before enemies
            // in list order.
            SequenceList = SequenceList.OrderBy(o => -o.Data.Speed).ToList();
            if (SequenceList.Count > 0)
            {
                for (int i = 0; i < SequenceList.Count; i++) 
                {
                    BattleRole cur = SequenceList[i];
                    cur.PriorToSelfEnemyCount = 0;
                    if (i == 0)
                    {
                        cur.PriorToSelfEnemyCount = 0;
                    }
                    else
                    {
                        // Counts the faster opponents that have a skill or magic chosen. Example:
                        // an ally in third place behind two enemies that both have skills gets 2.
                        for (int j = 0; j < i; j++)
                        {
                            BattleRole prior = SequenceList[j];
                            if (cur != prior && cur.IsAlly != prior.IsAlly && prior.CurrentBehaviourData != null)
                            {
                                if (prior.CurrentBehaviourData.BattleSkillData != null || prior.CurrentBehaviourData.MagicData != null)
                                {
                                    cur.PriorToSelfEnemyCount += 1;
                                }
                            }
                        }
                    }
                }
            }
        }

#if OTHER_VERSION // another version's OnCalculationResult; the game's is in BattleFightContent.RoundSteps.cs
        public async Task OnCalculationResult()
        {
            BattleHelper.BattleHeroInfo.Sequence = 0;
            Dictionary<int, int> dic = new Dictionary<int, int>();
            for (int i = 0; i < SequenceList.Count; i++)
            {
                BattleRole role = SequenceList[i];
                if (dic.ContainsKey(role.Data.ConfigId))
                {
                    dic[role.Data.ConfigId] += 1;
                }
                else
                {
                    dic.Add(role.Data.ConfigId, 1);
                }
            }
            this.Dispatcher(GameEventType.Battle.BATTLE_STAGE_OVER_EVENT);
            // Each config id performs at most as many times as it appears in the sequence, in
            // sequence order.
            for (int i = 0; i < SequenceList.Count; i++)
            {
                BattleRole role = SequenceList[i];
                if (dic.ContainsKey(role.Data.ConfigId))
                {
                   if (dic[role.Data.ConfigId] > 0)
                   {
                        dic[role.Data.ConfigId] -= 1;
                        await role.OnPerform();
                   }
                }
            }
            this.Dispatcher(GameEventType.Battle.BATTLE_AFTER_STAGE_OVER_EVENT);
            DestoryMissTextOfFormer();
        }
#endif

        public async void OnActionReset()
        {
            BattleHelper.BattleHeroInfo.IsActionSelectionFinish = false;
        }

        public async void OnActionOver()
        {
            BattleHelper.BattleHeroInfo.IsActionSelectionFinish = true;
        }

        private bool _CheckEnemiesAllDead()
        {
            // An empty or null enemy list counts as everyone dead, which is an immediate win under
            // AllDead.
            if (AllEnemies == null || AllEnemies.Count == 0)
            {
                return true;
            }
            for (int i = 0; i < AllEnemies.Count; i++)
            {
                if (AllEnemies[i].IsDeath == false && !AllEnemies[i].IsGrabbed)
                {
                    return false;
                }
            }
            return true;
        }

        private bool _CheckSelfAllDead()
        {
            // No allies counts as everyone dead; AllAllies must be non-null here.
            if (AllAllies.Count == 0)
            {
                return true;
            }
            for (int i = 0; i < AllAllies.Count; i++)
            {
                if (AllAllies[i].IsDeath == false && !AllAllies[i].IsGrabbed)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
