/*
 * Builds gameplay options and branch checks from bracketed condition text and from the lines
 * collected inside range commands. The condition parser picks the longest matching check template.
 * Each range subclass walks its Contents, sorts each line by parameter type or keyword, and fills
 * one option from it. Several subclasses hand whole line lists to TextParserHelper to be parsed
 * into nested options. The story parser groups plain text under text-marker lines. When a line
 * matches a configured text parser, it sends that line and the lines after it to the parsers, then
 * moves its own index past the lines they used up. The story add-on class reuses it on the same
 * lines.
 */
using GamePlayEvent;
using GamePlayEvent.Record;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Game.TextParser
{
    public class CheckCommandLine : BaseLine
    {
        //全文
        public string CommonContent;

        /// <summary>
        /// Returns null when no check template matches, so callers get no branch check for
        /// unrecognised text.
        /// </summary>
        public override BaseBranchCheck CheckParseCommand()
        {
            // Only the angle brackets are trimmed. The longest-match rule is the same as in the
            // action command.
            string cmdStr = CommonContent.Trim('<', '>');
            // As in the action command, each template is tried and the longest successful match
            // wins, e.g. matches of length 4 and 7 pick the 7.
            var maxData = TextParserConfig.Instance.CheckCommands.Select(template =>
            {
                Match m = TextParserHelper.GetMatch(cmdStr, template.Patterns);
                return new { template, m };
            }).Where(x => x.m != null && x.m.Success).OrderByDescending(x => x.m.Length).FirstOrDefault();

            if (maxData != null)
            {
                var parames = TextParserHelper.GetParams(maxData.m);
                // The converter receives the angle-trimmed text together with the parameters
                // captured by the winning match.
                return maxData.template.MatchType.TryConversion(cmdStr, parames);
            }
            return null;
        }
    }

    [LabelText("黑屏切换命令行")]
    public class BlackSwitchCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            // Every line in the range is handed to GetOpts and becomes the nested option list of
            // the screen switch.
            return new ScreenBlackSwitchOption
            {
                ConfigOptions = TextParserHelper.GetOpts(Contents)
            };
        }
    }

    [LabelText("事件选择")]
    public class EventSelectOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            ShowEventSelectOption option = new ShowEventSelectOption();
            for (int j = 0; j < Contents.Count; j++)
            {
                var paramData = TextParserHelper.ToParamData(Contents[j]);
                // Only the first EventTitleInfo line sets the title; once the name is non-empty,
                // later title lines are skipped.
                if (paramData.Type == TextParserConfig.ParamCommandBindData.EType.EventTitleInfo && string.IsNullOrEmpty(option.Localization_Name.InputText))
                {
                    option.Localization_Name.InputText = paramData.ParamContent;
                }
            }
            //这里主要的区别在于 “选项类型不太一样 ”
            option.Options = TextParserHelper.GetOptionData(Contents);
            return option;
        }
    }

    [LabelText("对话选项")]
    public class DialogSelectOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            // All range lines go to GetOptionData, and the result is stored as the select panel's
            // option list.
            return new ShowSelectPanelOption
            {
                NOptions = TextParserHelper.GetOptionData(Contents)
            };
        }
    }

    [LabelText("全屏信息")]
    public class FullScreenInfoOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            ShowFullScreenEventInfoOption showInfoOption = new ShowFullScreenEventInfoOption();
            // The text entry that plain lines are currently appended to; it stays null until the
            // first text-marker line.
            MOD.SpeakerTextData targetData = null;
            for (int j = 0; j < Contents.Count; j++)
            {
                var lineContent = Contents[j];
                var paramData = TextParserHelper.ToParamData(Contents[j]);
                switch (paramData.Type)
                {
                    case TextParserConfig.ParamCommandBindData.EType.Closeup:
                        showInfoOption.SpriteReference.ReferenceType = ETextureReferenceType.CloseUp;
                        // A later close-up line replaces the sprite key set by an earlier one.
                        showInfoOption.SpriteReference.Key = paramData.ParamContent;
                        break;
                    case TextParserConfig.ParamCommandBindData.EType.EventTitleInfo:
                        // Unlike the event select, a later title line overwrites an earlier one
                        // here.
                        showInfoOption.Localization_Name.InputText = paramData.ParamContent;
                        break;
                    default:
                        //文本
                        if (TextParserHelper.CheckKeyword(lineContent, "文本内容"))
                        {
                            // Each text-marker line opens a new text entry; its Voice parameter,
                            // split on '-', becomes the entry's speaker override.
                            targetData = new MOD.SpeakerTextData();
                            showInfoOption.Texts.Add(targetData);
                            //语音
                            var checkContent = TextParserHelper.GetParams(lineContent, '-');

                            for (int cc = 0; cc < checkContent.Count; cc++)
                            {
                                var check = checkContent[cc];
                                if (check.Type == TextParserConfig.ParamCommandBindData.EType.Voice)
                                {
                                    targetData.OverrideSpeaker = check.ParamContent;
                                }
                            }
                        }
                        else
                        {
                            // Plain lines before any text marker are dropped because there is no
                            // entry yet to hold them.
                            if (targetData != null)
                            {
                                if (string.IsNullOrEmpty(targetData.Localization_Desc.InputText))
                                {
                                    targetData.Localization_Desc.InputText = lineContent;
                                }
                                else
                                {
                                    // Following lines join the current entry with newlines, e.g.
                                    // "a" then "b" gives "a\nb".
                                    targetData.Localization_Desc.InputText += "\n" + lineContent;
                                }
                            }
                        }
                        break;
                }
            }
            return showInfoOption;
        }
    }

    [LabelText("不阻塞列表")]
    public class UnBlockListOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            return new UnBlockOptions
            {
                ConfigOpts = TextParserHelper.GetOpts(Contents)
            };
        }
    }

    [LabelText("切换阶段")]
    public class SwitchStageOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            SaveStageOption option = new SaveStageOption();

            // Lines that are not stage or check keys are kept in their original order and parsed
            // as the options triggered by the stage switch.
            List<string> triggerCommands = new List<string>();
            for (int k = 0; k < Contents.Count; k++)
            {
                var paramData = TextParserHelper.ToParamData(Contents[k]);
                if (paramData.Type == TextParserConfig.ParamCommandBindData.EType.StageKey || paramData.Type == TextParserConfig.ParamCommandBindData.EType.CheckKey)
                {
                    // Both StageKey and CheckKey lines set the stage name; the last such line
                    // wins.
                    option.StageName = paramData.ParamContent;
                }
                else
                {
                    triggerCommands.Add(Contents[k]);
                }
            }

            // Trigger lines are parsed as one list, so multi-line commands among them stay
            // together.
            option.TriggerOpts = TextParserHelper.GetOpts(triggerCommands);
            return option;
        }
    }

    [LabelText("叙事命令行")]
    public class StoryCommandLine : RangeCommandLine
    {
        /// <summary>
        /// {
        ///   【叙事】
        ///   【背景音乐:炉火_宁静炉火_1】
        ///   【标题文本：xxx】
        ///   xxx文本
        ///   【标题图像名：xxx】 
        ///   --常规文本
        ///   【标题图内容：xxx】
        ///   【清理文本】
        ///  }
        /// 文本默认需要打字机等待
        /// </summary>
        /// <returns></returns>
        public override BaseOption ParseCommand()
        {
            // The audio data and reference are created up front so the background-music branch can
            // write into them directly.
            ShowStorySwitchOption storyOption = new ShowStorySwitchOption();
            storyOption.Data = new AudioClipData();
            storyOption.Data.AudioReference = new AudioResourceReference();
            //文字部分
            string titelStr = string.Empty;
            // Pending text block: titelStr holds the text-marker line and headStr the body lines
            // after it; a block is written out only when both are non-empty.
            string headStr = string.Empty;

            for (int i = 0; i < Contents.Count; i++)
            {
                var lineContent = Contents[i];
                //配置
                if (CheckConfigMatch(lineContent))
                {
                    //清空之前
                    if (!string.IsNullOrEmpty(titelStr) && !string.IsNullOrEmpty(headStr))
                    {
                        // A pending title with an empty body is left in place here; the next text
                        // marker replaces it.
                        AddTextToStory(titelStr, headStr, storyOption.Nodes);
                        titelStr = string.Empty;
                        headStr = string.Empty;
                    }
                    //添加配置
                    var startContents = Contents.Skip(i).ToList();
                    // Two copies of the remaining lines: one stays fixed and the other shrinks as
                    // parsers use lines up, so their difference is the number of lines used.
                    var subContents = Contents.Skip(i).ToList();
                    // All text parsers are tried here, dialogue parsers included, so dialogue
                    // lines that follow a command line join the same story node.
                    List<TextParserConfig.TextParserBindData> textBinds = TextParserConfig.Instance.TextParsers;
                    BaseStoryData storyData = new BaseStoryData();
                    storyOption.Nodes.Add(storyData);
                    //使用可用的行解析
                    while (subContents.Count > 0)
                    {
                        bool isMatchLine = false;
                        for (int j = 0; j < textBinds.Count; j++)
                        {
                            // The first binding that matches the head line parses it; GenParser
                            // returns the lines still left after the ones it took.
                            if (textBinds[j].MatchType.CheckMatch(subContents[0], textBinds[j].Patterns))
                            {
                                subContents = textBinds[j].MatchType.GenParser(subContents, out BaseLine childLine);
                                if (childLine != null)
                                {
                                    isMatchLine = true;
                                    var eventOption = childLine.ParseCommand();
                                    // A parsed line whose option is null is skipped, but it still
                                    // counts as matched, so scanning continues with the remaining
                                    // lines.
                                    if (eventOption == null)
                                        break;
                                    storyData.Opts.Add(eventOption);
                                    break;
                                }
                            }
                        }
                        //是否被解析
                        if (!isMatchLine)
                        {
                            // Grouping stops at the first line that no parser turns into a command
                            // line; that line is handled again by the outer loop.
                            break;
                        }
                    }
                    //清除已被使用的 - 1是需要计算本身
                    i += startContents.Count - subContents.Count - 1;
                }
                //背景音乐
                else if (TextParserHelper.CheckKeyword(lineContent, "背景音乐"))
                {
                    // The music key is applied only when the line parses as a BGM parameter; a
                    // later music line replaces the key.
                    var keyPair = TextParserHelper.ToParamData(lineContent);
                    if (keyPair != null && keyPair.Type == TextParserConfig.ParamCommandBindData.EType.BGM)
                    {
                        storyOption.Data.AudioReference.ReferenceType = EAudioReferenceType.Bgm;
                        storyOption.Data.AudioReference.Key = keyPair.ParamContent;
                    }
                }
                //文本  
                else if (TextParserHelper.CheckKeyword(lineContent, "文本内容"))
                {
                    //清空之前
                    if (!string.IsNullOrEmpty(titelStr) && !string.IsNullOrEmpty(headStr))
                    {
                        // A pending title whose body is still empty is discarded here, because the
                        // new marker overwrites it.
                        AddTextToStory(titelStr, headStr, storyOption.Nodes);
                    }
                    // The marker line itself is kept as the title; AddTextToStory later reads its
                    // voice parameter and clear-text keyword.
                    titelStr = lineContent;
                    headStr = string.Empty;
                }
                //音乐保留
                else if (TextParserHelper.CheckKeyword(lineContent, "结束后保留音乐"))
                {
                    storyOption.IsNoBackRoomBgm = true;
                }
                //插画
                else if (TextParserHelper.CheckKeyword(lineContent, "图片内容"))
                {
                    //清空之前
                    if (!string.IsNullOrEmpty(titelStr) && !string.IsNullOrEmpty(headStr))
                    {
                        AddTextToStory(titelStr, headStr, storyOption.Nodes);
                        titelStr = string.Empty;
                        headStr = string.Empty;
                    }
                    //生成
                    CGStoryData cgData = new CGStoryData();
                    cgData.TextureReference = new TextureResourceReference();
                    cgData.TextureReference.ReferenceType = ETextureReferenceType.CG;
                    List<TextParserConfig.ParamData> souceCheck = TextParserHelper.GetParamsOverall(lineContent);
                    //重新排序 
                    for (int j = 0; j < souceCheck.Count; j++)
                    {
                        var parmasData = souceCheck[j];
                        switch (parmasData.Type)
                        {
                            case TextParserConfig.ParamCommandBindData.EType.Duration:
                                // The duration is parsed with the invariant culture, so "1.5"
                                // reads as 1.5 whatever the system locale.
                                cgData.AnimTime = float.Parse(parmasData.ParamContent, System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case TextParserConfig.ParamCommandBindData.EType.Tex_BG:
                                cgData.TextureReference.Key = parmasData.ParamContent;
                                break;
                        }
                    }
                    //类型
                    if (TextParserHelper.CheckKeyword(lineContent, "从近到远"))
                    {
                        // Direction keywords are tested in this order and the first hit wins; with
                        // none, Type keeps its default.
                        cgData.Type = CGStoryData.EType.FromNearToFar;
                    }
                    else if (TextParserHelper.CheckKeyword(lineContent, "从左到右"))
                    {
                        cgData.Type = CGStoryData.EType.LeftToRight;
                    }
                    else if (TextParserHelper.CheckKeyword(lineContent, "从右到左"))
                    {
                        cgData.Type = CGStoryData.EType.RightToLeft;
                    }
                    if (storyOption.Nodes == null)
                    {
                        storyOption.Nodes = new List<BaseStoryData>();
                    }
                    storyOption.Nodes.Add(cgData);
                }
                //常规补充
                else
                {
                    // Body lines are joined with newlines; lines before any text marker collect
                    // here but are cleared by the next marker and never form a node.
                    if (!string.IsNullOrEmpty(headStr))
                    {
                        headStr += "\n";
                    }
                    headStr += lineContent;
                }
            }

            //清空之前
            if (!string.IsNullOrEmpty(titelStr) && !string.IsNullOrEmpty(headStr))
            {
                // Writes out the last text block, which no later marker or command line flushed.
                AddTextToStory(titelStr, headStr, storyOption.Nodes);
            }
            return storyOption;
        }

        private void AddTextToStory(string titleLine, string textLine, List<BaseStoryData> list)
        {
            TextStoryData textStory = new TextStoryData();
            list.Add(textStory);

            //人
            string voice = string.Empty;

            // Only the first Voice parameter on the title line is used as the speaker; later ones
            // are ignored.
            List<TextParserConfig.ParamData> souceCheck = TextParserHelper.GetParams(titleLine);
            if (souceCheck != null && souceCheck.Count > 0)
            {
                for (int i = 0; i < souceCheck.Count; i++)
                {
                    var parmasData = souceCheck[i];
                    if (parmasData.Type == TextParserConfig.ParamCommandBindData.EType.Voice)
                    {
                        voice = parmasData.ParamContent;
                        break;
                    }
                }
            }

            //清理
            if (TextParserHelper.CheckKeyword(titleLine, "清理文本"))
            {
                textStory.IsClearText = true;
            }

            textStory.Texts = new List<MOD.SpeakerTextData>();
            // Each call adds one text node holding a single speaker text that contains the whole
            // body.
            var speakerText = new MOD.SpeakerTextData();
            speakerText.Localization_Desc = new LocalizationKeyData();
            speakerText.Localization_Desc.InputText = textLine;
            if (!string.IsNullOrEmpty(voice))
            {
                speakerText.OverrideSpeaker = voice;
            }
            textStory.Texts.Add(speakerText);
        }

        private bool CheckConfigMatch(string lineStr)
        {
            bool isMatch = false;
            List<TextParserConfig.TextParserBindData> textBinds = TextParserConfig.Instance.TextParsers;
            for (int i = 0; i < textBinds.Count; i++)
            {
                // Dialogue parsers are excluded, so a dialogue line does not start a new story
                // node; it falls through to the keyword checks instead.
                if (textBinds[i].MatchType.CheckMatch(lineStr, textBinds[i].Patterns) && textBinds[i].MatchType is not DialogTextParser)
                {
                    isMatch = true;
                    break;
                }
            }
            return isMatch;
        }
    }

    [LabelText("叙事附加事件命令行")]
    public class StoryAddContentCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            // The same lines are parsed by a fresh story parser that shares this Contents list,
            // and the three story fields are copied into the add-content option.
            StoryCommandLine line = new StoryCommandLine();
            line.StartLine = this.StartLine;
            line.Contents = this.Contents;
            var storyOption = line.ParseCommand() as ShowStorySwitchOption;
            return new GamePlayEvent.TimeLine.StorySwitchAddContentOption
            {
                IsNoBackRoomBgm = storyOption.IsNoBackRoomBgm,
                Data = storyOption.Data,
                Nodes = storyOption.Nodes
            };
        }
    }

    [LabelText("骰子检定命令行")]
    public class DiceCheckCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            DiceCheckOption opt = new DiceCheckOption();
            // Defaults: the check needs a plain success, and great results are ignored until a
            // keyword or a great-result branch turns them on.
            opt.CheckDifficulty = EDiceResult.Success;
            opt.IgnoreGreatResult = true;

            // The first range line describes the attribute or skill to check; every following line
            // describes the result branches.
            var attrData = TextParserHelper.GetCheckAttr(Contents[0]);
            //数值错误
            if (!attrData.CheckDataCanUse())
            {
                Debug.LogError($"检定内容输入错误: " + Contents[0]);
                // An invalid check description logs the line and returns the base class's parse
                // result instead of a dice option.
                return base.ParseCommand();
            }
            //赋值检定
            opt.CheckAttr = attrData.CheckAttr;
            opt.CheckSkillId = attrData.CheckSkillId;
            opt.CheckExtraId = attrData.CheckExtraId;

            if (TextParserHelper.CheckKeyword(Contents[0], "消耗幸运"))
            {
                opt.CanUseLuck = true;
            }

            if (TextParserHelper.CheckKeyword(Contents[0], "选人开启"))
            {
                opt.EnableSelectRole = true;
            }

            if (TextParserHelper.CheckKeyword(Contents[0], "一起检定"))
            {
                opt.EnableGlobalCheck = true;
            }

            //是否忽略大成功大失败
            if (TextParserHelper.CheckKeyword(Contents[0], "开启大成功大失败"))
            {
                // Enabling great results clears the option's ignore flag and sets the flag of the
                // same name on the result functions.
                opt.IgnoreGreatResult = false;
                opt.ConfigResultFuncs.IgnoreGreatResult = true;
            }


            // The lines after the first are assigned into the result functions; if that yields any
            // great-success or great-fail options, great results are enabled exactly as the
            // keyword does.
            TextParserHelper.Assignment(Contents.Skip(1).ToList(), opt.ConfigResultFuncs);
            if(opt.ConfigResultFuncs.GreatSuccessOpts.Count > 0 || opt.ConfigResultFuncs.GreatFailOpts.Count > 0)
            {
                opt.IgnoreGreatResult = false;
                opt.ConfigResultFuncs.IgnoreGreatResult = true;
            }

            return opt;
        }
    }

    [LabelText("暗骰检定命令行")]
    public class DarkDiceCheckCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            DarkDiceCheckOption opt = new DarkDiceCheckOption();

            foreach (var param in TextParserConfig.Instance.ParamCommands)
            {
                // Every parameter template is tried on the first line; only a DarkDiceInfo match
                // is used, and if several match, the last one wins.
                var m = TextParserHelper.GetMatch(Contents[0], param.Patterns);
                if (!m.Success)
                    continue;

                if (param.Type == TextParserConfig.ParamCommandBindData.EType.DarkDiceInfo)
                {
                    opt.Target_Role = new TargetData();

                    // Capture groups are read by position: group 1 is the role, group 2 the
                    // checked attribute or skill, group 3 the required difficulty.
                    var role = m.Groups[1].Value.Trim();
                    TextParserHelper.Assignment(opt.Target_Role, role);

                    var check = TextParserHelper.GetCheckAttr(m.Groups[2].Value.Trim());
                    opt.CheckAttr = check.CheckAttr;
                    opt.CheckSkill = check.CheckSkillId;
                    opt.CheckDialogSkill = check.CheckExtraId;

                    var difficulty = m.Groups[3].Value.Trim();
                    // The great-success and great-fail keywords are tested before "失败" and "成功",
                    // which they contain; with no keyword, the difficulty keeps its default.
                    if (TextParserHelper.CheckKeyword(difficulty, "大成功"))
                    {
                        opt.CheckDifficulty = EDiceResult.GreatSuccess;
                    }
                    else if (TextParserHelper.CheckKeyword(difficulty, "大失败"))
                    {
                        opt.CheckDifficulty = EDiceResult.GreatFail;
                    }
                    else if (TextParserHelper.CheckKeyword(difficulty, "失败"))
                    {
                        opt.CheckDifficulty = EDiceResult.Fail;
                    }
                    else if (TextParserHelper.CheckKeyword(difficulty, "成功"))
                    {
                        opt.CheckDifficulty = EDiceResult.Success;
                    }
                }
            }

            // The whole range, first line included, is split into success and failure options.
            TextParserHelper.Assignment(Contents, opt.ConfigSuccessOpts, opt.ConfigFailOpts);
            return opt;
        }
    }

    [LabelText("检定事件命令行")]
    public class CheckOptionCommandLine : RangeCommandLine
    {
        public override BaseOption ParseCommand()
        {
            var opt = new GamePlayEvent.Check.CheckOption();
            List<string> sections = new List<string> { "检定内容", "成功事件", "失败事件" };
            // The range is split by the three named section headers, and only the first section
            // set found supplies the check and the success and failure options.
            var sectionDatas = TextParserHelper.GetSections(Contents, sections);
            var firstSection = sectionDatas.First();
            opt.ConfigChecks = firstSection.GetValue<BaseBranchCheck>("检定内容");
            opt.ConfigSuccessOpts = firstSection.GetValue<BaseOption>("成功事件");
            opt.ConfigFailOpts = firstSection.GetValue<BaseOption>("失败事件");
            return opt;
        }
    }
}
