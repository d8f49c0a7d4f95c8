/*
 * Temporary role tags, each with an editor label, marking exceptions to targeting, luck, armor and
 * magic, plus special roles.
 */
using Sirenix.OdinInspector;

/// <summary>
/// 人物的临时角色标签，point 控制用字符串
/// </summary>
public enum ERoleTag
{
    /// <summary>
    /// None is 0, meaning no tag.
    /// </summary>
    None,
    [LabelText("可对话")]
    CanCommunicate,
    [LabelText("不可选定为目标")]
    CannotSelect,
    [LabelText("被魅惑")]
    BeCharmed,
    [LabelText("不可燃运")]
    CannotUseLuck,
    [LabelText("法术免疫")]
    MagicImmu,
    [LabelText("不可被旧日支配者和神话生物选为目标")]
    CannotSelectSp,
    [LabelText("护甲失效")]
    IgnoreArmor,
    [LabelText("可被抓取")]
    CanBeGrabbed,
    [LabelText("礼物盒角色（小丑战斗用）")]
    GiftBox,
    [LabelText("忽略不可选定目标限制")]
    IgnoreCannotSelectLimit
}
