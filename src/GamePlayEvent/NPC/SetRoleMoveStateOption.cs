/*
 * Switches a role's movement mode, speed and animation override. Run resolves the role and, when
 * it is found, sets the pathfinder's maxSpeed and applies MoveType through SetMoveStateData. It
 * then stores ReplaceAnim on CurrentMoveData.
 */
using System.Threading.Tasks;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayEvent.NPC
{
    [LabelText("角色修改移动动画")]
    [HelpLink("https://wiki.example/options#caHkU")]
    public class SetRoleMoveStateOption:BaseOption
    {
        public TargetData Target_Role = new TargetData()
        {
            ShowType = TargetData.EShowType.Npc 
        };
        [LabelText("移动方式")]
        public ERoleMoveType MoveType = ERoleMoveType.Walk;
        [LabelText("移动速度")]
        public float Speed = 1;
        [LabelText("替换动画")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string ReplaceAnim;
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

            // A Speed of 0 keeps the current maxSpeed rather than stopping the role.
            if (Speed!=0)
            {
                roleMode.PathFind.maxSpeed = Speed;
            }
            roleMode.SetMoveStateData(MoveType);
            // Assigned after SetMoveStateData has run, onto whatever CurrentMoveData holds at that
            // point; a null or empty ReplaceAnim is stored unchanged.
            roleMode.CurrentMoveData.Anim = ReplaceAnim;
        }
    }
}
