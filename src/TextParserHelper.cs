/*
 * Turns authored script lines into editor event data. GetOpts and ParseCheckOtherFunc test lines
 * against the parser templates in TextParserConfig.Instance, then convert the resulting BaseLine
 * models into options and branch checks. GetSections, GetOptionData and the list Assignment
 * overloads cut text into keyword-headed blocks through GetTarRangeOptList and hand each block to
 * those parsers, while smaller converters map text to ids, vectors, anchors, targets and
 * attributes. Keyword tests use CheckKeyword, which reads and can add entries to the shared
 * KeywordCommands list. Commas inside @…@ ranges are swapped for placeholders before regex
 * matching and restored when parameters are extracted.
 */
using Game.TextParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class TextParserHelper
{
    /// <summary>
    /// 主要是拆分command触发拆开:逗号,
    /// @8,樱_13"/Getnpcinfo[接触情况=未相遇,阻絕情況=false]
    /// </summary>
    public const string CommaRangeSymbol = "@";

    /// <summary>
    /// Lazily captures everything before the first @. GetIds uses group 1 to cut dropdown text such
    /// as "abc_5@note" down to "abc_5" before splitting key and id.
    /// </summary>
    public const string IdMatchStr = "^(.*?)@";

    /// <summary>
    /// The greedy first group puts the split on the last underscore that is followed only by
    /// digits, so "a_b_3" gives key "a_b" and id "3". Text without a trailing numeric part fails,
    /// and callers fall back to a plain Split on '_'.
    /// </summary>
    public const string IdContentMatch = "^(.*)_(\\d+)$";

    #region 转换器

    #region id

    /// <summary>
    /// Resolves each '|'-separated name in str to a dropdown value. An entry matches exactly when
    /// its key equals the name, or when the name parses as an int equal to the entry's value; the
    /// first such entry wins and ends the scan. Otherwise, entries whose key contains the name
    /// become fuzzy candidates. After the scan, the candidate whose key is the fewest characters
    /// longer than the name is chosen. Names with no hit of either kind add nothing, so the result
    /// can be shorter than the input list.
    /// </summary>
    public static List<int> GetIds(this string str, Sirenix.OdinInspector.ValueDropdownList<int> editorList)
    {
        List<int> ids = new List<int>();
        // Only leading and trailing full-width or half-width colons are removed, e.g. "：a|b" gives
        // the targets "a" and "b".
        List<string> tarList = str.Trim(new char[] { '：', ':' }).Split('|').ToList();

        for (int i = 0; i < tarList.Count; i++)
        {
            // Fuzzy candidates are gathered per target as "key_id" strings.
            List<string> repercussions = new List<string>();
            foreach (Sirenix.OdinInspector.ValueDropdownItem<int> opt in editorList)
            {
                string repWord = opt.Text;
                Match idmatch = Regex.Match(opt.Text, IdMatchStr);

                if (idmatch.Success)
                {
                    repWord = idmatch.Groups[1].Value.ToString();
                }

                string key = string.Empty;
                string id = string.Empty;
                Match contentMatch = Regex.Match(repWord, IdContentMatch);

                if (contentMatch.Success)
                {
                    key = contentMatch.Groups[1].Value.ToString();
                    id = contentMatch.Groups[2].Value.ToString();
                }
                else
                {
                    // Fallback for text without a trailing digit id: the first two '_' parts
                    // become key and id. Anything other than exactly two parts is logged with the
                    // full option text, and a single part leaves id empty.
                    string[] arr = repWord.Split("_");
                    key = arr[0];
                    id = arr.Length > 1 ? arr[1] : string.Empty;
                    if (arr.Length != 2)
                    {
                        Debug.LogError("提取异常： " + opt.Text);
                    }
                }

                // An exact key hit adds the value and clears candidates gathered from earlier
                // entries, so for a given target an exact match always beats a partial one.
                if (tarList[i] == key) //匹配成功
                {
                    ids.Add(opt.Value); //比如：多条数据匹配替换获金钱(#ID3001$ ##3001_1_+_商店名$ + #ID3022$ ##3022_1_+_材料A$)
                    repercussions.Clear();
                    break;
                }
                else
                {
                    int tmpInt = 0;

                    // This runs only after the key comparison for the same entry fails, so a
                    // numeric name can match an entry by its value even when no key equals it.
                    if (int.TryParse(tarList[i], out tmpInt) && opt.Value == tmpInt)
                    {
                        ids.Add(opt.Value);
                        repercussions.Clear();
                        break;
                    }

                    //匹配数据中加入应该是有这个字段
                    //星子_12",
                    //#ID3013$ ##3013_0_＋_星子_12$",
                    //一种特殊情况 一次出现分支条件 二三四：

                    //需求文档：
                    //[能力花费电能]
                    //电能 消耗1个电能
                    // [拆包]
                    //电能 消耗1个电能
                    //只取了第一个电能
                    // #ID2126$ ##2126_1_-_电能$  [电能]
                    // #ID2126$ ##2126_2_-_拆包$  [拆包]

                    //加个优先级
                    else if (key.Contains(tarList[i]))
                    {
                        // Stored joined with '_' so the resolution loop below can split it back.
                        // The joined form always holds an underscore, which keeps arr[1] there in
                        // range.
                        string temCondition = key + "_" + id;
                        repercussions.Add(temCondition);
                    }
                }
            }

            // Picks the closest fuzzy candidate. Example: target "ab" with candidates "abc_7" and
            // "abcde_9" gives surpluses 1 and 3, so 7 is added. On equal surpluses the earlier
            // candidate stays, because the comparison is strict.
            if (repercussions.Count > 0)
            {
                //比如 电能 消耗1个电能 包含电能拆包 返回id较短的电能

                int overFlags = int.MaxValue;
                int tmpIndex = 0;
                string findStr = tarList[i];

                for (int j = 0; j < repercussions.Count; j++)
                {
                    string ktmpStr = repercussions[j];

                    string key = string.Empty;
                    string id = string.Empty;
                    Match idmatch = Regex.Match(ktmpStr, IdContentMatch);

                    if (idmatch.Success)
                    {
                        key = idmatch.Groups[1].Value.ToString();
                        id = idmatch.Groups[2].Value.ToString();
                    }
                    else
                    {
                        string[] arr = repercussions[j].Split("_");
                        key = arr[0];
                        id = arr[1];
                    }

                    int tmpCount = key.Length - findStr.Length;

                    if (tmpCount < overFlags)
                    {
                        // int.TryParse sets tmpIndex to 0 on failure and overFlags is not lowered,
                        // so a later candidate can still be taken.
                        if (!int.TryParse(id, out tmpIndex))
                        {
                            Debug.LogError("识别失败,目标文本:" + findStr + "\n模糊文本:" + repercussions[j]);
                        }
                        else
                        {
                            overFlags = tmpCount;
                        }
                    }
                }

                // 0 is the not-found marker here, so an id of 0 coming through this fuzzy path is
                // reported as missing table data.
                if (tmpIndex != 0)
                {
                    ids.Add(tmpIndex);
                }
                else
                {
                    Debug.LogError("未找到表数据:" + findStr);
                }
            }
        }

        return ids;
    }

    #endregion id

    /// <summary>
    /// Parses lines front to back. Each round tests the current first line against the configured
    /// templates in list order. The first template whose CheckMatch passes builds a BaseLine with
    /// GenParser and returns the lines still left. Parsing stops at the first line no template
    /// accepts, so that line and every later one go unparsed. The collected BaseLines are then
    /// turned into options with ParseCommand, and null options are dropped.
    /// </summary>
    public static List<GamePlayEvent.BaseOption> GetOpts(this List<string> lines, List<Game.TextParser.BaseLine> linelist = null)
    {
        //解析数据
        //获取匹配模板列表
        List<TextParserConfig.TextParserBindData> parserBindDatas = TextParserConfig.Instance.TextParsers;

        //commands数据
        if (linelist == null)
        {
            linelist = new List<BaseLine>();
        }
        // A list passed in is emptied and refilled, so the caller can read the parsed BaseLines
        // after the call but loses whatever it held before.
        linelist.Clear();

        // 持续处理直到没有更多命令或匹配失败
        while (lines.Count > 0)
        {
            bool matchedAny = false;
            // 阶段3.1 循环获取到单个模板类型的指令
            for (int i = 0; i < parserBindDatas.Count; i++)
            {
                // Kept before GenParser replaces lines, so the error message can still name the
                // line that failed.
                string firstCommand = lines[0];
                // 阶段3.2匹配
                if (parserBindDatas[i].MatchType.CheckMatch(firstCommand, parserBindDatas[i].Patterns))
                {
                    matchedAny = true;
                    //阶段3.3  生成解析模型
                    lines = parserBindDatas[i].MatchType.GenParser(lines, out BaseLine line);
                    if (line == null)
                    {
                        Debug.LogError("解析异常：" + firstCommand);
                        // One failed line discards the whole result, including lines already
                        // parsed in this call.
                        return new List<GamePlayEvent.BaseOption>();
                    }
                    else
                    {
                        linelist.Add(line);
                    }
                    // Matching restarts from the first template for the new head line, so template
                    // order sets priority.
                    break; // 成功匹配一个模板后就退出当前循环
                }
            }
            if (!matchedAny)
            {
                break; // 没有更多匹配的模板，结束循环
            }
        }

        // 将解析数据转为编辑器数据
        List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();
        for (int i = 0; i < linelist.Count; i++)
        {
            GamePlayEvent.BaseOption opt = linelist[i].ParseCommand();
            if (opt != null)
            {
                Opts.Add(opt);
            }
        }

        return Opts;
    }

    /// <summary>
    /// Fills a target from its name. The literal 主人公 marks the hero as an Npc target, and 自身 only
    /// sets IsUseTriggerElement, leaving ShowType unchanged. Names in the module's NPC list become
    /// Npc targets; because that list is checked first, a name in both lists is an Npc. Node names,
    /// and any other text, are stored as a node key, so an unknown name never fails here.
    /// </summary>
    public static void Assignment(this GamePlayEvent.TargetData target, string targetStr)
    {
        if (targetStr == "主人公")
        {
            target.ShowType = GamePlayEvent.TargetData.EShowType.Npc;
            target.IsHero = true;
        }
        else if (targetStr == "自身")
        {
            target.IsUseTriggerElement = true;
        }
        else if (CreatorHelper.ModuleEditorInfo.NpcList.Contains(targetStr))
        {
            target.ShowType = GamePlayEvent.TargetData.EShowType.Npc;
            target.TargetNpcKey = targetStr;
        }
        else if (CreatorHelper.ModuleEditorInfo.NodeList.Contains(targetStr))
        {
            target.ShowType = GamePlayEvent.TargetData.EShowType.Node;
            target.TargetNodeKey = targetStr;
        }
        else
        {
            target.ShowType = GamePlayEvent.TargetData.EShowType.Node;
            target.TargetNodeKey = targetStr;
        }
    }

    /// <summary>
    /// 转Vector2
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static Vector2 ToVector2(this string text)
    {
        // Parentheses are trimmed only from the ends, and the text must then split on ',' into
        // exactly two parts: "(31,138)" gives (31, 138), while "(1,2,3)" gives Vector2.zero.
        // Numbers are read with the invariant culture, so '.' is the decimal point. A parse
        // failure also returns zero, so (0,0) does not tell bad input from a real origin.
        string[] targetStr = text.Trim(new char[] { '(', ')' }).Split(',');

        //有些地点数值不是饱和的 比如(31,138,)
        if (targetStr.Length != 2)
        {
            return Vector2.zero;
        }

        if (float.TryParse(targetStr[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float x) && float.TryParse(targetStr[1].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float y))
        {
            return new Vector2(x, y);
        }
        else
        {
            //异常数据 可能是4张3:2 或者 16:9
            return Vector2.zero;
        }
    }

    /// <summary>
    /// 转角色锚点
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static ERolePointType ToRolePoint(this string text)
    {
        // Keywords are tried in this fixed order and the first hit wins. Text holding several
        // anchor words maps to the earliest one listed. Each test goes through CheckKeyword and
        // may register the keyword in the config.
        if (text.CheckKeyword("头顶"))
        {
            return ERolePointType.Head;
        }
        else if (text.CheckKeyword("正中"))
        {
            return ERolePointType.Center;
        }
        else if (text.CheckKeyword("底部"))
        {
            return ERolePointType.Base;
        }
        else if (text.CheckKeyword("身前"))
        {
            return ERolePointType.Front;
        }
        else if (text.CheckKeyword("身后"))
        {
            return ERolePointType.Back;
        }

        else
        {
            return ERolePointType.None;
        }
    }

    /// <summary>
    /// 转换成模板参数
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static TextParserConfig.ParamData ToParamData(this string input)
    {
        // 为每个可能的参数类型构建正则表达式
        var bestMatchData = TextParserConfig.Instance.ParamCommands
         .Select(template =>
         {
             // Every ParamCommands template is tried through GetMatch, which matches the
             // comma-protected form of the input, so captured content can still hold placeholder
             // symbols. The longest successful match wins. Since OrderByDescending is a stable
             // sort, the template earlier in the config wins on equal lengths.
             Match match = input.GetMatch(template.Patterns);
             return new { Template = template, Match = match };
         })
         .Where(x => x.Match != null && x.Match.Success)
         .OrderByDescending(x => x.Match.Length)
         .FirstOrDefault();

        if (bestMatchData != null)
        {
            // Group 0 is the whole match, so the search starts at 1, and the first capture group
            // that took part in the match becomes ParamContent. A template without capture groups
            // falls through to the untyped result below.
            for (int i = 1; i <= bestMatchData.Match.Groups.Count - 1; i++)
            {
                if (bestMatchData.Match.Groups[i].Success)
                {
                    string result = bestMatchData.Match.Groups[i].Value;
                    return new TextParserConfig.ParamData { OrginContent = input, ParamContent = result, Type = bestMatchData.Template.Type };

                }
            }
        }

        // No template matched: only the raw text is kept, and Type stays at its default value.
        return new TextParserConfig.ParamData { OrginContent = input };
    }

    //#CheckString$ ##3013_0_-_笔记$ [阻絶情況=true,总的参数列表=#CheckString$ ##3013_0_-_笔记$]
    //#CheckString$ ##3013_0_-_10$ & ##3013_0_-_18$[阻絶情況=true,总的参数列表=#CheckString$ ##3013_0_-_10$ & ##3013_0_-_18$]
    public static List<string> TrimSeparatorParam(this List<string> parameters, char separator = ',')
    {
        // Splits each parameter on the separator and keeps only the first piece. When the first
        // two pieces both parse as floats, the whole entry is kept so coordinate pairs survive.
        // Example: "a=1,b=2" becomes "a=1", "31,138" stays as it is, and a string without the
        // separator is kept unchanged. float.TryParse here uses the current culture.
        List<string> tmpparameters = new List<string>();
        for (int i = 0; i < parameters.Count; i++)
        {
            List<string> paramInfos = GetCommandSplits(parameters[i], separator);
            if (paramInfos.Count > 1)
            {
                if (float.TryParse(paramInfos[0].Trim(), out float firstValue) && float.TryParse(paramInfos[1].Trim(), out float secondValue))
                {
                    tmpparameters.Add(parameters[i]);
                }
                else
                {
                    tmpparameters.Add(paramInfos[0]);
                }
            }
            else
            {
                tmpparameters.Add(parameters[i]);
            }
        }
        return tmpparameters;
    }

    /// <summary>
    /// 获取第一个数值键值对 <命中=采购员,接触情况=未相遇>
    /// </summary>
    /// <param name="command"></param>
    /// <param name="separator">数值键值对每个的分割符 ','</param>
    /// <returns></returns>
    public static List<string> GetCommandSplits(this string command, char separator = ',')
    {
        // When the first split gives one piece, it retries with the lower- and upper-case forms of
        // the separator. For punctuation such as ',' both forms are the same character, so only
        // letter separators change. Split returns at least one element, so the result is never
        // empty.
        List<string> paramList = command.Split(separator).ToList();
        if (paramList.Count < 2)
        {
            paramList = command.Split(char.ToLower(separator)).ToList();
        }
        if (paramList.Count < 2)
        {
            paramList = command.Split(char.ToUpper(separator)).ToList();
        }
        return paramList;
    }

    /// <summary>
    /// 按类型获取指令参数内容
    /// </summary>
    /// <param name="command"></param>
    /// <param name="separator"></param>
    /// <returns></returns> 

    public static string GetParamsByType(this string command, TextParserConfig.ParamCommandBindData.EType type, char separator = ',')
    {
        // Returns the content of the first parameter whose classified type equals type, or an
        // empty string when none does.
        var item = command.GetParams().Find(o => o.Type == type);
        if (item != null)
        {
            return item.ParamContent;
        }

        return "";
    }

    /// <summary>
    /// 获取之前的参数要求 获取之后判断参数模板
    /// </summary>
    /// <param name="command"></param>
    /// <param name="separator"></param>
    /// <returns></returns>
    public static List<TextParserConfig.ParamData> GetParams(this string command, char separator = ',')
    {
        // Splits the command with GetCommandSplits and classifies each piece with ToParamData,
        // keeping order. Pieces that match no template stay in the list as untyped entries.
        List<string> paramList = command.GetCommandSplits(separator);

        List<TextParserConfig.ParamData> newParams = new List<TextParserConfig.ParamData>();

        for (int i = 0; i < paramList.Count; i++)
        {
            TextParserConfig.ParamData data = paramList[i].ToParamData();

            newParams.Add(data);
        }

        return newParams;
    }

    /// <summary>
    /// 获取整条指令参数集合
    /// </summary>
    /// <param name="command"></param>
    /// <param name="separator"></param>
    /// <returns></returns>
    public static List<TextParserConfig.ParamData> GetParamsOverall(this string command, char separator = ',')
    {
        // Uses the same splitting rules as GetCommandSplits, written inline: one split on the
        // separator and, if that yields a single piece, tries with its case variants. Each piece
        // is then classified with ToParamData.
        List<string> paramList = command.Split(separator).ToList();
        if (paramList.Count < 2)
        {
            paramList = command.Split(char.ToLower(separator)).ToList();
        }
        if (paramList.Count < 2)
        {
            paramList = command.Split(char.ToUpper(separator)).ToList();
        }

        List<TextParserConfig.ParamData> newParams = new List<TextParserConfig.ParamData>();
        for (int i = 0; i < paramList.Count; i++)
        {
            TextParserConfig.ParamData data = paramList[i].ToParamData();
            newParams.Add(data);
        }

        return newParams;
    }

    /// <summary>
    /// 解析选项的指令
    /// </summary>
    /// <returns></returns>
    public static List<GamePlayEvent.OptionData> GetOptionData(this List<string> TextContent)
    {
        //List<TextParserConfig.ParamData> 用来分割区别
        Dictionary<List<TextParserConfig.ParamData>, List<string>> source = new Dictionary<List<TextParserConfig.ParamData>, List<string>>();

        // [选项关键词：<INDEX1: 你昨晚去哪啦？>]
        // [选项信息=你昨晚去哪啦？,过滤Id=,占位符=false]
        List<TextParserConfig.ParamData> lastKeys = null;
        //前缀
        TextParserConfig.ParamCommandBindData sectionDataPreTemplate = TextParserConfig.Instance.ParamCommands.Find(o => o.Type == TextParserConfig.ParamCommandBindData.EType.EventOptionInfo);

        // Groups script lines into options. A line whose first parameter classifies as
        // EventOptionInfo opens a new option, and its parameter list becomes the dictionary key.
        // The lines that follow are that option's body until the next accepted header, and lines
        // before the first header are dropped. Each option then takes its description, trait
        // locks, awards and tip from the header and parses its body into branch checks and config
        // functions.
        string preContent = string.Empty;

        for (int text = 0; text < TextContent.Count; text++)
        {
            string item = TextContent[text];

            List<TextParserConfig.ParamData> pData = item.GetParamsOverall();

            //读表修改
            bool isIgnore = false;
            bool isOtherSection = false;

            if (pData.Count > 0)
            {
                //选项[选项信息=你昨晚去哪啦？,过滤Id=,占位符=false]
                TextParserConfig.ParamData firstData = pData[0];

                if (firstData.Type == TextParserConfig.ParamCommandBindData.EType.EventOptionInfo)
                {
                    //子剧情判断
                    if (sectionDataPreTemplate != null && sectionDataPreTemplate.Patterns.Count > 0)
                    {
                        // Matched against the raw header text, not the comma-protected form used
                        // for classification.
                        Match match = Regex.Match(firstData.OrginContent, sectionDataPreTemplate.Patterns[0]);
                        if (match.Success)
                        {
                            string tmpPreContent = match.Groups[1].Value.ToString();
                            if (!string.IsNullOrEmpty(tmpPreContent))
                            {
                                if (string.IsNullOrEmpty(preContent))
                                {
                                    // The first non-empty group 1 becomes the sub-plot prefix. A
                                    // later header with a different prefix is not opened as a new
                                    // option.
                                    preContent = tmpPreContent;
                                }  
                                else if (preContent != tmpPreContent)
                                {
                                    isOtherSection = true;
                                }
                            }
                        }
                    }

                    if (!isOtherSection)
                    {
                        // List keys compare by reference, so each accepted header gets its own
                        // entry even when two header lines have the same text.
                        lastKeys = pData;
                        isIgnore = true;
                        source.Add(lastKeys, new List<string>());
                    }
                }
            }

            // Accepted header lines are skipped here. A header rejected for another prefix falls
            // through and becomes a body line of the current option.
            if (!isIgnore && lastKeys != null)
            {
                source[lastKeys].Add(item);
            }
        }

        List<GamePlayEvent.OptionData> result = new List<GamePlayEvent.OptionData>();
        foreach (var item in source)
        {
            GamePlayEvent.OptionData option = new GamePlayEvent.OptionData();
            Match match = Regex.Match(item.Key[0].OrginContent, sectionDataPreTemplate.Patterns[0]);
            bool isMatch = match.Success;
            string tmpGroupStr = "";
            if (isMatch)
            {
                // With a single capture group (Groups.Count is 2 because group 0 is counted), the
                // description is group 1; patterns with more groups use group 3. When the raw
                // header does not match, the ParamContent found during classification is used
                // instead.
                if (match.Groups.Count <= 2)
                {
                    tmpGroupStr = match.Groups[1].Value.ToString();
                }
                else
                {
                    tmpGroupStr = match.Groups[3].Value.ToString();
                }
            }
            else
            {
                tmpGroupStr = item.Key[0].ParamContent;
            }
            // Removes range markers, then turns placeholders back into the full-width and
            // half-width commas they replaced.
            tmpGroupStr = tmpGroupStr.Replace(CommaRangeSymbol, "");
            TransferList.ForEach(o => tmpGroupStr = tmpGroupStr.Replace(o.Variety, o.Orgin));
            option.Localization_Description.InputText = tmpGroupStr;
            option.Localization_Description.Characteristic = CreatorHelper.ModuleEditorInfo.ModuleKey;
            
            // Index 0 is the option header itself, so only later parameters are read. Trait lists
            // are '|'-separated, and types not handled here are ignored.
            for (int i = 1; i < item.Key.Count; i++)
            {
                switch (item.Key[i].Type)
                {
                    case TextParserConfig.ParamCommandBindData.EType.TraitLimitInfo:
                        option.TraitLocks.AddRange(item.Key[i].ParamContent.Split('|').ToList());
                        break;
                    case TextParserConfig.ParamCommandBindData.EType.TraitRewardInfo:
                        option.TraitAwards.AddRange(item.Key[i].ParamContent.Split('|').ToList());
                        break;
                    case TextParserConfig.ParamCommandBindData.EType.EventOptionDecInfo:
                        option.Localization_OptionTip = new LocalizationKeyData();
                        option.Localization_OptionTip.InputText = item.Key[i].ParamContent;
                        break;
                }
            }

            List<string> opts = item.Value;
            // Leading check lines are parsed as branch checks first, and the same body list is
            // then passed to GetOpts for the option's functions.
            option.Checks = ParseCheckOtherFunc(opts);
            option.ConfigFuncs = opts.GetOpts();
            result.Add(option);
        }

        return result;
    }

    /// <summary>
    /// 提取匹配
    /// </summary>
    /// <param name="commandLine"></param>
    /// <param name="patterns"></param>
    /// <returns></returns>
    public static Match GetMatch(this string commandLine, List<string> patterns)
    {
        // Tries patterns in list order against the comma-protected text and returns the first
        // successful match. When none succeeds, it returns the last failed Match, or null for an
        // empty pattern list, so callers test both null and Success.
        Match bestMatch = null;

        for (int i = 0; i < patterns.Count; i++)
        {
            bestMatch = Regex.Match(commandLine.ToTransferSymb(), patterns[i]);
            if (bestMatch.Success)
            {
                return bestMatch;
            }
        }
        return bestMatch;
    }

    /// <summary>
    /// 获取所有匹配子项
    /// </summary>
    /// <param name="bestMatch"></param>
    /// <returns></returns>
    public static List<string> GetParams(this Match bestMatch)
    {
        // Returns the match's capture values, or the whole match when the pattern has no groups.
        // Values go through TrimSeparatorParam before placeholders are undone, so commas protected
        // by @ ranges survive the split. Example: a captured "@a$b@,c" is trimmed to "@a$b@",
        // loses its markers to become "a$b", and comes back as "a,b". A null match gives an empty
        // list.
        if (bestMatch != null)
        {
            GroupCollection coll = bestMatch.Groups;
            List<string> newParams = new List<string>();
            if (coll.Count <= 0)
            {
                return newParams;
            }
            //有多个参数的情况下去除整体参数
            if (coll.Count > 1)
            {
                newParams = coll.Cast<Group>().Skip(1).Select(g => g.Value).ToList();
            }
            else
            {
                newParams = coll.Cast<Group>().Select(g => g.Value).ToList();
            }

            List<string> tmpList = new List<string>();
            for (int j = 0; j < newParams.Count; j++)
            {
                string templateName = newParams[j];
                tmpList.Add(templateName);
            }
            tmpList = tmpList.TrimSeparatorParam();
            newParams.Clear();
            for (int i = 0; i < tmpList.Count; i++)
            {
                string tmpGroupStr = tmpList[i];
                tmpGroupStr = tmpGroupStr.Replace(CommaRangeSymbol, "");
                TransferList.ForEach(o => tmpGroupStr = tmpGroupStr.Replace(o.Variety, o.Orgin));
                newParams.Add(tmpGroupStr);
            }
            return newParams;
        }

        return new List<string>();
    }

    /// <summary>
    /// One placeholder pair: Orgin is a comma character found inside @ ranges, and Variety is the
    /// symbol it is swapped for while matching.
    /// </summary>
    public class TransferCommaSymbol
    {
        public string Orgin = "";
        public string Variety = "";
    }

    /// <summary>
    /// GetRangeCommaStr maps Orgin to Variety; GetParams(Match) and GetOptionData map Variety back
    /// to Orgin.
    /// </summary>
    public static List<TransferCommaSymbol> TransferList = new List<TransferCommaSymbol>()
    {
        new TransferCommaSymbol(){Orgin="，" ,Variety="￥"},
        new TransferCommaSymbol(){ Orgin = ",",Variety="$"}
    };

    /// <summary>
    /// Prepares a line for regex matching: protects commas inside @ ranges, then passes the result
    /// through ToEnSymb.
    /// </summary>
    public static string ToTransferSymb(this string matchStr)
    {
        matchStr = GetRangeCommaStr(matchStr);
        return matchStr.ToEnSymb();
    }

    public static string GetRangeCommaStr(string matchStr)
    {
        if (string.IsNullOrEmpty(matchStr))
        {
            return matchStr;
        }
        bool open = false;
        bool close = false;
        string lastTrans = string.Empty;
        for (int i = 0; i < matchStr.Length; i++)
        {
            string tmpStr = matchStr[i].ToString();
            if (tmpStr == CommaRangeSymbol)
            {
                if (!open)
                {
                    open = true;
                }
                else
                {
                    close = true;
                    open = false;
                }
                lastTrans += tmpStr;
            }
            else
            {
                if (open)
                {
                    TransferCommaSymbol tcs = TransferList.Find(o => o.Orgin == tmpStr);
                    if (tcs != null)
                    {
                        tmpStr = tcs.Variety;
                    }
                    lastTrans += tmpStr;
                }
                else
                {
                    lastTrans += tmpStr;
                }
            }
        }

        if (close)
        {
            return lastTrans;
        }
        else
        {
            return matchStr;
        }
    }

    /// <summary>
    /// 检测字符串中是否含有指定关键字
    /// </summary>
    /// <param name="commandLine"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool CheckKeyword(this string commandLine, string key)
    {
        // Looks up the synonym list configured for key and reports whether the line contains any
        // synonym as a substring. With no entry for key, it falls back to a plain Contains. On a
        // hit it adds an entry holding just key to the shared KeywordCommands, so later calls for
        // that key take the configured path; a miss adds nothing.
        TextParserConfig.KeywordCommandBindData bindData = TextParserConfig.Instance.KeywordCommands.Find(o => o.Key == key);

        if (bindData != null)
        {
            for (int i = 0; i < bindData.Searchs.Count; i++)
            {
                if (commandLine.Contains(bindData.Searchs[i]))
                {
                    return true;
                }
            }
        }
        else
        {
            if (commandLine.Contains(key))
            {
                TextParserConfig.Instance.KeywordCommands.Add(new TextParserConfig.KeywordCommandBindData
                {
                    Key = key,
                    Searchs = new List<string>() { key },
                });
                return true;
            }
        }

        return false;
    }

    #endregion 转换器

    #region 解析函数内容

    /// <summary>
    /// 解析函数内容
    /// </summary>
    /// <param name="contents"></param>
    /// <returns></returns>
    public static List<GamePlayEvent.BaseOption> ParseOtherFunc(List<string> contents)
    {
        // Delegates to GetOpts, so block lines after the first line no template accepts are not
        // parsed.
        return contents.GetOpts();
    }

    /// <summary>
    /// Parses only the leading run of check lines. It uses the template whose MatchType is exactly
    /// CheckTextParser; GetType equality means subclasses do not count. Parsing stops at the first
    /// line the template rejects or fails to parse and returns the checks built so far. An empty
    /// list gives no checks.
    /// </summary>
    public static List<BaseBranchCheck> ParseCheckOtherFunc(List<string> contents)
    {
        List<BaseBranchCheck> checks = new List<BaseBranchCheck>();
        TextParserConfig.TextParserBindData textParserBindData = TextParserConfig.Instance.TextParsers.Find(o => o.MatchType.GetType() == typeof(CheckTextParser));
        // 持续处理直到没有更多命令或匹配失败
        while (contents.Count > 0)
        {
            bool matchedAny = false;
            if (textParserBindData.MatchType.CheckMatch(contents[0], textParserBindData.Patterns))
            {
                matchedAny = true;
                string firstCommand = contents[0];
                // contents is rebound to the remaining lines only inside this method; the caller's
                // variable still refers to the list it passed in.
                contents = textParserBindData.MatchType.GenParser(contents, out BaseLine line);
                if (line == null)
                {
                    Debug.LogError("解析异常：" + firstCommand);
                    break;
                }
                BaseBranchCheck check = line.CheckParseCommand();
                checks.Add(check);
                if (contents.Count == 0)
                {
                    break;
                }
            }
            if (!matchedAny)
            {
                break; // 没有更多匹配的模板，结束循环
            }
        }
        return checks;
    }

    #endregion 解析函数内容

    #region 解析属性匹配

    /// <summary>
    /// 解析数值比较属性
    /// </summary>
    /// <param name="commandLine"></param>
    /// <returns></returns>
    public static TextParserConfig.CheckParserAttrData GetCheckAttr(this string commandLine)
    {
        // Maps the first keyword found to one of three fields, testing base attributes, then
        // exploration skills, then extra role attributes. Only one field is set, and text with
        // none of the keywords returns data with all three at their defaults. Because CheckKeyword
        // tests substrings, a line naming several stats resolves to the earliest in this chain.
        TextParserConfig.CheckParserAttrData data = new TextParserConfig.CheckParserAttrData();
        if (commandLine.CheckKeyword("力量"))
        {
            data.CheckAttr = EHeroAttribute.STR;
        }
        else if (commandLine.CheckKeyword("敏捷"))
        {
            data.CheckAttr = EHeroAttribute.DEX;
        }
        else if (commandLine.CheckKeyword("智力"))
        {
            data.CheckAttr = EHeroAttribute.INT;
        }
        else if (commandLine.CheckKeyword("意志"))
        {
            data.CheckAttr = EHeroAttribute.POW;
        }
        else if (commandLine.CheckKeyword("体质"))
        {
            data.CheckAttr = EHeroAttribute.CON;
        }
        else if (commandLine.CheckKeyword("斗殴"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Combat;
        }
        else if (commandLine.CheckKeyword("射击"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.LongRange;
        }
        else if (commandLine.CheckKeyword("运动"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Motion;
        }
        else if (commandLine.CheckKeyword("隐匿"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Stealth;
        }
        else if (commandLine.CheckKeyword("感知"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Listen;
        }
        else if (commandLine.CheckKeyword("观察"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Scout;
        }
        else if (commandLine.CheckKeyword("交涉"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Persuade;
        }
        else if (commandLine.CheckKeyword("心理学"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Psychology;
        }
        else if (commandLine.CheckKeyword("博学"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Erudite;
        }
        else if (commandLine.CheckKeyword("神秘学"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Occultism;
        }
        else if (commandLine.CheckKeyword("能工巧匠"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.SleightOfHand;
        }
        else if (commandLine.CheckKeyword("医术"))
        {
            data.CheckSkillId = GamePlayEvent.EExploreSkill.Medicine;
        }
        else if (commandLine.CheckKeyword("当前血量值"))
        {
            data.CheckExtraId = ERoleExtraAttribute.CurrentHp;
        }
        else if (commandLine.CheckKeyword("当前精神值"))
        {
            data.CheckExtraId = ERoleExtraAttribute.CurrentSan;
        }
        else if (commandLine.CheckKeyword("当前魔法值"))
        {
            data.CheckExtraId = ERoleExtraAttribute.CurrentMp;
        }
        else if (commandLine.CheckKeyword("幸运"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Luck;
        }
        else if (commandLine.CheckKeyword("闪避"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Dodge;
        }
        else if (commandLine.CheckKeyword("金钱"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Gold;
        }
        else if (commandLine.CheckKeyword("子弹"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Bullet;
        }
        else if (commandLine.CheckKeyword("护甲"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Armor;
        }
        else if (commandLine.CheckKeyword("耐久回复"))
        {
            data.CheckExtraId = ERoleExtraAttribute.HpRover;
        }
        else if (commandLine.CheckKeyword("魔法回复"))
        {
            data.CheckExtraId = ERoleExtraAttribute.MpRover;
        }
        else if (commandLine.CheckKeyword("零件"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Parts;
        }
        else if (commandLine.CheckKeyword("速度"))
        {
            data.CheckExtraId = ERoleExtraAttribute.Speed;
        }

        return data;
    }

    /// <summary>
    /// True when any pattern matches somewhere in comandStr. This method adds no anchoring, and an
    /// empty pattern list gives false.
    /// </summary>
    public static bool CheckCommandIsHead(string comandStr, List<string> parmList)
    {
        bool result = false;

        for (int i = 0; i < parmList.Count; i++)
        {
            if (Regex.IsMatch(comandStr, parmList[i]))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    #endregion 解析属性匹配

    #region 任务链相关

    /// <summary>
    /// The first keyword hit in this order sets the state; text with none of these keywords stays
    /// None.
    /// </summary>
    public static MOD.ETaskChainStatus GetChainState(string checkStr)
    {
        MOD.ETaskChainStatus state = MOD.ETaskChainStatus.None;

        if (checkStr.CheckKeyword("已开始"))
        {
            state = MOD.ETaskChainStatus.Started;
        }
        else if (checkStr.CheckKeyword("已关闭"))
        {
            state = MOD.ETaskChainStatus.Closed;
        }
        else if (checkStr.CheckKeyword("已完成"))
        {
            state = MOD.ETaskChainStatus.Completed;
        }
        else if (checkStr.CheckKeyword("未开始"))
        {
            state = MOD.ETaskChainStatus.Untriggered;
        }

        return state;
    }

    /// <summary>
    /// Completed is both the first keyword tested and the default, so text with no recognised word
    /// still returns Completed.
    /// </summary>
    public static TaskChainCheck.ECheckNodeState GetCheckNodeState(string checkStr)
    {
        TaskChainCheck.ECheckNodeState state = TaskChainCheck.ECheckNodeState.Completed;

        if (checkStr.CheckKeyword("完成"))
        {
            state = TaskChainCheck.ECheckNodeState.Completed;
        }
        else if (checkStr.CheckKeyword("正在进行"))
        {
            state = TaskChainCheck.ECheckNodeState.Run;
        }
        else if (checkStr.CheckKeyword("未激活"))
        {
            state = TaskChainCheck.ECheckNodeState.UnActive;
        }

        return state;
    }

    /// <summary>
    /// 不存在 must be tested before 存在 because it contains 存在 as a substring. In the other order,
    /// every 不存在 line would read as Exist. Text with neither keyword returns NoExist.
    /// </summary>
    public static TaskChainCheck.ECheckChainExist GetCheckExit(string checkStr)
    {
        TaskChainCheck.ECheckChainExist state = TaskChainCheck.ECheckChainExist.NoExist;

        if (checkStr.CheckKeyword("不存在"))
        {
            state = TaskChainCheck.ECheckChainExist.NoExist;
        }
        else if (checkStr.CheckKeyword("存在"))
        {
            state = TaskChainCheck.ECheckChainExist.Exist;
        }

        return state;
    }

    #endregion 任务链相关

    #region 段落

    /// <summary>
    /// 根据关键词集合分割并    如果多个相同关键词 则输出多个相同段落
    /// </summary>
    /// <param name="keys"></param>
    /// <param name="cropTexts">额外参与分段的内容</param>
    /// <returns></returns>
    public static List<TextParserConfig.SectionData> GetSections(this List<string> contents, List<string> keys, List<string> cropTexts = null)
    {
        //==================子分割拆分指令
        List<string> endKeyList = keys;

        // Cuts contents into paragraphs. A line containing one of keys, tested in keys order,
        // becomes a paragraph head. The lines after it, up to the matching end line found by
        // GetTarRangeOptList, form its body. The body is parsed as branch checks when it starts
        // with any; otherwise it is parsed as options. Data stays null when neither yields
        // anything. Lines that are neither heads nor inside a body go to cropTexts.
        bool ishead = false;

        List<TextParserConfig.ParagraphData> lines = new List<TextParserConfig.ParagraphData>();

        for (int i = 0; i < contents.Count; i++)
        {
            string item = contents[i];
            ishead = false;

            for (int j = 0; j < keys.Count; j++)
            {
                string AssignmentKey = keys[j];

                if (item.CheckKeyword(AssignmentKey))
                {
                    ishead = true;

                    //剧情会截取参数  后期根据需求是否需要
                    List<string> sectionTextContent = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, AssignmentKey, endKeyList);

                    //修正跳过
                    i += sectionTextContent.Count;

                    //alog 先解析内容 后面添加段落信息
                    object sectionData = null;
                    // Checks are tried first; the same body is read as options only when no check
                    // parses, so Data holds one kind or the other.
                    List<BaseBranchCheck> checks = ParseCheckOtherFunc(sectionTextContent);
                    if (checks.Count > 0)
                    {
                        sectionData = checks;
                    }
                    else
                    {
                        List<GamePlayEvent.BaseOption> sectionTextparser = ParseOtherFunc(sectionTextContent);
                        if (sectionTextparser.Count > 0)
                        {
                            sectionData = sectionTextparser;
                        }
                    }

                    var data = new TextParserConfig.ParagraphData();
                    // The paragraph is recorded even when its body parsed to nothing, which keeps
                    // the head in the order used for grouping below.
                    lines.Add(data);
                    data.Key = AssignmentKey;
                    if (sectionData == null)
                    {
                        break;
                    }
                    else
                    {
                        data.Data = sectionData;
                    }

                    break;
                }
            }

            if (!ishead && cropTexts != null)
            {
                cropTexts.Add(item);
            }
        }

        List<TextParserConfig.SectionData> sections = new List<TextParserConfig.SectionData>();

        //判断是否有多个相同段落
        bool isAddCollection = false;
        // When some key heads more than one paragraph, each section starts at a paragraph keyed
        // keys[0]. It then takes the following paragraphs that appear in keys order, at most one
        // per key. Example with keys [A,B]: paragraphs A,B,A,B give {A,B} and {A,B}, and A,A,B
        // give {A} and {A,B}. Otherwise all paragraphs form one section.
        for (int i = 0; i < keys.Count; i++)
        {
            if (lines.Where(o => o.Key == keys[i]).ToList().Count > 1)
            {
                isAddCollection = true;
                break;
            }
        }
        if (isAddCollection)
        {
            int index = 0;
            while (index < lines.Count)
            {
                if (keys[0] == lines[index].Key)
                {
                    TextParserConfig.SectionData sectionData = new TextParserConfig.SectionData();
                    for (int i = 0; i < keys.Count; i++)
                    {
                        if (index < lines.Count)
                        {
                            if (lines[index].Key == keys[i])
                            {
                                sectionData.Paragraphs.Add(lines[index]);
                                index++;
                            }
                        }
                    }
                    sections.Add(sectionData);
                }
                else
                {
                    // A paragraph not reached from a keys[0] paragraph, such as one before the
                    // first keys[0] paragraph, is skipped and does not appear in any section.
                    index++;
                }
            }
        }
        else
        {
            TextParserConfig.SectionData sectionData = new TextParserConfig.SectionData();
            sectionData.Paragraphs.AddRange(lines);
            sections.Add(sectionData);
        }

        return sections;
    }


    #endregion 段落

    #region 成功与失败事件赋值

    /// <summary>
    /// Splits contents into success and failure blocks. Each 成功事件 or 失败事件 line opens a block that
    /// runs to the next such line with the same head key. The block is parsed with ParseOtherFunc,
    /// appended to the matching list, and skipped over. Heads under other head keys stay inside the
    /// enclosing block, and other lines outside blocks go to cropTexts.
    /// </summary>
    public static void Assignment(this List<string> contents, List<GamePlayEvent.BaseOption> successOpts, List<GamePlayEvent.BaseOption> failOpts, List<string> cropTexts = null)
    {
        //==================赋值指令
        List<string> endKeyList = new List<string>() { "成功事件", "失败事件" };

        for (int i = 0; i < contents.Count; i++)
        {
            string item = contents[i];

            if (item.CheckKeyword("成功事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "成功事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    successOpts.AddRange(opts);
                }
                // Adding the block count leaves i on the last body line, so the loop increment
                // lands on the end line, which is then handled as a head of its own.
                i += tarContents.Count;
            }
            else if (item.CheckKeyword("失败事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "失败事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    failOpts.AddRange(opts);
                }
                i += tarContents.Count;
            }
            else if (cropTexts != null)
            {
                cropTexts.Add(item);
            }
        }
    }

    /// <summary>
    /// Uses the same block splitting with four result kinds. 大成功事件 and 大失败事件 are tested first
    /// because they contain 成功事件 and 失败事件 as substrings. In the other order, a great-success head
    /// would be filed as a plain success.
    /// </summary>
    public static void Assignment(this List<string> contents, MOD.ResultFuncData resultFuncData, List<string> cropTexts = null)
    {
        //==================赋值指令
        List<string> endKeyList = new List<string>() { "成功事件", "失败事件", "大成功事件", "大失败事件" };

        for (int i = 0; i < contents.Count; i++)
        {
            string item = contents[i];

            if (item.CheckKeyword("大成功事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "大成功事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    resultFuncData.GreatSuccessOpts.AddRange(opts);
                }
                i += tarContents.Count;
            }
            else if (item.CheckKeyword("大失败事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "大失败事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    resultFuncData.GreatFailOpts.AddRange(opts);
                }
                i += tarContents.Count;
            }
            else if (item.CheckKeyword("成功事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "成功事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    resultFuncData.SuccessOpts.AddRange(opts);
                }
                i += tarContents.Count;
            }
            else if (item.CheckKeyword("失败事件"))
            {
                List<string> tarContents = GetTarRangeOptList(contents.Skip(i + 1).ToList(), item, "失败事件", endKeyList);
                List<GamePlayEvent.BaseOption> opts = ParseOtherFunc(tarContents);
                if (opts != null && opts.Count > 0)
                {
                    resultFuncData.FailOpts.AddRange(opts);
                }
                i += tarContents.Count;
            }
            else if (cropTexts != null)
            {
                cropTexts.Add(item);
            }
        }
    }

    /// <summary>
    /// Returns the trimmed text in front of the keyword, which serves as a block's head key; e.g.
    /// "A1 成功事件" gives "A1" when no synonyms are configured. The configured synonyms, or else the
    /// keyword itself, are tried in order, and the first match wins. (.+) is greedy, so the text
    /// runs up to the last occurrence, and the result is empty when no synonym has text in front of
    /// it. Synonyms go into the pattern unescaped, so regex metacharacters in them act as syntax.
    /// </summary>
    public static string GetHeadKey(this string titleLine, string checkKeyWord)
    {
        string result = string.Empty;
        //赋值指令加变体 获取关键id
        string headTemplate = @"(.+)(?={0})";

        TextParserConfig.KeywordCommandBindData parsers = TextParserConfig.Instance.KeywordCommands.Find(o => o.Key == checkKeyWord);

        List<string> checkTIds = new List<string>();

        if (parsers != null)
        {
            checkTIds.AddRange(parsers.Searchs);
        }
        else
        {
            checkTIds.Add(checkKeyWord);
        }

        for (int i = 0; i < checkTIds.Count; i++)
        {
            //(#ID3501$|##3501_0_赋值=接近对象|##3501_0_替换=接近接近对象)(.+)(?=#|$|。|\n)

            string headPattern = string.Format(headTemplate, checkTIds[i]);
            Match headMatch = Regex.Match(titleLine, headPattern);
            if (headMatch.Success)
            {
                return headMatch.Groups[1].Value.Trim();
            }
        }

        return result;
    }  

    /// <summary>
    /// 获取指定关键词范围的文本集合
    /// </summary>
    /// <param name="commndLines">命令列表</param>
    /// <param name="titleLine">首关键词文本流</param>
    /// <param name="checkKeyWord">检测关键词</param>
    /// <param name="endKeyList">结尾关键词</param>
    /// <returns></returns>
    public static List<string> GetTarRangeOptList(List<string> commndLines, string titleLine, string checkKeyWord, List<string> endKeyList)
    {
        //赋值指令加变体 获取关键id
        string headKey = titleLine.GetHeadKey(checkKeyWord);

        // Collects lines after a head until an end line whose head key equals the head's own.
        // End-keyword lines under a different head key stay in the block, and if no end line
        // appears, the rest of the list is taken. Example with end keys 成功事件 and 失败事件, no
        // synonyms, and title "A成功事件": lines x, B失败事件, y, A失败事件, z give x, B失败事件, y. The end line
        // is excluded, so callers resume from it.
        List<string> opts = new List<string>();

        for (int i = 0; i < commndLines.Count; i++)
        {
            string item = commndLines[i];

            bool isEnd = false;
            for (int j = 0; j < endKeyList.Count; j++)
            {
                string key = endKeyList[j];
                if (item.CheckKeyword(key))
                {
                    string endKey = item.GetHeadKey(key);

                    if (headKey == endKey)
                    {
                        isEnd = true;
                    }
                    if (isEnd)
                    {
                        break;
                    }
                }
            }
            if (isEnd)
            {
                break;
            }

            opts.Add(item);
        }
        return opts;
    }

    #endregion 成功与失败事件赋值
}
