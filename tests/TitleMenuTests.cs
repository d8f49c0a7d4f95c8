/*
 * Drives the title menu and the settings panel. One test starts the program twice as a separate
 * dotnet process on a fresh data folder, so the second start reads back the settings the first one
 * changed. The other tests run Program.Run in this process and capture console output or call
 * panel members directly. Rows is the path prefix of the settings rows, and VideoPage is the
 * command pair that opens the settings panel from the login panel and picks its second menu entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleMenuTests
{
    /// <summary>
    /// A row number follows the '#', so "{Rows}1" is the first row.
    /// </summary>
    const string Rows = "UIGameSetPanel Trans_Info/Trans_SetContent/Content/Element(Clone)#";
    const string VideoPage = "click UILoginPanel LimitedButton_Set\nclick UIGameSetPanel Trans_Menu/Content/Element(Clone)#2/LimitedButton_Click\n";

    // The player as its own process, on its own data folder: each call is a start of the program.
    static string Player(string dataFolder, string commands)
    {
        // Runs this test assembly's program under dotnet with standard input and output
        // redirected.
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        // The child process is given the data folder, so two calls with the same folder share
        // saved settings.
        start.Environment["GAME_DATA_DIR"] = dataFolder;
        using var player = Process.Start(start);
        player.StandardInput.Write(commands);
        // Closing input ends the command list.
        player.StandardInput.Close();
        // The output is read to its end before WaitForExit, which avoids blocking when the child
        // fills the output pipe.
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        Assert.Equal(0, player.ExitCode);
        return output;
    }

    [Fact]
    public void Settings_changed_in_the_menu_are_read_back_by_the_next_start()
    {
        // A new folder for each run means the first start begins with no saved settings.
        string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
        // The first start moves row 1 right and row 5 left and sets row 2's slider to 40. It then
        // returns twice and quits. The second start shows the panel, and its output must hold
        // English, 40 and Off.
        Player(data, VideoPage + $"click {Rows}1/OptionSwitch_Set/Button_Right\nclick {Rows}5/OptionSwitch_Set/Button_Left\n"
            + $"pick {Rows}2/Trans_Slider/Slider_Set 40\nclick UIGameSetPanel Button_Return\nclick UIGameSetPanel Button_Return\nclick UILoginPanel LimitedButton_Quit\n");
        string shown = Player(data, VideoPage + "show UIGameSetPanel\n");
        Assert.Contains("#1/OptionSwitch_Set/Text_Display: text \"English\"", shown);
        Assert.Contains("#2/Trans_Slider/Slider_Set: slider 40", shown);
        Assert.Contains("#5/OptionSwitch_Set/Text_Display: text \"Off\"", shown);
    }

    [Fact]
    public void The_title_menu_opens_notices_credits_and_links_and_quit_ends_the_player()
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Console output goes to a StringWriter, and the finally block restores the console even
        // if Run throws.
        Console.SetOut(output);
        try
        {
            Assert.Equal(0, Program.Run(new string[0], new StringReader("click UILoginPanel LimitedButton_Notice\nclick UIBulletinBoardPanel Button_Close\n"
                + "click UILoginPanel LimitedButton_Dev\nclick UIDevListPanel Button_Return\nclick UILoginPanel LimitedButton_QQ\nclick UILoginPanel LimitedButton_Discord\n"
                + "click UILoginPanel LimitedButton_Bug\nclick UILoginPanel LimitedButton_Quit\npanels\n")));
        }
        finally { Console.SetOut(console); }
        string[] lines = output.ToString().Split('\n');
        // PanelsAfter skips to the echoed click line and takes the first later line starting with
        // "panels: ".
        string PanelsAfter(string click) => lines.SkipWhile(l => l != "> click UILoginPanel " + click).First(l => l.StartsWith("panels: "));
        Assert.Contains("UIBulletinBoardPanel", PanelsAfter("LimitedButton_Notice"));
        Assert.Contains("UIDevListPanel", PanelsAfter("LimitedButton_Dev"));
        // Exactly three lines equal this text, one for each of the three link buttons clicked.
        Assert.Equal(3, lines.Count(l => l == "Application.OpenURL: "));
        // The Quit click is the last echoed command, so the panels command after it is never
        // echoed.
        Assert.Equal("> click UILoginPanel LimitedButton_Quit", lines.Last(l => l.StartsWith("> ")));
        Assert.True(PrefabSingleton<UILoginPanel>.Instance.IsOpen);
    }

    // After the start, the settings panel on its video page, opened by the player's commands, in that language.
    static UIGameSetPanel VideoPageIn(string language)
    {
        // Stops any earlier run and starts the program with no input. It sets the language and
        // then runs the VideoPage commands one at a time in this process.
        HubTests.Stop();
        Assert.Equal(0, Program.Run(new string[0], TextReader.Null));
        Singleton<LocalizationHandler>.Instance.ChangeLanguege(language);
        foreach (var line in VideoPage.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Commands.Run(line);
        return PrefabSingleton<UIGameSetPanel>.Instance;
    }

    static void Leave()
    {
        // These are the same two Return clicks the first test makes before it clicks Quit on the
        // login panel.
        Commands.Run("click UIGameSetPanel Button_Return");
        Commands.Run("click UIGameSetPanel Button_Return");
    }

    [Fact]
    public void A_slider_arrow_steps_once_a_press_and_repeats_when_held_within_its_bounds_and_every_speed_set_is_shown_back()
    {
        var panel = VideoPageIn("Chinese");
        float before = panel.TextSpeed;
        var speed = panel.SetButtonElements[1];
        speed.Slider_Set.value = 100;
        // The slider starts at its maximum of 100, so an add press leaves it at 100. OnButtonUp
        // then ends that press.
        speed.OnSliderAddValue();
        speed.OnButtonUp();
        Assert.Equal(100, speed.Slider_Set.value);
        speed.OnSliderReduceValue();
        // In one hold, the first reduce steps and the second does not step again at once, so 100
        // becomes 99.
        speed.OnSliderReduceValue();
        Assert.Equal(99, speed.Slider_Set.value);
        // Slider value 99 sets TextSpeed to 0.01, within 4 decimals.
        Assert.Equal(0.01f, panel.TextSpeed, 4);
        for (int i = 0; i < 40; i++) speed.OnSliderReduceValue();
        // Forty more calls in the same hold must step more than once, but the bounds allow any
        // repeat rate that stays at 80 or above.
        Assert.InRange(speed.Slider_Set.value, 80, 98);
        speed.OnButtonUp();
        for (int i = 0; i <= 100; i++)
        {
            // Each value from 0 to 100 set through SetTextSpeed and refreshed must come back as
            // the same slider value.
            panel.SetTextSpeed(i);
            panel.FreshSetButton(UIGameSetPanel.EGameSetType.Video);
            Assert.Equal(i, panel.SetButtonElements[1].Slider_Set.value);
        }
        // TextSpeed is put back and the panel is left so that the next test starts from the same
        // settings.
        panel.TextSpeed = before;
        Leave();
    }

    [Fact]
    public void The_language_switch_goes_through_the_handler_and_relabels_the_rows_and_the_reset_name_falls_back_to_Chinese()
    {
        // The language is given as "中文", and the handler then reports Chinese with code zh.
        var panel = VideoPageIn("中文");
        var localization = Singleton<LocalizationHandler>.Instance;
        Assert.Equal(("Chinese", "zh"), (localization.CurrentLanguage, localization.CurrentLanguageCode));
        Commands.Run($"click {Rows}1/OptionSwitch_Set/Button_Right");
        // Switching right sets English, code en, and stores "English" under ELanguageType in
        // PlayerPrefs. The first row is relabeled.
        Assert.Equal(("English", "en", "English"), (localization.CurrentLanguage, localization.CurrentLanguageCode, PlayerPrefs.GetString("ELanguageType")));
        Assert.Equal("Language", panel.SetButtonElements[0].Text_Name.text);
        // A second right click returns to Chinese and its row label.
        Commands.Run($"click {Rows}1/OptionSwitch_Set/Button_Right");
        Assert.Equal("Chinese", localization.CurrentLanguage);
        Assert.Equal("多语言设置", panel.SetButtonElements[0].Text_Name.text);
        Leave();
    }
}
