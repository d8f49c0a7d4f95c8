/*
 * Checks the story module's HUD views by playing StoryTests' fragments up to the module start,
 * then opening menu buttons and the map. It reads the text these views display, gathered from
 * their Text children by name through Shown. The map and clue views are checked twice: once at the
 * start and again after the diary clue is found and Room2 reached. Each instance hooks Unity's log
 * for the life of one test, so errors raised by the views fail the test even when they are only
 * logged. Dispose unhooks the log handler before stopping the game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HubTests;

// The story module's views (map, clues, team, character info, magic), opened from its HUD through the player's commands.
public class ViewsTests : System.IDisposable
{
    // From the hub: a role 林 created, the story chosen with 林 as leader and started (as StoryTests do).
    const string Story = Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start;
    // Room1_Diary: the clue and the task, each with its tip to confirm.
    const string Diary = "key MoveRight 180\nkey Enter Unit\nclick UIRoleChangeInfoTipPanel Button_Confirm\nclick UIRoleChangeInfoTipPanel Button_Confirm\n";
    /// <summary>
    /// The waits let the map view open before it is read.
    /// </summary>
    const string Map = "click UIMapPanel Button_Map\nwait 2\n";

    /// <summary>
    /// Example: Menu(1, 4) opens the menu and clicks
    /// Pool_ButtonElementRow1/Content/Element(Clone)#4/LimitedButton_PanelBtn.
    /// </summary>
    static string Menu(int row, int n) => $"click UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow{row}/Content/Element(Clone)#{n}/LimitedButton_PanelBtn\n";

    /// <summary>The texts an open panel shows in its parts of this name, as `show` lists them.</summary>
    static List<string> Shown(Component panel, string part) =>
        panel.GetComponentsInChildren<Text>().Where(t => t.name == part && t.text != "").Select(t => t.text).ToList();

    /// <summary>
    /// Shorthands for the two views read more than once below.
    /// </summary>
    static UIMapViewPanel MapView => PrefabSingleton<UIMapViewPanel>.Instance;
    static UICluePanel Clues => PrefabSingleton<UICluePanel>.Instance;

    /// <summary>
    /// Filled by Logged during the test. Only the first test asserts it is empty.
    /// </summary>
    readonly List<string> _exceptions = new List<string>();
    // A caught exception logged with its trace counts too, but Steam's (no Steam host here).
    void Logged(string message, string stack, LogType type)
    {
        // && binds tighter than ||, so every Exception is kept. An Error is kept only when its
        // message carries a stack trace ("\n   at ") and does not mention Steamworks.
        if (type == LogType.Exception || type == LogType.Error && message.Contains("\n   at ") && !message.Contains("Steamworks")) _exceptions.Add(message);
    }
    /// <summary>
    /// Subscribed per test instance because xUnit creates one instance for each test.
    /// </summary>
    public ViewsTests() => Application.logMessageReceived += Logged;

    public void Dispose()
    {
        // Removed first, since the event is static and would otherwise keep collecting into this
        // finished instance during later tests.
        Application.logMessageReceived -= Logged;
        Stop();
    }

    [Fact]
    public void Each_view_shows_the_module_and_the_map_and_clues_change_once_the_clue_is_found_and_the_second_room_reached()
    {
        Play(Story + Menu(1, 1));
        Assert.Equal("林", PrefabSingleton<UINewCharacterInfoPanel>.Instance.CurRole.Data.Name);
        // Each menu button shows its name (row 1 the lower one, row 2 the upper one) in the colour of its state.
        var buttons = PrefabSingleton<UIModuleMenuPanel>.Instance.GetComponentsInChildren<UIModuleMenuButtonElement>(true);
        // true includes inactive buttons, so all nine are counted whatever their state.
        Assert.Equal(9, buttons.Length);
        Assert.All(buttons, b => Assert.Equal(b.LimitedButton_PanelBtn.interactable ? b.EnabledColor : b.UnEnabledColor,
            (b.Text_NameDown.gameObject.activeSelf ? b.Text_NameDown : b.Text_NameUp).color));
        Assert.Equal(new[] { "生命值", "理智值", "魔法值" }, Shown(PrefabSingleton<UICharacterBaseInfoPanel>.Instance, "Text_SecondAttr_AttrName"));
        // Common_Switch moves to the skill page, and the negated key moves back to the base page.
        Then("key Common_Switch\n");
        Assert.True(PrefabSingleton<UICharacterSkillInfoPanel>.Instance.IsOpen);
        Then("key -Common_Switch\n");
        Assert.True(PrefabSingleton<UICharacterBaseInfoPanel>.Instance.IsOpen);
        Then("click UINewCharacterInfoPanel Button_Close\n" + Menu(1, 4));
        // The magic view lists a single locked entry with its unlock requirement.
        Assert.Equal(new[] { "解锁:神秘学60" }, Shown(PrefabSingleton<UIMagicInfoPanel>.Instance, "Text_Lock"));
        Then("click UIMagicInfoPanel Button_Close\n" + Menu(1, 5));
        Assert.Equal(new[] { "林" }, Shown(PrefabSingleton<UITeamInfoPanel>.Instance, "Text_RoleNameOne"));
        Then("click UITeamInfoPanel Button_Close\n" + Map);
        Assert.Equal(new[] { "第一个房间" }, Shown(MapView, "Text_MapNameTxt"));

        // The diary yields the clue and the task. Row 2's second button opens the clue view, and
        // its Button_Click shows the tasks.
        Then("click UIMapViewPanel Button_Return\n" + Diary + Menu(2, 2) + "click UICluePanel Button_Click\n");
        // Before Room2 is reached, only one task title is listed.
        Assert.Equal(new[] { "前往第二个房间" }, Shown(Clues, "Text_Title"));
        Then("click UICluePanel Button_Clue\nclick UICluePanel Button_Select\n");
        Assert.Equal(new[] { "日记里写着：第二个房间里藏着答案。" }, Shown(PrefabSingleton<UIClueDetailPanel>.Instance, "Text_Des"));

        // Closes both clue panels, walks to Room2 and confirms its tip before opening the map.
        Then("click UIClueDetailPanel Button_Close\nclick UICluePanel Button_Close\nkey MoveLeft 90\nkey Enter Unit\nclick UIRoleChangeInfoTipPanel Button_Confirm\n" + Map);
        Assert.Equal("Room2", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Equal(new[] { "第一个房间", "第二个房间" }, Shown(MapView, "Text_MapNameTxt"));
        Then("click UIMapViewPanel Button_Return\n" + Menu(2, 2) + "click UICluePanel Button_Click\n");
        // Reaching Room2 adds a new task, listed ahead of the first.
        Assert.Equal(new[] { "调查第二个房间", "前往第二个房间" }, Shown(Clues, "Text_Title"));
        // No exception or traced error was logged throughout the run.
        Assert.Empty(_exceptions);
    }

    [Fact]
    public void The_map_shows_the_rooms_entered_and_keeps_them_when_the_hero_travels_back_where_travel_is_closed()
    {
        // The diary is read first, then Room2 entered, so the map has two rooms to show.
        Play(Story + Diary + "key MoveLeft 90\nkey Enter Unit\nclick UIRoleChangeInfoTipPanel Button_Confirm\n" + Map);
        Assert.Equal(new[] { "第二个房间", "第一个房间" }, Shown(MapView, "Text_MapNameTxt"));
        // Travel to Room2's node must be open before the second map entry is chosen.
        Assert.True(BattleHelper.TransferMapNodeCheck("StoryMap_StoryMap_Room2"));
        // Choosing the map's second entry and entering travels the hero back to Room1.
        Then("click UIMapViewPanel Pool_Choose/Content/Element(Clone)#2/Button_Click\nclick UIMapViewPanel Button_EnterBtn\nwait 2\n" + Map);
        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Equal(new[] { "第一个房间", "第二个房间" }, Shown(MapView, "Text_MapNameTxt"));
        // After the trip back, the map view is locked while still listing both rooms.
        Assert.True(MapView.IsLock);
    }

    [Fact]
    public void A_clue_found_again_is_recorded_and_listed_once_and_its_luck_given_once()
    {
        // The diary is entered a second time and its tips confirmed again. The clue is then opened
        // twice through the clue view.
        Play(Story + Diary + "key Enter Unit\nclick UIRoleChangeInfoTipPanel Button_Confirm\nclick UIRoleChangeInfoTipPanel Button_Confirm\n"
            + Menu(2, 2) + "click UICluePanel Button_Clue\nclick UICluePanel Button_Close\n" + Menu(2, 2) + "click UICluePanel Button_Clue\n");
        // Finding the clue again adds no second record.
        Assert.Single(BattleHelper.SceneHeroData.Info.ClueRecords);
        // Luck reads 52 after the repeated finds, as its bonus is given once.
        Assert.Equal(52, BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck));
        // The clue view lists the clue's name once.
        Assert.Equal(new[] { "旧日记" }, Shown(Clues, "Text_TargetClueName"));
    }
}
