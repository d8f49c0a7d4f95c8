// Stand-in for PoolManager (PathologicalGames.SpawnPool, PrefabPool): keeps despawned instances of each prefab, hands them out again and culls idle ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>The instances of one prefab; despawned ones wait (inactive) to be spawned again.</summary>
    public class PrefabPool
    {
        public bool cullDespawned;
        public int cullDelay;
        internal readonly List<(Transform instance, float since)> despawned = new List<(Transform, float)>();
    }

    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<Transform, PrefabPool> _spawned = new Dictionary<Transform, PrefabPool>();

        /// <summary>Pools by prefab name.</summary>
        public Dictionary<string, PrefabPool> prefabPools { get; } = new Dictionary<string, PrefabPool>();

        /// <summary>Reuses a despawned instance of the prefab, or makes a new one under this pool; it comes back active.</summary>
        public Transform Spawn(Transform prefab)
        {
            if (!prefabPools.TryGetValue(prefab.name, out var pool)) prefabPools[prefab.name] = pool = new PrefabPool();
            Transform inst = null;
            while (inst == null && pool.despawned.Count > 0)
            {
                inst = pool.despawned[pool.despawned.Count - 1].instance;
                pool.despawned.RemoveAt(pool.despawned.Count - 1);
            }
            if (inst == null) inst = Instantiate(prefab, transform);
            _spawned[inst] = pool;
            inst.gameObject.SetActive(true);
            return inst;
        }

        public bool IsSpawned(Transform instance) => instance != null && _spawned.ContainsKey(instance);

        /// <summary>Deactivates the instance and keeps it, under this pool, for the next Spawn of its prefab.</summary>
        public void Despawn(Transform instance)
        {
            if (instance == null || !_spawned.TryGetValue(instance, out var pool))
            {
                Debug.LogWarning("SpawnPool: " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            _spawned.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
            pool.despawned.Add((instance, Time.time));
        }

        /// <summary>Destroys every despawned instance the pools keep; spawned ones stay in use.</summary>
        public void ClearPoolCache()
        {
            foreach (var pool in prefabPools.Values)
            {
                foreach (var d in pool.despawned) if (d.instance != null) Destroy(d.instance.gameObject);
                pool.despawned.Clear();
            }
        }

        void Update()
        {
            foreach (var pool in prefabPools.Values)
            {
                if (!pool.cullDespawned) continue;
                for (int i = pool.despawned.Count - 1; i >= 0; i--)
                {
                    var d = pool.despawned[i];
                    if (Time.time - d.since < pool.cullDelay) continue;
                    if (d.instance != null) Destroy(d.instance.gameObject);
                    pool.despawned.RemoveAt(i);
                }
            }
        }
    }
}
