/*
 * Declares a branch check that has only an editor label and adds no fields or overrides of its
 * own.
 */
using Sirenix.OdinInspector;

[LabelText("角色库存在角色检测")]
public class LibraryRoleCheck : BaseBranchCheck
{
}
