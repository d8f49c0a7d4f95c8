/// <summary>
/// Facing direction of a role: left, right or fixed, with Left as 0.
/// </summary>
public enum ERoleDir
{
    Left,
    Right,
    Fixed
}
