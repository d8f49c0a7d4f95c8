/*
 * Builds a RoleGiveItemOption from three parameters in order. The first fills Self_Role, the
 * second fills Target_Role, and every item id resolved from the third is appended to ItemList.Ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("角色给与道具")]
    public class RoleGiveItemCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
            {
                return null;
            }

            var data = new GamePlayEvent.Drop.RoleGiveItemOption();
            TextParserHelper.Assignment(data.Self_Role, parameters[0]);
            TextParserHelper.Assignment(data.Target_Role, parameters[1]);
            data.ItemList.Ids.AddRange(TextParserHelper.GetIds(parameters[2], MODHelper.EditorConfigItemList));
            return data;
        }
    }
}
