/// <summary>
/// Ranked skill choice states, Best to Bad, plus Pass, with None as 0.
/// </summary>
public enum ESelectSkillState
{
    None,
    Best,
    Generally,
    Bad,
    Pass
}
