/*
 * System-level role attributes with explicit ids 1 to 16, covering sanity thresholds, roll
 * borders, attack counts and permissions; None is 0.
 */
using Sirenix.OdinInspector;

public enum ERoleSystemAttribute
{
    None = 0,

    [LabelText("San值检定失败倍数")]
    SanFailRatio = 1,  // San 值检定失败时翻倍。
    [LabelText("信念回复精神值")]
    ConceptRecoverSan = 2,  // 信念特性猜拳胜利后回复的精神值
    [LabelText("最大San值")]
    MaxSan = 3,  // 最大San值
    [LabelText("大成功边界值")]
    GreatSuccessBorder = 4,  // 大成功边界值
    [LabelText("大失败边界值")]
    GreatFailBorder = 5,  // 大失败边界值
    [LabelText("是否可进食")]
    IsCanUseFood = 6,  // 可以吃道具
    /// <summary>
    /// The three San border entries, 7, 8 and 11, are not declared in numeric order; 11 comes
    /// later.
    /// </summary>
    [LabelText("精神虚弱上限值")]
    SanWeaknessBorder = 7,  // 精神虚弱上限值
    [LabelText("精神崩溃上限值")]
    SanCollapseBorder = 8,  // 精神崩溃上限值
    [LabelText("性格解锁san值")]
    PersonUseSan = 9,  // 性格解锁san值
    [LabelText("投点重掷时的额外幸运消耗")]
    AddDiceConsume = 10,  // 投点重掷时的额外幸运消耗
    [LabelText("精神正常上限值")]
    SanNormalBorder = 11,  // 精神正常上限值
    [LabelText("反击次数")]
    StrickBackCount = 12,  // 反击次数
    [LabelText("追击次数")]
    PursueAttackCount = 13,//追击次数
    /// <summary>
    /// Ids 14 to 16 are labelled as whether-or-not capability checks.
    /// </summary>
    [LabelText("能否被治疗")]
    CanBeHealed = 14,//能否被治疗
    [LabelText("能否被偷窃，搜身及搜索战利品")]
    CanBeSearchedItems = 15,//能否被偷窃，搜身及搜索战利品
    [LabelText("能否触发信念效果")]
    CanTriggerConceptTrait = 16,//能否触发信念效果
}
