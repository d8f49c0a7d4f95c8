/*
 * Compares a target role's current move type with MoveType, where IsExit set asks for a match and
 * IsExit cleared asks for any other move type.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#BxSiF")]
[LabelText("角色移动状态检测")]
public class RoleMoveStateCheck : BaseBranchCheck
{
    public GamePlayEvent.TargetData Target_Node = new GamePlayEvent.TargetData() { ShowType = GamePlayEvent.TargetData.EShowType.Npc, };
    [LabelText("移动状态")]
    public ERoleMoveType MoveType;
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Target_Node is set up to show NPC targets, and the role comes from GetTargetRole.
        var role = Target_Node.GetTargetRole(element);
        if (role != null)
        {
            if (role.CurrentMoveData.MoveType == MoveType)
            {
                if (IsExit)
                {
                    return true;
                }
            }
            else
            {
                if (!IsExit)
                {
                    return true;
                }
            }
        }
        // A role that does not resolve fails in both modes.
        return false;
    }
}
