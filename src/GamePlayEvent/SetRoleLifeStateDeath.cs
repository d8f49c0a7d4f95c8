/*
 * Sets a target role's life state and makes its hit points match. Healthy heals to full,
 * SevereWound drops the role to its current hit point count or revives it with 1, and Death deals
 * more damage than the maximum. After this, the state is stored and a LifeStateChange event is
 * raised. ChangeRoleValueOption also creates and runs this step.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 角色设置死亡
    /// </summary>
    [LabelText("角色设置生命状态")]
    [HelpLink("https://docs.example/mod-commands#IKgvO")]
    public class SetRoleLifeStateDeath : BaseOption
    {
        [LabelText("目标人物")] public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc, };
        [LabelText("生命状态")] public ELifeState ELifeState;
        [LabelText("不阻塞线程")] public bool IsUnBlock;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role targetRole = null;
            if (Target_Role != null)
            {
                MOD_Entity_BaseUnit roleInfo = Target_Role.GetTarget(element);
                if (roleInfo != null)
                {
                    targetRole = roleInfo.Role;
                }
            }

            // A missing target, or a target with no Role, ends the step with no change and no
            // event.
            if (targetRole == null)
            {
                return;
            }

            var roleData = targetRole.GetRoleData();
            // When IsUnBlock is set, the state change runs without awaiting, and Run returns
            // before the damage, recovery and event are done.
            if (IsUnBlock)
            {
                _SetRoleLifeState(roleData);
            }
            else
            {
                await _SetRoleLifeState(roleData);
            }
        }

        /// <summary>
        /// The HP work comes first, and the stored state and event come last. Any other state,
        /// including None, skips the HP work but is still stored and raised.
        /// </summary>
        private async Task _SetRoleLifeState(RoleData roleData)
        {
            switch (ELifeState)
            {
                case ELifeState.Healthy:
                {
                    //恢复正常状态
                    await roleData.Role.RecoverSelf(roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp));
                    break;
                }
                case ELifeState.SevereWound:
                {
                    //严重受伤
                    if (roleData.LifeState == ELifeState.Healthy)
                    {
                        await roleData.Role.SetDamage((uint)roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp), true, true);
                    }
                    else if (roleData.LifeState == ELifeState.Death)
                    {
                        await roleData.Role.RecoverSelf(1);
                    }
                    break;
                }
                case ELifeState.Death:
                {
                    //死亡
                    await roleData.Role.SetDamage((uint)(roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1), true, true);

                    break;
                }
                default:
                    break;
            }

            // The state is written after the HP change, so it overrides any state the damage or
            // recovery may have set.
            roleData.LifeState = ELifeState;
            await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_Role>(EGameEvent_Role.LifeStateChange, roleData.Role, ELifeState);
        }
    }
}
