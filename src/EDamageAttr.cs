/// <summary>
/// Damage attributes; the labels match the names of EBattleAttackAddEffectType, but the two lists
/// are numbered differently, so convert between them by name, not by casting.
/// </summary>
public enum EDamageAttr
{
    None,

    /// <summary>
    /// 燃烧
    /// </summary>
    [Sirenix.OdinInspector.LabelText("燃烧")]
    FireSource ,

    /// <summary>
    /// 易燃
    /// </summary>
    [Sirenix.OdinInspector.LabelText("易燃")]
    Flammable,

    /// <summary>
    /// 易爆
    /// </summary>
    [Sirenix.OdinInspector.LabelText("易爆")]
    Explosive,

    /// <summary>
    /// 流血
    /// </summary>
    [Sirenix.OdinInspector.LabelText("流血")]
    Bleed,

    /// <summary>
    /// 骨折
    /// </summary>
    [Sirenix.OdinInspector.LabelText("骨折")]
    Fracture,

    /// <summary>
    /// 中毒
    /// </summary>
    [Sirenix.OdinInspector.LabelText("中毒")]
    Poison,

    /// <summary>
    /// 破甲
    /// </summary>
    [Sirenix.OdinInspector.LabelText("破甲")]
    ArmorPiercing,

    /// <summary>
    /// 毁甲
    /// </summary>
    [Sirenix.OdinInspector.LabelText("毁甲")]
    ArmorDestory,

    /// <summary>
    /// 灭火
    /// </summary>
    [Sirenix.OdinInspector.LabelText("灭火")]
    DouseFire,

    /// <summary>
    /// 电击
    /// </summary>
    [Sirenix.OdinInspector.LabelText("电击")]
    Electric ,

    /// <summary>
    /// 麻痹
    /// </summary>
    [Sirenix.OdinInspector.LabelText("麻痹")]
    Paralysis ,

    /// <summary>
    /// 打断
    /// </summary>
    [Sirenix.OdinInspector.LabelText("打断")]
    BreakAction ,

    /// <summary>
    /// 点燃
    /// </summary>
    [Sirenix.OdinInspector.LabelText("点燃")]
    LightFire,

    /// <summary>
    /// 洞察
    /// </summary>
    [Sirenix.OdinInspector.LabelText("洞察")]
    Perceive ,

    /// <summary>
    /// 钝器
    /// </summary>
    [Sirenix.OdinInspector.LabelText("钝器")]
    Blunt
}
