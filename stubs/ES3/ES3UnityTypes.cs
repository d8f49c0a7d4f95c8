// Replacement for Easy Save 3 (ES3Types.ES3Type_Vector3, _Transform, _Sprite...): built-in serializers of engine types.
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Internal
{
    // An engine value (Vector3, Color, Quaternion...): its public fields, or its read-write properties.
    public abstract class ES3UnityValueType : ES3ObjectType
    {
        protected ES3UnityValueType(Type type) : base(type) { }
        protected override void WriteObject(object obj, ES3Writer writer) => ES3ReflectedType.WriteMembers(type, obj, writer);
        protected override void ReadObject<T>(ES3Reader reader, object obj) => ES3ReflectedType.ReadMembers(type, obj, reader);
    }

    // An engine component saved by reference and its serializable fields.
    public abstract class ES3UnityComponentType : ES3ComponentType
    {
        protected ES3UnityComponentType(Type type) : base(type) { }
        protected override void WriteComponent(object obj, ES3Writer writer) => ES3ReflectedType.WriteMembers(type, obj, writer);
        protected override void ReadComponent<T>(ES3Reader reader, object obj) => ES3ReflectedType.ReadMembers(type, obj, reader);
    }

    // An asset saved by reference only.
    public abstract class ES3UnityAssetType : ES3UnityObjectType
    {
        /// <summary>
        /// This stub keeps only the asset's reference, whereas Easy Save's own Sprite, Texture and
        /// Material serializers can also write the asset's data, such as a Sprite's texture, rect
        /// and pivot.
        /// </summary>
        protected ES3UnityAssetType(Type type) : base(type) { }
    }
}

namespace ES3Types
{
    public class ES3Type_Vector2 : ES3UnityValueType { public static ES3Type Instance; public ES3Type_Vector2() : base(typeof(Vector2)) { Instance = this; } }
    public class ES3Type_Vector3 : ES3UnityValueType { public static ES3Type Instance; public ES3Type_Vector3() : base(typeof(Vector3)) { Instance = this; } }
    public class ES3Type_Quaternion : ES3UnityValueType { public static ES3Type Instance; public ES3Type_Quaternion() : base(typeof(Quaternion)) { Instance = this; } }
    public class ES3Type_Color : ES3UnityValueType { public static ES3Type Instance; public ES3Type_Color() : base(typeof(Color)) { Instance = this; } }
    public class ES3Type_Color32 : ES3UnityValueType { public static ES3Type Instance; public ES3Type_Color32() : base(typeof(Color32)) { Instance = this; } }
    public class ES3Type_LayerMask : ES3UnityValueType { public static ES3Type Instance; public ES3Type_LayerMask() : base(typeof(LayerMask)) { Instance = this; } }

    public class ES3Type_Camera : ES3UnityComponentType { public static ES3Type Instance; public ES3Type_Camera() : base(typeof(Camera)) { Instance = this; } }
    public class ES3Type_BoxCollider : ES3UnityComponentType { public static ES3Type Instance; public ES3Type_BoxCollider() : base(typeof(BoxCollider)) { Instance = this; } }
    public class ES3Type_Image : ES3UnityComponentType { public static ES3Type Instance; public ES3Type_Image() : base(typeof(UnityEngine.UI.Image)) { Instance = this; } }

    public class ES3Type_Sprite : ES3UnityAssetType { public static ES3Type Instance; public ES3Type_Sprite() : base(typeof(Sprite)) { Instance = this; } }
    public class ES3Type_Texture : ES3UnityAssetType { public static ES3Type Instance; public ES3Type_Texture() : base(typeof(Texture)) { Instance = this; } }
    public class ES3Type_Material : ES3UnityAssetType { public static ES3Type Instance; public ES3Type_Material() : base(typeof(Material)) { Instance = this; } }
    public class ES3Type_Shader : ES3UnityAssetType { public static ES3Type Instance; public ES3Type_Shader() : base(typeof(Shader)) { Instance = this; } }

    // A Transform: its local position, rotation and scale (the hierarchy is saved by ES3Type_GameObject).
    public class ES3Type_Transform : ES3ComponentType
    {
        public static ES3Type Instance;
        public ES3Type_Transform() : base(typeof(Transform)) { Instance = this; }

        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var t = (Transform)obj;
            writer.WriteProperty("localPosition", t.localPosition, ES3Type_Vector3.Instance);
            writer.WriteProperty("localRotation", t.localRotation, ES3Type_Quaternion.Instance);
            writer.WriteProperty("localScale", t.localScale, ES3Type_Vector3.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var t = (Transform)obj;
            foreach (string name in reader.Properties)
            {
                switch (name)
                {
                    case "localPosition": t.localPosition = reader.Read<Vector3>(ES3Type_Vector3.Instance); break;
                    case "localRotation": t.localRotation = reader.Read<Quaternion>(ES3Type_Quaternion.Instance); break;
                    case "localScale": t.localScale = reader.Read<Vector3>(ES3Type_Vector3.Instance); break;
                    default: reader.Skip(); break;
                }
            }
        }

        protected override UnityEngine.Object CreateUnityObject() => new GameObject("New Game Object").transform;
    }
}
