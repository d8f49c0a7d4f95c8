/*
 * Converts a visibility command into a HideNodeOption for the node named by the first parameter,
 * with a keyword in the second parameter setting IsHide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("角色隐藏")]
    public class RoleHideCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var data = new GamePlayEvent.TimeLine.HideNodeOption();
            TextParserHelper.Assignment(data.Target_Node, parameters[0]);
            // "开启" sets IsHide to true and "关闭" sets it to false. Any other text leaves IsHide at
            // its default.
            if (TextParserHelper.CheckKeyword(parameters[1], "开启"))
            {
                data.IsHide = true;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "关闭"))
            {
                data.IsHide = false;
            }
          
            return data;
        }
    }
}
