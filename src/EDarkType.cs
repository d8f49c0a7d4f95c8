/*
 * Which dice are hidden: both of them (the zero value), only the left one, or only the right one.
 */
using Sirenix.OdinInspector;

public enum EDarkType
{
    [LabelText("全部暗骰")]
    None,

    [LabelText("左暗右明")]
    LeftDark,

    [LabelText("左明右暗")]
    RightDark,
}
