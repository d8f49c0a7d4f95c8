/*
 * Copies the role's current MaxSan system attribute, truncated to int, into MaxSanLimit when the
 * trait activates. On deactivation it calls SetMax on the MaxSan attribute with that stored value,
 * then resets MaxSanLimit to 0.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("保存当前最大san值记录")]
    public class SaveMaxSanLimitOption : BaseTraitOption
    {
        [HideInInspector]public int Id;

        public override async System.Threading.Tasks.Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                var max = (int)(role.GetSystemAttributeValue(ERoleSystemAttribute.MaxSan));
                role.MaxSanLimit = max;
            }
        }

        public override async System.Threading.Tasks.Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null)
            {
                role.SystemAttribute.MaxSan.SetMax(role.MaxSanLimit);
                role.MaxSanLimit = 0;
            }
        }
    }
}
