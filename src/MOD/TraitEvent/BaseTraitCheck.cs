/*
 * Base condition for trait events, whose IsReach returns false unless a subclass overrides it.
 */
using UnityEngine;

namespace MOD.TraitEvent
{
    public class BaseTraitCheck : MOD_ES3Data
    {
        public virtual bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            return false;
        }
    }
}
