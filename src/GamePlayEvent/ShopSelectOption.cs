/*
 * Shows the configured choices on the open shop panel and waits for that call to finish. If the
 * shop is closed, the step returns at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 商店选择界面
    /// </summary>
    [LabelText("商店选择界面")]
    [HelpLink("https://docs.example/mod-commands#g5IKp")]
    public class ShopSelectOption : BaseOption
    {
        [LabelText("选项")] public List<OptionData> ShopSelects = new List<OptionData>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            // The list is passed as configured; an empty list is passed on as well.
            await PrefabSingleton<UIShopPanel>.Instance.ShowShopSelect(ShopSelects);
        }
    }
}
