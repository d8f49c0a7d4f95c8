/*
 * Teleports a role to a node's position, to that node's interactive tip, or to a fixed world
 * position. Run resolves the role and returns if there is none. The position starts as WorldPos
 * and is replaced by the node's position when a node is found. It then calls PathFind.Teleport and
 * FreshPos with the same point.
 */
using System.Threading.Tasks;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.NPC
{
    [LabelText("角色传送到目标点")]
    [HelpLink("https://wiki.example/options#oL9If")]
    public class TeleportRolePosOption:BaseOption
    {
        [LabelText("传送角色")]
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };
        [LabelText("目标节点")]
        public TargetData Target_Node = new TargetData();
        [LabelText("使用提示点位置")]
        public bool IsUseInteractivePos;
        [LabelText("世界坐标")]
        [ShowIf("@IsUseInteractivePos==false&&string.IsNullOrEmpty(Target_Node.TargetNodeKey)")]
        public Vector3 WorldPos;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role roleMode = null;
            if (Target_Role!=null)
            {
                MOD_Entity_BaseUnit unit = Target_Role.GetTarget(element);
                roleMode = unit?.Role;
            }

            if (roleMode==null)
            {
                return;
            }
            var pos = WorldPos;
            // The triggering unit is the default node, so when Target_Node is null its position is
            // used instead of WorldPos; WorldPos applies only when Target_Node is set but resolves
            // nothing.
            var node = element;
            if (Target_Node!=null)
            {
                node = Target_Node.GetTarget(element);
            }

            if (node!=null)
            {
                // 优先根据节点动态获取位置
                if (IsUseInteractivePos)
                {
                    pos = node.Data.InteractiveTip.transform.position;
                }
                else
                {
                    pos = node.transform.position;
                }
            }

            roleMode.PathFind.Teleport(pos);
            roleMode.FreshPos(pos);
        }
    }
}
