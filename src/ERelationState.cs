/*
 * Relation states with explicit values: Trust is -1, Fear 2, Hatred 3, and Normal 0, so an unset
 * field reads as Normal.
 */
using Sirenix.OdinInspector;

public enum ERelationState
{
    [LabelText("信赖")]
    Trust = -1,
    [LabelText("普通")]
    Normal = 0,
    [LabelText("畏惧")]
    Fear = 2,
    [LabelText("仇恨")]
    Hatred = 3,
}
