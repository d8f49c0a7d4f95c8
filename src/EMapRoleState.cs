/// <summary>
/// Whether a role on the map is idle or moving; None is 0.
/// </summary>
public enum EMapRoleState
{
    None,
    Idle,
    Move
}
