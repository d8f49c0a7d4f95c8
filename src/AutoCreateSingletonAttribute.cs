using System;
using System.Reflection;

/// <summary>
/// Marks a Singleton or MonoSingleton class whose instance is created on first access to Instance.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class AutoCreateSingletonAttribute : Attribute
{
    public static bool Check<T>()
    {
        return typeof(T).GetCustomAttribute<AutoCreateSingletonAttribute>(true) != null;
    }
}
