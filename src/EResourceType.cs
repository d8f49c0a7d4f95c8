public enum EResourceType
{
    /// <summary>
    /// None 0; Audio 1, Texture 2, Prefab 3 as implicit values.
    /// </summary>
    None,
    Audio,// 音频
    Texture,// 贴图
    Prefab// 预制
}
