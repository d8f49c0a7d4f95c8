/*
 * Base condition check whose default IsReach always reports false; subclasses may override it.
 */
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace MOD
{
    public class BaseBattleCheck
    {
        public virtual bool IsReach()
        {
            return false;
        }
    }
}
