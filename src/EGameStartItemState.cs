/// <summary>
/// 获取初始道具的类型
/// </summary>
public enum EGameStartItemState
{
    /// <summary>
    /// All is 3, which equals Base | Extra, so the values act as bit flags.
    /// </summary>
    None = 0,

    /// <summary>
    /// 基础检定获得
    /// </summary>
    Base = 1,

    /// <summary>
    /// 额外检定获得
    /// </summary>
    Extra = 2,

    /// <summary>
    /// 全部
    /// </summary>
    All = 3,
}
