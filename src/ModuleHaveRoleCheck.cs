/*
 * Passes when the current module names a prefab role through a non-zero PrefabRoleId. Otherwise it
 * passes when the hall's role library is not empty.
 */
using Sirenix.OdinInspector;

[LabelText("模组是否有角色可用")]
public class ModuleHaveRoleCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        var module = BattleHelper.CurModule;

        if (module != null)
        {
            if (module.Config.IntroduceConfig.PrefabRoleId != 0)
            {
                return true;
            }
        }

        // This is also reached when no module is current, and then only the library decides.
        if (HallWorld.Instance.HallData.HallLibrary.LibraryRoles.Count == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

}
