/*
 * Applies one discount factor to every item in the open shop. If the shop panel is closed, the
 * step does nothing.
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
    /// 商店打折
    /// </summary>
    [LabelText("商店打折")]
    [HelpLink("https://docs.example/mod-commands#KtzKN")]
    public class ShopChangeAllPrice : BaseOption
    {
        [LabelText("打折范围(0-1)")] [Range(0, 1)] public float Discount = 1;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            // Clamp01 keeps values set outside the inspector range between 0 and 1, so 1.5 becomes
            // 1 and -0.2 becomes 0.
            await PrefabSingleton<UIShopPanel>.Instance.ShopDiscountFunc(Mathf.Clamp01(Discount));
        }
    }
}
