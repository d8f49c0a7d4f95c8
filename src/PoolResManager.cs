/*
 * Singleton that holds three prefab pools found under its own object and clears all of them in one
 * call.
 */
using UnityEngine;

[ResourceConfig("Prefabs/PoolResManager", false)]
public class PoolResManager : PrefabSingleton<PoolResManager>
{
    public FastPrefabPool Pool_Dialog;
    public FastPrefabPool Pool_FxHit;
    public FastPrefabPool Pool_FxRecover;

    public void ClearPoolCache()
    {
        if (Pool_Dialog != null)
        {
            Pool_Dialog.ClearPoolCache();
        }

        if (Pool_FxHit != null)
        {
            Pool_FxHit.ClearPoolCache();
        }

        if (Pool_FxRecover != null)
        {
            Pool_FxRecover.ClearPoolCache();
        }
    }

    protected override void Awake()
    {
        // Transform.Find returns null for a missing child, so each named child must exist or Awake
        // throws before base.Awake runs.
        Pool_Dialog = gameObject.transform.Find("Pool_Dialog").GetComponent<FastPrefabPool>();
        Pool_FxHit = gameObject.transform.Find("Pool_FxHit").GetComponent<FastPrefabPool>();
        Pool_FxRecover = gameObject.transform.Find("Pool_FxRecover").GetComponent<FastPrefabPool>();
        base.Awake();
    }
}
