/*
 * Returns whatever HallWorld.Instance.RecyclebinLibRoleCheck reports and ignores the unit passed
 * in.
 */
using Sirenix.OdinInspector;

[LabelText("角色库废弃卡片检测")]
public class RecyclebinLibRoleCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return HallWorld.Instance.RecyclebinLibRoleCheck();
    }
}
