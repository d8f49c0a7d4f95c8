public enum ERoomType
{
    /// <summary>
    /// None 0; room kinds ExploreRoom 1 through MeshRoom 4.
    /// </summary>
    None,
    ExploreRoom, // 探索模组
    VisualRoom, // 视觉小说
    TextRoom, // 文字模组
    MeshRoom // 场景模型模组
}
