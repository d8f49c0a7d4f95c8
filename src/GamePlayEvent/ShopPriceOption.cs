/*
 * Starts a bargain purchase on the open shop panel, optionally with a set price. If the shop is
 * closed, the step does nothing.
 */
using System.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 设置购买价格，用于议价购买
    /// </summary>
    [LabelText("商店议价购买")]
    [HelpLink("https://docs.example/mod-commands#Zr8zT")]
    public class ShopPriceOption : BaseOption
    {
        [LabelText("设置商品议价的价格")] public bool IsSetPrice;

        [LabelText("购买价格")]
        [ShowIf("@IsSetPrice == true")]
        public int TarPrice;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            // TarPrice is passed even when IsSetPrice is false, leaving the panel to decide
            // whether to use it.
            await PrefabSingleton<UIShopPanel>.Instance.PriceShopFunc(IsSetPrice, TarPrice);
        }
    }
}
