/// <summary>
/// Where a skill may be used: anywhere, only in battle, or only on the map.
/// </summary>
public enum ESkillModuleType
{
    Any,
    Battle,
    Map,
}
