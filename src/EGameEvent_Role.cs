/// <summary>
/// Role event IDs starting at AttrChange = 100; they cover changes to attributes, traits, team,
/// buffs, life state, weapons, bag items and mythical items, plus sanity and buff triggers.
/// </summary>
public enum EGameEvent_Role
{
     None = 0,

    /// <summary>
    /// 属性变化所触发的事件ID
    /// </summary>
    [Sirenix.OdinInspector.LabelText("属性变化")]
    AttrChange = 100,

    /// <summary>
    /// SpecChange is 101 because it follows AttrChange.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("特质变化")]
    SpecChange ,

    /// <summary>
    /// 队伍信息变化
    /// </summary>
    [Sirenix.OdinInspector.LabelText("队伍信息变化")]
    TeamChange,

    [Sirenix.OdinInspector.LabelText("Buff信息变化")]
    BuffChange,

    [Sirenix.OdinInspector.LabelText("生命状态变化")]
    LifeStateChange,

    /// <summary>
    /// 武器装备发生变化
    /// </summary>
    [Sirenix.OdinInspector.LabelText("武器装备变化")]
    WeaponChange,

    /// <summary>
    /// 背包道具信息发生变化
    /// </summary>
    [Sirenix.OdinInspector.LabelText("背包道具变化")]
    BagItemChange,

    /// <summary>
    /// EquipMythicalItem takes 107, counting on from AttrChange at 100.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("装备神话物品时")]
    EquipMythicalItem ,

    [Sirenix.OdinInspector.LabelText("卸下神话物品时")]
    UnequipMythicalItem ,

    [Sirenix.OdinInspector.LabelText("战斗中因敌方导致自身精神值降低时")]
    BattleSelfSanReduceByEnemyAction ,

    [Sirenix.OdinInspector.LabelText("精神值扣除前")]
    BeforeReduceSan ,

    /// <summary>
    /// BuffTriggerred is 111, the last value; adding new members after it keeps the earlier IDs
    /// stable.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("buff 触发时")]
    BuffTriggerred ,
}
