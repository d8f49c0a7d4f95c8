/// <summary>
/// 人物卡子面板类型
/// </summary>
public enum ENewCharacterInfoSubPanelType
{
    /// <summary>
    /// None is 0, the default when no sub-panel is chosen.
    /// </summary>
    None,
    BaseInfo,
    Skill,
    SpecialSkill,
    Trait,
    MythicalItem,
    Magic,
    Experience,
    Career
}
