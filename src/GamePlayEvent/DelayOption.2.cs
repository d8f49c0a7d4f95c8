/*
 * Suspends the option chain for Duration seconds by awaiting a Unity WaitForSeconds, then
 * finishes.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using GamePlayEvent;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace GamePlayEvent
{
    [LabelText("延迟")]
    [HelpLink("https://docs.example/options#kYIQH")]
    public class DelayOption:BaseOption
    {
        [LabelText("时长")]
        public float Duration;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            await new WaitForSeconds(Duration);
        }
    }
}
