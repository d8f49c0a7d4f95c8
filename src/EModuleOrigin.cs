public enum EModuleOrigin
{
    /// <summary>
    /// BuildIn is 0, so an unset origin field reads as built-in.
    /// </summary>
    BuildIn,// 内置
    UGC// 用户生成
}
