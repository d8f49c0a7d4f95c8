/*
 * Interlude activity states with editor labels; None is the unlabelled 0 default.
 */
using Sirenix.OdinInspector;

public enum ELibInterludeState
{
    None,
    [LabelText("度假")]
    Vacation,
    [LabelText("训练")]
    Train,
    [LabelText("人生转折")]
    Transition,
    [LabelText("文字团")]
    Entrust,
}
