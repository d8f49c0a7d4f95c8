/// <summary>
/// Pursuit is the follow-up damage after a won contest; StrickBack is the counter-attack only
/// firearms get.
/// </summary>
public enum EDamageSourceType
{
    None,

    /// <summary>
    /// 对抗成功后的骰子伤害
    /// </summary>
    [Sirenix.OdinInspector.LabelText("战斗技能")]
    BattleSkill ,

    /// <summary>
    /// 对抗成功后的追击伤害
    /// </summary>
    [Sirenix.OdinInspector.LabelText("追击")]
    Pursuit,

    /// <summary>
    /// 火器专属反击
    /// </summary>
    [Sirenix.OdinInspector.LabelText("反击")]
    StrickBack,

    /// <summary>
    /// buff伤害
    /// </summary>
    [Sirenix.OdinInspector.LabelText("Buff")]
    Buff,

    /// <summary>
    /// 道具伤害
    /// </summary>
    [Sirenix.OdinInspector.LabelText("道具")]
    Item ,

    /// <summary>
    /// 属性变化导致的伤害
    /// </summary>
    [Sirenix.OdinInspector.LabelText("属性碰撞")]
    DamageAttrInteraction,
    /// <summary>
    /// 其他来源造成的伤害
    /// </summary> 
    [Sirenix.OdinInspector.LabelText("其他")]
    Other,
}
