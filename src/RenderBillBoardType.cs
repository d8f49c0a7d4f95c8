/// <summary>
/// Billboard render orientation modes (normal, horizontal or vertical), with Normal as 0.
/// </summary>
public enum RenderBillBoardType
{
    Normal,
    Horizontal,
    Vertical
}
