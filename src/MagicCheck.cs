/*
 * Checks whether a target role knows every magic skill listed by id in Ids, or, with IsExit
 * cleared, that it lacks some of them.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Linq;
using UnityEngine;

[HelpLinkAttribute("https://help.example/docs/condition-checks#sLZ9i")]
[LabelText("法术检测")]
public class MagicCheck : BaseBranchCheck
{
    public GamePlayEvent.TargetData Target = new GamePlayEvent.TargetData() { ShowType = GamePlayEvent.TargetData.EShowType.Npc, };    
    
    [LabelText("法术")]
    public MOD.NameToIdList Ids = new NameToIdList()
    {
        Type = ESheetType.Magic,
    };
    [LabelText("是否存在")]
    public bool IsExit;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var Role = Target.GetTargetRole(element);
        if(Role == null)
        {
            return false;
        }
        // Collects the role's skills whose id is in Ids and compares their count with the number
        // of ids. With Ids {3, 7} and a role holding both skills, the count is 2 and IsExit
        // passes. A role holding only 3 gives 1, so the cleared mode passes.
        var list = Enumerable.ToList(Enumerable.Where(Role.GetRoleData().MagicSkills, o =>Ids.Ids.Contains( o.Id)));
        if (IsExit)
        {
            // An empty Ids list gives 0 == 0, so with IsExit set the check passes for any role
            // that resolves.
            if (list.Count == Ids.Ids.Count)
            {
                return true;
            }
        }
        else 
        {
            if (list.Count != Ids.Ids.Count)
            {
                return true;
            }
        }


        return false;
    }

}
