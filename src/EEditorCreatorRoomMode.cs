/// <summary>
/// Room modes in the creator editor: text, explore or rule.
/// </summary>
public enum EEditorCreatorRoomMode
{
    None,
    Text,
    Explore,
    Rule,
}
