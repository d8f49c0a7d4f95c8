using System;

/// <summary>
/// Asks the player for a folder or a file through the system's browse dialog. No dialog is
/// available here, so every request ends as a cancelled one: no path is chosen.
/// </summary>
public static class FolderBrowserHelper
{
    /// <summary>
    /// The chosen folder, or an empty string when the player chose none.
    /// </summary>
    public static string GetPathFromWindowsExplorer(string title)
    {
        return string.Empty;
    }

    /// <summary>
    /// Calls onSelect with the chosen file; filter lists "name\0patterns" pairs. Nothing is called
    /// when the player chose no file.
    /// </summary>
    public static void SelectFile(Action<string> onSelect, string filter)
    {
    }
}
