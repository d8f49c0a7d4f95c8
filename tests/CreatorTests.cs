/*
 * End-to-end tests of the game's creator: each Session starts the program on typed commands and
 * returns what it printed, and the asserts check that output, the panels left open and the files
 * under the folder named by GAME_DATA_DIR. Most tests first call MakeTheModule, which builds
 * FogHarbor through the creator's own UI and leaves it on disk for later tests and runs. Tests
 * share the module's files, the selected module key in PlayerPrefs, the parser config singleton
 * and the language, so the module-key and language tests restore what they change. The last three
 * tests call the workbook, parser and room-saving code directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GamePlayEvent;
using NPOI.XSSF.UserModel;
using Xunit;

public class CreatorTests
{
    /// <summary>
    /// Object paths: the first word names what the rest is looked up in, as the "no active object …
    /// in UILoginPanel" message shows; Stage, StageRoom and BuildTexts extend Module, and Options
    /// and Script extend Trigger, so changing a base path moves every path built on it.
    /// </summary>
    const string Module = "ConfigEditor m_objectEditorParent#2/MyCustomTypeEditor";
    const string Stage = Module + "/Panel/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)/Panel";
    const string StageRoom = Stage + "/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)/Panel/CustomStringEditor(Clone)";
    const string Room = "RuntimeEditor Inspector/MOD_Data_Room";
    const string Trigger = "RuntimeEditor Inspector/MOD_Data_Node/EditorsPanel/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)";
    const string Options = Trigger + "/Panel/CustomListEditor(Clone)#1";
    const string Script = Options + "/Panel/MyCustomTypeEditor(Clone)";
    const string BuildTexts = Module + "/Panel/MyCustomTypeEditor(Clone)";
    const string Continue = "UIAvgPanel Pool_AvgTextContent/Content/Element(Clone)/Button_ContinueClick";

    /// <summary>A start of the program on these commands, and what it printed.</summary>
    internal static string Session(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // Commands go in one per line; the run must exit with 0, and the console is put back in
        // finally so a failing run does not leave later output captured.
        try { Assert.Equal(0, Program.Run(new string[0], new StringReader(string.Join("\n", lines)))); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// If GAME_DATA_DIR is unset the variable reads as null, which concatenation treats as empty,
    /// so the path starts at /Project_Depersonal.
    /// </summary>
    static readonly string Config = Environment.GetEnvironmentVariable("GAME_DATA_DIR") + "/Project_Depersonal/Assets/Resources/Config";

    // The creator's first run (unless an earlier test made it): a project, the module FogHarbor with the explore room Pier, whose
    // node runs a text script, Pier the born room of its stage, and the item RustyKey; then back to the title menu.
    static void MakeTheModule()
    {
        // The form file marks the module as built: once it exists every call returns at once, so
        // the module is made at most once per data folder and files left by an earlier run are
        // reused as they are.
        if (File.Exists(Config + "/GameModules/FogHarbor/ModuleForm.txt")) return;
        // As on a fresh start: the parser config from its data (other tests set their own), and no room open (an earlier
        // test's title menu leaves its scene's room; the creator saves a room only when it is the one open).
        TextParserConfig._instance = null;
        foreach (var open in UnityEngine.Object.FindObjectsOfType<MOD_Data_Room>()) UnityEngine.Object.DestroyImmediate(open.gameObject);
        string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        // Each click reaches a control opened or created by an earlier one (an Expander, a
        // dropdown, an AddEleBtn, a new room or node), so inserting, removing or reordering a step
        // can leave the later paths pointing at controls that are not open.
        Session("click UILoginPanel LimitedButton_RTE", "browse " + data, "click ProjectSettingEditor Button_Create",
            "click RuntimeEditor MenuFile/Create/CreateModule", $"click {Module}/BtnPool/Content/Element(Clone)#4",
            $"type {Module}/Panel/CustomStringEditor(Clone)/m_input FogHarbor", $"click {Module}/CustomCreatPanel/Button_CustomBtn(Clone)",
            "click ConfigEditor Button_Close", "click RuntimeEditor MenuFile/Create/ExploreRoom", "click RuntimeEditor Hierarchy/TreeView/Room_Explore",
            $"click {Room}/EditorsPanel/MyCustomTypeEditor(Clone)/BtnPool/Content/Element(Clone)#3",
            $"type {Room}/EditorsPanel/MyCustomTypeEditor(Clone)/Panel/CustomStringEditor(Clone)#1/m_input Pier",
            "rclick RuntimeEditor Hierarchy/TreeView/Room_Explore/DesignRoot/Common", "click RuntimeEditor ContextMenu/房间节点/创建交互节点",
            "click RuntimeEditor Inspector/MOD_Data_Node/BtnPool/Content/Element(Clone)#2",
            "click RuntimeEditor Inspector/MOD_Data_Node/EditorsPanel/CustomListEditor(Clone)/AddEleBtn", $"click {Trigger}/Expander",
            $"pick {Trigger}/Panel/CustomEnumEditor(Clone)#2/m_input 1", $"click {Options}/AddEleBtn", $"click {Options}/DropdownCtrl/m_dropDown", $"click {Options}/DropdownCtrl/文本解析",
            $"click {Script}/Expander", $"click {Script}/BtnPool/Content/Element(Clone)#2",
            $"type {Script}/Panel/CustomStringEditor(Clone)/TextAreaInputField 旁白：\\n雾很大。\\n->选项\\n选项：上船\\n旁白：\\n你上了船。\\n-<选项",
            $"click {Script}/CustomCreatPanel/Button_CustomBtn(Clone)",
            "click RuntimeEditor Hierarchy/TreeView/Room_Explore", $"click {Room}/CustomGroupPool/Content/Element(Clone)/Button_CustomBtn(Clone)#2",
            "click RuntimeEditor Hierarchy/Button_Module", $"click {Module}/BtnPool/Content/Element(Clone)#3",
            $"click {Module}/Panel/CustomListEditor(Clone)/AddEleBtn", $"click {Module}/Panel/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)/Expander",
            $"click {Stage}/CustomListEditor(Clone)/AddEleBtn", $"click {Stage}/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)/Expander",
            $"click {StageRoom}#2/DropdownCtrl/m_dropDown", $"click {StageRoom}#2/DropdownCtrl/FogHarbor",
            $"click {StageRoom}#1/DropdownCtrl/m_dropDown", $"click {StageRoom}#1/DropdownCtrl/Pier", $"click {Stage}/CustomListEditor(Clone)/Panel/MyCustomTypeEditor(Clone)/Panel/CustomBoolEditor(Clone)/m_input",
            $"click {Module}/CustomCreatPanel/Button_CustomBtn(Clone)", "click ConfigEditor Button_Close",
            "click RuntimeEditor Button_VisualEditor", "click VisualEditor Pool_TableName/Content/Element(Clone)#2/Button_TableName",
            "click VisualEditor Button_CreateConfig", $"click {Module}/BtnPool/Content/Element(Clone)#4",
            $"type {Module}/Panel/CustomStringEditor(Clone)/m_input RustyKey", $"click {Module}/CustomCreatPanel/Button_CustomBtn(Clone)#4",
            "click ConfigEditor Button_Close", "click VisualEditor Button_Close", "click RuntimeEditor MenuFile/ExitEditor");
        // Exiting the editor must leave the title menu open, which every later session's first
        // click needs.
        Assert.Contains(Commands.OpenPanels(), p => p is UILoginPanel);
    }

    [Fact]
    public void A_module_made_in_the_creator_is_there_when_the_creator_opens_again()
    {
        MakeTheModule();
        // Module entry 2 is the one whose room list shows Pier, as the first assertion checks; the
        // rest reopens the node's script and the visual editor's second table so that what was
        // saved gets printed.
        string output = Session("click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2",
            "pick RuntimeEditor Hierarchy/RoomDropdown 1", "show RuntimeEditor Hierarchy",
            "click RuntimeEditor Hierarchy/TreeView/Pier/DesignRoot/Common/Node_NewNode", "click RuntimeEditor Inspector/MOD_Data_Node/BtnPool/Content/Element(Clone)#2",
            $"click {Trigger}/Expander", $"click {Script}/Expander", $"click {Script}/BtnPool/Content/Element(Clone)#2", $"click {Script}/Panel/CustomListEditor(Clone)/Expander", $"show {Script}/Panel",
            "click RuntimeEditor Button_VisualEditor", "click VisualEditor Pool_TableName/Content/Element(Clone)#2/Button_TableName",
            "show VisualEditor Trans_TableContent");
        // Entry 0 of the room list is the no-room choice and entry 1 is Pier.
        Assert.Contains("RoomDropdown: dropdown 1 of [无房间选择, Pier]", output);
        // Opening the creator and showing a room must not start play.
        Assert.DoesNotContain(Commands.OpenPanels(), p => p is UIAvgPanel);
        // These three read back the script typed into the node, a label in the script's panel, and
        // RustyKey, all loaded from the saved files.
        Assert.Contains("TextAreaInputField: input \"旁白：\\n雾很大。\\n->选项", output);
        Assert.Contains("Label: text \"显示交互选项\"", output);
        Assert.Contains("InputField_Content: input \"RustyKey\"", output);

        // Test-play: with no module set the run is refused; the module's born room runs its node's script.
        output = Session("click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2", "pick RuntimeEditor Hierarchy/ModuleDropdown 0", "click RuntimeEditor Toggle_Play", "click RuntimeEditor Toggle_Play",
            "pick RuntimeEditor Hierarchy/ModuleDropdown 2", "click RuntimeEditor Toggle_Play", "show UIAvgPanel Pool_AvgTextContent",
            $"click {Continue}", "click UIAvgPanel Pool_RoomOptionElement/Content/Element(Clone)/Button_Click", $"click {Continue}",
            "click RuntimeEditor Toggle_Play");
        // In the session above, picking entry 0 clears the module so Toggle_Play prints this
        // refusal; with entry 2 picked again play opens the narration, the continue, option and
        // continue clicks walk into the branch, and the last Toggle_Play stops play.
        Assert.Contains("未设置启动测试的模组标识", output);
        Assert.Contains("Text_ContentStr: text \"雾很大。\"", output);
        // The chosen option's narration must reach the printed output.
        Assert.Contains("你上了船。", output);
        // After the last Toggle_Play no play panel is left open.
        Assert.DoesNotContain(Commands.OpenPanels(), p => p is UIAvgPanel);
    }

    [Fact]
    public void A_module_gone_since_the_last_session_opens_the_creator_on_no_module_and_test_play_is_refused()
    {
        MakeTheModule();
        string kept = UnityEngine.PlayerPrefs.GetString("Editor_ModuleKey", "");
        // A key naming a module with no folder on disk, as if it had been deleted since the last
        // session.
        UnityEngine.PlayerPrefs.SetString("Editor_ModuleKey", "OldHarbor");
        string output = Session("click UILoginPanel LimitedButton_RTE", "click RuntimeEditor Toggle_Play", "click RuntimeEditor Toggle_Play",
            "click RuntimeEditor MenuFile/ExitEditor");
        UnityEngine.PlayerPrefs.SetString("Editor_ModuleKey", kept); // the module the other tests left selected
        // The editor drops the unknown key and starts with no module, so Toggle_Play prints the
        // refusal instead of playing.
        Assert.Equal("", CreatorHelper.ModuleEditorInfo.ModuleKey);
        Assert.Contains("未设置启动测试的模组标识", output);
    }

    [Fact]
    public void The_modules_texts_go_out_to_its_workbook_and_a_translation_synced_back_shows_after_the_language_switch()
    {
        MakeTheModule();
        // Prefix of the language switch's arrow buttons: Right leads to the language whose text
        // shows as "Thick fog.", Left goes back to Chinese.
        const string Language = "click UIGameSetPanel Trans_Info/Trans_SetContent/Content/Element(Clone)#1/OptionSwitch_Set/Button_";
        // Opens the settings and their second menu entry, which holds the language switch.
        string[] settings = { "click UILoginPanel LimitedButton_Set", "click UIGameSetPanel Trans_Menu/Content/Element(Clone)#2/LimitedButton_Click" };
        // Shared start of both sessions: the creator, the module at entry 2, the Build button and
        // the module panel's second button.
        string[] texts = { "click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2", "click RuntimeEditor Button_Build", $"click {Module}/BtnPool/Content/Element(Clone)#2" };
        // With Chinese chosen in the dropdown, button #1 of each of the two BuildTexts editors is
        // clicked and the dialog confirmed; 生成完成 in the output shows the export finished.
        string output = Session(texts.Concat(new[] { $"click {Module}/Panel/CustomStringEditor(Clone)/DropdownCtrl/m_dropDown",
            $"click {Module}/Panel/CustomStringEditor(Clone)/DropdownCtrl/Chinese", $"click {BuildTexts}#2/CustomCreatPanel/Button_CustomBtn(Clone)#1",
            $"click {BuildTexts}#1/CustomCreatPanel/Button_CustomBtn(Clone)#1", "show Dialog", "click Dialog OkButton" }).ToArray());
        Assert.Contains("ContentText: text \"生成完成\"", output);

        // The translator writes the narration's English into the module's workbook.
        string path = Config + "/GameModules/FogHarbor/Localization_FogHarbor.xlsx";
        XSSFWorkbook workbook;
        using (var read = File.OpenRead(path)) workbook = new XSSFWorkbook(read);
        var sheet = workbook.GetSheetAt(0);
        // Range(1, LastRowNum) yields rows 1 to LastRowNum and skips header row 0 (LastRowNum 5
        // gives rows 1 to 5); Single throws unless exactly one row holds the narration in column
        // 1, and column 2 of that row gets the English.
        Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).Single(row => row.GetCell(1).StringCellValue == "雾很大。").GetCell(2).SetCellValue("Thick fog.");
        // File.Create overwrites the file, so the whole edited workbook is written back.
        using (var write = File.Create(path)) workbook.Write(write);

        // Button #2 of each editor syncs the workbook back (同步完成 is printed); then the language is
        // switched, the module test-played so the narration shows in English, and the language
        // switched back at the end.
        output = Session(texts.Concat(new[] { $"click {BuildTexts}#2/CustomCreatPanel/Button_CustomBtn(Clone)#2", $"click {BuildTexts}#1/CustomCreatPanel/Button_CustomBtn(Clone)#2",
            "show Dialog", "click Dialog OkButton", "click RuntimeEditor MenuFile/ExitEditor" }).Concat(settings).Concat(new[] { Language + "Right",
            "click UIGameSetPanel Button_Return", "click UIGameSetPanel Button_Return", "click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2",
            "click RuntimeEditor Toggle_Play", "show UIAvgPanel Pool_AvgTextContent", $"click {Continue}",
            "click UIAvgPanel Pool_RoomOptionElement/Content/Element(Clone)/Button_Click", $"click {Continue}", "click RuntimeEditor Toggle_Play",
            "click RuntimeEditor MenuFile/ExitEditor" }).Concat(settings).Append(Language + "Left").ToArray()); // back to Chinese for the tests after
        Assert.Contains("ContentText: text \"同步完成\"", output);
        Assert.Contains("Text_ContentStr: text \"Thick fog.\"", output);
        // Checked after the session, so the final switch back to Chinese is proven to have taken
        // effect.
        Assert.Equal("Chinese", Singleton<LocalizationHandler>.Instance.CurrentLanguage);
    }

    [Fact]
    public void A_room_name_corrected_in_the_workbook_is_synced_back_into_the_rooms_file()
    {
        MakeTheModule();
        string pierPath = Config + "/GameModules/FogHarbor/Room/Pier.txt";
        // The room's name is set straight in its file with ES3 before the export, so the workbook
        // gets a row holding 码头.
        var pier = ES3.Load<BaseRoomConfig>("Room", pierPath);
        pier.Localization_RoomName.InputText = "码头";
        ES3.Save("Room", pier, pierPath);
        string[] texts = { "click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2", "click RuntimeEditor Button_Build", $"click {Module}/BtnPool/Content/Element(Clone)#2" };
        // Only button #1 of the second editor runs here, exporting after Chinese is chosen.
        Session(texts.Concat(new[] { $"click {Module}/Panel/CustomStringEditor(Clone)/DropdownCtrl/m_dropDown", $"click {Module}/Panel/CustomStringEditor(Clone)/DropdownCtrl/Chinese",
            $"click {BuildTexts}#2/CustomCreatPanel/Button_CustomBtn(Clone)#1", "click RuntimeEditor MenuFile/ExitEditor" }).ToArray());

        // The room's name is corrected in the module's workbook and synced back.
        string path = Config + "/GameModules/FogHarbor/Localization_FogHarbor.xlsx";
        XSSFWorkbook workbook;
        using (var read = File.OpenRead(path)) workbook = new XSSFWorkbook(read);
        var sheet = workbook.GetSheetAt(0);
        // Unlike the translation test, the change goes into column 1, the same column the name was
        // matched in.
        Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).Single(row => row.GetCell(1).StringCellValue == "码头").GetCell(1).SetCellValue("旧码头");
        using (var write = File.Create(path)) workbook.Write(write);

        // Syncing with button #2 of the same editor must write the new name back into Pier.txt,
        // which is read again below with ES3.
        Session(texts.Concat(new[] { $"click {BuildTexts}#2/CustomCreatPanel/Button_CustomBtn(Clone)#2", "click RuntimeEditor MenuFile/ExitEditor" }).ToArray());
        Assert.Equal("旧码头", ES3.Load<BaseRoomConfig>("Room", pierPath).Localization_RoomName.InputText);
    }

    [Fact]
    public void The_voice_build_collects_the_modules_lines_and_reports_that_the_speech_service_failed_them()
    {
        MakeTheModule();
        // A new entry is made in table #13 of the visual editor (守密人 typed into its second string
        // field, option 2 picked in its enum) and saved; then Build button #3 collects the
        // module's lines, the first dialog is cancelled and the second confirmed.
        string output = Session("click UILoginPanel LimitedButton_RTE", "pick RuntimeEditor Hierarchy/ModuleDropdown 2", "click RuntimeEditor Button_VisualEditor",
            "click VisualEditor Pool_TableName/Content/Element(Clone)#13/Button_TableName", "click VisualEditor Button_CreateConfig",
            $"type {Module}/Panel/CustomStringEditor(Clone)#2/m_input 守密人", $"click {Module}/Expander", $"click {Module}/Expander", $"click {Module}/Panel/MyCustomTypeEditor(Clone)/Expander",
            $"pick {Module}/Panel/MyCustomTypeEditor(Clone)/Panel/CustomEnumEditor(Clone)#2/m_input 2", $"click {Module}/CustomCreatPanel/Button_CustomBtn(Clone)#4",
            "click Dialog OkButton", "click ConfigEditor Button_Close", "click VisualEditor Button_Close", "click RuntimeEditor Button_Build",
            $"click {Module}/Panel/MyCustomTypeEditor(Clone)/CustomCreatPanel/Button_CustomBtn(Clone)#3", "show Dialog", "click Dialog CancelButton", "show Dialog",
            "click Dialog OkButton", "click RuntimeEditor MenuFile/ExitEditor");
        // Each failed line is printed as its text, a comma and the exception type; the narration
        // is matched here as 雾很大. with that type.
        Assert.Contains("雾很大.,TencentCloud.Common.TencentCloudSDKException", output);
        // The test passes only when both collected lines fail: 0 successes and 2 failures, after
        // which the build still reports done.
        Assert.Contains("ContentText: text \"此次批量生成,成功数量：0,失败数量:2\"", output);
        Assert.Contains("ContentText: text \"生成完成\"", output);
    }

    [Fact]
    public void In_the_creator_the_x2_voices_lines_are_refused_from_the_character_limit_on_and_other_voices_do_not_count()
    {
        MakeTheModule();
        // Only opens the creator; the checks below run while it stays open.
        Session("click UILoginPanel LimitedButton_RTE");
        DubbingElementData Line(SpeakRoleParames.EType type, TTS.ESpeaker speaker, int length) =>
            new DubbingElementData { Speaker = speaker.ToString(), Content = new string('雾', length), SpeakerParams = new SpeakRoleParames { Type = type, speaker = speaker } };
        const SpeakRoleParames.EType XunFei = SpeakRoleParames.EType.XunFei;
        int limit = BattleConfig.Instance.MaxGenAudioNum;
        // Worked with a limit of 100: 99 characters for one x2 voice pass, and 99 plus 1 from
        // another x2 voice make 100 and are refused, so x2 voices share one count that is refused
        // once it reaches the limit.
        Assert.True(RTE_VoiceTool.CheckAudioCanGen(new List<DubbingElementData> { Line(XunFei, TTS.ESpeaker.x2_xiaofeng, limit - 1) }));
        Assert.False(RTE_VoiceTool.CheckAudioCanGen(new List<DubbingElementData> { Line(XunFei, TTS.ESpeaker.x2_xiaofeng, limit - 1), Line(XunFei, TTS.ESpeaker.x2_yifei, 1) }));
        // An x4 voice and an x2 voice of type Tencent, each at the full limit, pass together, so
        // neither adds to the count.
        Assert.True(RTE_VoiceTool.CheckAudioCanGen(new List<DubbingElementData> { Line(XunFei, TTS.ESpeaker.x4_chaoge, limit), Line(SpeakRoleParames.EType.Tencent, TTS.ESpeaker.x2_xiaoxi, limit) }));
        Commands.Run("click RuntimeEditor MenuFile/ExitEditor");
        // With the creator closed the same x2 line at the full limit passes, so the check limits
        // lines only while the creator is open.
        Assert.True(RTE_VoiceTool.CheckAudioCanGen(new List<DubbingElementData> { Line(XunFei, TTS.ESpeaker.x2_xiaofeng, limit) }));
    }

    [Fact]
    public void A_workbook_loads_back_its_rows_by_their_headers_and_only_a_changed_text_needs_it_written_again()
    {
        // A fresh file name per run, so no earlier run's file is read.
        string path = Path.Combine(Path.GetTempPath(), "Localization_" + Guid.NewGuid().ToString("N") + ".xlsx");
        var written = new LocalizationSheet { Key = "k1", Characteristic = "码头", Chinese = "雾很大。", English = "Thick fog." };
        ExcelManager.SaveLocalization(new List<LocalizationSheet> { written }, path, "Round");
        var read = Assert.Single(ExcelManager.LoadExcelFileLocalization(path));
        // Korean was never set and reads back as an empty string.
        Assert.Equal(("k1", "码头", "雾很大。", "Thick fog.", ""), (read.Key, read.Characteristic, read.Chinese, read.English, read.Korean));
        // Unchanged rows need no write; one changed English text does.
        Assert.False(ExcelManager.NeedSave(new List<LocalizationSheet> { read }, path, "Round"));
        read.English = "Fog.";
        Assert.True(ExcelManager.NeedSave(new List<LocalizationSheet> { read }, path, "Round"));
    }

    [Fact]
    public void A_text_script_parses_into_a_narration_and_a_choice_and_an_unclosed_choice_gets_the_parsers_message()
    {
        // Drops any parser config set by an earlier test so this parse uses the one loaded from
        // data.
        TextParserConfig._instance = null;
        // A narration block, then a choice opened by ->选项 with one 选项： line per option, the lines
        // under an option forming its content, closed by -<选项; the second option has no content.
        var option = new TextParserOption { Content = "旁白：\n雾很大。\n->选项\n选项：上船\n旁白：\n你上了船。\n选项：留下\n-<选项" };
        option.ParseScript();
        Assert.IsType<ShowNarratorOption>(option.OptLines[0]);
        var choice = Assert.IsType<ShowSelectPanelOption>(option.OptLines[1]);
        Assert.Equal(new[] { "上船", "留下" }, choice.NOptions.Select(o => o.Localization_Description.InputText));
        // The first option's content is a single narration.
        Assert.IsType<ShowNarratorOption>(Assert.Single(choice.NOptions[0].ConfigFuncs));

        // Log messages are collected only while the second parse runs, and the handler is removed
        // before the asserts.
        string logged = "";
        UnityEngine.Application.LogCallback log = (message, stack, type) => logged += message + "\n";
        UnityEngine.Application.logMessageReceived += log;
        option.Content = "旁白：\n雾很大。\n->选项\n选项：上船";
        option.ParseScript();
        UnityEngine.Application.logMessageReceived -= log;
        // An unclosed choice leaves no lines at all, not even the narration before it, and the
        // parser logs its message.
        Assert.Empty(option.OptLines);
        Assert.Contains("未找到->选项的结束命令", logged);
    }

    [Fact]
    public void A_saved_room_is_read_back_with_its_config_and_design()
    {
        // A room built in memory with its config, a DesignRoot child and one node under it, saved
        // in full and destroyed before it is read back.
        var room = new UnityEngine.GameObject("Letter").AddComponent<MOD_Data_Room>();
        room.Config = new TextRoomConfig { ModuleKey = "FogHarbor", RoomKey = "Letter" };
        room.DesignRoot = new UnityEngine.GameObject("DesignRoot");
        room.DesignRoot.transform.SetParent(room.transform);
        new UnityEngine.GameObject("Node_Letter").AddComponent<MOD_Data_Node>().transform.SetParent(room.DesignRoot.transform);
        room.Save(MOD_Data_Room.ESaveType.All);
        UnityEngine.Object.DestroyImmediate(room.gameObject);

        // Result blocks until the load task finishes; the path is the one the destroyed room saved
        // to.
        var read = MODHelper.LoadRoom("FogHarbor", "Letter", room.SavePath).Result;
        Assert.Equal("Letter", Assert.IsType<TextRoomConfig>(read.Config).RoomKey);
        // The node must come back under DesignRoot with its component.
        Assert.NotNull(read.transform.Find("DesignRoot/Node_Letter").GetComponent<MOD_Data_Node>());
        UnityEngine.Object.DestroyImmediate(read.gameObject);
    }
}
