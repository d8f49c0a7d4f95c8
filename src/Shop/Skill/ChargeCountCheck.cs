/*
 * Purchase check that shows a confirm message and fails when the target item is not in the bag or
 * its charge already reaches ChargingCount.
 */
using UnityEngine;

namespace Shop.Skill
{
    public class ChargeCountCheck : BaseShopItemCheck
    {
        public override bool Check()
        {
            // A missing target reads as "0", so the search then looks for id 0.
            int id = int.Parse(GetEffectParams("target"));
            MOD_Dynamic_Item item = BattleHelper.SceneHeroData.BagItems.Find(o => o.Id == id);
            if (item == null)
            {
                PrefabSingleton<UIMsgConfirmPanel>.Instance.Show("没有目标类型的枪械道具");
                return false;
            }
            if (item.ChargeCount >= item.Config.ChargingCount)
            {
                PrefabSingleton<UIMsgConfirmPanel>.Instance.Show("充能数量已满");
                return false;
            }
            return true;
        }
    }
}
