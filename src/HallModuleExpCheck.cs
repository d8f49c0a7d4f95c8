/*
 * Passes when the hall's entry for module ModuleKey lists an ending whose key equals EndingKey.
 */
using MOD;
using Sirenix.OdinInspector;

[LabelText("全局模组经历查看")]
public class HallModuleExpCheck : BaseBranchCheck
{
    [ValueDropdown("@MODHelper.Modules"), LabelText("模组标识")]
    public string ModuleKey;
    [LabelText("结局标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleEndingKeys")]
    public string EndingKey;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // An unknown module and a missing ending both give false, and there is no inverted mode.
        var module = HallWorld.Instance.GetModule(ModuleKey);

        if (module != null)
        {
            var ending = module.Endings.Find(o => o.EndingKey == EndingKey);
            if (ending != null)
            {
                return true;
            }
        }

        return false;
    }
}
