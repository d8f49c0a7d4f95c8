/// <summary>
/// 进入CharGen场景传输的值
/// </summary>
public enum EEnterLibraryState
{
    /// <summary>
    /// None is the zero value, the default when no state has been set.
    /// </summary>
    None,
    CreateRole,
    EnterModule,
    ClearTrait,
    MutipleEnterModule,
}
