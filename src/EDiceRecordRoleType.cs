/*
 * Hero is labeled as the player in the inspector; None has no label.
 */
using Sirenix.OdinInspector;

/// <summary>
/// 骰子检定记录中的角色类型
/// </summary>
public enum EDiceRecordRoleType
{
    None,

    [LabelText("玩家")]
    Hero,

    [LabelText("敌人")]
    Enemy,

    [LabelText("队友")]
    Teammate,
}
