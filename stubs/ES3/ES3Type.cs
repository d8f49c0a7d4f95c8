// Replacement for Easy Save 3 (ES3Type and its kinds): how one type is written to and read from a save.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using Newtonsoft.Json.Linq;

// Base of every serializer; a new one registers itself for its type (a higher priority wins, see ES3TypeMgr).
public abstract class ES3Type
{
    public Type type;
    public int priority = 0;

    protected ES3Type(Type type)
    {
        this.type = type;
        ES3TypeMgr.Add(type, this, false);
    }

    public abstract void Write(object obj, ES3Writer writer);
    public abstract object Read<T>(ES3Reader reader);

    public virtual void ReadInto<T>(ES3Reader reader, object obj) =>
        throw new NotSupportedException("Easy Save cannot load into an existing " + type + ".");

    // Reads when only the declared System.Type is known (elements, members, ES3.Load without <T>).
    internal virtual object ReadAs(ES3Reader reader, Type declared) => Read<object>(reader);
}

// A class or struct written as named properties.
public abstract class ES3ObjectType : ES3Type
{
    protected ES3ObjectType(Type type) : base(type) { }

    protected abstract void WriteObject(object obj, ES3Writer writer);
    protected virtual void ReadObject<T>(ES3Reader reader, object obj) =>
        throw new NotSupportedException("Easy Save cannot load into an existing " + type + ".");
    protected virtual object ReadObject<T>(ES3Reader reader)
    {
        object obj = ES3Reflection.CreateInstance(type);
        ReadObject<T>(reader, obj);
        return obj;
    }

    public override void Write(object obj, ES3Writer writer) => WriteObject(obj, writer);
    public override object Read<T>(ES3Reader reader) => ReadObject<T>(reader);
    public override void ReadInto<T>(ES3Reader reader, object obj) => ReadObject<T>(reader, obj);
}

// A UnityEngine.Object: written with its reference id so that references to it can be resolved on load.
public abstract class ES3UnityObjectType : ES3ObjectType
{
    protected ES3UnityObjectType(Type type) : base(type) { }

    protected override void WriteObject(object obj, ES3Writer writer)
    {
        writer.WriteRef((UnityEngine.Object)obj);
        WriteUnityObject(obj, writer);
    }

    protected virtual void WriteUnityObject(object obj, ES3Writer writer) { }
    protected virtual void ReadUnityObject<T>(ES3Reader reader, object obj) { foreach (string _ in reader.Properties) reader.Skip(); }
    // Creates a new object of this type when no live object has the saved reference id; null if it cannot.
    protected virtual UnityEngine.Object CreateUnityObject() => null;

    protected override void ReadObject<T>(ES3Reader reader, object obj) => ReadUnityObject<T>(reader, obj);

    protected override object ReadObject<T>(ES3Reader reader)
    {
        UnityEngine.Object obj = reader.ResolveRef();
        if (obj == null || !type.IsInstanceOfType(obj))
        {
            if (!reader.HasData) return null;
            obj = CreateUnityObject();
            if (obj == null) return null;
            reader.RegisterRef(obj);
        }
        ReadUnityObject<T>(reader, obj);
        return obj;
    }
}

public abstract class ES3ComponentType : ES3UnityObjectType
{
    protected ES3ComponentType(Type type) : base(type) { }

    protected abstract void WriteComponent(object obj, ES3Writer writer);
    protected abstract void ReadComponent<T>(ES3Reader reader, object obj);

    protected override void WriteUnityObject(object obj, ES3Writer writer) => WriteComponent(obj, writer);
    protected override void ReadUnityObject<T>(ES3Reader reader, object obj) => ReadComponent<T>(reader, obj);
    protected override UnityEngine.Object CreateUnityObject() => new UnityEngine.GameObject(type.Name).AddComponent(type);
}

public abstract class ES3ScriptableObjectType : ES3UnityObjectType
{
    protected ES3ScriptableObjectType(Type type) : base(type) { }

    protected abstract void WriteScriptableObject(object obj, ES3Writer writer);
    protected abstract void ReadScriptableObject<T>(ES3Reader reader, object obj);

