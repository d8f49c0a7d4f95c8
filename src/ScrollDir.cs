/// <summary>
/// 翻页方向
/// </summary>
public enum ScrollDir
{
    /// <summary>
    /// Horizontal is the default value, so a ScrollDir left unset scrolls horizontally.
    /// </summary>
    Horizontal, // 水平
    Vertical, // 垂直
}
