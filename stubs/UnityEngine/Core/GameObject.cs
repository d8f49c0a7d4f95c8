// Stand-in for the Unity engine (UnityEngine.GameObject): holds components, activity, layer, tag and scene; runs Awake/OnEnable as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject s_Constructing;
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        /// <summary>Made by a prefab template, whose children stand flat under the object whose field they fill.</summary>
        internal bool m_FromTemplate;
        internal int m_Scene;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), false) { }
        internal GameObject(string name, Type transformType, bool asset)
        {
            EngineLoop.InstallIfNone();
            m_Name = name;
            m_IsAsset = asset;
            m_Transform = (Transform)Create(transformType);
            m_Components.Add(m_Transform);
            if (!asset) { m_Scene = SceneManagement.SceneManager.s_Active; EngineLoop.s_Roots.Add(this); }
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error for any other
        /// value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored here with no check. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Only the strings are compared, so an undefined tag just gives false. Unity reports an
        /// error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_IsAsset && !m_Destroyed && ActiveTree;
        /// <summary>Active itself and in all its parents; searches treat a prefab template so too.</summary>
        bool ActiveTree => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveTree);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (activeInHierarchy != was) Lifecycle.ActivityChanged(this, !was);
        }

        internal Component Create(Type type)
        {
            var outer = s_Constructing;
            s_Constructing = this;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.m_GameObject = this;
                Cloning.FillDefaults(c, 0);
                return c;
            }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            finally { s_Constructing = outer; }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType)) throw new ArgumentException("AddComponent needs a Component type: " + componentType);
            if (componentType.IsAbstract) { Debug.LogError("Cannot add the abstract component " + componentType.Name); return null; }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) ReplaceTransform();
                return m_Transform;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
            var c = Create(componentType);
            m_Components.Add(c);
            if (activeInHierarchy) Lifecycle.Awaken(c);
            return c;
        }

        void ReplaceTransform()
        {
            var old = m_Transform;
            var rt = (RectTransform)Create(typeof(RectTransform));
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var child in rt.m_Children) child.m_Parent = rt;
            rt.localPosition = old.localPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            m_Transform = rt;
            m_Components[0] = rt;
            old.m_Destroyed = true;
        }

        // Asked by the game's code, a template's object carries whatever component it is asked for (Cloning.Supply).
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponent<T>() { var c = Own<T>(); return c != null || !m_FromTemplate ? c : Supplied<T>(Assembly.GetCallingAssembly()); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Component GetComponent(Type type) => Own(type) ?? (m_FromTemplate ? Cloning.Supply(this, type, Assembly.GetCallingAssembly()) : null);
        internal T Supplied<T>(Assembly caller) => Cloning.Supply(this, typeof(T), caller) is T s ? s : default;
        internal T Own<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }
        internal Component Own(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            return list.ToArray();
        }

        // Asked by the game's code, a template's object whose tree has none carries it itself (Cloning.Supply).
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponentInChildren<T>() => InChildren<T>(false, Assembly.GetCallingAssembly());
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponentInChildren<T>(bool includeInactive) => InChildren<T>(includeInactive, Assembly.GetCallingAssembly());
        internal T InChildren<T>(bool includeInactive, Assembly caller)
        {
            if (!includeInactive && !ActiveTree) return default;
            var found = Search<T>(includeInactive);
            return found != null || !m_FromTemplate ? found : Supplied<T>(caller);
        }
        T Search<T>(bool includeInactive)
        {
            if (!includeInactive && !ActiveTree) return default;
            var own = Own<T>();
            if (own != null) return own;
            foreach (var child in m_Transform.m_Children)
            {
                var found = child.m_GameObject.Search<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var list = new List<T>(); Collect(includeInactive, list); return list.ToArray(); }
        void Collect<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !ActiveTree) return;
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) results.Add(t);
            foreach (var child in m_Transform.m_Children.ToArray()) child.m_GameObject.Collect(includeInactive, results);
        }

        // Only the components the objects have: a call inlined into its caller would show GetComponent that caller, not the engine.
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.ActiveTree) continue;
                var found = t.m_GameObject.Own<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// A method name that no component has is passed over in silence here. By default Unity's
        /// SendMessage requires a receiver and logs an error when none is found.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && Lifecycle.Find(c.GetType(), methodName) != null) Lifecycle.Send(mb, methodName);
        }

        public static GameObject Find(string name)
        {
            foreach (var root in EngineLoop.Roots())
            {
                if (!root.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    // "/A/B" starts at a root; "A/B" starts at any object named A.
                    var path = name.TrimStart('/');
                    int cut = path.IndexOf('/');
                    foreach (var t in name.StartsWith("/") ? new[] { root.m_Transform } : root.GetComponentsInChildren<Transform>())
                        if (cut < 0 ? t.m_GameObject.m_Name == path : t.m_GameObject.m_Name == path.Substring(0, cut))
                        {
                            var found = cut < 0 ? t : t.Find(path.Substring(cut + 1));
                            if (found != null && found.m_GameObject.activeInHierarchy) return found.m_GameObject;
                        }
                }
                else
                {
                    var found = FindByName(root.m_Transform, name);
                    if (found != null) return found;
                }
            }
            return null;
        }
        static GameObject FindByName(Transform t, string name)
        {
            if (!t.m_GameObject.activeInHierarchy) return null;
            if (t.m_GameObject.m_Name == name) return t.m_GameObject;
            foreach (var child in t.m_Children) { var found = FindByName(child, name); if (found != null) return found; }
            return null;
        }
    }
}
