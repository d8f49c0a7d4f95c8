/*
 * Runs the whole program on typed commands for characters made in the hub, and captures what it
 * prints. Session starts a run, either fresh through HubTests.Play or, with firstRun false,
 * through Program.Run without deleting the saves, so the second start reads the hall save the
 * first one wrote. Then types more commands into the running session. Both redirect Console.Out to
 * a StringWriter for the duration, so tests can search the printed panel lines of the form path:
 * text "value" that show commands produce. Other tests skip the output and inspect panels and hall
 * data through their singletons directly.
 */
using System;
using System.IO;
using MOD;
using UnityEngine;
using Xunit;

// Characters from the hub, through the player's typed commands: creation, the roster, a partner, a unique item, the interlude.
public class CharacterTests : IDisposable
{
    /// <summary>
    /// Walks right to the creation station and enters it, waiting for the panel to come up.
    /// </summary>
    const string Create = "key MoveRight 120\nkey Enter Unit\nwait 2\n";
    /// <summary>
    /// Ends with a space: the caller appends the role name and the newline that submits it.
    /// </summary>
    const string Name = "click UICharGenPanel Button_Name\ntype UIInputNumPanel InputField_Num ";
    /// <summary>
    /// Picks the fourth title, then the first occupation under it.
    /// </summary>
    const string Career = "click UICharGenPanel Pool_Title/Content/Element(Clone)#4/Button_Click\nclick UICharGenPanel Pool_Occupation/Content/Element(Clone)/Button_Click\n";

    // A role selection card's menu, and the option picked from it (成为队长 or 加入队伍 are fifth).
    static string Menu(int card, int option) => $"click UIRoleSelectPanel Pool_Role_Library/Content/Element(Clone)#{card}/Button_Click\n"
        + $"click UISubMenuPanel Trans_ElementRoot/Element(Clone)#{option}\n";

