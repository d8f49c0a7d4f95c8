/*
 * Interlude option that sets a role's current sanity to the smaller of its POW attribute and its
 * maximum sanity, by applying the difference as an attribute change.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 把san值改为当前意志值和san最大值的小值
    /// </summary>
    public class ChangeSanToMinPowAndSanMax : InterludeBaseOption
    {
        public override async Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            if (roleData == null)
                return;
            var powValue = roleData.GetAttributeValue(EHeroAttribute.POW);
            var sanMax = roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan);
            // Example: POW 50, sanity max 60 and current 70 give a change of 50 - 70 = -20; a
            // current value of 40 would give +10, so sanity can also rise.
            var reduceValue = Mathf.Min(powValue, sanMax) - roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
            if (reduceValue != 0)
            {
                var changeInfo = new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, $"{reduceValue}");
                await roleData.ChangeAttr(true, changeInfo);
            }
        }
    }
}
