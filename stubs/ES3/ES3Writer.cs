// Replacement for Easy Save 3 (ES3Writer): builds the JSON of one value, property by property.
using System;
using System.Collections;
using ES3Internal;
using Newtonsoft.Json.Linq;

/// <summary>
/// Unlike Easy Save 3, whose writer streams its JSON out to a stream as it goes, this one builds
/// the value as a Newtonsoft JToken tree in memory and writes nothing to a stream.
/// </summary>
public class ES3Writer
{
    JObject properties = new JObject();
    JToken value;
    int depth;

    // The JSON of value as written by type; a value whose runtime type differs from type.type is written by
    // its own type and tagged with "__type" (wrapped as {"__type", "__value"} when it is not an object).
    internal JToken ToToken(object obj, ES3Type type)
    {
        if (obj == null || (obj is UnityEngine.Object uo && uo == null)) return JValue.CreateNull();
        Type runtime = obj.GetType();
        bool tag = type == null || (type.type != runtime && !(type is ES3Types.ES3Type_enum && runtime.IsEnum));
        if (tag) type = ES3TypeMgr.GetES3Type(runtime);
        if (++depth > 256) throw new InvalidOperationException("Easy Save: the object graph is too deep (a cycle?) at " + runtime + ".");
        JObject savedProperties = properties;
        JToken savedValue = value;
        properties = new JObject();
        value = null;
        try
        {
            if (tag) properties["__type"] = ES3Reflection.TypeName(runtime);
            type.Write(obj, this);
            if (value == null) return properties;
            return tag ? new JObject { ["__type"] = ES3Reflection.TypeName(runtime), ["__value"] = value } : value;
        }
        finally
        {
            properties = savedProperties;
            value = savedValue;
            depth--;
        }
    }

    internal void WriteToken(JToken token) => value = token;

    internal void WriteCollection(IEnumerable items, ES3Type elementType)
    {
        var array = new JArray();
        foreach (object item in items) array.Add(ToToken(item, elementType));
        value = array;
    }

    internal void WriteRef(UnityEngine.Object obj) => properties["_ES3Ref"] = ES3ReferenceMgrBase.GetOrAddId(obj);

    public void WriteProperty(string name, object value, ES3Type type) => properties[name] = ToToken(value, type);

    public void WritePropertyByRef(string name, UnityEngine.Object value) =>
        properties[name] = value == null ? JValue.CreateNull() : new JObject { ["_ES3Ref"] = ES3ReferenceMgrBase.GetOrAddId(value) };

    // Members the stand-ins do not have are left out.
    public void WritePrivateField(string name, object objectContainingField)
    {
        var field = ES3Reflection.FindField(objectContainingField.GetType(), name);
        if (field != null) WriteProperty(name, field.GetValue(objectContainingField), ES3TypeMgr.GetES3Type(field.FieldType));
    }

    public void WritePrivateProperty(string name, object objectContainingProperty)
    {
        var property = ES3Reflection.FindProperty(objectContainingProperty.GetType(), name);
        if (property != null && property.CanRead)
            WriteProperty(name, property.GetValue(objectContainingProperty), ES3TypeMgr.GetES3Type(property.PropertyType));
    }

    public void WritePrivateFieldByRef(string name, object objectContainingField)
    {
        var field = ES3Reflection.FindField(objectContainingField.GetType(), name);
        if (field != null) WritePropertyByRef(name, field.GetValue(objectContainingField) as UnityEngine.Object);
    }
}
