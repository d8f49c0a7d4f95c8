using UnityEngine;
using MOD;
using Sirenix.OdinInspector;

/// <summary>
/// 扩展绑定基类
/// </summary>
public class MOD_Extend_BaseUnit : MOD_MonoBehaviour
{
    [LabelText("索引标识")]
    [PropertyOrder(0)]
    public string Key;
    /// <summary>
    /// 获取索引
    /// </summary>
    /// <returns></returns>
    public virtual string GetKey()
    {
        // Overridable, so subclasses may return a key other than the serialized one.
        return Key;
    }
}
