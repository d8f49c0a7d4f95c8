/*
 * Map triggers: Select is 1, Enter is set to 3, and OpenMap follows as 4.
 */
using Sirenix.OdinInspector;

public enum EMapTrigger
{
    None,
    [LabelText("选中节点")]
    Select,
    [LabelText("前往节点")]
    Enter = 3,
    [LabelText("打开地图")]
    OpenMap
}
