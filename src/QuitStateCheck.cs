/*
 * Branch check that ignores its element and returns the hall world's quit state check.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[LabelText("退出状态检测")]
public class QuitStateCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return Singleton<HallWorld>.Instance.QuitStateCheck();
    }
}