    protected override void WriteUnityObject(object obj, ES3Writer writer) => WriteScriptableObject(obj, writer);
    protected override void ReadUnityObject<T>(ES3Reader reader, object obj) => ReadScriptableObject<T>(reader, obj);
    protected override UnityEngine.Object CreateUnityObject() => UnityEngine.ScriptableObject.CreateInstance(type);
}

// A one-dimensional array, written as a JSON array of its elements.
public class ES3ArrayType : ES3Type
{
    ES3Type elementType;

    public ES3ArrayType(Type type) : base(type) { }
    public ES3ArrayType(Type type, ES3Type elementType) : base(type) { this.elementType = elementType; }

    ES3Type ElementType => elementType ??= ES3TypeMgr.GetES3Type(type.GetElementType());

    public override void Write(object obj, ES3Writer writer) => writer.WriteCollection((IEnumerable)obj, ElementType);

    public override object Read<T>(ES3Reader reader)
    {
        List<object> items = reader.ReadElements(ElementType, type.GetElementType());
        Array array = Array.CreateInstance(type.GetElementType(), items.Count);
        for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
        return array;
    }

    public override void ReadInto<T>(ES3Reader reader, object obj)
    {
        var array = (Array)obj;
        List<object> items = reader.ReadElements(ElementType, type.GetElementType());
        for (int i = 0; i < items.Count && i < array.Length; i++) array.SetValue(items[i], i);
    }
}

namespace ES3Internal
{
    // List<T>, HashSet<T>, Queue<T>, Stack<T> and other generic collections, written as a JSON array.
    internal sealed class ES3CollectionType : ES3Type
    {
        readonly Type elementClrType;
        ES3Type elementType;

        public ES3CollectionType(Type type, Type elementClrType) : base(type) { this.elementClrType = elementClrType; }

        ES3Type ElementType => elementType ??= ES3TypeMgr.GetES3Type(elementClrType);

        public override void Write(object obj, ES3Writer writer)
        {
            IEnumerable items = (IEnumerable)obj;
            if (ES3Reflection.IsStack(type)) items = items.Cast<object>().Reverse();
            writer.WriteCollection(items, ElementType);
        }

        public override object Read<T>(ES3Reader reader)
        {
            List<object> items = reader.ReadElements(ElementType, elementClrType);
            if (type.IsInterface || type.IsAbstract) return Fill(Activator.CreateInstance(typeof(List<>).MakeGenericType(elementClrType)), items);
            var add = ES3Reflection.AddMethod(type, elementClrType);
            if (add != null) return Fill(ES3Reflection.CreateInstance(type), items);
            Array array = Array.CreateInstance(elementClrType, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return Activator.CreateInstance(type, array);
        }

        public override void ReadInto<T>(ES3Reader reader, object obj)
        {
            type.GetMethod("Clear", Type.EmptyTypes)?.Invoke(obj, null);
            Fill(obj, reader.ReadElements(ElementType, elementClrType));
        }

        object Fill(object collection, List<object> items)
        {
            var add = ES3Reflection.AddMethod(collection.GetType(), elementClrType);
            foreach (object item in items) add.Invoke(collection, new[] { item });
            return collection;
        }
    }

    // Dictionary<K,V> and other generic dictionaries, written as a JSON array of {"key", "value"} pairs.
    internal sealed class ES3DictionaryType : ES3Type
    {
        readonly Type keyClrType, valueClrType;
        ES3Type keyType, valueType;

        public ES3DictionaryType(Type type, Type keyClrType, Type valueClrType) : base(type)
        {
            this.keyClrType = keyClrType;
            this.valueClrType = valueClrType;
        }

        void Resolve()
        {
            keyType ??= ES3TypeMgr.GetES3Type(keyClrType);
            valueType ??= ES3TypeMgr.GetES3Type(valueClrType);
        }

        public override void Write(object obj, ES3Writer writer)
        {
            Resolve();
            var array = new JArray();
            foreach (DictionaryEntry e in (IDictionary)obj)
                array.Add(new JObject { ["key"] = writer.ToToken(e.Key, keyType), ["value"] = writer.ToToken(e.Value, valueType) });
            writer.WriteToken(array);
        }

