/*
 * Loads the most recent save through SaveManager, ignoring the triggering unit. Run has no await,
 * so its task is already finished on return.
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
    [LabelText("回到最新存档")]
    [HelpLink("https://docs.example/guide/options#U1r28")]
    /// <summary>
    /// 场景指令回到重新开始页面
    /// </summary>
    public class LoadRestartGameOption : BaseOption
    {
        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            SaveManager.Instance.LoadNearistSave();
        }
    }
}
