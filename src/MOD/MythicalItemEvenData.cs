/*
 * Pairs a gameplay event timing with the list of mythical item options configured for it.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace MOD
{
    public class MythicalItemEvenData : MOD_ES3Data
    {
        [LabelText("触发时机")]
        public EGameEvent_GamePlay TriggerTiming;
        public List<MythicalItemEven.MythicalItemOption> Opts = new List<MythicalItemEven.MythicalItemOption>();
    }
}
