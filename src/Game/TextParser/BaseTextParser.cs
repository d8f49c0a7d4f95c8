/*
 * Base for line parsers. CheckMatch tests a line against regex patterns, and GenParser, which
 * subclasses override, takes lines from the list and turns them into a BaseLine.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using System.Text.RegularExpressions;

namespace Game.TextParser
{
    public class BaseTextParser : MOD_ES3Data
    {
        public bool CheckMatch(string line, List<string> patterns)
        {
            // Patterns are tested against the line as GameHelper.ToEnSymb returns it, not against
            // the raw text. An empty result counts as no match.
            line = GameHelper.ToEnSymb(line);
            if (string.IsNullOrEmpty(line))
                return false;

            for (int i = 0; i < patterns.Count; i++)
            {
                if (Regex.IsMatch(line, patterns[i]))
            {
                return true;
            }
            }

            return false;
        }

        public virtual List<string> GenParser(List<string> lines, out BaseLine data)
        {
            // The base parser consumes no lines and yields no data.
            data = null;
            return lines;
        }
    }
}
