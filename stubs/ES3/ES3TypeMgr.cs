// Replacement for Easy Save 3 (ES3Internal.ES3TypeMgr): finds the serializer of each type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ES3Types;

namespace ES3Internal
{
    public static class ES3TypeMgr
    {
        static readonly object sync = new object();
        static readonly Dictionary<Type, ES3Type> types = new Dictionary<Type, ES3Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static bool initialised;

        // The serializer of type: the project's own ES3UserType when one is loaded, else one made for it.
        public static ES3Type GetES3Type(Type type)
        {
            lock (sync)
            {
                Init();
                if (types.TryGetValue(type, out ES3Type es3Type)) return es3Type;
                es3Type = Create(type);
                types[type] = es3Type;
                return es3Type;
            }
        }

        // byPriority: keep whichever has the higher priority (set after the base constructor ran).
        internal static void Add(Type type, ES3Type es3Type, bool byPriority)
        {
            if (type == null) return;
            lock (sync)
            {
                if (!types.TryGetValue(type, out ES3Type old) || (byPriority && es3Type.priority > old.priority)) types[type] = es3Type;
            }
        }

        // Creates every ES3Type with a parameterless constructor in the loaded assemblies, and in assemblies loaded
        // later, as Easy Save does; element types come before the array types that name their Instance.
        static void Init()
        {
            if (initialised) return;
            initialised = true;
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => { lock (sync) Scan(e.LoadedAssembly); };
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) Scan(assembly);
        }

        static void Scan(Assembly assembly)
        {
            Assembly own = typeof(ES3Type).Assembly;
            if (assembly.IsDynamic || !scanned.Add(assembly)) return;
            if (assembly != own && !assembly.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name)) return;
            Type[] all;
            try { all = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
            var found = all.Where(t => typeof(ES3Type).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                                       && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => typeof(ES3ArrayType).IsAssignableFrom(t) ? 1 : 0).ThenBy(t => t.FullName, StringComparer.Ordinal);
            foreach (Type t in found)
            {
                try
                {
                    var es3Type = (ES3Type)Activator.CreateInstance(t);
                    Add(es3Type.type, es3Type, true);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("Easy Save: could not create " + t + ": " + (e.InnerException ?? e).Message);
                }
            }
        }

        static ES3Type Create(Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) return GetES3Type(underlying);
            if (type.IsEnum) return new ES3Type_enum(type);
            if (type.IsPrimitive || type == typeof(decimal)) return new ES3ValueType(type);
            // A one-dimensional array gets ES3ArrayType here, and an array of any other rank gets
            // ES3JsonNetType, whereas Easy Save has its own serializers for two- and
            // three-dimensional arrays.
            if (type.IsArray) return type.GetArrayRank() == 1 ? new ES3ArrayType(type) : new ES3JsonNetType(type);
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                if (typeof(UnityEngine.Component).IsAssignableFrom(type)) return new ES3ReflectedComponentType(type);
                if (typeof(UnityEngine.ScriptableObject).IsAssignableFrom(type)) return new ES3ReflectedScriptableObjectType(type);
                return new ES3AssetRefType(type);
            }
            Type dictionary = ES3Reflection.GenericInterface(type, typeof(IDictionary<,>));
            if (dictionary != null && typeof(IDictionary).IsAssignableFrom(type) || type.IsInterface && dictionary != null)
                return new ES3DictionaryType(type, dictionary.GetGenericArguments()[0], dictionary.GetGenericArguments()[1]);
            Type enumerable = ES3Reflection.GenericInterface(type, typeof(IEnumerable<>));
            if (enumerable != null && type != typeof(string)
                && (type.IsInterface || ES3Reflection.AddMethod(type, enumerable.GetGenericArguments()[0]) != null))
                return new ES3CollectionType(type, enumerable.GetGenericArguments()[0]);
            if (type == typeof(object) || type.IsPointer || typeof(Delegate).IsAssignableFrom(type) || (type.Namespace ?? "").StartsWith("System"))
                return new ES3JsonNetType(type);
            return new ES3ReflectedType(type);
        }
    }
}
