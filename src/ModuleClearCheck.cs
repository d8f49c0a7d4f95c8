/*
 * Compares the open state of the UIModuleClearPanel singleton with Active, passing when the panel
 * is open and Active is set, or closed and Active is not.
 */
using Sirenix.OdinInspector;

[LabelText("结算界面是否打开")]
public class ModuleClearCheck : BaseBranchCheck
{
    public bool Active;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (!Active)
        {
            return !PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen;
        }
        return PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen;
    }

}
