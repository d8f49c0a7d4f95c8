/*
 * Checks how the story script parser turns lines into options and checks. Each test first installs
 * a TextParserConfig in the static _instance, because GetOpts and ParseCheckOtherFunc read the
 * parsers and command patterns from that shared config. The tests cover a narrator line with its
 * text, stopping at a line no parser accepts, choosing between two command patterns that both
 * match, and the non-blocking flag of an effect. They also cover a counter check on an unset
 * counter and a config saved through MODHelper being the one loaded when _instance is cleared.
 */
using System.Collections.Generic;
using Game.TextParser;
using Xunit;

public class TextParserTests
{
    // The story script's config comes from an asset or a MOD's data; here it holds one parser:
    // a speaker line ending with a colon starts a dialogue.
    static void UseDialogueParser()
    {
        var config = UnityEngine.ScriptableObject.CreateInstance<TextParserConfig>();
        // Each bind pairs a parser with the regex patterns it is tried with on a line.
        config.TextParsers.Add(new TextParserConfig.TextParserBindData
        {
            MatchType = new DialogTextParser(),
            Patterns = new List<string> { "^[^:]+:$" },
        });
        // The assignment replaces the config for all later parsing, so each test sets its own.
        TextParserConfig._instance = config;
    }

    [Fact]
    public void A_narrator_line_and_its_text_become_one_narrator_option()
    {
        UseDialogueParser();
        var lines = new List<string> { "旁白：", "风很大。", "夜很深。" };

        // The header line and its two text lines are read as one unit.
        var options = lines.GetOpts();

        var narrator = Assert.IsType<GamePlayEvent.ShowNarratorOption>(Assert.Single(options));
        // The two text lines are joined with "\n" into the single option's text.
        Assert.Equal("风很大。\n夜很深。", narrator.Localization_Des.InputText);
    }

    [Fact]
    public void Parsing_stops_at_a_line_that_no_parser_accepts()
    {
        UseDialogueParser();
        var lines = new List<string> { "没有说话人的一行", "旁白：", "风很大。" };

        // The first line is not accepted, so no options come out even though the later lines would
        // parse on their own.
        Assert.Empty(lines.GetOpts());
    }

    [Fact]
    public void An_action_line_that_two_commands_match_takes_the_command_with_the_longer_match()
    {
        var config = UnityEngine.ScriptableObject.CreateInstance<TextParserConfig>();
        config.TextParsers.Add(new TextParserConfig.TextParserBindData { MatchType = new ActionCommandParser(), Patterns = new List<string> { "^\\[.+\\]$" } });
        // "行动力:(\d+)" also matches inside the longer action line below, so both commands compete
        // for it.
        config.Commands.Add(new TextParserConfig.CommandBindData { MatchType = new AddMapPowerCommandConversion(), Patterns = new List<string> { "行动力:(\\d+)" } });
        config.Commands.Add(new TextParserConfig.CommandBindData { MatchType = new SetMapMaxPowerCommandConversion(), Patterns = new List<string> { "设置地图最大行动力:(\\d+)" } });
        TextParserConfig._instance = config;

        var options = new List<string> { "[设置地图最大行动力:5]" }.GetOpts();

        // The longer match wins, so the option is a max-power set rather than an add, and 5 comes
        // from the captured group.
        var power = Assert.IsType<GamePlayEvent.Transfer.EditorMapPower>(Assert.Single(options));
        Assert.True(power.IsSetTarValue);
        Assert.Equal(5, power.TarPower);
    }

    [Fact]
    public void An_effect_line_asking_not_to_block_gives_an_effect_that_does_not_block()
    {
        var config = UnityEngine.ScriptableObject.CreateInstance<TextParserConfig>();
        config.TextParsers.Add(new TextParserConfig.TextParserBindData { MatchType = new ActionCommandParser(), Patterns = new List<string> { "^\\[.+\\]$" } });
        // The pattern's two groups capture only 自身 and 火焰, and 不阻塞 falls outside them. The assert
        // shows the flag is still set.
        config.Commands.Add(new TextParserConfig.CommandBindData { MatchType = new PlayFxCommandConversion(), Patterns = new List<string> { "特效:([^,]+),([^,]+)" } });
        TextParserConfig._instance = config;

        var options = new List<string> { "[特效:自身,火焰,不阻塞]" }.GetOpts();

        Assert.True(Assert.IsType<GamePlayEvent.TimeLine.ShowFXToNodeOption>(Assert.Single(options)).IsUnBlock);
    }

    [Fact]
    public void A_unit_counter_never_set_counts_as_0_in_a_not_equal_check()
    {
        var config = UnityEngine.ScriptableObject.CreateInstance<TextParserConfig>();
        config.TextParsers.Add(new TextParserConfig.TextParserBindData { MatchType = new CheckTextParser(), Patterns = new List<string> { "^<.+>$" } });
        config.CheckCommands.Add(new TextParserConfig.CheckCommandBindData { MatchType = new CounterCheckCommandConversion(), Patterns = new List<string> { "单位记录:([^,]+),([^,]+),(\\d+)" } });
        TextParserConfig._instance = config;

        // The counter 次数 was never set and counts as 0, so "不等于,0" fails and "不等于,1" holds.
        // IsReach is given null.
        var checks = TextParserHelper.ParseCheckOtherFunc(new List<string> { "<单位记录:次数,不等于,0>", "<单位记录:次数,不等于,1>" });

        Assert.False(checks[0].IsReach(null));
        Assert.True(checks[1].IsReach(null));
    }

    [Fact]
    public void A_parser_config_saved_by_a_MOD_is_the_one_the_story_parser_loads()
    {
        var saved = new TextParserSaveData();
        saved.TextParsers.Add(new TextParserConfig.TextParserBindData
        {
            MatchType = new DialogTextParser(),
            Patterns = new List<string> { "^[^:]+:$" },
        });
        // The config is saved through MODHelper and _instance is then cleared, so the next access
        // of TextParserConfig.Instance loads the saved config.
        MODHelper.SaveTextParserConfig(saved);
        TextParserConfig._instance = null;

        var options = new List<string> { "旁白：", "雨停了。" }.GetOpts();

        // The loaded config holds exactly the one dialogue parser that was saved.
        Assert.IsType<DialogTextParser>(Assert.Single(TextParserConfig.Instance.TextParsers).MatchType);
        var narrator = Assert.IsType<GamePlayEvent.ShowNarratorOption>(Assert.Single(options));
        Assert.Equal("雨停了。", narrator.Localization_Des.InputText);
    }
}
