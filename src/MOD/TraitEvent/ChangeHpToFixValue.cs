/*
 * Moves a role's current HP to a fixed target by computing its difference from current HP and
 * applying it as one ChangeAttr call; AddToMax targets the maximum instead of TargetValue.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("血量变化至特定值")]
    public class ChangeHpToFixValue: BaseTraitOption
    {
        [LabelText("指定值")]
        [ShowIf("@AddToMax == false")]
        public int TargetValue;
        [LabelText("变化到最大值")]
        public bool AddToMax;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(role!=null)
            {
                int currentHp = role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                int changeValue = 0;
                if(AddToMax)
                {
                    // The change is the gap to max plus one: max 50 and current 30 give 21.
                    changeValue=role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp)-currentHp+1;
                }
                else if(TargetValue>0)
                {
                    changeValue = TargetValue - currentHp;
                }
                // A TargetValue of zero or less leaves the change at 0, and a role already at the
                // target gets no call.
                if(changeValue!=0)
                {
                    await role.ChangeAttr(true,new ChangeAttrData(ERoleExtraAttribute.CurrentHp, changeValue.ToString()));
                }
            }
        }
    }
}
