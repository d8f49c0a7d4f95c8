/// <summary>
/// Names of UI icon sprites; an option icon's resource key is the member's name (nameof).
/// </summary>
public enum EUiIcon
{
    optionPanel_chatMark,
    optionPanel_exitMark,
}
