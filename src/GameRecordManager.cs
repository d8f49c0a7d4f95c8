/*
 * Singleton that creates typed game records, appends them to the player's record lists in the
 * world content, and answers achievement-style queries over those lists. Each AddGameRecord
 * overload builds one record subclass and hands it to _AddRecord, which routes it by the
 * RecordType set in the record's constructor. The dice queries scan DiceCheckRecords in stored
 * order for matching runs; CheckBattleRecord and CheckModuleFight scan ComBatRecords.
 * GenerateClearData gathers traits, magics, defeated Great Old Ones, met achievements, achievement
 * clues and mythical items into one ModuleClearData, with each part in its own try block.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;
using GameRecord;
using MOD;



[AutoCreateSingleton]
public class GameRecordManager : Singleton<GameRecordManager>
{
    /// <summary>
    /// Creates a trait record holding id and stores it in TraitGetRecords. The returned object is
    /// the same instance that was stored, or an unstored one when PlayerGameRecordData is null.
    /// </summary>
    public BaseRecordData AddGameRecord(int id, string name,bool isActive)
    {
        var data = new TraitGetRecord();

        data.CreateRecord(id);

        _AddRecord(data);
        return data;
    }

    /// <summary>
    /// Removes only the first record whose Id matches, so if the trait was recorded twice, one
    /// entry remains. Does nothing when the record data or its list is null.
    /// </summary>
    public void RemoveTraitRecord(int id)
    {
        var record = BattleHelper.WorldContent.PlayerGameRecordData;
        if (record != null && record.TraitGetRecords != null) 
        {
            var data = record.TraitGetRecords.Find((o) => { return o.Id == id; });
            if (data != null)
            {
                record.TraitGetRecords.Remove(data);
            }
        }
    }


    /// <summary>
    /// When both arguments are given, checkData wins. On the diceResultData path the stored result
    /// comes from diceResultData.Result, so the result argument has no effect there.
    /// </summary>
    public BaseRecordData AddGameRecord(CheckDiceData checkData = null, DiceResultData diceResultData = null,string name = null,EDiceResult result = EDiceResult.None)
    {
        var diceCheckData = new DiceCheckRecord();
        if (checkData != null)
        {
            diceCheckData.CreateRecord(checkData,null,name,result);
        }
        else
        {
            diceCheckData.CreateRecord(null, diceResultData, name, result);

        }
        _AddRecord(diceCheckData);
        return diceCheckData;
    }

    /// <summary>
    /// The record's type is LifeState, which _AddRecord has no case for, so the record is returned
    /// but added to no player list.
    /// </summary>
    public BaseRecordData AddGameRecord(bool isHero,int roleId,ELifeState state)
    {
        var lifeStateData = new LifeStateRecord();

        lifeStateData.CreateRecord(isHero, roleId, state);
        _AddRecord(lifeStateData);
        return lifeStateData;
    }

    /// <summary>
    /// SetValue on the returned record later fills in the fight result and the end state.
    /// </summary>
    public BaseRecordData AddGameRecord(List<int> enemies, List<int> members, ELifeState lifeState)
    {
        var combatData = new CombatRecord();
        combatData.CreateRecord(enemies, members, lifeState);

        _AddRecord(combatData);
        return combatData;
    }

    public BaseRecordData AddGameRecord(int magicId)
    {
        var combatData = new GetMagicRecord();
        combatData.CreateRecord(magicId);
        _AddRecord(combatData);
        return combatData;
    }

    /// <summary>
    /// Appends a record to the player list chosen by its RecordType. Records are dropped silently
    /// when PlayerGameRecordData is null or when their type has no case, such as LifeState. The as
    /// casts hold because each subclass sets its own type in its constructor.
    /// </summary>
    private void _AddRecord(BaseRecordData record)
    {
        var player = BattleHelper.WorldContent.PlayerGameRecordData;

        if (player == null)
        {
            return;
        }    

        switch (record.RecordType)
        {
            case EGameRecordType.DiceCheck:
                if (player != null)
                {
                    player.DiceCheckRecords.Add(record as DiceCheckRecord);
                }
                
                break;
            case EGameRecordType.ComBat:
                player.ComBatRecords.Add(record as CombatRecord);
                break;
            case EGameRecordType.GetClue:
                player.GetClueRecords.Add(record as GetClueRecord);
                break;
            case EGameRecordType.GetTrait:
                player.TraitGetRecords.Add(record as TraitGetRecord);

                break;
            case EGameRecordType.AddMagic:
                player.MagicRecords.Add(record as GetMagicRecord);
                break;
        }
    }



    /// <summary>
    /// Builds new GetClueRecord objects for the scene hero's clues whose chapter config is marked
    /// IsAchievement; these are not added to the player lists. Returns an empty list when the hero,
    /// its info or its clue list is null.
    /// </summary>
    public List<GetClueRecord> FilterAcievementClues()
    {
        List<GetClueRecord> dataList = new List<GetClueRecord>();

        if (BattleHelper.SceneHeroData == null || BattleHelper.SceneHeroData.Info == null ||
            BattleHelper.SceneHeroData.Info.ClueRecords == null)
        {
            return dataList;
        }

        for (int i = 0; i < BattleHelper.SceneHeroData.Info.ClueRecords.Count; i++)
        {
            var record = BattleHelper.SceneHeroData.Info.ClueRecords[i];

            // Takes the first config with the same ClueKey. Clues with no config, or with a
            // non-achievement config, are skipped.
            var config =
                BattleHelper.WorldContent.RecordSign.ChaptClueConfigs.Find((o) => o.ClueKey == record.ClueKey);

            if (config != null && config.IsAchievement)
            {
                var data = new GetClueRecord();
                // The keys default to new empty key objects, so the record never holds null keys
                // when the config lacks localization.
                LocalizationKeyData desKey = new LocalizationKeyData();
                LocalizationKeyData nameKey = new LocalizationKeyData();

                if (config.Localization_Name != null)
                {
                    nameKey = config.Localization_Name;
                }
                if (config.Localization_Des != null)
                {
                    desKey = config.Localization_Des;
                }

                data.CreateRecord(config.ClueKey, nameKey, true, desKey);
                dataList.Add(data);
            }
        }

        return dataList;
    }

    /// <summary>
    /// 对本次骰子检定是异种骰(否则全部单错时为普通骰)
    /// 这场战斗期间主角连续n次骰出<b>大失败</b>(每次检定都是不同种类的骰子)(否则全部单错时为普通骰)(技能ID，reachTime)
    /// </summary>
    /// <returns></returns>
    public bool ContinuityDiceReachCondition(int skillId, int reachTime, EDiceResult result)
    {
        // Returns true once reachTime consecutive hero checks of skillId match result; only Id,
        // RoleType and DiceResult are read. Non-hero records are skipped without breaking the run,
        // and a hero check of another skill resets it. Matching is grouped: Success accepts
        // Success, GreatSuccess or DiffSuc; GreatSuccess accepts GreatSuccess or DiffSuc; Fail
        // accepts Fail or GreatFail; DiffSuc and GreatFail accept only themselves. Any other
        // result matches nothing.
        var records = BattleHelper.WorldContent.PlayerGameRecordData.DiceCheckRecords;

        List<DiceCheckRecord> reaches = new List<DiceCheckRecord>();
        for (int i = 0; i < records.Count; i++)
        {
            var temp = records[i];
            if (temp.RoleType == EDiceRecordRoleType.Hero)
            {
                if (temp.Id != skillId)
                {
                    reaches.Clear();
                }
                else
                {
                    bool isSame = false;
                    switch (result)
                    {
                        case EDiceResult.GreatSuccess:
                            if (temp.DiceResult == EDiceResult.GreatSuccess
                                || temp.DiceResult == EDiceResult.DiffSuc)
                            {
                                isSame = true;
                            }

                            break;
                        case EDiceResult.Success:
                            if (temp.DiceResult == EDiceResult.Success
                                || temp.DiceResult == EDiceResult.GreatSuccess
                                || temp.DiceResult == EDiceResult.DiffSuc)
                            {
                                isSame = true;
                            }

                            break;
                        case EDiceResult.DiffSuc:
                            if (temp.DiceResult == EDiceResult.DiffSuc)
                            {
                                isSame = true;
                            }

                            break;
                        case EDiceResult.Fail:
                            if (temp.DiceResult == EDiceResult.Fail
                                || temp.DiceResult == EDiceResult.GreatFail)
                            {
                                isSame = true;
                            }

                            break;
                        case EDiceResult.GreatFail:
                            if (temp.DiceResult == EDiceResult.GreatFail)
                            {
                                isSame = true;
                            }

                            break;
                    }

                    // Example: with reachTime 2, result GreatFail, and hero records of skillId
                    // reading Fail, GreatFail, GreatFail, the Fail clears the run. The run then
                    // reaches 1 and 2, and the loop stops with true.
                    if (isSame)
                    {
                        reaches.Add(temp);
                        if (reaches.Count == reachTime)
                        {
                            // Stopping here keeps a completed run from being cleared by later
                            // records.
                            break;
                        }
                    }
                    else
                    {
                        reaches.Clear();
                    }
                }
            }
        }

        // A reachTime of 0 is true only when the scan ends with an empty run; a negative reachTime
        // is never reached.
        if (reaches.Count == reachTime)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// 主角连续指定次数无视生命检定骰出<b>大失败</b>或<b>失败</b> (主角，reachTime， 结果)
    /// </summary>
    /// <returns></returns>
    public bool ContinuityDiceReachCondition(EDiceRecordRoleType roleType, int reachTime, EDiceResult result)
    {
        // Uses the same grouped matching as the skill overload, but any record of roleType counts
        // whatever its skill, and records of other role types are skipped without resetting the
        // run. Example: roleType Hero, reachTime 3, result Fail, with records hero Fail, enemy
        // Success, hero GreatFail, hero Fail. The enemy record is skipped, so the run reaches 3
        // and the method returns true.
        var records = BattleHelper.WorldContent.PlayerGameRecordData.DiceCheckRecords;

        List<DiceCheckRecord> reaches = new List<DiceCheckRecord>();
        for (int i = 0; i < records.Count; i++)
        {
            var temp = records[i];
            if (temp.RoleType == roleType)
            {
                bool isSame = false;
                switch (result)
                {
                    case EDiceResult.GreatSuccess:
                        if (temp.DiceResult == EDiceResult.GreatSuccess
                            || temp.DiceResult == EDiceResult.DiffSuc)
                        {
                            isSame = true;
                        }

                        break;
                    case EDiceResult.Success:
                        if (temp.DiceResult == EDiceResult.Success
                            || temp.DiceResult == EDiceResult.GreatSuccess
                            || temp.DiceResult == EDiceResult.DiffSuc)
                        {
                            isSame = true;
                        }

                        break;
                    case EDiceResult.DiffSuc:
                        if (temp.DiceResult == EDiceResult.DiffSuc)
                        {
                            isSame = true;
                        }

                        break;
                    case EDiceResult.Fail:
                        if (temp.DiceResult == EDiceResult.Fail
                            || temp.DiceResult == EDiceResult.GreatFail)
                        {
                            isSame = true;
                        }

                        break;
                    case EDiceResult.GreatFail:
                        if (temp.DiceResult == EDiceResult.GreatFail)
                        {
                            isSame = true;
                        }

                        break;
                }

                if (isSame)
                {
                    reaches.Add(temp);
                    if (reaches.Count == reachTime)
                    {
                        break;
                    }
                }
                else
                {
                    reaches.Clear();
                }
            }
        }

        if (reaches.Count == reachTime)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 检定骰子 轮到主角回合时 且非暗骰
    /// </summary>
    /// <returns></returns>
    public bool ContinuityDiceReachCondition(int reachTime)
    {
        // Counts consecutive hero checks that were not dark dice. A hero dark-dice check resets
        // the count, and other roles are skipped. Records built from a DiceResultData always have
        // IsDarkDice false.
        var records = BattleHelper.WorldContent.PlayerGameRecordData.DiceCheckRecords;

        List<DiceCheckRecord> reaches = new List<DiceCheckRecord>();
        for (int i = 0; i < records.Count; i++)
        {
            var temp = records[i];
            if (temp.RoleType == EDiceRecordRoleType.Hero)
            {
                if (!temp.IsDarkDice)
                {
                    reaches.Add(temp);
                    if (reaches.Count == reachTime)
                    {
                        break;
                    }
                }
                else
                {
                    reaches.Clear();
                }
            }
        }

        if (reaches.Count == reachTime)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 主角对异种骰检定大失败
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public bool DiceReachCondition(int skillId, EDiceResult result)
    {
        // Any hero check of this skill against an enemy target counts when the dice showed result.
        var records = BattleHelper.WorldContent.PlayerGameRecordData.DiceCheckRecords;

        for (int i = 0; i < records.Count; i++)
        {
            var temp = records[i];
            if (temp.RoleType == EDiceRecordRoleType.Hero)
            {
                // This uses exact equality, unlike the grouped matching above: asking for Fail
                // does not accept a GreatFail.
                if (temp.Id == skillId && temp.IsEnemyTarge && temp.DiceResult == result)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 以生命状态或战斗结果 检测战斗结果是否满足条件（战斗开始时状态，结果，至少存在的数量）
    /// </summary>
    /// <returns></returns>
    public bool CheckBattleRecord(ELifeState lifeState, EFightResult result, int enemyCount)
    {
        // Returns true on the first combat record whose starting life state and result both match
        // and whose Enemies list holds at least enemyCount IDs, duplicates included. Example:
        // enemyCount 2 with Enemies {7, 7} passes; an enemyCount of 0 or less accepts any matching
        // record.
        var records = BattleHelper.WorldContent.PlayerGameRecordData.ComBatRecords;

        for (int i = 0; i < records.Count; i++)
        {
            var temp = records[i];
            if (temp.BeginLifeState == lifeState && temp.FightResult == result)
            {
                if (temp.Enemies.Count >= enemyCount)
                {
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// 战斗胜利且来自于这个世界
    /// </summary>
    /// <returns></returns>
    public bool CheckModuleFight()
    {
        // Returns false when no module is current. Otherwise it returns true if any hero win was
        // recorded with that module's key. Records created while no module was current keep a null
        // ModuleKey.
        var module = BattleHelper.CurModule;

        if (module == null)
        {
            return false;
        }

        for (int i = 0; i < BattleHelper.WorldContent.PlayerGameRecordData.ComBatRecords.Count; i++)
        {
            var temp = BattleHelper.WorldContent.PlayerGameRecordData.ComBatRecords[i];

            if (temp.FightResult == EFightResult.HeroWin && temp.ModuleKey == module.Key)
            {
                return true;
            }
        }

        return false;
    }

    public ModuleClearData GenerateClearData()
    {
        // Each section below has its own try block. An exception stops only that section: entries
        // it added before failing stay in clearData, and later sections still run. If
        // PlayerGameRecordData is null, the object is returned exactly as constructed.
        var clearData = new ModuleClearData();

   
            if (BattleHelper.WorldContent.PlayerGameRecordData != null &&
                BattleHelper.WorldContent.PlayerGameRecordData != null)
            {
                var data = BattleHelper.WorldContent.PlayerGameRecordData;

                try
                {
                    // Traits and magics share one try block, so a failure in the trait loop also
                    // skips magics. Both loops skip IDs that were already collected.
                    for (int i = 0; i < data.TraitGetRecords.Count; i++)
                    {
                        var temp = data.TraitGetRecords[i];
                        if (!clearData.Traits.Contains(temp.Id))
                        {
                            clearData.Traits.Add(temp.Id);
                        }
                    }

                    for (int i = 0; i < data.MagicRecords.Count; i++)
                    {
                        var temp = data.MagicRecords[i].MagicId;
                        if (!clearData.Magics.Contains(temp))
                        {
                            clearData.Magics.Add(temp);
                        }
                    }
                }
                catch
                {
                        
                }

                try
                {
                    // From hero wins only, collects each enemy ID whose character type is
                    // GreatOldOnes, once per ID, looking each one up through the character
                    // factory.
                    for (int i = 0; i < data.ComBatRecords.Count; i++)
                    {
                        var temp = data.ComBatRecords[i];
                        if (temp.FightResult == EFightResult.HeroWin)
                        {
                            for (int j = 0; j < temp.Enemies.Count; j++)
                            {
                                var id = temp.Enemies[j];
                                if (ResManager.Instance.CharaFactory.Find(id).CharacterType == ERoleType.GreatOldOnes)
                                {
                                    if (!clearData.GreatOldOnesList.Contains(id))
                                    {
                                        clearData.GreatOldOnesList.Add(id);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                        
                }

                try
                {
                    // Adds every achievement whose condition is met, with no duplicate check.
                    var achievements = ResManager.Instance.AchievementFactory.Achievements;

                    for (int i = 0; i < achievements.Count; i++)
                    {
                        var temp = achievements[i];

                        if (temp.IsConditionMet)
                        {
                            clearData.Achievements.Add(temp.AchievementId);
                        }
                    }
                }
                catch
                {
                        
                }

                try
                {
                    // Achievement clues come from the scene hero's clue records, not from the
                    // player record lists.
                    var exps = FilterAcievementClues();

                    clearData.Exp.AddRange(exps);

                }
                catch
                {
                        
                }

                try
                {
                    // Mythical items start from SceneHeroInfo's items. The role loop then adds
                    // items from team members whose IsHero is false.
                    var mystic = BattleHelper.SceneHeroInfo.AllItem.FindAll((o) => o.Config != null && o.Config.ItemAttrValue.Contains(EItemAttr.Mythical));
                   
                    var roles = BattleHelper.GetAllTeamRoleList();

                    for (int i = 0; i < roles.Count; i++)
                    {
                        var temp = roles[i];
                        if (temp != null && !temp.IsHero)
                        {
                            var tempMystic = temp.AllItem.FindAll((o) => o != null &&o.Config!= null && o.Config.ItemAttrValue != null && o.Config.ItemAttrValue.Contains(EItemAttr.Mythical));
                            mystic.AddRange(tempMystic);
                        }
                    }

                    for (int i = 0; i < mystic.Count; i++)
                    {
                        var temp = mystic[i];

                        //可以移除道具
                        if (!temp.IsLockedOnNpc)
                        {
                            // Item IDs are added without a duplicate check, unlike traits and
                            // magics.
                            clearData.MythicalItemList.Add(temp.Id);
                        }
                    }
                }
                catch
                {
                        
                }
           
        }
     

        return clearData;
    }
}
