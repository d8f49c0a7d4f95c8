using System;
using System.Reflection;

/// <summary>
/// Resource key (path under Resources) of the prefab a class is created from, read by
/// PrefabSingleton, the world records and the editor views. The optional flag says whether the
/// prefab may be loaded asynchronously.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class ResourceConfigAttribute : Attribute
{
    public string Key;
    public bool AsyncLoadEnable = true;

    public ResourceConfigAttribute(string key)
    {
        Key = key;
    }

    public ResourceConfigAttribute(string key, bool asyncLoadEnable)
    {
        Key = key;
        AsyncLoadEnable = asyncLoadEnable;
    }

    /// <summary>
    /// The key set on T (or a base class), or null when T carries none.
    /// </summary>
    public static string GetResouceKey<T>()
    {
        var attr = typeof(T).GetCustomAttribute<ResourceConfigAttribute>(true);
        return attr?.Key;
    }
}
