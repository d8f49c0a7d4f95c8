/// <summary>
/// Shape kinds from Box to AStar, with None as 0, the default.
/// </summary>
public enum EShapType
{
    None,
    Box,
    Box2D,
    Polygon2D,
    Light2D,
    AStar,
}
