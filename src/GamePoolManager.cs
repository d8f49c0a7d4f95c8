/*
 * Hands out GameObjects and assets loaded from Resources. Prefabs are kept per path in
 * GameObjectDatas and loaded assets per path in ResDatas, so each path is loaded only once. Alloc
 * either instantiates a fresh copy or allocates through the path's pooled entry under PoolObj.
 * Recycle sends pooled instances back to the SpawnPool and only deactivates other objects.
 * Initialize must have created PoolObj and Pool before they are used.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GamePoolManager:Singleton<GamePoolManager>
{
    public SpawnPool Pool;
    public GameObject PoolObj;

    //资源缓存池
    public List<PoolGameObjectData> GameObjectDatas = new List<PoolGameObjectData>();
    //资源路径对象
    public List<PoolResData> ResDatas = new List<PoolResData>();

    protected override void Initialize()
    {
        // The holder survives scene loads, so pooled objects parented under it do too.
        PoolObj = new GameObject("resPool");
        UnityEngine.Object.DontDestroyOnLoad(PoolObj);
        Pool = PoolObj.AddComponent<SpawnPool>();
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }

    //从对象池获取资源数据
    public PoolResData GetResData(string path)
    {
        // Exact-path linear search; returns null until LoadRes has cached the path.
        for (int i = 0; i < ResDatas.Count; i++)
        {
            if (ResDatas[i].Path == path)
            {
                return ResDatas[i];
            }
        }

        return null;
    }

    //获取资源的实例数据
    public PoolGameObjectData GetGameObjectData(string path)
    {
        for (int i = 0; i < GameObjectDatas.Count; i++)
        {
            if (GameObjectDatas[i].Path == path)
            {
                return GameObjectDatas[i];
            }
        }

        return null;
    }

    //分配一个对象
    public async System.Threading.Tasks.Task Alloc<T>(string path, UnityAction<T> callback,bool isUseRes = false) where T : UnityEngine.Object
    {

        // A path ending in / is only logged: nothing is loaded and the callback is not called.
        if (!string.IsNullOrEmpty(path) && path.EndsWith("/"))
        {
            GameHelper.MyDebug("alloc resource path ends with /, path:" + path);
        }
        else if (isUseRes)
        {
            // This branch loads and instantiates a fresh copy on every call, outside the pool.
            ResourceRequest resourceRequest = Resources.LoadAsync(path);
            await resourceRequest;
            if (resourceRequest.asset == null)
            {
                Debug.LogError("加载资源为空:" + path);
                callback?.Invoke(null);
                return;
            }
            var resGo = resourceRequest.asset as GameObject;
            if (resGo == null)
            {
                Debug.LogError("资源对象为空:" + path);
                return;
            }
            resGo = GameObject.Instantiate(resGo);
            // Each Text, inactive ones included, whose font is one of the localization fonts gets
            // a TextFontSwitchBinder, at most one per object.
            Text[] allText = resGo.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < allText.Length; i++)
            {
                Font textFont = allText[i].font;
                if (textFont == null)
                {
                    continue;
                }
                var isLocal = MODToolConfig.Instance.LocalizationFonts.Find(font => font.name == textFont.name) !=
                              null;
                if (!isLocal)
                {
                    continue;
                }

                if (allText[i].GetComponent<TextFontSwitchBinder>() != null)
                {
                    continue;
                }

                allText[i].gameObject.AddComponent<TextFontSwitchBinder>();
            }

            // For GameObject the instance itself is passed back; for any other T, the callback
            // gets the component of that type on the root, or null.
            if (typeof(T) == typeof(GameObject))
            {
                callback?.Invoke(resGo as T);
            }
            else
            {
                callback?.Invoke(resGo.GetComponent<T>());
            }
            
        }
        else
        {
            PoolGameObjectData info = GetGameObjectData(path);
            if (info == null || PoolObj == null)
            {
                ResourceRequest resourceRequest = Resources.LoadAsync(path);
                await resourceRequest;
                if (resourceRequest.asset == null)
                {
                    Debug.LogError("加载资源为空:" + path);
                    callback?.Invoke(null);
                    return;
                }
                var resGo = resourceRequest.asset as GameObject;
                if (resGo == null)
                {
                    Debug.LogError("资源对象为空:" + path);
                    return;
                }
                // The path is looked up again after the await, because another Alloc of the same
                // path may have added an entry meanwhile; this keeps one entry per path.
                info = GetGameObjectData(path);
                if (info == null)
                {
                    //存储对象池
                    info = new PoolGameObjectData();
                    info.Path = path;
                    info.Element = resGo.transform;
                    GameObjectDatas.Add(info);
                }
            }

            // The entry's own Alloc, given PoolObj's transform, produces what the callback
            // receives.
            callback?.Invoke(info.Alloc<T>(PoolObj.transform));
        }

    }

    public T LoadRes<T>(string path) where T:UnityEngine.Object
    {
        PoolResData data = GetResData(path);
        if (data != null)
        {
            // A cached asset is returned through an as cast, so asking for a type other than the
            // loaded one gives null.
            return data.Res as T;
        }
        else
        {
            T loadObj = Resources.Load<T>(path);
            if (loadObj == null)
                return null;

            data = GetResData(path);
            if (data == null)
            {
                data = new PoolResData();
                data.Path = path;
                data.Res = loadObj;
                ResDatas.Add(data);
            }

            return loadObj;
        }
    }

    //回收目标对象
    public void Recycle(Transform o, bool isClear = false)
    {
        // isClear destroys the object at once, pooled or not, without despawning it.
        if (isClear)
        {
            UnityEngine.GameObject.DestroyImmediate(o.gameObject);
            return;
        }
        //判断是否属于内存池资源
        if (Pool.IsSpawned(o))
        {
            //确保
            o.gameObject.SetActive(false);
            
            //归还实例
            GameHelper.RestTransform(o, PoolObj.transform);
            // A pooled instance is hidden and reparented under PoolObj before Despawn hands it
            // back to the pool.
            Pool.Despawn(o);
        }
        else
        {
            //非池子管理对象
            o.gameObject.SetActive(false);
            // Objects the pool did not spawn are only hidden, never destroyed, and stay where they
            // are in the hierarchy.
            Debug.Log(o.name + ",回收非对象池目标");
        }
    }

    public void ClearPoolCache()
    {
        if (Pool != null)
        {
            Pool.ClearPoolCache();
        }
    }
}
