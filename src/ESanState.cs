/*
 * Sanity states; None is the 0 default and is labelled as normal.
 */
using Sirenix.OdinInspector;

public enum ESanState
{
    [LabelText("正常")]
    None,
    [LabelText("充沛")]
    Full,
    [LabelText("衰弱")]
    Weak,
    [LabelText("衰竭")]
    Collapse
}
