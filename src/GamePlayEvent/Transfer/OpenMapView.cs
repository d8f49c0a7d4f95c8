/*
 * Holds a module key and a map key picked from editor dropdowns, but Run does nothing with them or
 * the triggering unit and finishes immediately. The label marks the command as outdated in the
 * editor.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

//显示大地图界面
namespace GamePlayEvent.Transfer
{
    [LabelText("显示地图界面(已过时)")]
    [HelpLink("https://docs.example/guide/options#cAKpL")]
    public class OpenMapView : BaseOption
    {
        /// <summary>
        /// 模组标识
        /// </summary>
        [LabelText("模组标识")]
        [ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;

        /// <summary>
        /// The dropdown source reads CreatorHelper's editor info, so the list shown depends on the
        /// module currently loaded there.
        /// </summary>
        [LabelText("地图标识")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.MapKeys")]
        public string MapKey;

        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
        }
    }
}