        public override object Read<T>(ES3Reader reader)
        {
            Type concrete = type.IsInterface ? typeof(Dictionary<,>).MakeGenericType(keyClrType, valueClrType) : type;
            object dict = ES3Reflection.CreateInstance(concrete);
            ReadInto<T>(reader, dict);
            return dict;
        }

        public override void ReadInto<T>(ES3Reader reader, object obj)
        {
            Resolve();
            var dict = (IDictionary)obj;
            dict.Clear();
            if (reader.Current is not JArray array) return;
            foreach (JToken pair in array)
            {
                object key = reader.ReadToken(pair["key"], keyType, keyClrType);
                if (key != null) dict[key] = reader.ReadToken(pair["value"], valueType, valueClrType);
            }
        }
    }

    // Any other class or struct: its serializable fields (public, [SerializeField] or [ES3Serializable], not
    // [NonSerialized]/[ES3NonSerializable]), as Unity and Easy Save choose them. UnityEngine.Object members by reference.
    internal class ES3ReflectedType : ES3ObjectType
    {
        public ES3ReflectedType(Type type) : base(type) { }

        protected override void WriteObject(object obj, ES3Writer writer) => WriteMembers(type, obj, writer);
        protected override void ReadObject<T>(ES3Reader reader, object obj) => ReadMembers(type, obj, reader);

        internal static void WriteMembers(Type type, object obj, ES3Writer writer)
        {
            foreach (ES3Member m in ES3Reflection.GetSerializableMembers(type))
            {
                object value = m.GetValue(obj);
                if (typeof(UnityEngine.Object).IsAssignableFrom(m.Type)) writer.WritePropertyByRef(m.Name, (UnityEngine.Object)value);
                else writer.WriteProperty(m.Name, value, ES3TypeMgr.GetES3Type(m.Type));
            }
        }

        internal static void ReadMembers(Type type, object obj, ES3Reader reader)
        {
            ES3Member[] members = ES3Reflection.GetSerializableMembers(type);
            foreach (string name in reader.Properties)
            {
                ES3Member m = Array.Find(members, x => x.Name == name);
                if (m == null) { reader.Skip(); continue; }
                m.SetValue(obj, reader.ReadToken(reader.PropertyToken, ES3TypeMgr.GetES3Type(m.Type), m.Type));
            }
        }
    }

    internal sealed class ES3ReflectedComponentType : ES3ComponentType
    {
        public ES3ReflectedComponentType(Type type) : base(type) { }
        protected override void WriteComponent(object obj, ES3Writer writer) => ES3ReflectedType.WriteMembers(type, obj, writer);
        protected override void ReadComponent<T>(ES3Reader reader, object obj) => ES3ReflectedType.ReadMembers(type, obj, reader);
    }

    internal sealed class ES3ReflectedScriptableObjectType : ES3ScriptableObjectType
    {
        public ES3ReflectedScriptableObjectType(Type type) : base(type) { }
        protected override void WriteScriptableObject(object obj, ES3Writer writer) => ES3ReflectedType.WriteMembers(type, obj, writer);
        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj) => ES3ReflectedType.ReadMembers(type, obj, reader);
    }

    // Assets (sprites, textures, materials, clips...): saved by reference only; they resolve while the object lives.
    internal sealed class ES3AssetRefType : ES3UnityObjectType
    {
        public ES3AssetRefType(Type type) : base(type) { }
    }

    // Values that are neither collections nor the game's classes (Guid, TimeSpan, multi-dimensional arrays,
    // System.Type...): handed on to Newtonsoft.Json.
    internal sealed class ES3JsonNetType : ES3Type
    {
        public ES3JsonNetType(Type type) : base(type) { }
        public override void Write(object obj, ES3Writer writer) => writer.WriteToken(JToken.FromObject(obj));
        public override object Read<T>(ES3Reader reader) => ReadAs(reader, type);
        internal override object ReadAs(ES3Reader reader, Type declared) => reader.Current.ToObject(type);
    }
}
