/*
 * Walks a role by pathfinding to a point offset from another unit. Run resolves the moving role
 * and the target unit, and only when both exist calls RunToTarget, either awaited or, with
 * IsUnBlock, left running. RunToTarget optionally switches the move state and awaits AutoMoveToPos
 * to the target position plus Offest. After arriving it optionally faces the target and then
 * deactivates the role, in that order.
 */
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Pathfinding;
using UnityEngine;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色移动到目标附近")]
    [HelpLink("https://wiki.example/options#vpBwi")]
    public class RoleMoveRoleNearby : BaseOption
    {
        [LabelText("移动角色")]
        public TargetData Target_SelfRole = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

        [LabelText("目标")]
        public TargetData Target_TarRole = new TargetData();

        [LabelText("相对位置")]
        public Vector3 Offest = Vector3.zero;

        [LabelText("角色移动状态")]
        public ERoleMoveType MoveType;
        [LabelText("看向目标")]
        public bool IsLookTarget;
        [LabelText("关闭角色")]
        public bool IsUnActive;
        [LabelText("不阻塞线程")]
        public bool IsUnBlock;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role selfRole = null;
            if (Target_SelfRole!=null)
            {
                var self  = Target_SelfRole.GetTarget(element);
                selfRole = self?.Role;
            }

            MOD_Entity_BaseUnit target = null;
            if (Target_TarRole!=null)
            {
                target = Target_TarRole.GetTarget(element);
            }

            if (target!=null && selfRole!=null)
            {
                if (IsUnBlock)
                {
                    RunToTarget(selfRole, target);
                }
                else
                {
                    await RunToTarget(selfRole,target);
                }
            }
          
        }

        public async Task RunToTarget(MOD_Entity_Role self, MOD_Entity_BaseUnit target)
        {
            // ERoleMoveType.None leaves the role's current move state unchanged.
            if (MoveType!=ERoleMoveType.None)
            {
                self.SetMoveStateData(MoveType);
            }

            // The destination is fixed once from the target's position at this moment; for
            // example, a target at (2,0,0) with Offest (0,1,0) gives (2,1,0), and later movement
            // of the target is not followed.
            var pos = target.transform.position + Offest;
            await self.AutoMoveToPos(pos);
            if (IsLookTarget)
            {
                self.LookAtTarget(target.transform);
            }

            if (IsUnActive)
            {
                await self.SetActive(false);
            }
        }
    }
}
