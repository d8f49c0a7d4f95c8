/// <summary>
/// The page the map panel shows; Main is its main page.
/// </summary>
public enum MainPageType
{
    Main,
}
