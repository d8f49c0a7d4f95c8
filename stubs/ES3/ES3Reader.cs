// Replacement for Easy Save 3 (ES3Reader): reads one value's JSON back, property by property.
using System;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using Newtonsoft.Json.Linq;

public class ES3Reader
{
    JToken current;
    List<JProperty> properties;
    int next;
    JToken property;

    internal ES3Reader(JToken token) { current = token; }

    // The JSON being read by the current ES3Type, and the value of the property last named.
    internal JToken Current => current;
    internal JToken PropertyToken => property;
    internal bool HasData => current is JObject o && o.Properties().Any(p => !IsMeta(p.Name));

    static bool IsMeta(string name) => name == "__type" || name == "_ES3Ref";

    public virtual IEnumerable<string> Properties
    {
        get
        {
            string name;
            while ((name = ReadPropertyName()) != null) yield return name;
        }
    }

    // The next property's name, or null after the last one.
    public virtual string ReadPropertyName()
    {
        properties ??= current is JObject o ? o.Properties().Where(p => !IsMeta(p.Name)).ToList() : new List<JProperty>();
        if (next >= properties.Count) { property = null; return null; }
        property = properties[next++].Value;
        return properties[next - 1].Name;
    }

    public virtual T Read<T>(ES3Type type)
    {
        object result = Enter(property, ref type, typeof(T), out JToken token) ? Invoke(token, () => type.Read<T>(this)) : null;
        return result == null ? default : (T)result;
    }

    public virtual T Read<T>() => Read<T>(ES3TypeMgr.GetES3Type(typeof(T)));

    // Properties need no skipping: each is read from its own JSON node.
    public virtual void Skip() { }

    public virtual void SetPrivateField(string name, object value, object objectContainingField) =>
        ES3Reflection.FindField(objectContainingField.GetType(), name)?.SetValue(objectContainingField, value);

    public virtual void SetPrivateProperty(string name, object value, object objectContainingProperty)
    {
        var p = ES3Reflection.FindProperty(objectContainingProperty.GetType(), name);
        if (p != null && p.CanWrite) p.SetValue(objectContainingProperty, value);
    }

    internal object ReadToken(JToken token, ES3Type type, Type declared) =>
        Enter(token, ref type, declared, out JToken inner) ? Invoke(inner, () => type.ReadAs(this, declared)) : null;

    internal void ReadInto<T>(JToken token, ES3Type type, object obj)
    {
        if (Enter(token, ref type, obj.GetType(), out JToken inner))
            Invoke(inner, () => { type.ReadInto<T>(this, obj); return null; });
    }

    internal List<object> ReadElements(ES3Type elementType, Type elementClrType) =>
        current is JArray array ? array.Select(t => ReadToken(t, elementType, elementClrType)).ToList() : new List<object>();

    internal UnityEngine.Object ResolveRef() =>
        current is JObject o && o["_ES3Ref"] != null ? ES3ReferenceMgrBase.Resolve((long)o["_ES3Ref"]) : null;

    internal void RegisterRef(UnityEngine.Object obj)
    {
        if (current is JObject o && o["_ES3Ref"] != null) ES3ReferenceMgrBase.Register((long)o["_ES3Ref"], obj);
    }

    // Follows a "__type" tag to the saved runtime type when it fits the declared one; false for null.
    static bool Enter(JToken token, ref ES3Type type, Type declared, out JToken inner)
    {
        inner = token;
        if (token == null || token.Type == JTokenType.Null) return false;
        if (token is JObject o && o["__type"] != null)
        {
            Type saved = ES3Reflection.FindType((string)o["__type"]);
            if (saved != null && (declared == null || declared.IsAssignableFrom(saved) || Nullable.GetUnderlyingType(declared) == saved))
                type = ES3TypeMgr.GetES3Type(saved);
            if (o["__value"] != null) inner = o["__value"];
        }
        type ??= ES3TypeMgr.GetES3Type(declared);
        return true;
    }

    object Invoke(JToken token, Func<object> read)
    {
        var saved = (current, properties, next, property);
        current = token;
        properties = null;
        next = 0;
        property = null;
        try { return read(); }
        finally { (current, properties, next, property) = saved; }
    }
}
