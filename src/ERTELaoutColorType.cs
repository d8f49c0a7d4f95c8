/// <summary>
/// Layout colour slots for window, directory and selection, with None as 0.
/// </summary>
public enum ERTELaoutColorType
{
    None,
    Window,
    Directory,
    Selection,
}
