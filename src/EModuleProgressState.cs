public enum EModuleProgressState
{
    /// <summary>
    /// Any 0 precedes the three real states, InProgress 1 to Finish 3.
    /// </summary>
    Any,// 任意
    InProgress,// 进行中
    UnProgress,// 未进行
    Finish // 已完成
}
