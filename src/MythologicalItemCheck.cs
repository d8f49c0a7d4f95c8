/*
 * Declares a branch check that has only an editor label and adds no fields or overrides of its
 * own.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

[LabelText("获得神话物品检测")]
public class MythologicalItemCheck : BaseBranchCheck
{
}
