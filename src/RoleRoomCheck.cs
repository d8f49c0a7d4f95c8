/*
 * Checks whether a target's recorded room is one of RoomKeys, or, with IsExit cleared, none of
 * them.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#IPwvX")]
[LabelText("目标位于房间检测")]
public class RoleRoomCheck : BaseBranchCheck
{
    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData();
    
    [ LabelText("房间列表"),ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public List<string> RoomKeys = new List<string>();
    
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // GetTarget yields a unit, and that unit's recorded location supplies the room key
        // compared below.
        var Role = Target.GetTarget(element);
        if(Role == null)
        {
            // An unresolved target fails in both modes.
            return false;
        }
        // With RoomKeys {R1, R2} and the target in R2, IsExit set gives true and cleared gives
        // false. An empty RoomKeys never matches, so only the cleared mode passes.
        if(RoomKeys.Contains(Role.CurrentRecordData.Loaction.RoomKey))
        {
            if(IsExit)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if(IsExit)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
