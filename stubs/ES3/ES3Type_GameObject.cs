// Replacement for Easy Save 3 (ES3Types.ES3Type_GameObject): a GameObject with its components and children.
using System;
using System.Collections.Generic;
using System.Linq;
using ES3Internal;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ES3Types
{
    // Written as name, tag, layer, active, its components (each by its own ES3Type) and its children. Loading first
    // makes the whole tree (reusing live objects that have the saved reference ids) so that references inside the
    // tree resolve, then reads the components' data.
    public class ES3Type_GameObject : ES3UnityObjectType
    {
        public static ES3Type Instance;
        public ES3Type_GameObject() : base(typeof(GameObject)) { Instance = this; }

        /// <summary>
        /// Easy Save's own GameObject serializer also writes the object's hideFlags; this stub
        /// writes only the name, tag, layer, active flag, components and children, so hideFlags are
        /// neither saved nor restored.
        /// </summary>
        protected override void WriteUnityObject(object obj, ES3Writer writer)
        {
            var go = (GameObject)obj;
            writer.WriteProperty("name", go.name, ES3Type_string.Instance);
            writer.WriteProperty("tag", go.tag, ES3Type_string.Instance);
            writer.WriteProperty("layer", go.layer, ES3Type_int.Instance);
            writer.WriteProperty("active", go.activeSelf, ES3Type_bool.Instance);
            var components = go.GetComponents<Component>().Where(c => c != null && !(c is ES3ReferenceMgrBase)).ToList();
            writer.WriteProperty("components", components, ES3TypeMgr.GetES3Type(typeof(List<Component>)));
            var children = new List<GameObject>();
            for (int i = 0; i < go.transform.childCount; i++) children.Add(go.transform.GetChild(i).gameObject);
            writer.WriteProperty("children", children, ES3TypeMgr.GetES3Type(typeof(List<GameObject>)));
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            if (!reader.HasData) return reader.ResolveRef() as GameObject;
            return Load(reader, (JObject)reader.Current, reader.ResolveRef() as GameObject, null);
        }

        protected override void ReadUnityObject<T>(ES3Reader reader, object obj) => Load(reader, (JObject)reader.Current, (GameObject)obj, null);

        static GameObject Load(ES3Reader reader, JObject token, GameObject go, Transform parent)
        {
            var pending = new List<(Component, JToken, ES3Type)>();
            go = Build(token, go, parent, pending);
            foreach (var (component, data, type) in pending) reader.ReadInto<object>(data, type, component);
            Activate(token, go);
            return go;
        }

        // Makes or reuses the GameObject of token, its components and children, registering their reference ids.
        static GameObject Build(JObject token, GameObject go, Transform parent, List<(Component, JToken, ES3Type)> pending)
        {
            long id = token["_ES3Ref"]?.ToObject<long>() ?? 0;
            if (go == null) go = ES3ReferenceMgrBase.Resolve(id) as GameObject;
            if (go == null)
            {
                go = new GameObject((string)token["name"] ?? "New Game Object");
                if (id != 0) ES3ReferenceMgrBase.Register(id, go);
            }
            if (parent != null && go.transform.parent != parent) go.transform.SetParent(parent, false);
            if (token["name"] != null) go.name = (string)token["name"];
            if (token["tag"] != null) go.tag = (string)token["tag"];
            if (token["layer"] != null) go.layer = (int)token["layer"];

            var claimed = new List<Component>();
            foreach (JToken c in token["components"] as JArray ?? new JArray())
            {
                if (c is not JObject data) continue;
                Type type = data["__type"] != null ? ES3Reflection.FindType((string)data["__type"]) : null;
                if (type == null || !typeof(Component).IsAssignableFrom(type)) continue;
                long cid = data["_ES3Ref"]?.ToObject<long>() ?? 0;
                Component component = ES3ReferenceMgrBase.Resolve(cid) as Component;
                if (component == null || component.gameObject != go)
                    component = go.GetComponents<Component>().FirstOrDefault(x => x != null && x.GetType() == type && !claimed.Contains(x)) ?? go.AddComponent(type);
                if (component == null) continue;
                claimed.Add(component);
                if (cid != 0) ES3ReferenceMgrBase.Register(cid, component);
                pending.Add((component, data, ES3TypeMgr.GetES3Type(type)));
            }

            foreach (JToken child in token["children"] as JArray ?? new JArray())
                if (child is JObject childToken) Build(childToken, null, go.transform, pending);
            return go;
        }

        static void Activate(JObject token, GameObject go)
        {
            foreach (JToken child in token["children"] as JArray ?? new JArray())
            {
                long id = child["_ES3Ref"]?.ToObject<long>() ?? 0;
                if (child is JObject c && ES3ReferenceMgrBase.Resolve(id) is GameObject g) Activate(c, g);
            }
            if (token["active"] != null) go.SetActive((bool)token["active"]);
        }
    }
}
