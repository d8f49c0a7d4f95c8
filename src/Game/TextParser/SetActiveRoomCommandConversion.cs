/*
 * Builds a SetRoomActiveOption whose IsActive comes from a keyword in the command text itself, not
 * from the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("开关当前房间")]
    public class SetActiveRoomCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            // A command with no parameters yields null.
            if (parameters.Count < 1)
            {
                return null;
            }

            var opt = new GamePlayEvent.Transfer.SetRoomActiveOption();
            // "开启" is tested first. With neither keyword, IsActive keeps its default.
            if (TextParserHelper.CheckKeyword(command, "开启"))
            {
                opt.IsActive = true;
            }
            else if (TextParserHelper.CheckKeyword(command, "关闭"))
            {
                opt.IsActive =false;
            }
            return opt;
        }
    }
}
