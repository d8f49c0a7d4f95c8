// Replacement for Easy Save 3 (ES3Internal.ES3Reflection): members, types and instances found by reflection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ES3Internal
{
    // One field or property that a reflected type saves.
    internal sealed class ES3Member
    {
        public string Name;
        public Type Type;
        public FieldInfo Field;
        public PropertyInfo Property;
        public object GetValue(object obj) => Field != null ? Field.GetValue(obj) : Property.GetValue(obj);
        public void SetValue(object obj, object value)
        {
            if (value == null && Type.IsValueType && Nullable.GetUnderlyingType(Type) == null) return;
            if (Field != null) Field.SetValue(obj, value); else Property.SetValue(obj, value);
        }
    }

    internal static class ES3Reflection
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly ConcurrentDictionary<Type, ES3Member[]> members = new ConcurrentDictionary<Type, ES3Member[]>();
        static readonly ConcurrentDictionary<string, Type> typesByName = new ConcurrentDictionary<string, Type>();

        public static string TypeName(Type type) => type.FullName + "," + type.Assembly.GetName().Name;

        public static Type FindType(string name) => typesByName.GetOrAdd(name, n =>
        {
            Type type = Type.GetType(n, false);
            if (type != null) return type;
            string fullName = n.Substring(0, n.LastIndexOf(',') < 0 ? n.Length : n.LastIndexOf(','));
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);
        });

        public static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(All, null, Type.EmptyTypes, null) != null) return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        public static Type GenericInterface(Type type, Type definition)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == definition) return type;
            return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == definition);
        }

        public static MethodInfo AddMethod(Type type, Type element) =>
            type.GetMethod("Add", new[] { element }) ?? type.GetMethod("Enqueue", new[] { element }) ?? type.GetMethod("Push", new[] { element });

        public static bool IsStack(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Stack<>);

        public static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p;
            }
            return null;
        }

        // The fields Unity and Easy Save save: public or [SerializeField]/[ES3Serializable], not static, readonly or
        // [NonSerialized]/[ES3NonSerializable], plus [ES3Serializable] properties; structs without such fields
        // (Rect, Bounds...) save their public read-write properties.
        public static ES3Member[] GetSerializableMembers(Type type) => members.GetOrAdd(type, t =>
        {
            var list = new List<ES3Member>();
            for (Type c = t; c != null && c != typeof(object) && c != typeof(UnityEngine.Object); c = c.BaseType)
            {
                foreach (FieldInfo f in c.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || !Savable(f.FieldType) || list.Any(m => m.Name == f.Name)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(ES3NonSerializableAttribute))) continue;
                    if (f.IsPublic || f.IsDefined(typeof(UnityEngine.SerializeField)) || f.IsDefined(typeof(ES3SerializableAttribute)))
                        list.Add(new ES3Member { Name = f.Name, Type = f.FieldType, Field = f });
                }
                foreach (PropertyInfo p in c.GetProperties(All | BindingFlags.DeclaredOnly))
                {
                    if (p.IsDefined(typeof(ES3SerializableAttribute)) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                        && Savable(p.PropertyType) && !list.Any(m => m.Name == p.Name))
                        list.Add(new ES3Member { Name = p.Name, Type = p.PropertyType, Property = p });
                }
            }
            if (list.Count == 0 && t.IsValueType)
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && Savable(p.PropertyType))
                        list.Add(new ES3Member { Name = p.Name, Type = p.PropertyType, Property = p });
            return list.ToArray();
        });

        static bool Savable(Type type) => !type.IsPointer && !type.IsByRefLike && type != typeof(IntPtr) && !typeof(Delegate).IsAssignableFrom(type);
    }
}
