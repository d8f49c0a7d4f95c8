/*
 * Tests of SaveManager's hall-data file, of its backup and of how a failed write is reported, plus
 * an ES3 round trip of every exploration skill part type. FreshSaves puts a new HallWorld in
 * place, recreates SaveManager and deletes the default hall file, so each hall test starts without
 * a saved file. The hall tests then set HallWorld's HallData, save it, load it back with
 * LoadHallData, wait on the result and read HallData again. The theory saves each skill part
 * inside a skill table and checks that its Key property survives the reload.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// The hall file is deleted so that a file left by an earlier test is not loaded, and its path
    /// is returned so that tests can overwrite it; the backup file is left in place.
    /// </summary>
    static SaveManager FreshSaves(out string hallFile)
    {
        Singleton<HallWorld>.Instance = new HallWorld();
        Singleton<SaveManager>.DestroyInstance();
        hallFile = Path.Combine(Application.persistentDataPath, "Default", "HallData.es3");
        if (File.Exists(hallFile)) File.Delete(hallFile);
        return Singleton<SaveManager>.CreateInstance();
    }

    [Fact]
    public void Hall_data_saved_is_loaded_back()
    {
        var saves = FreshSaves(out _);
        Singleton<HallWorld>.Instance.HallData = new GameHallData { SpacePoint = 7, IsInModule = true };

        saves.SaveHallData();
        // Clearing HallData first makes the assertions read what the load puts back rather than
        // the object left in place.
        Singleton<HallWorld>.Instance.HallData = null;
        // LoadHallData returns a task, and Wait blocks until the load is done.
        saves.LoadHallData().Wait();

        Assert.Equal(7, Singleton<HallWorld>.Instance.HallData.SpacePoint);
        Assert.True(Singleton<HallWorld>.Instance.HallData.IsInModule);
    }

    [Fact]
    public void An_unreadable_hall_file_is_replaced_by_the_backup_and_none_gives_new_data()
    {
        var saves = FreshSaves(out string hallFile);
        Singleton<HallWorld>.Instance.HallData = new GameHallData { SpacePoint = 3 };
        saves.SaveHallData();
        saves.SaveBackupHallData();
        // A backup holding SpacePoint 3 is written first, then the main file is filled with text
        // that is not a save, so the load can only get 3 from the backup.
        File.WriteAllText(hallFile, "not a save");

        saves.LoadHallData().Wait();
        Assert.Equal(3, Singleton<HallWorld>.Instance.HallData.SpacePoint);

        File.Delete(hallFile);
        File.Delete(Path.Combine(Path.GetDirectoryName(hallFile), "HallData_Backup.es3"));
        saves.LoadHallData().Wait();
        // With both files gone the load creates new data, whose SpacePoint is 0.
        Assert.Equal(0, Singleton<HallWorld>.Instance.HallData.SpacePoint);
    }

    [Fact]
    public void A_hall_save_that_cannot_be_written_logs_the_error()
    {
        var saves = FreshSaves(out string hallFile);
        Singleton<HallWorld>.Instance.HallData = new GameHallData();
        saves.SaveHallData();
        // The first save creates the file, and this overwrite makes the second save fail.
        File.WriteAllText(hallFile, "not a save");
        string errors = "";
        // Only Error-type log messages are collected.
        Application.LogCallback log = (message, stack, type) => errors += type == LogType.Error ? message : "";
        Application.logMessageReceived += log;
        try { saves.SaveHallData(); }
        finally { Application.logMessageReceived -= log; }
        Assert.Contains("Exception", errors);
    }

    // An exploration skill's table, as the creator saves it and the game loads it, keeps the key of each of its parts.
    [Theory]
    [InlineData(typeof(BuffChangeInitiativeOption))] [InlineData(typeof(ChangeValueInitiativeOption))] [InlineData(typeof(CheckInitiativeOption))]
    [InlineData(typeof(CheckSelectInitiativeOption))] [InlineData(typeof(DirectDamageInitiativeOption))] [InlineData(typeof(HealingInitiativeOption))]
    [InlineData(typeof(Initiative_ConvertToGameOption))] [InlineData(typeof(Initiative_ItemChangeOption))] [InlineData(typeof(Initiative_ItemChargeChangeOption))]
    [InlineData(typeof(Initiative_TriggerRoleConceptTraitOption))] [InlineData(typeof(PlayRoleAnimtorInitiativeOption))] [InlineData(typeof(RandomInitiativeOption))]
    [InlineData(typeof(RoleModelHideInitiativeOption))] [InlineData(typeof(ShowTipOption))] [InlineData(typeof(WaitRoundInitiativeOption))]
    [InlineData(typeof(Initiative_BuffCheck))] [InlineData(typeof(Initiative_BuffLayerCheck))] [InlineData(typeof(Initiative_CareerSpecialSkillUnlockCheck))]
    [InlineData(typeof(Initiative_ConvertToGameBranchCheck))] [InlineData(typeof(Initiative_RoomEnemyPursueCheck))] [InlineData(typeof(Initiative_SelfValueCheck))]
    [InlineData(typeof(Initiative_TargetLifeStateCheck))] [InlineData(typeof(Initiative_TargetSanStateCheck))] [InlineData(typeof(Initiative_TeammateStateCheck))]
    [InlineData(typeof(ChooseRole_BuffCheck))] [InlineData(typeof(ChooseRole_SelfValueCheck))] [InlineData(typeof(ChooseRole_TeammateStateCheck))]
    public void A_skill_part_keeps_its_key_through_a_save_and_load(Type type)
    {
        object part = Activator.CreateInstance(type);
        string key = (string)type.GetProperty("Key").GetValue(part);
        var skill = new MOD.ExploreInitiativeSkillData { Id = 1 };
        // Options go into Opts and checks into DisplayChecks. Any other type is cast to
        // BaseChooseRoleCheck and wrapped in a CheckSelectInitiativeOption's TargetChecks, and
        // that cast throws if the type is none of the three.
        if (part is BaseInitiativeSkillOption option) skill.Opts.Add(option);
        else if (part is BaseInitiativeSkillCheck check) skill.DisplayChecks.Add(check);
        else skill.Opts.Add(new CheckSelectInitiativeOption { TargetChecks = { (BaseChooseRoleCheck)part } });
        string path = Path.Combine(Application.persistentDataPath, "ExploreInitiativeSkill", "1.txt");

        ES3.Save("Data", skill, path);
        var loaded = GameHelper.ESLoad<MOD.ExploreInitiativeSkillData>("Data", path);

        object back = part is BaseInitiativeSkillCheck ? loaded.DisplayChecks[0]
            : part is BaseChooseRoleCheck ? ((CheckSelectInitiativeOption)loaded.Opts[0]).TargetChecks[0] : loaded.Opts[0];
        // IsType requires the exact type, not a subclass, before the key is compared.
        Assert.IsType(type, back);
        Assert.Equal(key, type.GetProperty("Key").GetValue(back));
    }
}
