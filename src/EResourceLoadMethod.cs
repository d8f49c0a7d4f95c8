/// <summary>
/// 资源加载的方法
/// </summary>
public enum EResourceLoadMethod
{
    /// <summary>
    /// No None member: Resource is 0, so an unset method reads as Resource.
    /// </summary>
    Resource,   // 同步读取
    Extra,      // 异步读取
    RTE,        // RTE中的读取
}
