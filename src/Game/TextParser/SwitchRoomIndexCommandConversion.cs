/*
 * Converts a command with a room key and an index into a SwitchRoomIndexOption, taking both from
 * the first two parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("房间切换分支")]
    public class SwitchRoomIndexCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            // int.Parse on the index throws on non-integer text.
            var data = new GamePlayEvent.Transfer.SwitchRoomIndexOption()
                {
                    RoomKey = parameters[0],
                    Index = int.Parse(parameters[1]),
                };
            return data;
        }
    }
}
