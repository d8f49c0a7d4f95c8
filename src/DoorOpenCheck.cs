/*
 * Checks whether the node resolved through Target_Node has its door recorded as open or as closed,
 * and compares that with IsOpen.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#hF9gP")]
[LabelText("门开关检测")]
public class DoorOpenCheck : BaseBranchCheck
{
    public GamePlayEvent.TargetData Target_Node = new GamePlayEvent.TargetData() { ShowType = GamePlayEvent.TargetData.EShowType.Node, };
    
    [LabelText("是否开启")]
    public bool IsOpen;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        MOD_Entity_BaseUnit target = null;
        // If Target_Node is null, target stays null and the check returns false.
        if (Target_Node != null)
        {
            target = Target_Node.GetTarget(element);
        }
        
        if(target != null)
        {
            // Only Active and UnActive are tested, so any other value of the Open record gives
            // false whatever IsOpen says.
            if (target.Door.CurrentRecordData.DoorRelation.Open == ERecord.Active
                && IsOpen)
            {
                return true;
            }
            else if (target.Door.CurrentRecordData.DoorRelation.Open == ERecord.UnActive
                && !IsOpen)
            {
                return true;
            }
        }
        return false;
    }
}
