public enum ERoleLibraryState
{
    /// <summary>
    /// None 0; Hall 1 and the two module-entry states 2 and 3.
    /// </summary>
    None,
    Hall,// 驻神空间
    SingleEnterModule,// 点击进入的单个图书馆
    MutipleEnterModule// 点击进入的多个图书馆
}
