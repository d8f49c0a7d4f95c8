/*
 * Passes when a module is in play and flagged as a prefab module, and fails when no module is
 * current.
 */
using Sirenix.OdinInspector;

[LabelText("预制模组检测")]
public class PrefabModuleCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var module = BattleHelper.CurModule;
        if (module == null)
        {
            return false;
        }

        return module.IsPrefab;
    }


}
