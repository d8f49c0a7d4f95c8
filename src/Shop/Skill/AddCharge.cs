/*
 * Shop skill that changes the charge count of the first bag item whose id equals the target
 * parameter.
 */
using System.Threading.Tasks;

namespace Shop.Skill
{
    public class AddCharge : BaseShopItemSkill
    {
        public override async Task OnAction()
        {
            // A missing key reads as "0", so a missing value makes the action stop at the zero
            // check.
            int changeValue = int.Parse(Config.GetEffectParams("value"));
            int id = int.Parse(Config.GetEffectParams("target"));
            
            if (changeValue == 0)
            {
                return;
            }
            
            MOD_Dynamic_Item item = BattleHelper.SceneHeroData.BagItems.Find(o => o.Id == id);
            if (item == null)
            {
                return;
            }
        
            // A value of -1 means refill to the config's ChargingCount. Any other non-zero value
            // is added as given, so ChargeCount 2 with value 3 becomes 5.
            if (changeValue == -1)
            {
                item.ChargeCount = item.Config.ChargingCount;
            }
            else
            {
                item.ChargeCount += changeValue;
            }
        }
    }
}
