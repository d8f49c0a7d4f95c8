/*
 * Gives each component type T one instance, loaded from a prefab resource named by
 * ResourceConfigAttribute, either synchronously or through an awaited asynchronous load. The
 * IsLoad flag is shared per T, and while a load runs, further calls return at once without waiting
 * or invoking their callback. Awake does nothing here, so the instance is registered only by
 * CreateInstance or by the Instance setter.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class PrefabSingleton<T> : SerializedMonoBehaviour where T : UnityEngine.Component
{
    private static T _instance;
    public static bool IsLoad = false;

    public static T Instance
    {
        get
        {
            if (!HasInstance)
            {
                // This call is not awaited. On the synchronous path no await is reached, so
                // _instance is set before the call returns. On the asynchronous path, or while
                // another load is running, the getter returns null.
                PrefabSingleton<T>.CreateInstance();
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    public static bool HasInstance
    {
        get
        {
            return (UnityEngine.Object) PrefabSingleton<T>._instance != (UnityEngine.Object) null;
        }
    }

    protected virtual void Awake()
    {

    }

    protected virtual void OnDestroy()
    {
        if ((UnityEngine.Object) _instance == (UnityEngine.Object) this)
        {
            Uninitialize();
            _instance = default(T);
        }
    }

    public static async Task CreateInstance(Transform parent=null, UnityAction<GameObject> callback=null)
    {
        if (IsLoad)
        {
            return;
        }
        if (!PrefabSingleton<T>.HasInstance)
        {
            IsLoad = true;
            try
            {
            string key = ResourceConfigAttribute.GetResouceKey<T>();
            GameObject target = null;
            if (AsyncLoadEnableAttribute.GetEnableState<T>() == false)
            {
                target = GameHelper.Alloc<GameObject>(key);
            }
            else
            {
                await GameHelper.Alloc<GameObject>(key, (v) =>
                {
                    target = v;
                });
            }
            if (target != null)
            {
                // A resource whose key contains "Panel" defaults to the UI views root, and other
                // loads with no parent stay unparented.
                if (parent == null && key.Contains("Panel"))
                {
                    parent = PrefabSingleton<UIRoot>.Instance.Trans_Views;
                }
                target.transform.SetParent(parent, false);
                PrefabSingleton<T>._instance = target.GetComponent<T>();
                GameObject.DontDestroyOnLoad(target);
                UIRoot.AddCanvas(target);
                (_instance as PrefabSingleton<T>).Initialize();
                callback?.Invoke(target);
            }
            else 
            {
                // The callback is not invoked when the resource is missing.
                Debug.LogError("不存在资源：" + key);
            }
            }
            finally
            {
                // Reset on every path, including when an exception is thrown above.
                IsLoad = false;
            }
        }
    }

    public static void DestroyInstance()
    {
        if (PrefabSingleton<T>.HasInstance)
        {
            UIRoot.RemoveCanvas(_instance.gameObject);
            // DestroyImmediate runs OnDestroy, which calls Uninitialize and clears _instance.
            UnityEngine.Object.DestroyImmediate((UnityEngine.Object) PrefabSingleton<T>._instance.gameObject);
        }
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void Uninitialize()
    {
    }
}
