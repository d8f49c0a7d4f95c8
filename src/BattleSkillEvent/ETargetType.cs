using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// Whom a skill effect or dice check is applied to, as resolved by
    /// BattleSkillBaseOption.GetTargets and the dice check options. Stored in skill configs, so the
    /// order is kept.
    /// </summary>
    public enum ETargetType
    {
        [LabelText("自身")]
        Self,
        [LabelText("选中目标")]
        SelectTarget,
        [LabelText("所有友方")]
        AllAlly,
        [LabelText("所有敌方")]
        AllEnemy,
        [LabelText("除选中目标外的随机敌方")]
        RandomEnemyExceptSelectTarget,
        [LabelText("除选中目标外的所有友方")]
        AllAllyExceptSelectTarget,
        [LabelText("除选中目标外的所有敌方")]
        AllEnemyExceptSelectTarget,
        [LabelText("抓取的目标")]
        GrabbedRole,
        [LabelText("随机友方")]
        RandomAlly,
        [LabelText("随机敌方")]
        RandomEnemy,
        [LabelText("当前检定目标")]
        CurDiceTarget,
        [LabelText("筛选的角色")]
        FilterRoles,
    }
}
