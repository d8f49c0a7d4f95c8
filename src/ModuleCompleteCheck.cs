/*
 * Declares a branch check that has only an editor label and adds no fields or overrides of its
 * own.
 */
using Sirenix.OdinInspector;

[LabelText("通关模组信息检测")]
public class ModuleCompleteCheck : BaseBranchCheck
{
}
