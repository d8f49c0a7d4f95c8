// Stand-in for the system's browse dialog (the game's FolderBrowserHelper): each request takes the path the player picked ahead.
using System;
using System.Collections.Generic;

/// <summary>
/// Asks the player for a folder or a file through the system's browse dialog. No dialog is
/// available here: each request takes the next path the player has picked ahead (Picked), and
/// ends as a cancelled one, with no path chosen, when there is none.
/// </summary>
public static class FolderBrowserHelper
{
    /// <summary>
    /// The paths the player picks in the next browse dialogs, in order.
    /// </summary>
    public static readonly Queue<string> Picked = new Queue<string>();

    /// <summary>
    /// The chosen folder, or an empty string when the player chose none.
    /// </summary>
    public static string GetPathFromWindowsExplorer(string title)
    {
        return Picked.Count > 0 ? Picked.Dequeue() : string.Empty;
    }

    /// <summary>
    /// Calls onSelect with the chosen file; filter lists "name\0patterns" pairs. Nothing is called
    /// when the player chose no file.
    /// </summary>
    public static void SelectFile(Action<string> onSelect, string filter)
    {
        if (Picked.Count > 0)
        {
            onSelect(Picked.Dequeue());
        }
    }
}
