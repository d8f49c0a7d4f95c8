/*
 * Role categories; Human is 0, so an unset role type reads as Human.
 */
using Sirenix.OdinInspector;

public enum ERoleType
{
    [LabelText("人类")]
    Human,
    [LabelText("怪物")]
    Monster,
    [LabelText("神话生物")]
    MythicalCreature,
    [LabelText("旧日支配者")]
    GreatOldOnes,
    [LabelText("调查员")]
    Investigator,
    [LabelText("伙伴")]
    Partner
}
