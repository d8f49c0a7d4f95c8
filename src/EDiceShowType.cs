/*
 * Which outcomes a dice display allows; each Dark member is the hidden-roll twin four values
 * higher, e.g. NotBigFail 2 and DarkNotBigFail 6, then SkillCompare 8 and DarkSkillCompare 9.
 */
using Sirenix.OdinInspector;

/// <summary>
/// 骰子判定显示结果的类型
/// </summary>
public enum EDiceShowType
{
    [LabelText("包含大成功大失败")]
    None ,

    [LabelText("不包含大成功")]
    NotBigSuc,

    [LabelText("不包含大失败")]
    NotBigFail ,

    [LabelText("不包含大成功大失败")]
    NotBigAll ,

    [LabelText("暗骰-包含大成功大失败")]
    DarkDiceNone ,

    [LabelText("暗骰-不包含大成功")]
    DarkNotBigSuc,

    [LabelText("暗骰-不包含大失败")]
    DarkNotBigFail,

    [LabelText("暗骰-不包含大成功大失败")]

    DarkNotBigAll,

    /// <summary>
    /// 技能对抗
    /// </summary>
    [LabelText("技能对抗")]
    SkillCompare ,

    /// <summary>
    /// 暗骰-技能对抗
    /// </summary>
    [LabelText("暗骰-技能对抗")]
    DarkSkillCompare

}
