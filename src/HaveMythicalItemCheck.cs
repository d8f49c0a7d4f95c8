using UnityEngine;
using Sirenix.OdinInspector;


/// <summary>
/// Passes whenever the hall world's mythical item check passes; the given unit is not consulted.
/// </summary>
[LabelText("神话物品库检测")]
public class HaveMythicalItemCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return Singleton<HallWorld>.Instance.MythicalItemCheck();
    }
}
