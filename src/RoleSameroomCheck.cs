/*
 * Checks whether every target in Targets stands in the same room as the first one, or, with IsSame
 * cleared, that each later target is somewhere else.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;

[HelpLinkAttribute("https://help.example/docs/condition-checks#rQUrE")]
[LabelText("目标相同房间检测")]
public class RoleSameroomCheck : BaseBranchCheck
{
    [LabelText("目标列表")]
    public List<GamePlayEvent.TargetData> Targets = new List<GamePlayEvent.TargetData>();

    [LabelText("是否相同")]
    public bool IsSame;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // key holds the first non-empty room key met, and every later target is compared only with
        // it, never with the others.
        var key = "";
        for (int i = 0; i < Targets.Count; i++)
        {
            var targetItem = Targets[i].GetTarget(element);
            if (targetItem == null)
            {
                // Any target that does not resolve ends the check as false, whatever IsSame says.
                return false;
            }
            if (string.IsNullOrEmpty(key))
            {
                key = targetItem.CurrentRecordData.Loaction.RoomKey;
                continue;
            }
            if (key != targetItem.CurrentRecordData.Loaction.RoomKey)
            {
                if (IsSame)
                {
                    return false;
                }
            }
            else
            {
                if (!IsSame)
                {
                    return false;
                }
            }
        }
        // An empty or single-item list reaches here, so it passes in both modes. With IsSame
        // cleared and rooms A, B, B, the result is true, because both B targets differ from A.
        return true;
    }
}
