/*
 * Reports what HallWorld.Instance.ModuleInProgramCheck says about a module being in progress, or
 * the opposite when IsNone is set.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[LabelText("是否有模组正在进行中")]
public class HaveModuleInProgram : BaseBranchCheck
{
    public bool IsNone;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (IsNone)
        {
            return !HallWorld.Instance.ModuleInProgramCheck();
        }
        return HallWorld.Instance.ModuleInProgramCheck();
        
    }
}
