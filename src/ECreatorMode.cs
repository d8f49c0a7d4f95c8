/// <summary>
/// 创建者模式
/// </summary>
public enum ECreatorMode
{
    /// <summary>
    /// None is 0; the three editor scopes follow as 1 to 3.
    /// </summary>
    None,
    /// <summary>
    /// BuiltIn = 默认编辑器
    /// External = 全身卡内容编辑器
    /// All = 完整的编辑器
    /// </summary>
    BuiltIn,
    External,
    All,
}
