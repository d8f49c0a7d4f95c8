/*
 * Sets the role's life state to State through Role.SetLiftState, passing false as the second
 * argument and EnableFracture, which defaults to true, as the third.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("设置生命状态")]
    public class SetLifeStateOption : BaseTraitOption
    {
        [LabelText("生命状态")]
        public ELifeState State;

        [LabelText("重伤或死亡时是否添加骨折")]
        public bool EnableFracture=true;

        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if (role.Role!= null)
            {
                await role.Role.SetLiftState(State, false,EnableFracture);
            }
        }
    }
}
