/*
 * Parses a block that runs from a title line to a matching end line, collecting the lines in
 * between. When the end is found, the title is matched against the configured range commands, and
 * a clone of the matching template receives the title and the collected lines. If no end is found,
 * the title is put back, so the returned list equals the input, data stays null and an error is
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using System.Text.RegularExpressions;

namespace Game.TextParser
{
    [LabelText("范围内容命令解析")]
    public class RangeTextParser: BaseTextParser
    {
        [LabelText("结束指令表达式")]
        public string EndCommonRex = "-<";
        public override List<string> GenParser(List<string> lines, out BaseLine data)
        {
            data = null;

            //填入基础信息
            string title = lines[0];

            List<string> datas = new List<string>();
            lines = lines.Skip(1).ToList();
            int dtIndex = 0;
            bool find = false;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                dtIndex++;
                Match match = Regex.Match(line, EndCommonRex);
                // An end line must match the pattern, and what remains after the marker is removed
                // must appear in the title. For example, title "A:x" ends at "-<A". A bare "-<"
                // leaves "", which IndexOf finds at 0, so it ends any block.
                if (match.Success && title.IndexOf(line.Replace(EndCommonRex, "")) != -1)
                {
                    find = true;
                    break;
                }
                else
                {
                    datas.Add(line);
                }
            }

            if (find)
            { 
                for (int i = 0; i < TextParserConfig.Instance.RangeCommands.Count; i++)
                {
                    var range = TextParserConfig.Instance.RangeCommands[i];
                    for (int j = 0; j < range.Keys.Count; j++)
                    {
                        var key = range.Keys[j];
                        // Every key of every range command is checked, so when several match, the
                        // last match wins.
                        if (TextParserHelper.CheckKeyword(title, key))
                        {
                            var command = GameHelper.Clone(range.Target);

                            command.StartLine = title;
                            command.Contents = datas;
                            data = command;
                        }
                    }
                }
            }

            if (find)
            {
                // dtIndex also counts the end line, so this skip drops both the body and the end
                // marker.
                lines = lines.Skip(dtIndex).ToList();
            }
            else
            {
                lines.Insert(0, title);
                UnityEngine.Debug.LogError("未找到" + title + "的结束命令");
            }

            return lines;
        }
    }
}
