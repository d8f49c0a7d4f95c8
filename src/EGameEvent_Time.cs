/// <summary>
/// Time event IDs, where RoundChange is pinned at 2 instead of taking the implicit 1.
/// </summary>
public enum EGameEvent_Time
{
    None=0,

    /// <summary>
    /// 回合发生变化时
    /// </summary>
    [Sirenix.OdinInspector.LabelText("回合发生变化时")]
    RoundChange =  2 ,
}
