/*
 * Defence responses in battle: dodge only, dodge with a counterattack, or custom.
 */
using Sirenix.OdinInspector;

public enum EBattleDefenceType
{
    None,

    [LabelText("仅闪避")]
    DodgeOnly,

    [LabelText("闪避加反击")]
    DodgeAndStrickBack,

    [LabelText("自定义")]
    Custom,
}
