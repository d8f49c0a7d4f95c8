/*
 * Builds an EnterAnimFirestPersonPanel option from an animation name and a Time value, which are
 * the first two parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("主视角界面动画")]
    public class EnterFirestAnimCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }
            // Time is parsed with the invariant culture, so "1.5" gives 1.5 on any system locale;
            // non-numeric text throws.
            return new GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel()
            {
                AnimName = parameters[0],
                Time = float.Parse(parameters[1], System.Globalization.CultureInfo.InvariantCulture),
            };
        }
    }
}
