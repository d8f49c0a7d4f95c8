public enum EBattleLogEffectType
{
    /// <summary>
    /// Damage is 1; the members below are numbered in order, so new kinds belong at the end.
    /// </summary>
    None,

    Damage,

    /// <summary>
    /// 生命值回复
    /// </summary>
    Recover,

    /// <summary>
    /// 属性值或其他数值变化型
    /// </summary>
    ValueChange ,

    /// <summary>
    /// buff增加或减少
    /// </summary>
    BuffChange ,

    /// <summary>
    /// 道具
    /// </summary>
    ItemChange ,

    /// <summary>
    /// 缴械
    /// </summary>
    Disarm,

    /// <summary>
    /// 逃跑
    /// </summary>
    Escape,

    /// <summary>
    /// 清空先攻
    /// </summary>
    ActionClear,

    /// <summary>
    /// 偷窃
    /// </summary>
    Steal,

    /// <summary>
    /// 反击
    /// </summary>
    StrickBack,
}
