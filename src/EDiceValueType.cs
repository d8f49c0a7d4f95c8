using Sirenix.OdinInspector;

/// <summary>
/// 骰子前置类型
/// </summary>
public enum EDiceValueType
{
    None,

    /// <summary>
    /// 技能检定
    /// </summary>
    [LabelText("技能检定")]
    Skill = 1 ,

    /// <summary>
    /// 基础属性检定
    /// </summary>
    [LabelText("基础属性检定")]
    Attr ,

    /// <summary>
    /// 额外属性检定
    /// </summary>
    [LabelText("额外属性检定")]
    ExtraAttr,

    /// <summary>
    /// 自定义检定-多用于部分存在技能暴击及大失败不由技能值对应判断
    /// </summary>
    [LabelText("自定义技能检定")]
    Custom ,

    /// <summary>
    /// 联合检定
    /// </summary>
    [LabelText("联合技能检定")]
    Unite
}
