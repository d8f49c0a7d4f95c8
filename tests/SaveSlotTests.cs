using System.IO;
using Xunit;
using static HubTests;

// Saves in the story module through the player's commands: the save panel's slots, the save point and the exit save.
public class SaveSlotTests : System.IDisposable
{
    // A role 林 made at the hub starts the story module in Room1.
    const string Story = Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start;
    const string OpenSaves = "click UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow2/Content/Element(Clone)#4/LimitedButton_PanelBtn\n";
    const string NewSlot = "click UISavePanel Pool_SaveInfo/Content/Element(Clone)#1/LimitedButton_Click\nclick UISavePanel Button_Close\n";
    // The save point at the east end of Room1 writes the auto save and opens the save panel.
    const string SavePoint = "key MoveRight 270\nkey Enter Unit\n" + NewSlot + "key MoveLeft 180\nkey Enter Unit\n";

    // Row n of the save panel (1 adds a slot; then the auto slot, then the manual ones) and its action a, confirmed:
    // 1 读取存档; a manual slot's 2 覆盖 and 4 删除; the auto slot's 2 删除.
    static string Slot(int n, int a) => $"click UISavePanel Pool_SaveInfo/Content/Element(Clone)#{n}/LimitedButton_Click\n"
        + $"click UISavePanel Pool_SaveInfo/Content/Element(Clone)#{n}/Pool_Button/Content/Element(Clone)#{a}/LimitedButton_Click\nclick UIMsgConfirmPanel LimitedButton_Y\n";

    static PlayerSaveRecord Slots => Singleton<SaveManager>.Instance.GetStorageData();

    static bool Record(string key) => RecordHelper.LoadRecord(key, GamePlayEvent.Record.ERecordType.World) != null;

    // A new start of the program on the saves the last one left.
    static void Restart(string commands)
    {
        Stop();
        Assert.Equal(0, Program.Run(new string[0], new StringReader(commands)));
    }

    public void Dispose() => Stop();

    [Fact]
    public void A_slot_saved_in_the_first_room_loads_back_that_room_and_its_records()
    {
        Play(Story + OpenSaves + NewSlot + "key MoveRight 90\nkey Enter Unit\n");
        Assert.True(Record("EnterRoom_Room2"));

        Then(OpenSaves + Slot(2, 1));

        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.False(Record("EnterRoom_Room2"));
        Assert.True(Record("故事开始"));
    }

    [Fact]
    public void A_slot_whose_role_holds_an_unstarted_chain_without_nodes_loads_and_leaves_the_chain_unstarted()
    {
        Play(Story);
        BattleHelper.SceneHeroData.Info.TaskChainRecords.Add(new MOD.TaskChainRecord { ChainKey = "线索", NodeRecords = new() }); // as an older save holds it
        Then(OpenSaves + NewSlot + "key MoveRight 90\nkey Enter Unit\n" + OpenSaves + Slot(2, 1));

        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Equal(MOD.ETaskChainStatus.None, BattleHelper.SceneHeroData.Info.TaskChainRecords.Find(o => o.ChainKey == "线索").ChainStatus);
    }

    [Fact]
    public void An_overwritten_slot_keeps_its_key_a_deleted_one_leaves_the_list_and_the_auto_slot_is_only_emptied()
    {
        Play(Story + SavePoint + OpenSaves + Slot(3, 2));
        Assert.Equal("0", Assert.Single(Slots.Saves).Key);
        Assert.Equal("Room2", ES3.Load<ModuleRecordData>("GameWorld", Singleton<SaveManager>.Instance.GetFilePath("0")).CurrentActiveRoomKey);

        Then(Slot(3, 4) + Slot(2, 2));

        Assert.Empty(Slots.Saves);
        Assert.False(ES3.FileExists(Singleton<SaveManager>.Instance.GetFilePath("0")));
        Assert.True(Slots.AutoData.IsEmpty);
    }

    [Fact]
    public void A_start_after_quitting_in_the_module_comes_back_through_the_exit_save_and_then_opens_the_save_panel()
    {
        Play(Story + SavePoint + "quit\n");

        Restart("click UILoginPanel LimitedButton_StartGame\n");
        Assert.Equal("Room2", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.True(Slots.InvisibleData.IsEmpty);

        Restart("click UILoginPanel LimitedButton_StartGame\n");
        Assert.False(Singleton<GameWorld>.HasInstance);
        Assert.True(PrefabSingleton<UISavePanel>.Instance.IsBegin);
        Assert.True(PrefabSingleton<UISavePanel>.Instance.IsOpen);
    }
}
