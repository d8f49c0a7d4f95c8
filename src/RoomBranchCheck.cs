/*
 * Checks the active branch id recorded for room RoomKey against BranchIndex, requiring equality
 * when IsExit is set and inequality otherwise.
 */
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#iBgme")]
[LabelText("房间分支检测")]
public class RoomBranchCheck : BaseBranchCheck
{
    [LabelText("房间标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public string RoomKey;
    [LabelText("分支索引")]
    public int BranchIndex;
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // An unknown room gives false in both modes. With ActiveBranchId 2 and BranchIndex 2, the
        // check passes when IsExit is set and fails when it is cleared.
        var room = BattleHelper.MapContent.GetRoom(RoomKey);
        if (room != null)
        {
            if (IsExit)
            {
                if (room.Record.ActiveBranchId == BranchIndex)
                {
                    return true;
                }
            }
            else
            {
                if (room.Record.ActiveBranchId != BranchIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
