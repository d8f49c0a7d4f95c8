/*
 * Compares the rule module stage key in the battle record with StageKey, passing on equality or,
 * with Not set, on any other stage.
 */
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#rXKMh")]
[LabelText("规则模组_阶段检测")]
public class RuleModuleStageKeyCheck : BaseBranchCheck
{
    [LabelText("阶段标识"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
    public string StageKey;

    [LabelText("不处于该阶段")]
    public bool Not;

    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if (Not)
        {
            // This is a plain string comparison, so a null stage key equals a null StageKey but
            // not an empty one.
            return BattleHelper.Record.RuleModuleStageKey != StageKey;
        }
        else
        {
            return BattleHelper.Record.RuleModuleStageKey == StageKey;
        }
    }
}
