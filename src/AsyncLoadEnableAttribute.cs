using System;
using System.Reflection;

/// <summary>
/// Says whether PrefabSingleton may load the class's prefab asynchronously; [AsyncLoadEnable(false)]
/// makes it load at once.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class AsyncLoadEnableAttribute : Attribute
{
    public bool Enable;

    public AsyncLoadEnableAttribute(bool enable)
    {
        Enable = enable;
    }

    /// <summary>
    /// The state set on T; without the attribute, the flag of its ResourceConfig, else true.
    /// </summary>
    public static bool GetEnableState<T>()
    {
        var attr = typeof(T).GetCustomAttribute<AsyncLoadEnableAttribute>(true);
        if (attr != null)
        {
            return attr.Enable;
        }
        var config = typeof(T).GetCustomAttribute<ResourceConfigAttribute>(true);
        return config == null || config.AsyncLoadEnable;
    }
}
