/// <summary>
/// Kinds of change tracked, from clues and attributes to buffs and tasks.
/// </summary>
public enum EChangeType
{
    None,

    Clue,

    Attr,

    Skill,

    Item,

    Speciality,

    SkillGrow,

    SpecTri,

    MagicGet,

    Buff ,

    RuleActionPower ,

    Task,
}
