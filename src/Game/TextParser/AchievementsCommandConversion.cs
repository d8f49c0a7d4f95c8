/*
 * Turns an achievement command into an UnlockAchievementOption by matching the first parameter
 * against the editor's achievement id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;

namespace Game.TextParser
{
    [LabelText("成就")]
    public class AchievementsCommandConversion : BaseCommandConversion
    {
        public override GamePlayEvent.BaseOption TryConversion(string command, List<string> parameters)
        {
            // With no parameter, no option is built and the caller gets null.
            if (parameters.Count < 1)
            {
                return null;
            }

            var opt = new GamePlayEvent.UnlockAchievementOption();
            
            var ids = TextParserHelper.GetIds(parameters[0], MODHelper.EditorGameAchievementIdList);
            // If several ids match, only the first is kept; if none match, AchievementId keeps its
            // default.
            if (ids.Count > 0)
            {
                opt.AchievementId = ids.First();
            }
            return opt;
        }
    }
}
