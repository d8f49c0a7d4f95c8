/*
 * Holds the session helpers every test class shares and tests the hub itself. Play stops any
 * earlier session, deletes the Default save folder under the persistent data path and runs
 * Program.Run on the commands; Then feeds further lines to Commands.Run in the running session;
 * Stop destroys every engine root object and every Singleton instance. Each class calls Stop from
 * Dispose, so each test starts as a fresh process would. Enter, ToTitle and PosButton build the
 * command text the tests compose.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The hub (主神空间) from the title menu, through the player's typed commands. Each test starts the player as a new
// process would, without saves, and leaves nothing running behind it.
public class HubTests : IDisposable
{
    // A first run: the tutorial question answered 取消, the prologue chosen and skipped (确认).
    internal const string Enter = "click UILoginPanel LimitedButton_StartGame\nclick UIMsgConfirmPanel LimitedButton_N\n"
        + "click UIChooseModulePanel Button_ScreenDetermine\nclick UIChooseModulePanel LimitedButton_Enter\nclick UIMsgConfirmPanel LimitedButton_Y\n";
    /// <summary>
    /// Through the settings menu the second entry returns to the title screen, where
    /// LimitedButton_StartGame starts again.
    /// </summary>
    internal const string ToTitle = "click UISetAndTimeCtrlPanel Button_Setting\nclick UIGameSetPanel Trans_Menu/Content/Element(Clone)#2/LimitedButton_Click\n";

    /// <summary>
    /// The n-th hub position button, counted from 1 as the #n suffix is throughout these commands.
    /// </summary>
    internal static string PosButton(int n) => $"click UIHallPanel Pool_Pos/Content/Element(Clone)#{n}/Button_Click\n";

    /// <summary>Starts the program anew with these commands: no objects, singletons or saves of an earlier start.</summary>
    internal static void Play(string commands)
    {
        // Stopping first keeps objects of an earlier test from answering these commands.
        Stop();
        string saves = Path.Combine(Application.persistentDataPath, "Default");
        // Without a save the start asks the tutorial question, which Enter answers.
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        // Every session must end with exit code 0.
        Assert.Equal(0, Program.Run(new string[0], new StringReader(commands)));
    }

    /// <summary>More commands typed into the running session.</summary>
    internal static void Then(string commands)
    {
        // Empty entries are dropped, so the trailing newline each command string ends with yields
        // no empty command.
        foreach (var line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Commands.Run(line);
    }

    /// <summary>Ends the session as the process's end would: every object destroyed, every singleton gone.</summary>
    internal static void Stop()
    {
        // Roots is a non-public static method of EngineLoop, reached by reflection; each root is
        // destroyed at once rather than at a later frame.
        foreach (var root in (GameObject[])typeof(EngineLoop).GetMethod("Roots", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null))
            UnityEngine.Object.DestroyImmediate(root);
        // Only types whose direct base is Singleton of themselves are found; their DestroyInstance
        // is called, which empties the instance for the next start.
        foreach (var t in typeof(HallWorld).Assembly.GetTypes())
            if (t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(Singleton<>) && b.GetGenericArguments()[0] == t)
                b.GetMethod("DestroyInstance").Invoke(null, null);
    }

    public void Dispose() => Stop();

    [Fact]
    public void A_first_run_skips_the_prologue_into_the_hub_where_a_station_opens_and_closes()
    {
        // Enter lands in the hub room; station 3 opens the module chooser, and returning from it
        // shows the hub panel again.
        Play(Enter + PosButton(3) + "key Enter Unit\n");
        Assert.Equal("穷极之门", BattleHelper.MapHero.Room.Data.DataKey);
        Assert.True(PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen);
        Then("click UIChooseModulePanel Button_Return\n");
        Assert.False(PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
    }

    [Fact]
    public void Back_from_the_title_the_hub_comes_from_the_hall_save_without_the_tutorial_question()
    {
        string errors = "";
        // Collects only error-level log messages while the session runs.
        Application.LogCallback log = (message, stack, type) => errors += type == LogType.Error ? message + "\n" : "";
        Application.logMessageReceived += log;
        // The handler is removed in a finally so it never outlives this test.
        try { Play(Enter + PosButton(4) + ToTitle + "click UILoginPanel LimitedButton_StartGame\n"); }
        finally { Application.logMessageReceived -= log; }
        Assert.False(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
        // Back from the title, the hub is rebuilt from the hall save with no tutorial question and
        // the hero at this position.
        Assert.True(BattleHelper.MapHero.transform.position == new Vector3(4, -0.6f, 0));
        Assert.DoesNotContain("表演节点", errors);
    }

    [Fact]
    public void A_station_reached_on_foot_opens_its_panel_and_closing_it_returns_to_the_hub()
    {
        Play(Enter + "key MoveRight 240\nkey Enter Unit\n");
        Assert.True(PrefabSingleton<UIPartnerPanel>.Instance.IsOpen);
        Then("click UIPartnerPanel Button_Return\n");
        Assert.False(PrefabSingleton<UIPartnerPanel>.Instance.IsOpen);
        Assert.True(BattleHelper.MapHero.IsEnableControl);
        // Leaving the partner station hands control back with the hero where he stopped, checked
        // to one decimal place.
        Assert.Equal(8f, BattleHelper.MapHero.transform.position.x, 1);
    }

    [Fact]
    public void The_help_message_and_star_sky_stations_close_back_to_the_hub_and_the_star_sky_shows_its_backer()
    {
        Play(Enter + "key MoveLeft 90\nkey Enter Unit\n");
        Assert.True(PrefabSingleton<UIGameSetPanel>.Instance.IsOpen);
        // Both returns close the help panel; walking 810 right then opens a map event whose track
        // text is checked.
        Then("click UIGameSetPanel Button_Return\nclick UIGameSetPanel Button_Return\nkey MoveRight 810\nkey Enter Unit\n");
        Assert.False(PrefabSingleton<UIGameSetPanel>.Instance.IsOpen);
        Assert.Equal("愿穷极之门为你而开。", PrefabSingleton<UIMapEventPanel>.Instance.Text_TrackContent.text);
        // Choosing the first option closes the event panel and shows the hub panel.
        Then("click UIMapEventPanel Pool_Select/Content/Element(Clone)#1\n");
        Assert.False(PrefabSingleton<UIMapEventPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
        Then("key MoveLeft 60\nkey Enter Unit\n");
        // The star sky's first page lists exactly one name.
        Assert.Equal("调查员", Assert.Single(PrefabSingleton<UIStarSkyPanel>.Instance.NameTxts).text);
        Then("click UIPersonRoomPanel Button_Back\n");
        Assert.False(PrefabSingleton<UIStarSkyPanel>.Instance.IsOpen);
        Assert.True(BattleHelper.MapHero.IsEnableControl);
    }

    [Fact]
    public void The_help_station_lists_the_help_entries_and_one_opens_with_its_text()
    {
        Play(Enter + "key MoveLeft 90\nkey Enter Unit\nclick UIGameSetPanel Trans_HelpButton/Content/Element(Clone)#2/LimitedButton_Click\n");
        var help = PrefabSingleton<UIGameSetPanel>.Instance;
        Assert.Equal(new[] { "移动", "检定" }, help.HelpButtonElments.ConvertAll(e => e.Text_Name.text));
        Assert.Equal("检定", help.Text_HelpTitle.text);
        Assert.Equal("掷骰不高于技能值即为成功。", help.Text_Explain.text);
    }

    [Fact]
    public void A_chat_question_goes_to_the_chat_service_which_cannot_be_reached_and_an_empty_one_is_ignored()
    {
        // The mask dismisses the popup; sending with an empty input only opens the chat input and
        // shows no hint.
        Play(Enter + "key MoveLeft 150\nkey Enter Unit\nclick UIMsgConfirmPanel Button_Mask\nclick UIHallNpcDialogPanel Button_SendChat\n");
        var chat = PrefabSingleton<UIHallNpcDialogPanel>.Instance;
        Assert.True(chat.Trans_ChatInput.gameObject.activeSelf);
        Assert.False(PrefabSingleton<UIMsgHintPanel>.Instance.IsOpen);
        Then("type UIHallNpcDialogPanel InputField_Chat 你是谁\nclick UIHallNpcDialogPanel Button_SendChat\n");
        // A typed question reaches the chat service, and the failure to reach it is shown as a
        // hint.
        Assert.Equal("An error occurred: The chat service can't be reached.", PrefabSingleton<UIMsgHintPanel>.Instance.Text_Content.text);
        // Going back closes the chat input and gives the hero control again.
        Then("click UIPersonRoomPanel Button_Back\n");
        Assert.False(chat.IsChatInputOpen);
        Assert.True(BattleHelper.MapHero.IsEnableControl);
    }

    [Fact]
    public void The_star_sky_turns_to_its_second_page_and_back_and_a_search_jumps_to_the_page_of_the_name()
    {
        Play(Enter + "key MoveRight 660\nkey Enter Unit\nclick UIStarSkyPanel Button_Right\n");
        var sky = PrefabSingleton<UIStarSkyPanel>.Instance;
        Assert.Equal("2/2", sky.Text_PageShow.text);
        // The second of two pages holds exactly one name; searching that name from page 1 jumps
        // back to page 2.
        Assert.Equal("守夜人", Assert.Single(sky.NameTxts).text);
        Then("click UIStarSkyPanel Button_Left\n");
        Assert.Equal("1/2", sky.Text_PageShow.text);
        Then("click UIStarSkyPanel Button_Search\ntype UIInputNumPanel InputField_Num 守夜人\n");
        Assert.Equal("2/2", sky.Text_PageShow.text);
    }

    [Fact]
    public void The_creations_monument_lists_its_contest_whose_row_opens_and_closing_leads_back_to_the_hub()
    {
        // The fourth row opens its activity panel, and the list holds exactly one activity.
        Play(Enter + "key MoveLeft 180\nkey Enter Unit\nclick UIRTEPlayerModActivityListPanel Pool_Pool/Content/Element(Clone)#4/Button_Select\n");
        Assert.Single(PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.Datas);
        Assert.Equal("第一届众创模组大赛", PrefabSingleton<UIRTEPlayerModActivityPanel>.Instance.Text_Title.text);
        // Closing both panels also closes the room panel behind them, leaving the hub panel open.
        Then("click UIRTEPlayerModActivityPanel Button_Close\nclick UIRTEPlayerModActivityListPanel Button_Close\n");
        Assert.False(PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.IsOpen);
        Assert.False(PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen);
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
    }

    [Fact]
    public void The_chooser_filter_with_two_progress_states_keeps_the_modules_of_either()
    {
        // Starts without Enter, so the chooser stays open; the caller appends the state toggle's
        // number.
        const string State = "click UIChooseModulePanel Pool_State/Content/Element(Clone)#1/Pool_State/Content/Element(Clone)#";
        Play("click UILoginPanel LimitedButton_StartGame\nclick UIMsgConfirmPanel LimitedButton_N\n" + State + "1/LimitedToggle_Condition\n");
        var chooser = PrefabSingleton<UIChooseModulePanel>.Instance;
        // With the first progress state on, only Prologue remains; turning the second on as well
        // still keeps it, so the filter keeps modules of either state.
        Assert.Equal("Prologue", Assert.Single(chooser.ActiveModules).Key);
        Then(State + "2/LimitedToggle_Condition\n");
        Assert.Equal("Prologue", Assert.Single(chooser.ActiveModules).Key);
        Then("click UIChooseModulePanel Button_ScreenDetermine\nclick UIChooseModulePanel LimitedButton_Enter\nclick UIMsgConfirmPanel LimitedButton_Y\n");
        Assert.True(PrefabSingleton<UIHallPanel>.Instance.IsOpen);
    }

    [Fact]
    public void The_first_speed_up_confirmed_turns_speed_up_on_and_leaves_auto_play_off()
    {
        try
        {
            // The first speed-up asks for confirmation; Y turns speed-up on without turning
            // auto-play on.
            Play(Enter + "click UISetAndTimeCtrlPanel Button_SpeedUp\nclick UIMsgConfirmPanel LimitedButton_Y\n");
            Assert.True(GamePlayStateManager.Instance.IsPlotSpeedUp);
            Assert.False(GamePlayStateManager.Instance.IsPlotAutoPlay);
        }
        finally { PlayerPrefs.DeleteKey("关闭加速跳过功能提示"); Time.timeScale = 1; } // the prompt and the normal speed come back for the other tests
    }

    [Fact]
    public void A_popup_whose_answer_opens_another_popup_leaves_the_second_open_for_its_own_answer()
    {
        Play(Enter);
        // Both popups are built by hand; the second is queued on both the confirm and the cancel
        // of the first.
        LocalizationKeyData Key(string text) => new LocalizationKeyData { InputText = text };
        var second = new GamePlayEvent.ShowMsgInfoOption { LocalizationKey_ShowDes = Key("第二个"), LocalizationKey_ConfirmDes = Key("是"), LocalizationKey_CancelDes = Key("否") };
        var first = new GamePlayEvent.ShowMsgInfoOption { LocalizationKey_ShowDes = Key("第一个"), LocalizationKey_ConfirmDes = Key("是"), LocalizationKey_CancelDes = Key("否") };
        first.ConfigConfirmOpts.Add(second);
        first.ConfigCancelOpts.Add(second);
        // The task is discarded: the popups are answered by the commands that follow, not by
        // awaiting it.
        _ = first.Enter(BattleHelper.MapHero, true);
        // Answering the first popup with Y opens the second, which stays open until its own N
        // closes it.
        Then("click UIMsgConfirmPanel LimitedButton_Y\n");
        Assert.True(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
        Assert.Equal("第二个", PrefabSingleton<UIMsgConfirmPanel>.Instance.Text_Content.text);
        Then("click UIMsgConfirmPanel LimitedButton_N\n");
        Assert.False(PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen);
    }
}
