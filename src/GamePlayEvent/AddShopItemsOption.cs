/*
 * Adds the configured item entries to the shop panel, but only while that panel is open. If the
 * shop is closed, the step returns at once and AddData is not applied.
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
    /// 添加商品
    /// </summary>
    [LabelText("商店添加道具")]
    [HelpLink("https://docs.example/mod-commands#Dx9Sh")]
    public class AddShopItemsOption : BaseOption
    {
        [LabelText("目标商店")] public string ShopKey;
        [LabelText("增加的物品列表")] public List<ItemShopData> AddData = new List<ItemShopData>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            // Awaited, so the next event step waits until the panel has finished adding the list.
            await PrefabSingleton<UIShopPanel>.Instance.AddShopData(AddData);
        }
    }
}
