/*
 * Compares the current action points of a rule-type module with CompareValue, in the way
 * CompareType selects, through BattleHelper.CheckCompareResult.
 */
using MOD;
using Sirenix.OdinInspector;

[HelpLinkAttribute("https://help.example/docs/condition-checks#Lw6eg")]
[LabelText("规则模组_行动力检测")]
public class RuleModuleActionCostCheck : BaseBranchCheck
{
    [LabelText("对比方式")]
    public ECompareType CompareType;
    [LabelText("对比值")]
    public int CompareValue;
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        // Without map content, outside a rule module, or without a battle record, the check fails.
        if (BattleHelper.MapContent == null
            || !BattleHelper.MapContent.CheckModuleType(EModuleType.Rule)
            || BattleHelper.Record == null) return false;

        return BattleHelper.CheckCompareResult(CompareType, CompareValue, BattleHelper.Record.CurActionPoint);
    }
}
