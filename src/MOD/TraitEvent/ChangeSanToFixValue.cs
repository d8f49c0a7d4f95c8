/*
 * Sets a role's current sanity to TargetValue by applying its difference from the current value,
 * with ShowChangeTip passed to both display flags of ChangeAttr.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("精神值变化至特定值")]
    public class ChangeSanToFixValue : BaseTraitOption
    {
        [LabelText("指定值")]
        public int TargetValue;
        [LabelText("显示变化提示")]
        public bool ShowChangeTip;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null&&TargetValue>0)
            {
                int currentHp = role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                // Example: current 40 and target 70 give +30; a TargetValue of zero or less does
                // nothing.
                int changeValue = TargetValue - currentHp;
                if (changeValue != 0)
                {
                    await role.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.CurrentSan, changeValue.ToString(),false),"", ShowChangeTip,ShowChangeTip);
                }
            }
        }
    }
}
