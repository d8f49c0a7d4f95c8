/*
 * Base for effect show entries, carrying a delay time. Its virtual Play does nothing unless it is
 * overridden.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    public class EffectShowBaseData : MOD_ES3Data
    {
        [LabelText("延迟时间")]
        public float DelayTime = 0;
        
        public virtual async void Play(BattleRole self, List<BattleRole> targets)
        {

        }

    }
}
