using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;
using static HubTests;

// The story module's room OldHouse (旧宅): a story scene and the dice checks, played through the player's commands.
public class SceneTests : IDisposable
{
    // A role 林 (侦探: attributes 50) created at the hub leads the story module; from Room1 the way west leads to OldHouse.
    const string ToOldHouse = StoryTests.CreateRole + StoryTests.ChooseStory + StoryTests.Start + "key MoveLeft 180\nkey Enter Unit\n";
    const string Next = "click UIAvgPanel Pool_AvgTextContent/Content/Element(Clone)/Button_ContinueClick\n";
    const string Roll = "click UIDicePanel Button_CheckContinue\n";
    // The scene's narration and its hero's line, then the choice.
    const string Scene = "key MoveRight 90\nkey Enter Unit\n" + Next + Next;

    /// <summary>The hero walks on to the n-th object east and uses it.</summary>
    static string Walk(int n) => $"key MoveRight {90 * n}\nkey Enter Unit\n";

    static string Pick(int n) => $"click UIAvgPanel Pool_RoomOptionElement/Content/Element(Clone)#{n}/Button_Click\n";

    public void Dispose() => Stop();

    /// <summary>The commands, each with the engine's Random seeded anew, so that a roll a command makes is known.</summary>
    static void Seeded(int seed, string commands)
    {
        foreach (var line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            UnityEngine.Random.InitState(seed);
            Commands.Run(line);
        }
    }

    static List<string> Texts<T>() where T : UnityEngine.Component
        => PrefabSingleton<T>.Instance.GetComponentsInChildren<Text>().Select(o => o.text).Distinct().ToList();

