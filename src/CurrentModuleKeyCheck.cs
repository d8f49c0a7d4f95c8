/*
 * Compares the key of the module currently in play with ModuleKey, and Not flips the outcome.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[LabelText("检查当前所在模组key")]
public class CurrentModuleKeyCheck:BaseBranchCheck
{
    [LabelText("模组Key"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ModuleKeys")]
    public string ModuleKey;        
    [LabelText("取反")]
    public bool Not;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        //判断处于大厅
        if (BattleHelper.IsInHall)
        {
            // In the hall there is no module key to match, so the result is just Not, as it is for
            // a null module below.
            if (Not)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        var module = BattleHelper.CurModule;

        if (module is null)
        {
            if (Not)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // With Not set, any other module key passes, and without it only an exact string match
        // does.
        if (Not)
        {
            return module.Key != ModuleKey;
        }
        else
        {
            return module.Key == ModuleKey;
        }
    }
}
