/*
 * Camera room sizes: small, medium or big, plus Custom fixed at 100.
 */
using Sirenix.OdinInspector;

public enum ECameraRoomType
{
    [LabelText("小型房间尺寸")]
    SmallRoom,

    [LabelText("中型房间尺寸")]
    MediumRoom,

    [LabelText("大型房间尺寸")]
    BigRoom,

    [LabelText("自定义尺寸")]
    Custom = 100,
}
