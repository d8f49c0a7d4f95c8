/*
 * Makes one unit's GameObject follow another unit's transform through a FollowRoleTool component,
 * or stops that following. The mover's component is reused when present and added otherwise, so
 * repeated runs retarget one component instead of adding another. Nothing happens if the mover, or
 * the target when starting, does not resolve.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.WorkShopExtra
{
    [LabelText("节点跟随目标")]
    [HelpLink("https://mod-guide.example/events#cYnvd")]
    public class FollowTargetOption:BaseOption
    {
        [LabelText("停止跟随")]
        public bool StopFollow;
        [LabelText("使用固定偏移")]
        [ShowIf("@StopFollow == false")]
        public bool UseFixedOffest = false;
        [LabelText("移动节点")]
        public TargetData MoveData = new TargetData();
        [LabelText("目标节点")]
        [ShowIf("@StopFollow == false")]
        public TargetData FollowData = new TargetData();
        [LabelText("偏移")]
        [ShowIf("@UseFixedOffest == true && StopFollow == false")]
        public Vector2 Offest = Vector2.zero;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit move_mod_Entity_BaseUnit = MoveData.GetTarget(element);
            if (move_mod_Entity_BaseUnit == null)
            {
                return;
            }
            if (StopFollow)
            {
                // Stopping leaves the component attached and only calls StopFollow. A mover that
                // has no component is left alone.
                FollowRoleTool follow_role_tool= move_mod_Entity_BaseUnit.gameObject.GetComponent<FollowRoleTool>();
                if(follow_role_tool!=null)
                {
                    follow_role_tool.StopFollow();
                }
                return;
            }
            MOD_Entity_BaseUnit follow_mod_Entity_BaseUnit = FollowData.GetTarget(element);
            if (follow_mod_Entity_BaseUnit == null)
            {
                return;
            }
            FollowRoleTool follow_role_tool_1 = move_mod_Entity_BaseUnit.gameObject.GetComponent<FollowRoleTool>();
            if (follow_role_tool_1 == null)
            {
                follow_role_tool_1 = move_mod_Entity_BaseUnit.gameObject.AddComponent<FollowRoleTool>();
            }
            // Offest is passed even when UseFixedOffest is false; the flag is passed along with it
            // to StartFollow.
            follow_role_tool_1.StartFollow(follow_mod_Entity_BaseUnit.transform, UseFixedOffest, Offest);
        }

    }
}
