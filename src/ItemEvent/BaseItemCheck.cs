using Game;

namespace ItemEvent
{
    /// <summary>
    /// Base of the conditions an item checks before its options run (usage checks and
    /// Item_CheckOption). The base condition holds no data and always passes.
    /// </summary>
    public class BaseItemCheck : MOD_ES3Data
    {
        public virtual bool IsReach(MOD_Dynamic_Item itemData, BattleRole source)
        {
            return true;
        }
    }
}
