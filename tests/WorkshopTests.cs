/*
 * These tests check the game's Workshop mod handling: switching and ordering mods in the manager
 * panel, a failed upload, choosing valid mods for a tag, reloading the saved mod record, and where
 * achievements unlock. Most tests drive the game through scripted commands via
 * CreatorTests.Session or HubTests.Play and check the text output. Two tests instead create the
 * SteamRuntimeManager and UGCManager singletons themselves and fill SteamUGC_AllItems directly.
 * The constructor prepares a copied fixture folder before each test body runs, and Dispose removes
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

// Steam's stand-in signs in the offline user of a copy of the Workshop folder (STEAM_WORKSHOP_DIR) for each test; afterwards
// the setting is put back and Steam, its managers and the mod record are dropped, so the other tests see Steam uninitialised.
public class WorkshopTests : IDisposable
{
    /// <summary>
    /// Addresses the second cloned element in the mod panel's pool, and each command adds a child
    /// name to it.
    /// </summary>
    const string Mod2 = "UIMODManagerPanel Pool_ModElement/Content/Element(Clone)#2/";
    /// <summary>
    /// A GUID in "N" format (32 hex digits, no hyphens) gives each test instance its own folder.
    /// </summary>
    readonly string _folder = Path.Combine(Path.GetTempPath(), "Workshop-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Read before the constructor overwrites it, so Dispose can restore it; if it was unset,
    /// restoring null removes the variable again.
    /// </summary>
    readonly string _setting = Environment.GetEnvironmentVariable("STEAM_WORKSHOP_DIR");

    public WorkshopTests()
    {
        string from = Path.Combine(AppContext.BaseDirectory, "Workshop");
        // Copies recursively and keeps relative paths, so a fixture file at Workshop/1001/x ends
        // up at _folder/1001/x.
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(_folder, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        // Set only after the copy has finished, so the variable never points at a partly filled
        // folder.
        Environment.SetEnvironmentVariable("STEAM_WORKSHOP_DIR", _folder);
    }

    public void Dispose()
    {
        HubTests.Stop();
        Environment.SetEnvironmentVariable("STEAM_WORKSHOP_DIR", _setting);
        MonoSingleton<PCSteamManager>.DestroyInstance();
        MonoSingleton<SteamRuntimeManager>.DestroyInstance();
        MonoSingleton<UGCManager>.DestroyInstance();
        Directory.Delete(_folder, true);
        // Clears any UGC folder the tests wrote, such as the saved record; the existence check is
        // needed because Directory.Delete throws if the folder is missing.
        if (Directory.Exists(Path.Combine(Application.persistentDataPath, "UGC"))) Directory.Delete(Path.Combine(Application.persistentDataPath, "UGC"), true);
    }

    [Fact]
    public void Mods_switched_and_ordered_in_the_panel_are_kept_and_the_next_start_loads_the_active_current_one()
    {
        // The mod is toggled twice, its priority is set to 2, and the close is confirmed, so the
        // choices are saved.
        CreatorTests.Session("click UILoginPanel LimitedButton_UGC", "click UIMsgConfirmPanel LimitedButton_N", $"click {Mod2}Toggle_IsOn",
            $"click {Mod2}Toggle_IsOn", $"type {Mod2}InputField_Priority 2", "click UIMODManagerPanel Button_Close", "click UIMsgConfirmPanel LimitedButton_Y");

        // A second session stands for the next start; its show commands print the panels so their
        // state can be checked.
        string next = CreatorTests.Session("click UILoginPanel LimitedButton_UGC", "show UIMsgConfirmPanel", "show UIMODManagerPanel");

        Assert.Contains("Element(Clone)#2/Text_Name: text \"Old Words\"", next);
        Assert.Contains("Element(Clone)#2/InputField_Priority: input \"2\"", next);
        Assert.Contains("Element(Clone)#2/Toggle_IsOn: toggle on", next);
        // The start-up warning must come from Plain Words and not Old Words, even though the panel
        // lists Old Words as on.
        Assert.Contains("Back up your saves before using mods (Plain Words)", next);
        Assert.DoesNotContain("(Old Words)", next);
    }

    [Fact]
    public void An_upload_ends_with_the_failure_of_a_workshop_that_cannot_be_reached()
    {
        // The content path points at fixture item 1001 inside the copied folder.
        string output = CreatorTests.Session("click UILoginPanel LimitedButton_UGC", "click UIMsgConfirmPanel LimitedButton_N", "click UIMODManagerPanel Toggle_UploadModule",
            "type UIMODManagerPanel InputField_UpLoadTitle Plain Words", $"type UIMODManagerPanel InputField_UpLoadContentPath {_folder}/1001",
            "click UIMODManagerPanel Button_Upload", "show UIMsgConfirmPanel", "click UIMsgConfirmPanel LimitedButton_Y");

        // The expected output is the game's message "failed to create Workshop item, error code"
        // with the result code.
        Assert.Contains("创建创意工坊物品失败，报错码:k_EResultNoConnection", output);
    }

    /// <summary>
    /// The item's LocalData gets the same Id as the item, as a restored record would have.
    /// </summary>
    static UGCItemData Item(ulong id, EItemState state, bool active, int priority, params string[] tags) =>
        new UGCItemData { Id = id, ItemState = state, Tags = tags.ToList(), LocalData = new UGCItemLocalData { Id = id, IsActive = active, Priority = priority } };

    [Fact]
    public void Valid_mods_of_a_tag_are_the_installed_active_current_ones_by_priority()
    {
        MonoSingleton<SteamRuntimeManager>.CreateInstance();
        MonoSingleton<UGCManager>.CreateInstance();
        var installed = EItemState.k_EItemStateSubscribed | EItemState.k_EItemStateInstalled;
        SteamRuntimeManager.Instance.SteamUGC_AllItems = new List<UGCItemData>
        {
            Item(1, installed, true, 3, "Language"), Item(2, installed, true, 1, "Config", "Language"), Item(3, installed, false, 2, "Language"),
            Item(4, installed, true, 0, "Language", "Outdated"), Item(5, EItemState.k_EItemStateSubscribed, true, 0, "Language"), Item(6, installed, true, 0, "Config"),
        };

        // Items 1 to 5 carry Language. Item 3 is off, 4 is Outdated, and 5 is subscribed but not
        // installed. That leaves 2 (priority 1) and 1 (priority 3), so the result is in ascending
        // priority order.
        Assert.Equal(new ulong[] { 2, 1 }, UGCManager.Instance.GetValidModItem("Language").Select(i => i.Id));
    }

    [Fact]
    public void The_saved_record_is_reloaded_onto_the_listed_mods_and_names_the_switched_off_ones()
    {
        MonoSingleton<SteamRuntimeManager>.CreateInstance();
        MonoSingleton<UGCManager>.CreateInstance();
        // A state of 0 sets no flags, and both items start active with priority 1.
        SteamRuntimeManager.Instance.SteamUGC_AllItems = new List<UGCItemData> { Item(1, 0, true, 1), Item(2, 0, true, 1) };
        var saved = new UGCRecord();
        // The record switches off item 2 with priority 4, and it also lists item 9, which is not
        // among the items.
        saved.SubscribeItems.AddRange(new[] { new UGCItemLocalData { Id = 2, IsActive = false, Priority = 4 }, new UGCItemLocalData { Id = 9, IsActive = false } });
        GameHelper.SaveFile("UGCRecord", saved, UGCManager.Instance.SaveRecordPath);

        UGCManager.Instance.Install().Wait();

        var items = SteamRuntimeManager.Instance.SteamUGC_AllItems;
        // Item 1 has no record entry, so it keeps its own values.
        Assert.Equal((true, 1), (items[0].LocalData.IsActive, items[0].LocalData.Priority));
        Assert.Equal((false, 4), (items[1].LocalData.IsActive, items[1].LocalData.Priority));
        // Both switched-off ids are written, including 9, which is not listed; they are joined by
        // \n with no trailing newline.
        Assert.Equal("2\n9", File.ReadAllText(Path.Combine(Application.dataPath, "../DontLoadModsList.txt")));
    }

    [Fact]
    public void The_story_modules_achievement_object_unlocks_its_achievement_which_the_user_keeps()
    {
        // The final steps move right and press Enter on Unit, the achievement object in room 2.
        HubTests.Play(HubTests.Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + StoryTests.ToRoom2 + "key MoveRight 150\nkey Enter Unit\n");

        Assert.True(SteamRuntimeManager.Instance.CheckUnlockAchievement("ACHIEVEMENT_1"));
        // The unlock must also be stored in User.json inside the copied folder.
        Assert.Contains("ACHIEVEMENT_1", File.ReadAllText(Path.Combine(_folder, "User.json")));
    }

    [Fact]
    public void An_achievement_bound_to_the_story_module_is_not_unlocked_in_the_tutorial_module()
    {
        HubTests.Play("click UILoginPanel LimitedButton_StartGame\nclick UIMsgConfirmPanel LimitedButton_Y\n");

        // Runs the unlock event directly while the tutorial module is playing.
        new GamePlayEvent.UnlockAchievementOption { AchievementId = 1 }.Run(null).Wait();

        // Steam is confirmed to be running, so the false result below comes from the module and
        // not from an uninitialised Steam.
        Assert.True(SteamRuntimeManager.Instance.SteamManagerInitialized);
        Assert.False(SteamRuntimeManager.Instance.CheckUnlockAchievement("ACHIEVEMENT_1"));
    }
}