    /// <summary>
    /// With firstRun false the session is stopped first but the save folder is kept, which is how
    /// the tests check what survives a restart.
    /// </summary>
    static string Session(string commands, bool firstRun = true)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            // HubTests.Play deletes the saves and asserts the exit code itself.
            if (firstRun) HubTests.Play(commands);
            else { HubTests.Stop(); Assert.Equal(0, Program.Run(new string[0], new StringReader(commands))); }
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Returns only what these commands printed, not the whole session's output.
    /// </summary>
    static string Then(string commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { HubTests.Then(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public void Dispose() => HubTests.Stop();

    [Fact]
    public void Two_characters_made_in_the_hub_are_listed_then_a_partner_an_item_and_a_vacation_change_them_the_partner_joins_a_role_and_the_hall_save_keeps_them()
    {
        // The first confirm is made without a name so the unnamed-role hint is shown; then one
        // role is named and given a career, a second is made from template #2, the partner
        // station, the unique item station and the interlude station are visited in turn.
        string first = Session(HubTests.Enter + Create + "click UICharGenPanel Button_Confirm\nshow UIMsgHintPanel\n" + Name + "林克\n" + Career
            + "click UICharGenPanel Button_Confirm\nclick UILibraryPanel Pool_Role/Content/Element(Clone)#1/Button_Click\nwait 2\n"
            + "click UICharGenPanel Pool_Template/Content/Element(Clone)#2/Button_Click\n" + Name + "艾达\nclick UICharGenPanel Button_Confirm\n"
            + "show UILibraryPanel\nclick UILibraryPanel Pool_Role/Content/Element(Clone)#3/Button_Click\nclick UISubMenuPanel Trans_ElementRoot/Element(Clone)#1\n"
            + "show UICharacterBaseInfoPanel Pool_BaseAttr\nclick UINewCharacterInfoPanel Button_Close\nclick UILibraryPanel Button_Return\n"
            + "key MoveRight 480\nkey Enter Unit\n" + HubTests.PosButton(6) + "key Enter Unit\nshow UIPartnerPanel\nclick UIPartnerPanel Button_Return\n"
            + "key MoveRight 180\nkey Enter Unit\nwait 2\nclick UIMythicalItemPanel Pool_Select/Content/Element(Clone)/Button_LeftArrow\nwait 2\n"
            + "show UIMythicalItemPanel Pool_Select\nclick UIMythicalItemPanel Button_Close\nclick UIPersonRoomPanel Button_Back\n"
            + HubTests.PosButton(5) + "key Enter Unit\nclick UIInterludePanel Pool_FirstMenu/Content/Element(Clone)#1/Button_Click\nshow UIMsgHintPanel\n"
            + "click UIInterludePanel Pool_InterludeRoleElement/Content/Element(Clone)#3/Button_Click\nclick UIInterludePanel Pool_FirstMenu/Content/Element(Clone)#1/Button_Click\n");
        // The vacations are listed in the order their files are found: 海边度假 is picked by its card.
        int vacation = PrefabSingleton<UIInterludePanel>.Instance.ChooseAddElements.FindIndex(e => e.vacatData.VacatId == 1) + 1;
        // After the vacation tip, both exits return to the hub; station 3 opens the module
        // chooser, where cards 1 and 3 each get the fifth menu option before the selected roles
        // are shown and the game returns to the title.
        first += Then($"click UIInterludePanel Pool_ChooseAdd/Content/Element(Clone)#{vacation}/Button_Click\nclick UIInterludePanel Button_WaitAndTurnTouch\n"
            + "click UIInterludeTipPanel Button_TipsCountiue\nshow UIInterludePanel Pool_ExtraAttrElement\nclick UIInterludePanel Button_ExitBtn\n"
            + "click UIInterludePanel Button_ExitBtn\n" + HubTests.PosButton(3) + "key Enter Unit\nclick UIChooseModulePanel Button_Right\n"
            + "click UIChooseModulePanel Button_ScreenDetermine\nclick UIChooseModulePanel LimitedButton_Enter\n" + Menu(1, 5) + Menu(3, 5)
            + "show UIRoleSelectPanel Pool_Role_Selected\nclick UIRoleSelectPanel Button_Close\n" + HubTests.ToTitle);

        // A role without a name cannot be confirmed and shows this hint.
        Assert.Contains("Text_Content: text \"未设置人物名称\"", first);
        Assert.Contains("#2/Text_RoleName: text \"林克\"", first);
        Assert.Contains("#3/Text_RoleName: text \"艾达\"", first);
        Assert.Contains("#3/Text_BaseAttr_AttrNum: text \"<color=#FFFFFF>60 </color>", first);
        Assert.Contains("Element(Clone)/Text_RoleName: text \"伊莱\"", first);
        Assert.Contains("Content/Element(Clone)/Text_Name: text \"银钥匙\"", first);
        Assert.Contains("Text_Content: text \"幕间完成模组提示\"", first);
        Assert.Contains("#2/Text_CurValue: text \"60\"", first);
        // Searching only from the last role-selection show keeps the partner's name printed
        // earlier by the partner panel from satisfying this match.
        Assert.Contains("Content/Element(Clone)#2/Text_RoleName: text \"伊莱\"", first.Substring(first.LastIndexOf("show UIRoleSelectPanel")));
        Assert.DoesNotContain("Exception:", first);

        // The second run starts from the title over the saves of the first: station 4, a short
        // walk and entering show the library in creation order.
        string second = Session("click UILoginPanel LimitedButton_StartGame\n" + HubTests.PosButton(4) + "key MoveRight 60\nkey Enter Unit\nshow UIRoleSelectPanel Pool_Role_Library\n"
            , firstRun: false);
        Assert.Contains("#1/Text_RoleName: text \"林克\"", second);
        Assert.Contains("#2/Text_RoleName: text \"艾达\"", second);
        Assert.Contains("#3/Text_RoleName: text \"伊莱\"", second);
        var roles = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles;
        // The second library role still holds unique item 1 in its first slot, set by the left
        // arrow in the first run.
        Assert.Equal(1, roles[1].BaseData.GetMythicalItem(EMythicalItemPriceGrade.First).MythicalId);
    }

    [Fact]
    public void The_one_time_reset_of_unique_item_ids_on_a_start_resets_every_library_role_s_slots()
    {
        // Two named roles with careers, so the reset has more than one role to cover.
        Session(HubTests.Enter + Create + Name + "林克\n" + Career + "click UICharGenPanel Button_Confirm\n"
            + "click UILibraryPanel Pool_Role/Content/Element(Clone)#1/Button_Click\nwait 2\n" + Name + "艾达\n" + Career + "click UICharGenPanel Button_Confirm\n");
        // A device whose hall save holds ids from before the reset, and no reset done yet.
        Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles.ForEach(r => r.BaseData.GetMythicalItem(EMythicalItemPriceGrade.First).MythicalId = 1);
        Singleton<SaveManager>.Instance.SaveHallData();
        // Without this key the next start treats the one-time reset as not yet done.
        PlayerPrefs.DeleteKey("RESET_LIBROLE_MYTHICALDATA");

        Session("click UILoginPanel LimitedButton_StartGame\n", firstRun: false);
        var roles = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles;
        // Both roles come back from the hall save, and each one's first slot is back to 0.
        Assert.Equal(2, roles.Count);
        Assert.All(roles, r => Assert.Equal(0, r.BaseData.GetMythicalItem(EMythicalItemPriceGrade.First).MythicalId));
    }

    [Fact]
    public void A_role_back_from_the_story_plays_the_interlude_story_to_its_end_and_the_next_start_keeps_it_and_refuses_it_again()
    {
        const string Entrust = "click UIInterludePanel Pool_FirstMenu/Content/Element(Clone)#4/Button_Click\n";
        // A role finishes the story, then takes the fourth interlude entry, the entrusted episode,
        // talks it through to the end and leaves the station.
        string first = Session(HubTests.Enter + StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + StoryTests.ToRoom2 + StoryTests.Finish
            + HubTests.PosButton(5) + "key Enter Unit\n" + Entrust + "click UIInterludePanel Button_LeftBtn\nshow UIInterludePanel\n"
            + "click UIInterludePanel Button_CenterBtn\nclick UIInterludePanel Image_EndTalkBtn\nwait 1\nclick UIInterludePanel Button_ExitBtn\n");
        Assert.False(PrefabSingleton<UIInterludePanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
        Assert.Contains("Pool_DialogTxt/Content/Element(Clone): text \"这件事，我接了。\"", first);
        Assert.Contains("Text_Center: text \"结案\"", first);
        Assert.DoesNotContain("Exception:", first);
        var role = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[0];
        // Completion is recorded under the key Interlude| followed by the role's key, and the
        // second start relies on that record.
        Assert.Contains("Interlude|" + role.Key, InterludeControl.InterludeCompleteRoleKey);
        Then(HubTests.ToTitle);

        // After a restart the role's extra attribute shows 55, and choosing the same episode again
        // brings up the repeat-entry hint instead.
        string second = Session("click UILoginPanel LimitedButton_StartGame\n" + HubTests.PosButton(5) + "key Enter Unit\nshow UIInterludePanel Pool_ExtraAttrElement\n"
            + Entrust + "show UIMsgHintPanel\n", firstRun: false);
        Assert.Contains("#2/Text_CurValue: text \"55\"", second);
        Assert.Contains("Text_Content: text \"幕间角色重复进入限制\"", second);
    }

    [Fact]
    public void Scrapping_the_interlude_of_a_role_with_none_in_progress_keeps_the_episode_another_role_left_in_progress()
    {
        const string Entrust = "click UIInterludePanel Pool_FirstMenu/Content/Element(Clone)#4/Button_Click\n";
        const string Template = "click UICharGenPanel Pool_Template/Content/Element(Clone)#2/Button_Click\n";
        const string Story = "key Enter Unit\nclick UIChooseModulePanel Button_Right\nclick UIChooseModulePanel Button_ScreenDetermine\nclick UIChooseModulePanel LimitedButton_Enter\n";
        // This local constant only holds command text; Session still calls the helper by its full
        // name HubTests.Play.
        const string Play = "click UIRoleSelectPanel Button_EnterMod\n" + StoryTests.Start + StoryTests.ToRoom2 + StoryTests.Finish;
        // Both roles are made from template #2 and each plays the story through the chooser's
        // fifth option; the first starts the entrusted episode and leaves it in progress, then the
        // second role is selected and its interlude cancelled.
        string output = Session(HubTests.Enter + Create + Template + Name + "林\nclick UICharGenPanel Button_Confirm\n" + Template + Name + "艾达\nclick UICharGenPanel Button_Confirm\n"
            + "click UILibraryPanel Button_Return\nkey MoveLeft 60\n" + Story + Menu(1, 5) + Play + HubTests.PosButton(3) + Story + Menu(2, 5) + Play
            + HubTests.PosButton(5) + "key Enter Unit\n" + Entrust + "click UIInterludePanel Button_LeftBtn\nclick UIInterludePanel Button_ExitBtn\n"
            + "click UIInterludePanel Pool_InterludeRoleElement/Content/Element(Clone)#2/Button_Click\n" + Entrust + "click UIInterludePanel Button_CancelBtn\n");
        Assert.DoesNotContain("Exception:", output);
        var lin = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[0];
        // The cancel for the second role must not remove the first role's in-progress interlude
        // save.
        Assert.Contains(MODHelper.GetInterludeSaveData(), d => d.RoleKey == lin.Key);
    }

    [Fact]
    public void A_hub_without_a_role_is_not_offered_the_interlude_station_and_goes_on()
    {
        // With no role made, entering station 5 opens no interlude panel.
        Session(HubTests.Enter + HubTests.PosButton(5) + "key Enter Unit\n");
        Assert.False(PrefabSingleton<UIInterludePanel>.Instance.IsOpen);
        // The hub still answers: station 3 opens the module chooser.
        Then(HubTests.PosButton(3) + "key Enter Unit\n");
        Assert.True(PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen);
    }

    [Fact]
    public void A_career_upgrade_opened_by_the_hub_s_unique_item_is_asked_for_on_entering_chosen_where_its_rule_allows_and_kept()
    {
        // Opens the special-skill slots; the caller appends the slot number and the select button.
        const string Slot = "click UICharacterCareerInfoPanel Button_SpecialSkill\nclick UICharacterCareerInfoPanel Pool_SelectElement/Content/Element(Clone)#";
        // The role visits the station at 480 to the right, returns to the title, restarts and
        // enters the story from station 4; the two Y answers lead to the unchosen-upgrade prompt.
        Session(HubTests.Enter + StoryTests.CreateRole + "key MoveRight 480\nkey Enter Unit\n" + HubTests.ToTitle + "click UILoginPanel LimitedButton_StartGame\n"
            + HubTests.PosButton(4) + StoryTests.ChooseStory + "click UIMsgConfirmPanel LimitedButton_Y\nclick UIMsgConfirmPanel LimitedButton_Y\n");
        Assert.Equal("未选择职业强化提示", PrefabSingleton<UIMsgConfirmPanel>.Instance.Text_Content.text);
        var record = Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[0].BaseData.CareerUnlockRecord;
        // The battle skill upgrade is unlocked but the career item upgrade is not.
        Assert.True(record.BattleSkillUnlockRecord.IsUnlock);
        Assert.False(record.CareerItemUnlockRecord.IsUnlock);
        // Answering N opens the career panel; selecting the second slot shows 1/2 but leaves the
        // unlock index at 0.
        string panel = Then("click UIMsgConfirmPanel LimitedButton_N\n" + Slot + "2/Button_Select\nclick UICharacterCareerInfoPanel Button_PopupConfirm\nshow UICharacterCareerInfoPanel\n");
        Assert.Contains("#2/Text_UnlockCount: text \"1/2\"", panel);
        Assert.Equal(0, record.BattleSkillUnlockRecord.UnlockIndex);
        // Selecting the first slot sets the unlock index to 1, and the next start reads it back
        // from the hall save.
        Then(Slot + "1/Button_Select\nclick UICharacterCareerInfoPanel Button_PopupConfirm\nclick UINewCharacterInfoPanel Button_Close\nclick UIRoleSelectPanel Button_Close\n" + HubTests.ToTitle);
        Assert.Equal(1, record.BattleSkillUnlockRecord.UnlockIndex);

        Session("click UILoginPanel LimitedButton_StartGame\n", firstRun: false);
        Assert.Equal(1, Singleton<HallWorld>.Instance.HallData.HallLibrary.LibraryRoles[0].BaseData.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex);
    }

    [Fact]
    public void Creation_charges_attribute_points_only_as_far_as_they_go_and_is_refused_unnamed_or_with_skill_points_left()
    {
        Session(HubTests.Enter + Create);
        var panel = PrefabSingleton<UICharGenPanel>.Instance;
        int left = panel.AttrPoint;
        // Asking for 30 points more than are left charges only what is left and returns that
        // amount, leaving 0.
        Assert.Equal(left, panel.SetAttr(left + 30));
        Assert.Equal(0, panel.AttrPoint);
        // A negative request is a refund: -10 comes back in full and the pool rises to 10.
        Assert.Equal(-10, panel.SetAttr(-10));
        Assert.Equal(10, panel.AttrPoint);

        // Completion needs a name and a career; any skill points still unspent make it fail again.
        Assert.False(panel.CompleteCheck());
        panel.SetRoleName("林克");
        panel.OnOccupationClick(Singleton<ResManager>.Instance.CareerFactory.Find(1));
        Assert.True(panel.CompleteCheck());
        panel.SkillPoint = 10;
        Assert.False(panel.CompleteCheck());
    }

    [Fact]
    public void The_name_given_before_the_career_is_still_shown_after_the_career_is_picked()
    {
        Session(HubTests.Enter + Create + Name + "林克\n" + Career);
        var panel = PrefabSingleton<UICharGenPanel>.Instance;
        // Both the stored name and the shown text keep the name typed before the career was
        // picked.
        Assert.Equal("林克", panel.RoleName);
        Assert.Equal("林克", panel.Text_RoleName.text);
    }

    [Fact]
    public void An_interlude_cost_is_paid_from_the_role_s_time_and_refused_when_the_time_falls_short()
    {
        Session(HubTests.Enter);
        var partner = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners[0].BaseData;
        var interlude = PrefabSingleton<UIInterludePanel>.Instance;
        // Sets the partner's interlude time to 8 before the costs are tried.
        partner.SetInterludeTimePoint(8, true);
        // The return value is the shortfall: a cost of 10 against 8 gives 2, a cost of 5 gives 0.
        Assert.Equal(2, interlude.CheckRoleCanCustom(new InterludeExtraData { InterludeTime = 10 }, partner));
        Assert.Equal(0, interlude.CheckRoleCanCustom(new InterludeExtraData { InterludeTime = 5 }, partner));
        // Paying 5 from 8 leaves 3; a further -5 does not take the time below 0.
        interlude.ProjectCustomFunc(new InterludeExtraData { InterludeTime = 5 }, partner);
        Assert.Equal(3, partner.InterludeTimePoint);
        partner.SetInterludeTimePoint(-5);
        Assert.Equal(0, partner.InterludeTimePoint);
    }
}
