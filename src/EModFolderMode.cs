// 模组的文件夹分类
public enum EModFolderMode
{
    /// <summary>
    /// None 0; folder categories take 1 to 4 in declared order.
    /// </summary>
    None,
    GameModule,         // 游戏模组
    Interlude,          // 插页模组
    Other,              // 其他模组
    RTE,                // 编辑器模组
}
