/*
 * Places a unit instantly at a point offset from a target unit, moving it into the target's room
 * if needed. Run resolves both units and does nothing unless both exist. Across rooms, roles go
 * through EnterRoom, while other units have their node moved between the two rooms' node lists. In
 * the same room, the unit is reparented to the room's active branch if its parent is inactive, and
 * then positioned. Roles are turned to Dir, and every placed unit ends with an awaited
 * SetActive(true).
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Pathfinding;
using UnityEngine;
using Sirenix.OdinInspector;

namespace GamePlayEvent.NPC
{
    [LabelText("角色设置到目标附近")]
    [HelpLink("https://wiki.example/options#LWanu")]
    public class RoleSetRoleNearbyPos : BaseOption
    {
        [LabelText("设置角色")]
        public TargetData Target_SelfRole = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc
        };

        [LabelText("目标")]
        public TargetData Target_TarRole = new TargetData();

        [LabelText("目标节点位置的偏移")]
        public Vector3 Offest = Vector3.zero;

        [LabelText("目标朝向")]
        public ERoleDir Dir;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_BaseUnit selfMode = null;
            if (Target_SelfRole!=null)
            {
                selfMode = Target_SelfRole.GetTarget(element);
            }

            MOD_Entity_BaseUnit target = null;
            if (Target_TarRole!=null)
            {
                target = Target_TarRole.GetTarget(element);
            }

            if (target!=null && selfMode!=null)
            {
                var pos = target.transform.position + Offest;
                // Units already in the target's room skip the room transfer and are only
                // repositioned.
                if (selfMode.Room!=target.Room)
                {
                    if (selfMode.Role!=null)
                    {
                        await selfMode.Role.EnterRoom(target.Room, pos, false);
                    }
                    else
                    {
                        // Non-role units change rooms by moving their node between room
                        // lists and then taking the target position directly.
                        selfMode.Room.Nodes.Remove(selfMode.Node);
                        target.Room.Nodes.Add(selfMode.Node);
                        selfMode.gameObject.transform.position = pos;
                    }
                }
                else
                {
                    // Without this, a unit whose parent branch is inactive would stay inactive in
                    // the hierarchy even after SetActive(true) below.
                    if (!selfMode.transform.parent.gameObject.activeInHierarchy)
                    {
                        selfMode.transform.SetParent(selfMode.Room.GetActiveBranch());
                    }

                    if (selfMode.Role!=null)
                    {
                        selfMode.Role.FreshPos(pos);
                    }
                    else
                    {
                        selfMode.gameObject.transform.position = pos;
                    }
                }

                // Dir is applied after positioning; PlayIdle runs only when the stored location
                // record is not marked active.
                if (selfMode.Role!=null)
                {
                    selfMode.Role.FreshDir(Dir);
                    if (!selfMode.CurrentRecordData.Loaction.IsActive)
                    {
                        selfMode.Role.Model.PlayIdle(false);
                    }
                }

                await selfMode.SetActive(true);
            }
        }
    }
}
