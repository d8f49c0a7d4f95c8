/*
 * Builds an UnlockPartnerOption whose Ids are the partner ids resolved from the first parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("解锁伙伴")]
    public class UnlockPartnerCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            if (parameters.Count < 1)
            {
                return null;
            }
            var data = new GamePlayEvent.UnlockPartnerOption();
            // Ids is assigned the list returned by GetIds as a whole, not appended to.
            data.Ids = TextParserHelper.GetIds(parameters[0], MODHelper.EditorPartnerList);
            return data;
        }
    }
}
