/*
 * Kinds of action a combatant can take in battle, each labeled in the Odin inspector except None.
 */
using Sirenix.OdinInspector;

public enum EBattleActionType
{
    None,

    [LabelText("攻击")]
    Attack,
    [LabelText("技艺")]
    Skill,
    [LabelText("法术")]
    Magic,
    [LabelText("投掷")]
    Throw,
    [LabelText("逃跑")]
    Escape,
}
