public enum ETextPlotType
{
    /// <summary>
    /// None 0; BlackScreen 1, StorySwitch 2, MapEvent 3 as implicit values.
    /// </summary>
    None,
    BlackScreen, // 黑屏文本
    StorySwitch, // 剧情切换界面(如摄人回忆……)
    MapEvent // 大地图节点事件
}
