/*
 * Runs the UnityAction stored in Callback as one event step, and the step completes as soon as
 * Callback returns.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game;

namespace GamePlayEvent
{
    [LabelText("回调")]
    public class CallbackOption : BaseOption
    {
        public UnityAction Callback;
        
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            Callback();
        }
    }
}
