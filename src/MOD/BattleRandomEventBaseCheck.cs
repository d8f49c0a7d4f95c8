/*
 * Base condition for random battle events; IsReach reports false unless a subclass overrides it.
 */
using Game;
using UnityEngine;

namespace MOD
{
    public class BattleRandomEventBaseCheck: MOD_ES3Data
    {
        [HideInInspector]
        public int Id;
        public virtual bool IsReach(BattleRole source)
        {
            return false;
        }
    }
}
