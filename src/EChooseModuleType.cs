/// <summary>
/// No None member here, so the default value 0 is ProgressStates.
/// </summary>
public enum EChooseModuleType
{
    /// <summary>
    /// 模组进度
    /// </summary>
    ProgressStates,

    /// <summary>
    /// 年代
    /// </summary>
    Years,
    
    /// <summary>
    /// 自由选择
    /// </summary>
    Freedoms,

    /// <summary>
    /// 持续时长
    /// </summary>
    Durations,

    /// <summary>
    /// 模组类型
    /// </summary>
    ModuleTypes,

    /// <summary>
    /// 剧本来源
    /// </summary>
    Origin,
}
