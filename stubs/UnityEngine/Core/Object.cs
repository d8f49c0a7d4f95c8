// Stand-in for the Unity engine (UnityEngine.Object): names, instance ids, Instantiate as a copy, Destroy, and "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
        internal bool m_Destroyed;
        internal string m_Name;

        public string name
        {
            get => this is Component c ? c.m_GameObject?.m_Name : m_Name;
            set { if (this is Component c) { if (c.m_GameObject != null) c.m_GameObject.m_Name = value; } else m_Name = value; }
        }
        public override int GetHashCode() => m_InstanceID;
        public int GetInstanceID() => m_InstanceID;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override string ToString() => (name ?? "null") + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object x, Object y) { bool a = IsNull(x), b = IsNull(y); return a || b ? a && b : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, true, (position, rotation));

        static T Clone<T>(T original, Transform parent, bool worldPositionStays, (Vector3, Quaternion)? pose) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
                copy.m_Name = original.m_Name + "(Clone)";
                map[original] = copy;
                Cloning.CopyFields(original, copy, map);
                if (copy is ScriptableObject so) { Lifecycle.Send(so, "Awake"); Lifecycle.Send(so, "OnEnable"); }
                return (T)copy;
            }
            GameObject clone = Cloning.CloneTree(source, map);
            clone.m_Name = source.m_Name + "(Clone)";
            if (parent != null) clone.transform.SetParentSilently(parent, worldPositionStays);
            if (pose.HasValue) { clone.transform.position = pose.Value.Item1; clone.transform.rotation = pose.Value.Item2; }
            Lifecycle.ActivityChanged(clone, true);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.s_Destroys.Add((obj, t > 0 ? Time.time + t : float.MinValue)); }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored, so an asset is destroyed like any other object. Unity
        /// refuses to destroy an asset unless this argument is true, and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) Lifecycle.DestroyNow(obj); }
        /// <summary>
        /// A child object, or a component on one, marks its whole root tree as kept, with no
        /// warning. Unity warns that DontDestroyOnLoad works only on root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (go != null) go.transform.root.gameObject.m_Scene = SceneManagement.SceneManager.s_DontDestroy;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var root in EngineLoop.Roots())
                if (root.activeInHierarchy) found.AddRange(root.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }
}
