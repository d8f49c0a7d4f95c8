/*
 * Movement gait of a role, walking or running, with None as 0.
 */
using Sirenix.OdinInspector;

public enum ERoleMoveType
{
    None,
    [LabelText("步行")]
    Walk,
    [LabelText("奔跑")]
    Run
}
