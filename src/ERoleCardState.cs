/// <summary>
/// 人员卡的状态
/// </summary>
public enum ERoleCardState
{
    None,
    InModule,   // 探索模组中。生命值大于0小于最大值，理智大于0
    /// <summary>
    /// Finish takes 2 implicitly, after InModule 1.
    /// </summary>
    Finish
}
