using Sirenix.OdinInspector;

public enum EModuleYear
{
    /// <summary>
    /// Any is 0 and has no inspector label, unlike the three eras.
    /// </summary>
    Any, // 任意
    [LabelText("古代")]
    Ancient, // 古代
    [LabelText("近代")]
    Modern, // 近代
    [LabelText("现代")]
    Contemporary// 现代
}
