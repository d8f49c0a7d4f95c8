/*
 * Builds a PlayDeathFxOption that targets the role named by the first parameter. Any further
 * parameters and the command text are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("播放死亡灰烬效果")]
    public class PlayDeathFxCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                // Returns null when the role parameter is missing.
                return null;
            }

            var option = new GamePlayEvent.TimeLine.PlayDeathFxOption();
            TextParserHelper.Assignment(option.Target_Role, parameters[0]);
            return option;
        }
    }
}
