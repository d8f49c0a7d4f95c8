/*
 * Heals a role through Role.RecoverSelf, by RecoverValue or, with IsRecoverAll, by the full gap to
 * max HP; a role already at max HP is skipped.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("恢复血量")]
    public class RecoverOption : BaseTraitOption
    {
        [LabelText("恢复量")]
        [ShowIf("@IsRecoverAll == false")]
        public int RecoverValue;
        [LabelText("恢复至满血")]
        public bool IsRecoverAll;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role.Role!=null)
            {
                int currentHp = role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                int maxHp = role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
                if (currentHp == maxHp)
                {
                    return;
                }
                int value = RecoverValue;
                if (IsRecoverAll)
                {
                    // Example: max 40 and current 25 give a recovery of 15; without IsRecoverAll,
                    // a RecoverValue larger than the gap is passed unchanged.
                    value = role.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) - role.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                }
                await role.Role.RecoverSelf(value, false);
            }
        }
    }
}
