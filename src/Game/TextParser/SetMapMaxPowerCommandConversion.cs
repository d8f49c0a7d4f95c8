/*
 * Turns one integer parameter into an EditorMapPower flagged to set a target value (TarPower)
 * rather than to apply a delta.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("设置地图最大行动力")]
    public class SetMapMaxPowerCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1) return null;
            var opt = new GamePlayEvent.Transfer.EditorMapPower();
            opt.IsSetTarValue = true;

            // int.Parse throws on non-integer text.
            opt.TarPower = int.Parse(parameters[0]);

            return opt;
        }
    }
}
