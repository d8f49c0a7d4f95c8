/*
 * Turns one integer parameter into an EditorMapPower flagged as a delta (IsDeltaPower) rather than
 * as a target value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("增加地图行动力")]
    public class AddMapPowerCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                return null;
            }

            var opt = new GamePlayEvent.Transfer.EditorMapPower();
            opt.IsDeltaPower = true;

            // int.Parse throws on non-integer text, and "-5" gives DeltaPower -5.
            opt.DeltaPower = int.Parse(parameters[0]);

            return opt;
        }
    }
}
