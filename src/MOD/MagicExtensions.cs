/*
 * Converts a MagicData array to a List, returning an empty list for a null array.
 */
using System.Collections.Generic;
using System.Linq;
using BattleSkillEvent;

namespace MOD
{
    public static class MagicExtensions
    {
        public static List<MagicData> ToMagicDataList(this MagicData[] magicData)
        {
            return magicData?.ToList() ?? new List<MagicData>();
        }
    }
}
