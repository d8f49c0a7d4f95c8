/*
 * Builds an AddMagicOption from two parameters: the target role, and a spell name matched against
 * the editor's magic id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("获得法术")]
    public class AddMagicCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 2)
            {
                return null;
            }

            var data = new GamePlayEvent.Drop.AddMagicOption();
            TextParserHelper.Assignment(data.Target_Role, parameters[0]);
            var ids = TextParserHelper.GetIds(parameters[1], MODHelper.EditorMagicIdList);
            // Only the first matched id is stored. If nothing matches, Magic.Id keeps its default
            // and the option is still returned.
            if (ids.Count > 0)
            {
                data.Magic.Id = ids.First();
            }
            
            return data;
        }
    }
}
