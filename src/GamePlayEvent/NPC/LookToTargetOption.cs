/*
 * Makes one role look at a target and, optionally, makes the target look back. Both are resolved
 * through TargetData from the triggering unit. A role is only found if the resolved unit has a
 * Role, and any unresolved piece ends the option without effect.
 */
using System.Threading.Tasks;
using UnityEngine;
namespace GamePlayEvent.NPC
{

    [Sirenix.OdinInspector.LabelText("角色看向目标")]
    [HelpLink("https://docs.example/gameplay-options#Qp9Mv")]
    public class LookToTargetOption : BaseOption
    {
        [Sirenix.OdinInspector.LabelText("目标角色")]
        public TargetData Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

        [Sirenix.OdinInspector.LabelText("目标点")]
        public TargetData Target = new TargetData();

        [Sirenix.OdinInspector.LabelText("对视")]
        public bool LookingEachOther;
        

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;
            if (Role != null)
            {
                MOD_Entity_BaseUnit roleTarget = Role.GetTarget(element);
                if (roleTarget != null)
                {
                    role = roleTarget.Role;
                }
            }

            if (role != null)
            {
                MOD_Entity_BaseUnit target = Target.GetTarget(element);
                if (target != null)
                {
                    role.LookAtTarget(target.transform);
                    // With LookingEachOther set, the target turns back toward the role only when
                    // it has a Role itself; a target without one only receives the first look.
                    if (LookingEachOther)
                    {
                        var targetRole = target.Role;
                        if (targetRole != null)
                        {
                            targetRole.LookAtTarget(role.transform);
                        }

                    }
                }
            }
        }
    }
}
