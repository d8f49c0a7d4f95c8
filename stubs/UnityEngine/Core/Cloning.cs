// Stand-in for the Unity engine's serializer: serialized fields get Unity's defaults, Instantiate copies a GameObject tree and its components' fields, prefab templates get plain child objects for their Component and GameObject fields (and Odin's class fields) and carry what the game asks of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloning
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>(), s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<Type> s_Core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(RectTransform), typeof(object), typeof(ValueType) };

        /// <summary>The fields Unity serializes: public or [SerializeField], not readonly or [NonSerialized], of a type it can write.</summary>
        static FieldInfo[] Serialized(Type type)
        {
            if (s_Serialized.TryGetValue(type, out var fields)) return fields;
            return s_Serialized[type] = Array.FindAll(Fields(type), f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (IsSerializable(f.FieldType) || IsOdin(type) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
        }

        /// <summary>Odin's SerializedMonoBehaviour also serializes the fields Unity skips, of any class type.</summary>
        static bool IsOdin(Type type) => typeof(Sirenix.OdinInspector.SerializedMonoBehaviour).IsAssignableFrom(type);

        /// <summary>The instance fields declared below the engine's own classes.</summary>
        static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !s_Core.Contains(t); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return s_Fields[type] = list.ToArray();
        }

        static bool IsPlainClass(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        /// <summary>What Unity's serializer leaves in a new object: "" for strings, empty arrays and lists, new [Serializable] class instances.</summary>
        internal static void FillDefaults(object target, int depth)
        {
            foreach (var f in Serialized(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (depth < 7 && IsPlainClass(t))
                {
                    var value = Activator.CreateInstance(t, true);
                    FillDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        /// <summary>The field types Unity's serializer writes: primitives, enums, strings, engine objects, serializable structs and classes, and arrays and lists of them.</summary>
        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainClass(t)
                || t.IsValueType && (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false));
        }

        /// <summary>Copies the fields that Unity would copy (serialized ones, and all of a stand-in's own), with references into the copied tree redirected.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            var type = from.GetType();
            foreach (var f in type.Assembly == typeof(Object).Assembly ? Fields(type) : Serialized(type))
                if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array a when a.Rank == 1:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return array;
            }
            var t = value.GetType();
            if (t.IsValueType || depth > 8) return value;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) list.Add(CloneValue(item, map, depth));
                return list;
            }
            if (value is IDictionary dict && t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) d[CloneValue(e.Key, map, depth)] = CloneValue(e.Value, map, depth);
                return d;
            }
            if (!IsPlainClass(t)) return value;
            var clone = Activator.CreateInstance(t, true);
            CopyFields(value, clone, map, depth + 1);
            return clone;
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var root = CloneObjects(source, null, map);
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            if (source.m_Transform.m_Parent != null) { root.m_Transform.position = source.m_Transform.position; root.m_Transform.rotation = source.m_Transform.rotation; }
            return root;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.m_Name, source.m_Transform.GetType(), false) { layer = source.layer, tag = source.tag, m_ActiveSelf = source.m_ActiveSelf, m_FromTemplate = source.m_FromTemplate };
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            go.m_Transform.CopyFrom(source.m_Transform);
            if (parent != null)
            {
                EngineLoop.s_Roots.Remove(go);
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = go.Create(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.m_Transform.m_Children) CloneObjects(child.m_GameObject, go.m_Transform, map);
            return go;
        }

        /// <summary>A prefab stand-in: an inert GameObject with the component, and a plain child object for each of its serialized Component or GameObject fields.</summary>
        internal static GameObject Template(string name, Type component)
        {
            var go = new GameObject(name, typeof(RectTransform), true) { m_FromTemplate = true };
            if (component != null) { var c = WireEvents(go.AddComponent(component)); FillReferences(c, new List<Component> { c }, 0); }
            return go;
        }

        /// <summary>The prefab's EventTrigger beside a component whose public On&lt;event&gt;(BaseEventData) methods its entries call.</summary>
        static Component WireEvents(Component c)
        {
            var go = c.gameObject;
            if (go.Own<EventSystems.TemplateEventTrigger>() == null && EventSystems.TemplateEventTrigger.Wires(c.GetType()))
                go.m_Components.Add(go.Create(typeof(EventSystems.TemplateEventTrigger)));
            return c;
        }

        /// <summary>A template's object stands for a prefab part carrying whatever component the game's code asks of it (a pool's element, a ScrollRect beside its navigation); the stand-ins' own lookups get none.
        /// As in Unity, an object holds one Graphic: one that holds a Text carries no TextMeshProUGUI. A label carries a TextAddSpace only where its prefab spaces it, so none is supplied.</summary>
        internal static Component Supply(GameObject go, Type t, Assembly caller)
        {
            if (caller == typeof(Object).Assembly || !go.m_FromTemplate || go.m_Destroyed || t.IsAbstract || !typeof(Component).IsAssignableFrom(t) || typeof(Transform).IsAssignableFrom(t)
                || typeof(UI.Graphic).IsAssignableFrom(t) && go.Own(typeof(UI.Graphic)) != null || t.Name == "TextAddSpace") return null;
            // A prefab's part carries no script of the family its prefab's own scripts belong to: asking a role model's
            // collider whether it is a role model (or a unit) finds none.
            for (var p = go.m_Transform; p != null && p.m_GameObject.m_FromTemplate; p = p.m_Parent)
                foreach (var own in p.m_GameObject.m_Components)
                    if (!(own is Transform) && Peer(own.GetType(), t)) return null;
            bool active = go.m_ActiveSelf;
            int children = go.m_Transform.m_Children.Count;
            go.m_ActiveSelf = false;
            var c = go.Create(t);
            FillReferences(c, new List<Component> { c }, 0);
            go.m_Components.Add(c);
            WireEvents(c);
            go.m_ActiveSelf = active;
            if (!go.activeInHierarchy) return c;
            foreach (var child in go.m_Transform.m_Children.GetRange(children, go.m_Transform.m_Children.Count - children)) Lifecycle.ActivityChanged(child.m_GameObject, true);
            Lifecycle.Awaken(c);
            return c;
        }

        /// <summary>A field typed as a class that shares the holder's own (game) base class, such as a world record's hero or an
        /// entity's model and data, refers to a peer the game makes and sets at run time, not to a part of the prefab (as does a
        /// field hidden from the inspector, such as a panel's current element, which no prefab sets).</summary>
        static bool Peer(Type holder, Type field)
        {
            for (var b = holder; b != null && b.Assembly != typeof(Object).Assembly; b = b.BaseType)
                if (b.IsAssignableFrom(field)) return true;
            return false;
        }

        const int MaxDepth = 4;

        /// <summary>A field whose type is the game's type of a component being filled above it refers to that component, as a prefab part's
        /// reference to its owner does; other Component and GameObject fields (but those hidden from the inspector) get a plain child named like the field, filled in turn
        /// down to MaxDepth, where the game's components are left out, so that none stands unfilled.</summary>
        static void FillReferences(Component c, List<Component> owners, int depth)
        {
            foreach (var f in Serialized(c.GetType()))
            {
                var t = f.FieldType;
                if (IsOdin(c.GetType()) && t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System")
                    && f.GetValue(c) == null && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var data = Activator.CreateInstance(t);
                    FillDefaults(data, 1);
                    f.SetValue(c, data);
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || f.GetValue(c) is Object o && o != null) continue;
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || Peer(c.GetType(), t)) continue;
                // A field hidden from the inspector is not set in a prefab: the game's code sets it.
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                bool game = t.Assembly != typeof(Object).Assembly;
                var owner = game ? owners.FindLast(t.IsInstanceOfType) : null;
                if (owner != null) { f.SetValue(c, owner); continue; }
                if (game && depth == MaxDepth) continue;
                var child = new GameObject(f.Name, typeof(RectTransform), c.gameObject.m_IsAsset) { m_FromTemplate = true };
                child.m_Transform.SetParentSilently(c.transform, false);
                if (t == typeof(GameObject)) { f.SetValue(c, child); continue; }
                var value = WireEvents(child.AddComponent(t));
                f.SetValue(c, value);
                if (depth < MaxDepth) { owners.Add(value); FillReferences(value, owners, depth + 1); owners.RemoveAt(owners.Count - 1); }
            }
        }
    }
}
