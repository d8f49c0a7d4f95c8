/// <summary>
/// How the mythical item info panel was opened: to look at the items, or to edit (project) them.
/// </summary>
public enum EUICharacterMythicalItemInfoPanelEnterType
{
    None,
    Show,
    Edit,
}