    static int San => BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);

    [Fact]
    public void A_scene_plays_its_lines_and_the_picked_choice_and_its_record_reads_them_back()
    {
        Play(Enter + ToOldHouse + Scene + Pick(1));
        Assert.Contains("门吱呀一声开了。", Texts<UIAvgPanel>());
        Then(Next + "click UIMapPanel Button_SwitchToAVG\n");
        Assert.False(AvgPresenterHelper.IsAvgMode);
        Assert.True(PrefabSingleton<UIAvgRecordPanel>.Instance.IsOpen);
        var record = Texts<UIAvgRecordPanel>();
        Assert.Contains("林:\n门后好像有人。", record);
        Assert.Equal(new[] { "雨夜，你站在旧宅门前。", "门吱呀一声开了。" }, record.Where(o => o.StartsWith("文字团记录旁白")).Select(o => o.Split('\n')[1]));
    }

    [Fact]
    public void The_other_choice_leads_to_its_own_line_only()
    {
        Play(Enter + ToOldHouse + Scene + Pick(2));
        Assert.Contains("你退回雨中。", Texts<UIAvgPanel>());
        Assert.DoesNotContain("门吱呀一声开了。", Texts<UIAvgPanel>());
        Then(Next);
    }

    [Fact]
    public void Each_kind_of_check_rolls_and_runs_the_branch_of_its_result()
    {
        Play(Enter + ToOldHouse);
        Seeded(1, Walk(2) + Roll + Next);
        Assert.Equal(EDiceResult.Success, PrefabSingleton<UIDicePanel>.Instance.CurrentResult);
        Assert.Contains("成功：你推开了石门。", Texts<UIAvgPanel>());
        Seeded(1, Next + Walk(1) + Roll);
        Assert.Equal(49, San);
        Seeded(1, Walk(1) + Roll);
        Assert.Contains("你察觉到了窗后的影子。", Texts<UIAvgPanel>());
        Seeded(1, Next + Walk(1) + Roll + Next);
        Assert.Contains("你搬开了石块。", Texts<UIAvgPanel>());
        Then(Next);
    }

    [Fact]
    public void A_failed_sanity_check_loses_the_roll_of_its_fail_value()
    {
        Play(Enter + ToOldHouse);
        BattleHelper.Record.RandomKey = 1; // the module record's generator, which rolls dice values such as 1D6
        BattleHelper.Record.InitRandom();
        Seeded(0, Walk(3) + Roll); // 72 against sanity 50 fails, and its 1D6 rolls 2
        Assert.Equal(EDiceResult.Fail, PrefabSingleton<UIDicePanel>.Instance.CurrentResult);
        Assert.Equal(48, San);
    }

    [Fact]
    public void A_scripted_dice_check_takes_its_success_and_fail_blocks_as_the_branches_of_its_results()
    {
        // The parser config (an asset or a MOD's data): a range command <骰子检定> ... -<骰子检定>, and speaker lines.
        var config = UnityEngine.ScriptableObject.CreateInstance<TextParserConfig>();
        config.TextParsers.Add(new TextParserConfig.TextParserBindData { MatchType = new Game.TextParser.RangeTextParser(), Patterns = { "^<.+>$" } });
        config.TextParsers.Add(new TextParserConfig.TextParserBindData { MatchType = new Game.TextParser.DialogTextParser(), Patterns = { "^[^:]+:$" } });
        config.RangeCommands.Add(new TextParserConfig.RangeCommandBindData { Keys = { "骰子检定" }, Target = new Game.TextParser.DiceCheckCommandLine() });
        TextParserConfig._instance = config;
        var script = "<骰子检定>\n力量\n成功事件\n旁白：\n你搬开了石块。\n失败事件\n旁白：\n石块压住了你的脚。\n-<骰子检定>";

        var check = Assert.IsType<GamePlayEvent.DiceCheckOption>(Assert.Single(script.Split('\n').ToList().GetOpts()));

        Assert.Equal(EHeroAttribute.STR, check.CheckAttr);
        string Line(List<GamePlayEvent.BaseOption> branch) => Assert.IsType<GamePlayEvent.ShowNarratorOption>(Assert.Single(branch)).Localization_Des.InputText;
        Assert.Equal("你搬开了石块。", Line(check.ConfigResultFuncs.SuccessOpts));
        Assert.Equal("石块压住了你的脚。", Line(check.ConfigResultFuncs.FailOpts));
        Assert.Empty(check.ConfigResultFuncs.GreatFailOpts);
    }

    [Fact]
    public void An_event_text_without_a_name_hides_the_name_an_earlier_one_showed()
    {
        Play(Enter + "key MoveRight 720\nkey Enter Unit\n"); // the hub's star sky event
        Assert.True(PrefabSingleton<UIMapEventPanel>.Instance.IsOpen);
        var name = PrefabSingleton<UIMapEventPanel>.Instance.Text_ContentName;
        var named = new GamePlayEvent.AddEventContentOption { Localization_Name = { InputText = "林" }, localization_Str = { InputText = "门开了。" } }.Run(null);
        bool shownWithName = name.gameObject.activeSelf;
        var unnamed = new GamePlayEvent.AddEventContentOption { localization_Str = { InputText = "风停了。" } }.Run(null);
        bool shownWithout = name.gameObject.activeSelf;
        Then("click UIMapEventPanel Pool_Select/Content/Element(Clone)#1\n"); // the event closes, ending the texts' waits
        Assert.True(named.IsCompletedSuccessfully && unnamed.IsCompletedSuccessfully);
        Assert.True(shownWithName);
        Assert.False(shownWithout);
    }

    [Fact]
    public void Reversed_bonus_dice_apply_the_bonus_to_penalty_change_and_reversed_penalty_dice_the_other()
    {
        Play(Enter + ToOldHouse + Walk(2)); // the strength check opens the dice panel
        var panel = PrefabSingleton<UIDicePanel>.Instance;
        Assert.True(panel.IsOpen);
        var hero = BattleHelper.Record.HeroRole;
        int strength = hero.Data.GetAttributeValue(EHeroAttribute.STR);
        var reversal = new MOD.Buff_ReversalExtraDiceBuff { DataA = new MOD.ChangeAttrData(EHeroAttribute.STR, "1"), DataB = new MOD.ChangeAttrData(EHeroAttribute.STR, "-1") };
        var record = panel.RoleExDiceRecords.Find(o => o.IsHero);
        record.ExDiceCount = 2; // two bonus dice
        BattleTests.Run(() => reversal.OnAction(null, hero));
        Assert.Equal((strength - 2, -2), (hero.Data.GetAttributeValue(EHeroAttribute.STR), record.ExDiceCount));
        record.IsReverse = false;
        BattleTests.Run(() => reversal.OnAction(null, hero));
        Assert.Equal(strength, hero.Data.GetAttributeValue(EHeroAttribute.STR));
        Then(Roll);
    }
}
