/*
 * Sets Unity's global time scale to TarScale and then returns whatever task the base Run produces.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace GamePlayEvent.Transfer
{
    [LabelText("时间缩放修改")]
    [HelpLink("https://docs.example/guide/options#kOOpQ")]
    /// <summary>
    /// 场景指令修改时间缩放
    /// </summary>
    public class SetTimeScale : BaseOption
    {
        [LabelText("时间缩放值")]
        public float TarScale;
        public override Task Run(MOD_Entity_BaseUnit element)
        {
            // Time.timeScale is global, so the value stays in force for the whole game until
            // something sets it again.
            Time.timeScale = TarScale;
            return base.Run(element);
        }
    }

}
