/*
 * Asks the triggering unit's room to refresh its map path. Run has no await, so its task is
 * already finished on return.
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
	[LabelText("房间路径刷新")]
    [HelpLink("https://docs.example/guide/options#dBviq")]
    /// <summary>
    /// 场景指令刷新房间路径
    /// </summary>
    public class ChangeRoomPath : BaseOption
    {
        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Expects a non-null element that belongs to a room; nothing here guards either.
            element.Room.FreshMapPath();
        }
    }
}
