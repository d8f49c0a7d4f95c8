/*
 * Plays the story and tutorial modules from the hub by chaining newline-separated player commands
 * (key, click, type, wait) through HubTests' Play and Then. The tests then assert on the game's
 * static singletons: the hero's room, the hall's module and role library data, and which panels
 * are open. The constants below are fragments that each test concatenates in order. Each fragment
 * starts where the previous one leaves the player. Some tests also call game options directly on
 * the running module, so they can check effects no command reaches.
 */
using UnityEngine;
using Xunit;
using static HubTests;

// The story module (Story) and the tutorial module (教程模组), played from the hub through the player's commands.
public class StoryTests : System.IDisposable
{
    // At the hub's CreateRole station: a role 林 from the 侦探 template.
    internal const string CreateRole = "key MoveRight 120\nkey Enter Unit\nclick UICharGenPanel Pool_Template/Content/Element(Clone)#2/Button_Click\n"
        + "click UICharGenPanel Button_Name\ntype UIInputNumPanel InputField_Num 林\nclick UICharGenPanel Button_Confirm\nclick UILibraryPanel Button_Return\n";
    // Back to ChooseModule, the story module chosen, 林 made leader, the start confirmed.
    internal const string ChooseStory = "key MoveLeft 60\nkey Enter Unit\nclick UIChooseModulePanel Button_Right\nclick UIChooseModulePanel Button_ScreenDetermine\n"
        + "click UIChooseModulePanel LimitedButton_Enter\nclick UIRoleSelectPanel Pool_Role_Library/Content/Element(Clone)/Button_Click\n"
        + "click UISubMenuPanel Trans_ElementRoot/Element(Clone)#5\nclick UIRoleSelectPanel Button_EnterMod\n";
    /// <summary>
    /// Confirms the start-of-module item panel, which leaves the hero in Room1 (asserted in the
    /// first test).
    /// </summary>
    internal const string Start = "click UIGameStartGetItemPanel LimitedButton_Determine\n";
    /// <summary>
    /// From Room1's starting spot, moves to the exit and enters it, reaching Room2.
    /// </summary>
    internal const string ToRoom2 = "key MoveRight 90\nkey Enter Unit\n";
    /// <summary>
    /// Reaches the ending from Room2 and clicks through the clear panels and their confirmations.
    /// The waits leave room for the panels to appear before each click.
    /// </summary>
    internal const string Finish = "key MoveRight 90\nkey Enter Unit\nwait 3\nclick UIModuleClearPanel\nclick UIModuleClearPanel\nwait 5\n"
        + "click UIMsgConfirmPanel LimitedButton_Y\nwait 3\nclick UIModuleClearPanel LimitedButton_Clear\nclick UIMsgConfirmPanel LimitedButton_Y\nwait 2\n";

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Stop runs after
    /// every test even when an assertion fails.
    /// </summary>
    public void Dispose() => Stop();

    /// <summary>
    /// Looked up anew on each access, so it follows the library's changes. Find yields null once no
    /// role is named 林, which the death test relies on.
    /// </summary>
    static RoleLibraryData Role => Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles.Find(o => o.BaseData.Name == "林");

    [Fact]
    public void A_role_starts_the_story_walks_to_the_second_room_and_its_ending_comes_back_to_the_hub()
    {
        // Story must be finished once before this run can check its ending as reached.
        Play(Enter + CreateRole + ChooseStory + Start);
        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        // The module's opening writes a world record under this key.
        Assert.NotNull(RecordHelper.LoadRecord("故事开始", GamePlayEvent.Record.ERecordType.World));
        Then(ToRoom2);
        Assert.Equal("Room2", BattleHelper.MapHero.Room.Data.DataKey);
        Then(Finish);
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
        // After the ending is cleared, the hub keeps the module's progress, its reached ending and
        // the role's experience of it.
        var story = Singleton<HallWorld>.Instance.GetModule("Story");
        Assert.Equal(EModuleProgressState.Finish, story.ModuleProgress);
        Assert.Contains(story.Endings, o => o.EndingKey == "故事结局");
        Assert.Contains(Role.Experiences, o => o.ModuleKey == "Story");
        // The hub is reached through PosButton(3) here, so ChooseStory is cut at its first
        // "click". That drops "key MoveLeft 60\nkey Enter Unit\n" and keeps the rest of the
        // selection. The extra Y confirms the question this second start raises.
        Then(PosButton(3) + "key Enter Unit\n" + ChooseStory.Substring(ChooseStory.IndexOf("click")) + Start + "click UIMsgConfirmPanel LimitedButton_Y\n");
        // An exit check on the same ending key, evaluated against the hero of the new run.
        var reached = new ModuleEndingCheck { ModuleKey = "Story", Localization_Name = { InputText = "故事结局" }, IsExit = true };
        Assert.True(reached.IsReach(BattleHelper.MapHero));
    }

