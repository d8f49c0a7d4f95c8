// Stand-in for the Unity engine (UnityEngine.Resources): no assets ship; a prefab path gives a template GameObject carrying the component named by its last part (or the prefab the player ships there), a ScriptableObject path an instance holding the values shipped for it (StreamingAssets/Resources/<path>.txt) or else empty, other assets null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> s_Components = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> s_Scanned = new HashSet<Assembly>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var key = (path, systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
            if (s_Assets.TryGetValue(key, out var asset) && (asset == null || !asset.m_Destroyed)) return asset;
            string last = path.Substring(path.LastIndexOf('/') + 1);
            var type = systemTypeInstance;
            if (type == typeof(GameObject) || type == typeof(Object))
                asset = Cloning.Template(last, ComponentNamed(last));
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var named = ComponentNamed(last);
                asset = Cloning.Template(last, named != null && type.IsAssignableFrom(named) ? named : type).GetComponent(type);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                asset = ScriptableObject.CreateInstance(type);
                asset.m_Name = last;
                // The values the build's asset holds, where they ship as data: StreamingAssets/Resources/<path>.txt, keyed by the asset's name.
                string data = System.IO.Path.Combine(Application.streamingAssetsPath, "Resources", path + ".txt");
                if (System.IO.File.Exists(data)) ES3.LoadInto(last, data, asset);
            }
            return s_Assets[key] = asset;
        }
        /// <summary>Not Unity's: the player's part, a prefab the build holds at that path, made from an object tree the player built
        /// inactive; the tree leaves the scene and becomes the asset, active as a prefab asset is, whose copies carry only its parts.</summary>
        public static void Ship(string path, GameObject prefab)
        {
            EngineLoop.s_Roots.Remove(prefab);
            foreach (var part in prefab.GetComponentsInChildren<Transform>(true)) part.m_GameObject.m_IsAsset = true;
            prefab.m_ActiveSelf = true;
            s_Assets[(path, typeof(GameObject))] = prefab;
        }
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        static Type ComponentNamed(string name)
        {
            var engine = typeof(Object).Assembly;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!s_Scanned.Add(a) || a != engine && Array.FindIndex(a.GetReferencedAssemblies(), n => n.Name == engine.GetName().Name) < 0) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                    if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                        && (!s_Components.TryGetValue(t.Name, out var seen) || seen.Assembly == engine))
                        s_Components[t.Name] = t;
            }
            return s_Components.TryGetValue(name, out var type) ? type : null;
        }
    }
}
