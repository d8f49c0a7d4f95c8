/*
 * Converts a door command into a SetDoorStateOption for the node named by the first parameter. A
 * keyword in the second parameter chooses open or closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("门状态")]
    public class DoorStateCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var data = new GamePlayEvent.TimeLine.SetDoorStateOption();
            TextParserHelper.Assignment(data.Target_Node, parameters[0]);
            // "开启" is tested before "关闭". Text with neither keyword leaves Data.Open at its
            // default, and the option is still returned.
            if (TextParserHelper.CheckKeyword(parameters[1], "开启"))
            {
                data.Data.Open = MOD.ERecord.Active;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "关闭"))
            {
                data.Data.Open = MOD.ERecord.UnActive;
            }
          
            return data;
        }
    }
}
