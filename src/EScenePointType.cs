/*
 * Scene reference point, either the center or the own position, with None as 0.
 */
using Sirenix.OdinInspector;

public enum EScenePointType
{
    None,
    [LabelText("中央")]
    Center,
    [LabelText("自身位置")]
    SelfPos,
}
