/*
 * Base class for configured battle options. Subclasses override Enter; the base Enter finishes at
 * once and does nothing with the given unit.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class BaseBattleOption: MOD_ES3Data
    {
        [HideInInspector]
        public string SourceKey;
        public virtual async Task Enter(MOD_Entity_BaseUnit element)
        {
        }
    }
}
