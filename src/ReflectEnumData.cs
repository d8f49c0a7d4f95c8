/// <summary>
/// 获取 枚举转换通信类
/// </summary>
[System.Serializable]
public class ReflectEnumData
{
    /// <summary>
    /// Holds one enum value's index, name and display label.
    /// </summary>
    public int Index;
    public string EnumName;
    public string LabelName;
}
