/// <summary>
/// Gameplay event IDs, counting up from 200 with SpecificTrigger pinned at 299, clear of the 100s
/// used by role events and the 400s used by battle triggers.
/// </summary>
public enum EGameEvent_GamePlay
{
    None = 0,

    /// <summary>
    /// 经历值增加时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("增加经历时")]
    AddExperience = 200,

    /// <summary>
    /// 骰子检定后
    /// </summary>
    [Sirenix.OdinInspector.LabelText("骰子检定后")]
    SkillCheckOver,

    /// <summary>
    /// 战斗结束后
    /// </summary>
    [Sirenix.OdinInspector.LabelText("战斗结束后")]
    FightOver,

    /// <summary>
    /// EnterModule takes 203, counting on from AddExperience at 200.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("进入模组时")]
    EnterModule ,

    [Sirenix.OdinInspector.LabelText("模组通关时")]
    FinishModule ,

    [Sirenix.OdinInspector.LabelText("界面内切换队友信息")]
    SwitchTeammateElement ,

    [Sirenix.OdinInspector.LabelText("经历特质沉睡时")]
    ExperienceSleep ,

    [Sirenix.OdinInspector.LabelText("选择锁定选项时")]
    SelectLockedOption ,

    [Sirenix.OdinInspector.LabelText("解锁锁定选项时")]
    UnlockLockedOption ,

    [Sirenix.OdinInspector.LabelText("战斗内人类角色死亡")]
    HumanDeathInBattle ,

    [Sirenix.OdinInspector.LabelText("筛除特质保存后")]
    DeleteTraitAndSave ,


    /// <summary>
    /// Fixed at 299, so members added above it keep counting on from 211 without reaching it.
    /// </summary>
    [Sirenix.OdinInspector.LabelText("指定触发")]
    SpecificTrigger =299 ,
}
