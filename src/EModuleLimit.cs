public enum EModuleLimit
{
    /// <summary>
    /// Any is 0; Prefab 1 and Custom 2 name the character restriction.
    /// </summary>
    Any,//任意 
    Prefab, // 预制角色
    Custom// 自选角色
}
