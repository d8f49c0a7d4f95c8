/*
 * Branch check that passes when the shop panel's selected item config has a unique id equal to a
 * raw item id.
 */
using Game;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Check.NPC
{
    [LabelText("商店道具检测(过时)")]
    public class ShopItemCheck : BaseBranchCheck
    {
        [LabelText("道具Id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId;
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            // 0 is treated as unset and always fails.
            if(ItemId == 0)
            {
                return false;
            }
            // No selected item, or an item without config, fails.
            if (PrefabSingleton<UIShopPanel>.Instance.CurItem == null
                || PrefabSingleton<UIShopPanel>.Instance.CurItem.ItemConfig == null)
            {
                return false;
            }
            if(PrefabSingleton<UIShopPanel>.Instance.CurItem.ItemConfig.GetUniqueId() == ItemId)
            {
                return true;
            }
            return false;
        }
    }
}
