/*
 * Tells the map view panel singleton to redraw every map element; no availability check is made
 * before using the panel.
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
    [LabelText("刷新模组地图")]
    public class FreshTransferMapOption : BaseOption
    {
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            PrefabSingleton<UIMapViewPanel>.Instance.UpdataAllElementDisplay();
        }
    }
}
