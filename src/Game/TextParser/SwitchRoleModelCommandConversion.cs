/*
 * Builds a SwitchRoleModelOption for the role in the first parameter. The second parameter names
 * either a configured character or a model name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("替换模型")]
    public class SwitchRoleModelCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }
            var option = new GamePlayEvent.SwitchRoleModelOption();
            TextParserHelper.Assignment(option.Target_Role, parameters[0]);
            var ids = TextParserHelper.GetIds(parameters[1], MODHelper.EditorConfigCharacterList);
            // If the name resolves to a character, the first id is used. Otherwise the text itself
            // is kept as RoleModelName.
            if (ids.Count > 0)
            {
                option.RoleId = ids[0];
            }
            else
            {
                option.RoleModelName = parameters[1];
            }


     

            //是否完全卸下装备
            option.RemoveEquip = false;

            // The "卸下装备" keyword is read from the command text, not from the parameters.
            if (TextParserHelper.CheckKeyword(command, "卸下装备"))
            {
                option.RemoveEquip =true;
            }
            return option;
        }
    }
}
