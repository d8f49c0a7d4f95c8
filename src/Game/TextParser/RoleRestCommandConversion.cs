/*
 * Builds a RestRoleState option whose Target is filled from the first parameter. A command with no
 * parameter yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("重置状态")]
    public class RoleRestCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                return null;
            }

            var data = new GamePlayEvent.NPC.RestRoleState();
            TextParserHelper.Assignment(data.Target, parameters[0]);
            return data;
        }
    }
}
