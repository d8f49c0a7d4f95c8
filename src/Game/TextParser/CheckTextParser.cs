/*
 * Wraps a check line into a CheckCommandLine and returns the remaining lines. BaseLine is the base
 * for parsed lines, and its two conversions return null unless a subclass overrides them.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    public class CheckTextParser : BaseTextParser
    {
        public override List<string> GenParser(List<string> lines, out BaseLine data)
        {
             var command = new CheckCommandLine();
            command.CommonContent = lines[0];
            // Only the first line is consumed, so a check occupies exactly one line.
            lines = lines.Skip(1).ToList();
            data = command;
            return lines;
        }
    }
    /// <summary>
    /// 文本行数据
    /// </summary>
    public class BaseLine : MOD_ES3Data
    {


        public virtual GamePlayEvent.BaseOption ParseCommand()
        {
            return null;
        }

        public virtual BaseBranchCheck CheckParseCommand()
        {
            return null;
        }

    }
}
