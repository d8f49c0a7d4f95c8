/*
 * Wraps the first pending line, unchanged, into an ActionCommandLine and returns the remaining
 * lines for the next parser.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("行为命令解析")]
    public class ActionCommandParser : BaseTextParser
    {
        public override List<string> GenParser(List<string> lines, out BaseLine data)
        {

            //填入基础信息
            var command = new ActionCommandLine();
            // The caller must pass at least one line, because lines[0] is read without a check.
            command.Command = lines[0];
            lines = lines.Skip(1).ToList();
          
            data = command;
            return lines;
        }
    }
}