    [Fact]
    public void The_career_s_active_skill_chosen_for_the_role_is_listed_by_the_menu_and_used_restores_sanity()
    {
        Play(Enter + CreateRole + ChooseStory);
        // Set before Start, so the module begins with the skill already unlocked.
        var special = Role.BaseData.CareerUnlockRecord.BattleSkillUnlockRecord; // as the career panel's choice leaves it (CharacterTests)
        (special.IsUnlock, special.UnlockIndex) = (true, 1);
        // Opens the module menu and presses row 2's first button, which brings up the option panel
        // with the role's skills.
        Then(Start + "click UIMapPanel Button_OpenMenu\nclick UIModuleMenuPanel Pool_ButtonElementRow2/Content/Element(Clone)#1/LimitedButton_PanelBtn\n");
        Assert.Single(PrefabSingleton<UIOptionOperationPanel>.Instance.SkillElements);
        Then("click UIOptionOperationPanel Pool_Skill/Content/Element(Clone)/LimitedButton_Click\n");
        // Using the single listed skill leaves current sanity at 55.
        Assert.Equal(55, BattleHelper.SceneHeroInfo.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan));
    }

    [Fact]
    public void An_object_with_two_interactions_offers_both_in_the_option_panel_and_each_runs()
    {
        // Suffixed with the row index, 1 or 2, plus the button path.
        const string Row = "click UIOptionOperationPanel Pool_Select/Content/Element(Clone)#";
        // After Room2, moving further right and entering reaches the object with two interactions.
        Play(Enter + CreateRole + ChooseStory + Start + ToRoom2 + "key MoveRight 210\nkey Enter Unit\n");
        Assert.Equal(2, PrefabSingleton<UIOptionOperationPanel>.Instance.CacheElements.Count);
        Then(Row + "1/LimitedButton_Click\n");
        Assert.Equal("照片上是一家三口。", PrefabSingleton<UIMsgHintPanel>.Instance.Text_Content.text);
        // Closing the hint also closes the option panel, so the object is entered again before the
        // second row is picked.
        Then("click UIMsgHintPanel Button_Mask\nkey Enter Unit\n" + Row + "2/LimitedButton_Click\n");
        Assert.Equal("背面写着：1923年冬。", PrefabSingleton<UIMsgHintPanel>.Instance.Text_Content.text);
        Then("click UIMsgHintPanel Button_Mask\n");
        // The option panel stays closed after the second interaction's hint is dismissed.
        Assert.False(PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen);
    }

    [Fact]
    public void A_role_with_interlude_time_left_is_asked_before_it_is_spent_and_one_without_is_not()
    {
        Play(Enter + CreateRole + ChooseStory);
        // Without interlude time, Start is not preceded by a question.
        Assert.False(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
        // True is passed together with InterludeRecoverTime, and the point is read back unchanged
        // after the refusal below.
        Role.BaseData.SetInterludeTimePoint(BattleConfig.Instance.InterludeRecoverTime, true); // as a cleared module leaves it
        Then(Start);
        Assert.True(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
        // Refusing keeps the hero in the hub room and leaves the role's interlude time as it was.
        Then("click UIMsgConfirmPanel LimitedButton_N\n");
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Equal(BattleConfig.Instance.InterludeRecoverTime, Role.BaseData.InterludeTimePoint);
        // Accepting enters the module and spends the time, bringing the point down to 0.
        Then(Start + "click UIMsgConfirmPanel LimitedButton_Y\n");
        Assert.Equal("Room1", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.Equal(0, Role.BaseData.InterludeTimePoint);
    }

    [Fact]
    public void Options_on_an_npc_hide_its_name_leaving_its_config_s_name_alone_and_set_its_trust_skills()
    {
        Play(Enter + CreateRole + ChooseStory + Start + ToRoom2);
        var npc = BattleHelper.GetTarNpcModel("GhoulKing");
        var ghoul = npc.GetRoleData();
        Assert.Equal("食尸鬼王", ghoul.NameKeyData.InputText);
        // The option's Run is waited on synchronously, so the assertions see its result.
        new GamePlayEvent.TimeLine.VisibleNpcNameOption { IsVisible = false, Target_Role = { TargetNpcKey = "GhoulKing" } }.Run(BattleHelper.MapHero).Wait();
        Assert.Equal("???", ghoul.NameKeyData.InputText);
        // Only the runtime name key changes. The config's character name keeps the original text.
        Assert.Equal("食尸鬼王", ghoul.ConfigData.CharacterName.InputText);
        var trust = new GamePlayEvent.NPC.RoleRelationDataOption { Target_Role = { TargetNpcKey = "GhoulKing" } };
        // The relation data the option applies holds only Give, so the NPC's record must end up
        // with exactly that skill.
        trust.RelationData.TrustSkills.Add(ERoleTrustSkill.Give);
        trust.Run(BattleHelper.MapHero).Wait();
        Assert.Equal(new[] { ERoleTrustSkill.Give }, npc.CurrentRecordData.RelationState.RecordData.TrustSkills);
    }

    [Fact]
    public void A_role_dead_in_the_story_gives_itself_up_and_the_hub_comes_back_without_it()
    {
        // Going left from Room2 and entering leads to the hero's death and the death panel.
        Play(Enter + CreateRole + ChooseStory + Start + ToRoom2 + "key MoveLeft 90\nkey Enter Unit\n");
        Assert.True(PrefabSingleton<UIDeathPanel>.Instance.IsOpen);
        Assert.Contains("Story", Role.Fails);
        // The death panel's second button, confirmed, gives the role up and returns to the hub.
        Then("click UIDeathPanel Pool_Btn/Content/Element(Clone)#2/Button_Click\nclick UIMsgConfirmPanel LimitedButton_Y\nwait 2\n");
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
        // The role is gone from the hall library, so the Role lookup finds nothing.
        Assert.Null(Role);
    }

    [Fact]
    public void A_trait_s_option_limit_ends_when_the_last_such_trait_goes()
    {
        // Only the role is needed here, so no module is started.
        Play(Enter + CreateRole);
        var limit = new MOD.TraitEvent.EventSelectLimitOption { Limit = EventSelectLimitData.EEventSelectLimit.Option_One };
        var trait = new MOD_Dynamic_Trait { SourceKey = "限制" };
        // Active and UnActive take the same trait instance. The limit is removed once that trait,
        // the last one carrying it, goes.
        limit.Active(Role.BaseData, trait).Wait();
        Assert.NotNull(Role.BaseData.SystemAttribute.Limit.SelectLimit);
        limit.UnActive(Role.BaseData, trait).Wait();
        Assert.Null(Role.BaseData.SystemAttribute.Limit.SelectLimit);
    }

    [Fact]
    public void A_one_time_check_once_run_is_still_done_for_its_config_loaded_again()
    {
        Play(Enter + CreateRole + ChooseStory + Start);
        var node = BattleHelper.MapHero.Room.Nodes[0];
        var check = new GamePlayEvent.SkillContent();
        check.TrackData.CheckSkill = GamePlayEvent.EExploreSkill.Persuade;
        // The serialized round trip yields a separate instance of the same check, which never runs
        // itself.
        var loaded = ES3.Deserialize<GamePlayEvent.SkillContent>(ES3.Serialize(check)); // as a loaded save reads the module anew
        // The returned task is discarded because the check waits on the dice panel, which the next
        // commands drive.
        _ = check.Run(node);
        Then("click UIDicePanel Button_CheckContinue\nwait 2\n");
        // The copy reports the check as already done for this node after only the original ran.
        Assert.True(loaded.CheckEnter(node));
    }

    [Fact]
    public void The_tutorial_question_answered_yes_plays_the_tutorial_whose_quit_leads_on_to_the_prologue()
    {
        // Starts from the login panel rather than the hub. Answering yes to the tutorial question
        // enters the tutorial module.
        Play("click UILoginPanel LimitedButton_StartGame\nclick UIMsgConfirmPanel LimitedButton_Y\n");
        Assert.True(BattleHelper.CurModule.IsTutorial);
        Assert.True(PrefabSingleton<UITutorialRecordPanel>.Instance.IsOpen);
        // Leaving the tutorial's room leads on to the module choice panel.
        Then("key MoveRight 90\nkey Enter Unit\n");
        Assert.True(PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen);
    }
}
