/*
 * Base condition for career checks; IsReach returns false unless a subclass overrides it.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD;

public class CareerBaseCheck : MOD_ES3Data
{
    [HideInInspector]
    public string Id;
    
    public virtual bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        return false;
    }
}
