/*
 * Generic singleton base. Instance builds and initializes T on first access only when
 * AutoCreateSingletonAttribute.Check<T>() allowed it; otherwise it returns whatever CreateInstance
 * or the setter stored. DestroyInstance runs Uninitialize and clears the slot, so a later access
 * or CreateInstance builds a fresh one.
 */
using UnityEngine;

public class Singleton<T> where T : Singleton<T>, new()
{
    /// <summary>
    /// Evaluated once per closed type T.
    /// </summary>
    private static readonly bool AutoCreate = AutoCreateSingletonAttribute.Check<T>();

    protected static T _instance = null;
    public static T Instance
    {
        get
        {
            if (_instance == null && AutoCreate) // 自动创建
            {
                CreateInstance();
            }
            return _instance;
        }
        // Assigning skips Initialize and does not uninitialize any previous instance.
        set { _instance = value; }
    }
    public static bool HasInstance
    {
        get { return _instance != null; }
    }

    /// <summary>
    /// Tests only whether the reference is non-null, not whether it is the current Instance.
    /// </summary>
    public static implicit operator bool(Singleton<T> t)
    {
        if (t != null) return true;
        return false;
    }

    /// <summary>
    /// 创建实例
    /// </summary>
    public static T CreateInstance()
    {
        if (_instance == null)
        {
            _instance = new T();
            _instance.Initialize();
        }
        return _instance;
    }
    /// <summary>
    /// 销毁实例
    /// </summary>
    public static void DestroyInstance()
    {
        if (_instance != null)
        {
            _instance.Uninitialize();
            _instance = null;
        }
    }
    protected virtual void Initialize() { }
    protected virtual void Uninitialize() { }
}
