// Stand-in for Battlehub RTCommon (Battlehub.RTCommon.IOC): the registry the editor's parts are registered in and resolved from.
using System;
using System.Collections.Generic;

namespace Battlehub.RTCommon
{
    public static class IOC
    {
        private static readonly Dictionary<Type, Func<object>> m_registered = new Dictionary<Type, Func<object>>();
        private static readonly Dictionary<Type, Func<object>> m_fallbacks = new Dictionary<Type, Func<object>>();
        private static readonly Dictionary<string, object> m_named = new Dictionary<string, object>();

        /// <summary>Raised whenever something is registered (the editor's layout parts re-register on a layout change).</summary>
        public static event Action RegisterCallBack;

        /// <summary>
        /// This stub fills the registry with ProjectStore's defaults the first time IOC is touched;
        /// the library's IOC starts empty and holds only what the editor itself registers.
        /// </summary>
        static IOC()
        {
            global::Battlehub.RTSL.ProjectStore.RegisterDefaults();
        }

        public static void Register<T>(T instance) { Set(m_registered, typeof(T), () => instance); }
        public static void Register<T>(Func<T> factory) { Set(m_registered, typeof(T), () => factory()); }
        public static void Register<T>(string name, T instance) { m_named[Key<T>(name)] = instance; RegisterCallBack?.Invoke(); }
        public static void Unregister<T>() { m_registered.Remove(typeof(T)); }
        public static void Unregister<T>(T instance) { Remove(m_registered, instance); }
        public static void Unregister<T>(string name, T instance) { m_named.Remove(Key<T>(name)); }
        public static void RegisterFallback<T>(T instance) { Set(m_fallbacks, typeof(T), () => instance); }
        public static void RegisterFallback<T>(Func<T> factory) { Set(m_fallbacks, typeof(T), () => factory()); }
        public static void UnregisterFallback<T>() { m_fallbacks.Remove(typeof(T)); }
        public static void UnregisterFallback<T>(T instance) { Remove(m_fallbacks, instance); }

        public static T Resolve<T>()
        {
            Func<object> f;
            if (m_registered.TryGetValue(typeof(T), out f) || m_fallbacks.TryGetValue(typeof(T), out f))
            {
                return (T)f();
            }
            return default;
        }

        public static T Resolve<T>(string name)
        {
            return m_named.TryGetValue(Key<T>(name), out object o) ? (T)o : default;
        }

        private static string Key<T>(string name) { return typeof(T).FullName + "/" + name; }

        private static void Set(Dictionary<Type, Func<object>> map, Type type, Func<object> f)
        {
            map[type] = f;
            RegisterCallBack?.Invoke();
        }

        private static void Remove<T>(Dictionary<Type, Func<object>> map, T instance)
        {
            if (map.TryGetValue(typeof(T), out Func<object> f) && Equals(f(), instance))
            {
                map.Remove(typeof(T));
            }
        }
    }
}
