/*
 * Declares a branch check that has only an editor label and adds no fields or overrides of its
 * own.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[LabelText("正在进行的幕间模组检测")]
public class TextModuleInProgress : BaseBranchCheck
{
}
