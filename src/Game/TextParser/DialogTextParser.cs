/*
 * Collects a dialogue block. The first line becomes the role command, and the lines after it are
 * appended to the text until one matches any configured parser's patterns. That line starts the
 * next block and stays at the head of the returned list.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("对话内容解析")]
    public class DialogTextParser: BaseTextParser
    {
        public override List<string> GenParser(List<string> lines, out BaseLine data)
        {

            var command = new DialogueCommandLine();
            command.RoleCommand = lines[0];
            lines = lines.Skip(1).ToList();

            while (lines.Count > 0)
            {
                var line = lines[0];

                bool findingEnd = true;
                for (int i = 0; i < TextParserConfig.Instance.TextParsers.Count; i++)
                {
                    // A line matching any parser's patterns ends the dialogue. For example, with
                    // lines [role, "a", "b", next], Text becomes "a\nb" and [next] is returned.
                    if (TextParserHelper.GetMatch( line, TextParserConfig.Instance.TextParsers[i].Patterns).Success)
                    {
                        findingEnd = false;
                        break;
                    }
                }

                if (findingEnd)
                {
                    if (!string.IsNullOrEmpty(command.Text))
                    {
                        command.Text += "\n";
                    }
                    command.Text += line;
                    lines = lines.Skip(1).ToList();
                }
                else
                {
                    break;
                }

            }

            data = command;
            return lines;
        }
    }
}
