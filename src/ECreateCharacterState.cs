/// <summary>
/// Character creation states for attributes, skills, information and experience, with None as zero.
/// </summary>
public enum ECreateCharacterState
{
    None,
    Attr,
    Skill,
    Information,
    Exp
}
