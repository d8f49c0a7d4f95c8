/*
 * Attach points on a role's body: head, center, base, front and back.
 */
using Sirenix.OdinInspector;

public enum ERolePointType
{
    None,
    [LabelText("头顶")]
    Head,
    [LabelText("正中")]
    Center,
    [LabelText("底部")]
    Base,
    [LabelText("身前")]
    Front,
    [LabelText("身后")]
    Back
}
