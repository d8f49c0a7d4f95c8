/// <summary>
/// Room movement modes, Normal or HideModel, with Normal as the 0 default.
/// </summary>
public enum ERoomMoveType
{
    Normal,
    HideModel
}
