/// <summary>
/// Categories for battle log entries, with None as the zero default.
/// </summary>
public enum EBattleLogType
{
    None,

    BattleSkill,

    Buff ,
}
