// Replacement for Easy Save 3 (ES3ReferenceMgr, ES3Internal.ES3ReferenceMgrBase, ES3GlobalReferences): reference ids of engine objects.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ES3Internal
{
    // Gives each UnityEngine.Object a random id when it is first saved; a loaded object takes the id it was saved
    // under, so saved references to it resolve while it lives.
    public abstract class ES3ReferenceMgrBase : UnityEngine.MonoBehaviour
    {
        static readonly object sync = new object();
        static readonly Dictionary<long, System.WeakReference<UnityEngine.Object>> objects = new Dictionary<long, System.WeakReference<UnityEngine.Object>>();
        static readonly ConditionalWeakTable<UnityEngine.Object, StrongBox<long>> ids = new ConditionalWeakTable<UnityEngine.Object, StrongBox<long>>();
        static ES3ReferenceMgrBase current;

        public static ES3ReferenceMgrBase Current => current != null ? current : null;

        void Awake() => current = this;

        void OnDestroy()
        {
            if (current == this) current = null;
        }

        public UnityEngine.Object Get(long id, bool suppressWarnings = false)
        {
            UnityEngine.Object obj = Resolve(id);
            if (obj == null && !suppressWarnings) UnityEngine.Debug.LogWarning("Easy Save: no object has reference id " + id + ".");
            return obj;
        }

        internal static long GetOrAddId(UnityEngine.Object obj)
        {
            lock (sync)
            {
                if (ids.TryGetValue(obj, out StrongBox<long> box)) return box.Value;
                long id;
                do id = System.Random.Shared.NextInt64(1, long.MaxValue); while (objects.ContainsKey(id));
                Register(id, obj);
                return id;
            }
        }

        internal static void Register(long id, UnityEngine.Object obj)
        {
            if (id == 0 || obj == null) return;
            lock (sync)
            {
                objects[id] = new System.WeakReference<UnityEngine.Object>(obj);
                ids.AddOrUpdate(obj, new StrongBox<long>(id));
            }
        }

        // The live object saved under id, or null (also for destroyed objects).
        internal static UnityEngine.Object Resolve(long id)
        {
            lock (sync)
                return objects.TryGetValue(id, out var weak) && weak.TryGetTarget(out UnityEngine.Object obj) && obj != null ? obj : null;
        }
    }

    // The references shared by all scenes: the same ids as the scene managers.
    public class ES3GlobalReferences : UnityEngine.ScriptableObject
    {
        static ES3GlobalReferences instance;
        public static ES3GlobalReferences Instance => instance != null ? instance : instance = CreateInstance<ES3GlobalReferences>();
        public UnityEngine.Object Get(long id) => ES3ReferenceMgrBase.Resolve(id);
    }
}

public class ES3ReferenceMgr : ES3Internal.ES3ReferenceMgrBase { }
