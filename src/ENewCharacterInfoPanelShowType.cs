/// <summary>
/// 人物卡的使用类型
/// </summary>
public enum ENewCharacterInfoPanelShowType
{
    /// <summary>
    /// None is 0; the four display contexts take 1 to 4.
    /// </summary>
    None,
    Hall,
    Team,
    Enemy,
    SingleRole
}
