using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    static SaveManager FreshSaves(out string hallFile)
    {
        // A new HallWorld and SaveManager keep these tests apart from anything an earlier Play
        // left.
        Singleton<HallWorld>.Instance = new HallWorld();
        Singleton<SaveManager>.DestroyInstance();
        hallFile = Path.Combine(Application.persistentDataPath, "Default", "HallData.es3");
        // The hall file is deleted before the manager is created, so it starts with nothing saved.
        if (File.Exists(hallFile)) File.Delete(hallFile);
        return Singleton<SaveManager>.CreateInstance();
    }

    [Fact]
    public void Hall_data_saved_is_loaded_back()
    {
        var saves = FreshSaves(out _);
        Singleton<HallWorld>.Instance.HallData = new GameHallData { SpacePoint = 7, IsInModule = true };

        saves.SaveHallData();
        // Cleared so only the load can bring the data back.
        Singleton<HallWorld>.Instance.HallData = null;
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
        // The main file is made unreadable while the backup stays good.
        File.WriteAllText(hallFile, "not a save");

        saves.LoadHallData().Wait();
        Assert.Equal(3, Singleton<HallWorld>.Instance.HallData.SpacePoint);

        File.Delete(hallFile);
        File.Delete(Path.Combine(Path.GetDirectoryName(hallFile), "HallData_Backup.es3"));
        saves.LoadHallData().Wait();
        // With neither file, the load gives new data with SpacePoint 0.
        Assert.Equal(0, Singleton<HallWorld>.Instance.HallData.SpacePoint);
    }
}
