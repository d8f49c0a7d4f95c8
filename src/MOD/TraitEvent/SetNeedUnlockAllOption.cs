/*
 * Writes NeedUnlockAll into the role's NeedUnlockAllOption on activation and its negation on
 * deactivation, so the role ends with the opposite flag rather than an earlier saved value.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;


namespace MOD.TraitEvent
{
    [LabelText("设置是否需要解锁所有选项")]
    public class SetNeedUnlockAllOption:BaseTraitOption
    {
        public bool NeedUnlockAll;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role != null)
            {
                role.NeedUnlockAllOption = NeedUnlockAll;
            }
        }

        public override async Task UnActive(RoleData role, MOD_Dynamic_Trait trait)
        {
            if (role != null)
            {
                role.NeedUnlockAllOption = !NeedUnlockAll;
            }
        }
    }
}
