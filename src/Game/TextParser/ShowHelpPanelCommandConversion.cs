/*
 * Converts a help command into a GameHelpSystemOption whose Index is the first parameter read as
 * an integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("显示帮助界面")]
    public class ShowHelpPanelCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {

            if (parameters.Count < 1)
            {
                return null;
            }

            var opt = new GamePlayEvent.GameHelpSystemOption();
            // int.Parse throws on non-integer text, so a bad index stops the conversion.
            opt.Index = int.Parse(parameters[0]);
            return opt;
        }
    }
}
