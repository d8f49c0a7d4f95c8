/// <summary>
/// 对应战斗状态下触发的事件
/// </summary>
public enum EGameEvent_BattleTrigger
{
    None=0,

    /// <summary>
    /// 进入战斗时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("进入战斗时")]
    EnterBattle = 400,

    /// <summary>
    /// 角色开始行动时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("角色行动开始时")]
    ActionStart,

    /// <summary>
    /// 角色行动结束时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("角色行动结束时")]
    ActionEnd,

    /// <summary>
    /// 受到攻击时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("受到攻击时")]
    GetHit,

    /// <summary>
    /// 回合数发生变化
    /// </summary>
    [Sirenix.OdinInspector.LabelText("回合数变化时")]
    RoundChange ,

    /// <summary>
    /// 受到伤害时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("受到伤害时")]
    GetDamage ,
}
