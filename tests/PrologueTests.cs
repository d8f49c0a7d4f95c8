/*
 * Plays the prologue as a new user by feeding command strings to the shared HubTests runner, and
 * Dispose stops the run after each test. The test checks the room key on entering and after the
 * clear, then that the hub's guide module is complete with its ending. A later start then shows
 * the hall panel and no confirm panel.
 */
using Xunit;
using static HubTests;

// The prologue (the guide module, Prologue) played by a new user who does not skip it.
public class PrologueTests : System.IDisposable
{
    public void Dispose() => Stop();

    [Fact]
    public void A_new_user_plays_the_prologue_to_its_clear_and_the_hub_then_comes_without_the_prologue_question()
    {
        // The commands start the game, answer N to the confirm panel, select and enter a module,
        // and answer N again.
        Play("click UILoginPanel LimitedButton_StartGame\nclick UIMsgConfirmPanel LimitedButton_N\nclick UIChooseModulePanel Button_ScreenDetermine\n"
            + "click UIChooseModulePanel LimitedButton_Enter\nclick UIMsgConfirmPanel LimitedButton_N\n");
        Assert.Equal("Prologue1", BattleHelper.MapHero.Room.Data.DataKey);
        Then("key MoveRight 90\nkey Enter Unit\nwait 3\nclick UIModuleClearPanel\nclick UIModuleClearPanel\nwait 5\n"
            + "click UIModuleClearPanel LimitedButton_Clear\nclick UIMsgConfirmPanel LimitedButton_Y\nwait 2\n");
        // After the clear panel's Clear and a Y confirm, the hero stands in the hub room with this
        // key.
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.True(Singleton<HallWorld>.Instance.GuideModuleCompleteCheck());
        Assert.Contains(Singleton<HallWorld>.Instance.GetGuideModule().Endings, o => o.EndingKey == "序章结局");
        Then(ToTitle + "click UILoginPanel LimitedButton_StartGame\n");
        // This is the second start after returning to the title. No confirm question opens, and
        // the hall panel does.
        Assert.False(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
    }
}
