/// <summary>
/// Which side or corner of a tip panel is placed at the target point (UIDetailedTipPanel and the
/// other tip and menu panels); Center centres it.
/// </summary>
public enum ETipAlignmentType
{
    LeftCenter,
    LeftTop,
    LeftBottom,
    RightCenter,
    RightTop,
    RightBottom,
    TopCenter,
    BottomCenter,
    Center,
}
