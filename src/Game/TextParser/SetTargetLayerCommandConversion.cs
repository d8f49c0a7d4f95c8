/*
 * Converts a layer command into a SetRoleLayerOption for the target in the first parameter,
 * mapping a keyword in the second parameter to an ESeekerType layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("设置目标平面层级")]
    public class SetTargetLayerCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }


            var data = new GamePlayEvent.NPC.SetRoleLayerOption();
            TextParserHelper.Assignment(data.Target, parameters[0]);
            // "高处" gives Hight and "低处" gives Base. Anything else leaves Layer at its default.
            if (TextParserHelper.CheckKeyword(parameters[1], "高处"))
            {
                data.Layer = ESeekerType.Hight;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "低处"))
            {
                data.Layer = ESeekerType.Base;
            }
            return data;
        }
    }
}
