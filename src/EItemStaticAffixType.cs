/*
 * Declares the fixed affixes an item can have, each with an Odin editor label, and the item usage
 * kinds.
 */
using Sirenix.OdinInspector;

public enum EItemStaticAffixType
{
    None,
    [LabelText("光源")]
    LightSource,
    [LabelText("燃烧")]
    FireSource,
    [LabelText("易燃物")]
    Inflammable,
    [LabelText("易爆物")]
    Explosive,
    [LabelText("电击")]
    Electric,
    [LabelText("麻痹")]
    Paralysis,
    [LabelText("打断")]
    BreakAction,
    [LabelText("点燃")]
    LightFire,
    [LabelText("洞察")]
    Perceive
}

/// <summary>
/// Normal is 0, the default for an unset field.
/// </summary>
public enum EItemUsageType
{
    Normal,
    Attribute,
    Skill,
}
