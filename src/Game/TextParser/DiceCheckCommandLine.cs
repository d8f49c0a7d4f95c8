/*
 * Declares two public fields, StartLine and Contents, which the ES3 converter saves.
 */
using System.Collections.Generic;

namespace Game.TextParser
{
    public partial class DiceCheckCommandLine
    {
        public List<string> Contents;

        public string StartLine;
    }
}
