/// <summary>
/// Display state of one grade slot of the mythical item info panel.
/// </summary>
public enum EUICharacterMythicalItemInfoGradeElement
{
    None,
    Locked,
    UnLocked,
}
