/*
 * Declares a branch check that has only an editor label and adds no fields or overrides of its
 * own.
 */
using MOD;
using Sirenix.OdinInspector;

[LabelText("目标模组线索检测")]
public class ModuleClueCheck : BaseBranchCheck
{
}
