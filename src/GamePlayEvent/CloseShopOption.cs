using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 关闭商店
    /// </summary>
    [LabelText("关闭商店界面")]
    public class CloseShopOption : BaseOption
    {
        /// <summary>
        /// Closes the shop panel; calling it when the shop is closed does nothing.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            PrefabSingleton<UIShopPanel>.Instance.Close();
        }
    }
}
