/// <summary>
/// A battle role's abnormal state; a role in a coma skips its turns and is not targeted as active.
/// </summary>
public enum EAbnormalState
{
    None,
    Coma,
}
