/*
 * Builds a ChangeItemChargeOption that adds an amount to one item's charge for a role. The role,
 * the item name and the amount come from three parameters, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("角色道具充能")]
    public class AddItemChargeCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
            {
                return null;
            }

            var data = new GamePlayEvent.Drop.ChangeItemChargeOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);

            var ids = TextParserHelper.GetIds(parameters[1], MODHelper.EditorConfigItemList);
            if (ids.Count > 0)
            {
                data.Id = ids[0];
            }
            // int.Parse accepts a sign, so "-2" gives AddChange -2, and it throws on non-integer
            // text.
            data.AddChange = int.Parse(parameters[2]);

            return data;
        }
    }
}
