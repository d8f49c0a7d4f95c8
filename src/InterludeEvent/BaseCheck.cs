/*
 * Default branch condition whose IsReach never passes unless a subclass overrides it.
 */
using UnityEngine;

namespace InterludeEvent {
    public class BaseCheck : MOD_ES3Data, IInterludeBranchCheck {
        public virtual bool IsReach(InterludeControl ctrl, HeroRoleData roleData = null) {
            return false;
        }
    }
}
