/*
 * Base filter that passes every candidate through unchanged; subclasses override Filter to narrow
 * FilterResult, and the source role is unused here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSkillEvent
{
    public class BattleSkillBaseFilter<T> : MOD_ES3Data where T : MOD_ES3Data
    {
        [HideInInspector]
        [ES3NonSerializable]
        public List<T> FilterResult = new List<T>();

        public virtual void Filter(Game.BattleRole source, List<T> filterSource)
        {
            // A new list is built on each call, so a list taken from an earlier call keeps its old
            // contents.
            FilterResult = new List<T>();
            FilterResult.AddRange(filterSource);
        }
    }

}
