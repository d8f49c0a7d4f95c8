using System;

/// <summary>
/// 操作行为
/// </summary>
[Flags]
public enum EOperationActionType
{
    None = 0,

    /// <summary>
    /// Flags start at bit 1, so value 1 is never a member; e.g. RollSkill | DoubleAction is 48.
    /// </summary>
    NoFunction = (1 << 1),   // 阻塞式
    NoTitle = (1 << 2),
    SwitchScene = (1 << 3),    //  大场景切换
    RollSkill = (1 << 4),   // 检定技能
    DoubleAction = (1 << 5),   // 二连操作
    SearchRoom = (1 << 6),   // 调查场景
    SelectPanel = (1 << 7),
}
