/*
 * Checks whether any library partner is unlocked, or, with IsExit cleared, that none is.
 */
using Sirenix.OdinInspector;

[LabelText("角色库解锁伙伴检测")]
public class LibraryPartnerCheck : BaseBranchCheck
{
    [LabelText("已解锁")]
    public bool IsExit = true;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Without hall data the result is false in both modes, even when IsExit is false.
        if (HallWorld.Instance.HallData == null)
        {
            return false;
        }

        // Find stops at the first unlocked partner, and only whether one exists matters.
        var partner = HallWorld.Instance.HallData.PartnerData.LibraryPartners.Find(o => o.Unlock);
        if (!IsExit)
        {
            if (partner != null)
            {
                return false;
            }
            return true;

        }
        if (partner != null)
        {
            return true;
        }
        return false;
    }
}
