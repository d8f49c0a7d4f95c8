/// <summary>
/// Selects which kind of panel is shown, with None as the zero default.
/// </summary>
public enum EAvgPanelShowType
{
    None,
    TextContent,
    MeshMap,

    Explore,

}
