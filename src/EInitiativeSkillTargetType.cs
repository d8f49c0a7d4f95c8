/*
 * Targets of an active skill: the user, all allies, or the allies other than the user.
 */
using Sirenix.OdinInspector;

/// <summary>
/// 主动技能施加效果的目标类型
/// </summary>
public enum EInitiativeSkillTargetType
{
    [LabelText("技能使用者")]
    Self = 0,

    [LabelText("所有友方")]
    AllAlly,

    [LabelText("除自身以外其他友方")]
    AllAllyExceptSelf ,

}
