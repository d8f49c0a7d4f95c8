/*
 * Gives each component type T one instance that can be reached from anywhere. Awake registers the
 * instance, so when two exist the later Awake wins. OnDestroy clears the registration only for the
 * registered object and calls Uninitialize first. If no instance exists and T is marked for
 * auto-creation, Instance builds a new persistent GameObject carrying T.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
public class MonoSingleton<T> : SerializedMonoBehaviour where T : UnityEngine.Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!MonoSingleton<T>.HasInstance)
            {
                // Unity's overloaded equality treats a destroyed component as null, so a destroyed
                // instance also leads to re-creation.
                if ((UnityEngine.Object) MonoSingleton<T>._instance == (UnityEngine.Object) null && MonoSingleton<T>.AutoCreate)
                    MonoSingleton<T>.CreateInstance();
                return MonoSingleton<T>._instance;
            }
            return MonoSingleton<T>._instance;
        }
    }

    /// <summary>
    /// Evaluated once for each closed type T.
    /// </summary>
    private static readonly bool AutoCreate = AutoCreateSingletonAttribute.Check<T>();

    public static bool HasInstance
    {
        get
        {
            return (UnityEngine.Object) MonoSingleton<T>._instance != (UnityEngine.Object) null;
        }
    }

    protected virtual void Awake()
    {
        MonoSingleton<T>._instance = this as T;
        this.Initialize();
    }

    protected virtual void OnDestroy()
    {
        if (!((UnityEngine.Object) MonoSingleton<T>._instance == (UnityEngine.Object) this))
            return;
        this.Uninitialize();
        MonoSingleton<T>._instance = default (T);
    }

    public static void CreateInstance()
    {
        if (MonoSingleton<T>.HasInstance)
            return;
        GameObject target = new GameObject(typeof (T).Name);
        // AddComponent runs Awake, which already registers the new component. DestroyInstance
        // relies on OnDestroy to clear it.
        MonoSingleton<T>._instance = target.AddComponent<T>();
        UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object) target);
    }

    public static void DestroyInstance()
    {
        if (!MonoSingleton<T>.HasInstance)
            return;
        UnityEngine.Object.DestroyImmediate((UnityEngine.Object) MonoSingleton<T>._instance.gameObject);
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void Uninitialize()
    {
    }
}
