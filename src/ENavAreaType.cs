/*
 * Navigation area kinds with explicit values 0 to 2; Unchanged follows as 3 without a label.
 */
using Sirenix.OdinInspector;

public enum ENavAreaType
{
    [LabelText("普通")]
    None = 0,
    [LabelText("全局唯一")]
    Single = 1,
    [LabelText("多个存在")]
    Multiple = 2,
    Unchanged
}
