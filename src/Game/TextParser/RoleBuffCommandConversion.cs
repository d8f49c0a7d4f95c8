/*
 * Converts a buff command into a HeroAddBuff for the role in the first parameter. Every buff id
 * resolved from the third parameter is added, and the second parameter chooses add or remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("BUFF")]
    public class RoleBuffCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 3)
            {
                return null;
            }

            var data = new GamePlayEvent.Hero.HeroAddBuff();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            
            data.Buffs.AddRange( TextParserHelper.GetIds(parameters[2], MODHelper.EditorConfigBuffList));
            
            // Text that matches neither "添加" nor "移除" leaves IsRemove at its default.
            if (TextParserHelper.CheckKeyword(parameters[1], "添加"))
            {
                data.IsRemove = false;
            }
            else if (TextParserHelper.CheckKeyword(parameters[1], "移除"))
            {
                data.IsRemove = true;
            }
            return data;
        }
    }
}
