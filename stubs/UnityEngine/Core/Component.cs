// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour, ScriptableObject): the scripted objects, their enabled state and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        public Component() { m_GameObject = GameObject.s_Constructing; }
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        /// <summary>
        /// When the object has no such component, Unity's GetComponent gives null, but here, on a
        /// template object (m_FromTemplate), a missing component can be made, added and returned
        /// instead. NoInlining keeps Assembly.GetCallingAssembly naming the real caller, because
        /// the engine's own lookups are supplied nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponent<T>() { var c = gameObject.Own<T>(); return c != null || !gameObject.m_FromTemplate ? c : gameObject.Supplied<T>(Assembly.GetCallingAssembly()); }
        /// <summary>
        /// The Type overload does the same through Cloning.Supply, which also declines abstract
        /// types, Transform types and a second Graphic on one object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Component GetComponent(Type type) => gameObject.Own(type) ?? (gameObject.m_FromTemplate ? Cloning.Supply(gameObject, type, Assembly.GetCallingAssembly()) : null);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponentInChildren<T>() => gameObject.InChildren<T>(false, Assembly.GetCallingAssembly());
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.InChildren<T>(includeInactive, Assembly.GetCallingAssembly());
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Live;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && !m_Destroyed && m_GameObject.activeInHierarchy) Lifecycle.SetLive(this, value);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var c = Lifecycle.Send(this, methodName) is IEnumerator routine ? StartCoroutine(routine) : null;
            if (c != null) c.m_Method = methodName;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) => StopWhere(c => c.m_Routine == routine);
        public void StopCoroutine(string methodName) => StopWhere(c => c.m_Method == methodName);
        public void StopAllCoroutines() => StopWhere(c => true);
        void StopWhere(Predicate<Coroutine> match)
        {
            foreach (var c in EngineLoop.s_Coroutines.ToArray()) if (c.m_Owner == this && match(c)) c.Stop();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.m_Name = "";
            Cloning.FillDefaults(so, 0);
            Lifecycle.Send(so, "Awake");
            Lifecycle.Send(so, "OnEnable");
            return so;
        }
    }
}
