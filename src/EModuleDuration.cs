public enum EModuleDuration
{
    /// <summary>
    /// Any is 0, so an unset duration field reads as Any.
    /// </summary>
    Any, // 任意 
    Short,// 短
    Medium, // 中
    Long // 长

}
