/*
 * Passes when hall data is loaded and its role library holds at least one role, and fails when no
 * hall data is loaded.
 */
using Sirenix.OdinInspector;

[LabelText("角色库是否有角色")]
public class LibraryHaveRoleCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (HallWorld.Instance.HallData == null)
        {
            return false;
        }

        return HallWorld.Instance.HallData.HallLibrary.LibraryRoles.Count != 0;
    }
}
