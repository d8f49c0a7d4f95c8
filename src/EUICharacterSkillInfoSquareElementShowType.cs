/// <summary>
/// Display state of one skill square: empty, not learned, learned, or a profession skill.
/// </summary>
public enum EUICharacterSkillInfoSquareElementShowType
{
    None,
    Unlearned,
    Normal,
    Pro,
}
