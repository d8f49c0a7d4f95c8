/*
 * Branch check that passes when the shop panel's currently selected item has the configured item
 * id, where the id is chosen through a NameToId bound to the item sheet.
 */
using Game;
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Check.NPC
{
    [LabelText("商店道具检测")]
    [HelpLink("https://docs.example/mod-guide/checks#sopkF")]
    public class N_ShopItemCheck : BaseBranchCheck
    {
        [LabelText("道具Id")]
        public NameToId ItemId = new NameToId()
        {
            Type = ESheetType.Item,
        };
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            // An id of 0 always fails.
            if (ItemId.Id == 0)
            {
                return false;
            }
            // Fails when no item is selected or the selected item has no config.
            if (PrefabSingleton<UIShopPanel>.Instance.CurItem == null
                || PrefabSingleton<UIShopPanel>.Instance.CurItem.ItemConfig == null)
            {
                return false;
            }
            // The match uses the config's unique id.
            if (PrefabSingleton<UIShopPanel>.Instance.CurItem.ItemConfig.GetUniqueId() == ItemId.Id)
            {
                return true;
            }
            return false;
        }
    }
}
