/*
 * Converts an ending command into a ModuleClearOption. Its EndingKey is the first parameter as
 * written, and its mode is always Normal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("模组结局")]
    public class ModuleClearCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                // With no parameter there is no ending key, so null is returned.
                return null;
            }

            var opt = new GamePlayEvent.ModuleClearOption();
            opt.EndingKey = parameters[0];
            opt.ClearMode = EModuleClearMode.Normal;

            return opt;
        }
    }
}
