/*
 * Spawns Element through the shared GamePoolManager pool and returns it as a GameObject or as a
 * component of type T; Path is only used in the error log.
 */
using UnityEngine;

public class PoolGameObjectData
{
    public string Path;
    public Transform Element;
    public T Alloc<T>(Transform parent = null) where T : UnityEngine.Object
    {
        if(Element == null)
        {
            Debug.LogError($"{Path}的资源为空");
            return default(T);
        }

        Transform obj = Singleton<GamePoolManager>.Instance.Pool.Spawn(Element);
        // Every allocation sets the prefab pool keyed by Element.name to cull despawned instances
        // with a delay of 5.
        if(Singleton<GamePoolManager>.Instance.Pool.prefabPools != null && Singleton<GamePoolManager>.Instance.Pool.prefabPools.ContainsKey(Element.name))
        {
            Singleton<GamePoolManager>.Instance.Pool.prefabPools[Element.name].cullDespawned = true;
            Singleton<GamePoolManager>.Instance.Pool.prefabPools[Element.name].cullDelay = 5;
        }

        if (parent != null)
            GameHelper.RestTransform(obj, parent);

        if (typeof(T) == typeof(GameObject))
            return obj.gameObject as T;
        else
            return obj.GetComponent<T>();
    }
}
