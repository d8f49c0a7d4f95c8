/*
 * Sends the player back to the hall through the Launcher singleton, ignoring the unit that
 * triggered it. Run has no await, so the returned task is already finished when the caller gets
 * it.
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
	[LabelText("回到大厅")]
    [HelpLink("https://docs.example/guide/options#FJ4fb")]
    /// <summary>
    /// 场景指令回到大厅
    /// </summary>
    public class BackToHomeOption : BaseOption
    {
        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MonoSingleton<Launcher>.Instance.BackToHall(false);
        }
    }
}
