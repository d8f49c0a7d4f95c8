/*
 * Passes only when the hall reports a module in progress and the save manager finds module save
 * data.
 */
using Sirenix.OdinInspector;

[LabelText("模组存档检测")]
public class ModuleSaveDataCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // The && skips the save-data call whenever no module is in progress.
        return HallWorld.Instance.ModuleInProgramCheck() && SaveManager.Instance.CheackHaveMoudleSaveData(false);
    }
}
