/*
 * Seeker height placement, low or high, labelled for the editor; None is 0.
 */
using Sirenix.OdinInspector;

public enum ESeekerType
{
    None,
    [LabelText("低处")]
    Base,
    [LabelText("高处")]
    Hight
}
