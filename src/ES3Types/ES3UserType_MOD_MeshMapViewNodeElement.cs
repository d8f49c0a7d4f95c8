/*
 * Saves and loads one MeshMapViewNodeElement, an item of MeshMapViewConfig.Elements, as seven
 * named properties: a string key, a Vector2 position using the built-in Vector2 serializer, a
 * texture reference, two localization keys and two bools. The read side walks the saved names,
 * assigns the seven it knows with the matching serializer and skips the rest. A save made from an
 * element shape with fewer or extra properties therefore still loads. The array type wraps this
 * element type.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("NodeKey", "Position", "IconRes", "NormalDesc", "EffectDesc", "InitHide", "ShowOnNotVisit")]
    public class ES3UserType_MOD_MeshMapViewNodeElement : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MeshMapViewNodeElement() : base(typeof(MOD.MeshMapViewNodeElement))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MeshMapViewNodeElement)obj;
            writer.WriteProperty("NodeKey", instance.NodeKey, ES3Type_string.Instance);
            // Position is a Unity value type. It is written through ES3Type_Vector2 and read back
            // as UnityEngine.Vector2, so the field type and the serializer must change together.
            writer.WriteProperty("Position", instance.Position, ES3Type_Vector2.Instance);
            writer.WriteProperty("IconRes", instance.IconRes, ES3UserType_TextureResourceReference.Instance);
            // NormalDesc and EffectDesc use LocalizationKeyData, not the LocalizationMagicKeyData
            // serializer that MagicData uses for its descriptions.
            writer.WriteProperty("NormalDesc", instance.NormalDesc, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("EffectDesc", instance.EffectDesc, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("InitHide", instance.InitHide, ES3Type_bool.Instance);
            writer.WriteProperty("ShowOnNotVisit", instance.ShowOnNotVisit, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MeshMapViewNodeElement)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "NodeKey":
                        instance.NodeKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Position":
                        instance.Position = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
                        break;
                    case "IconRes":
                        instance.IconRes = reader.Read<TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "NormalDesc":
                        instance.NormalDesc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "EffectDesc":
                        instance.EffectDesc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "InitHide":
                        // A save without InitHide or ShowOnNotVisit leaves these bools as the
                        // object had them before reading.
                        instance.InitHide = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ShowOnNotVisit":
                        instance.ShowOnNotVisit = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new element and fills it through the in-place overload, so it does not fail on
        /// partial data; missing names simply keep the new object's values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MeshMapViewNodeElement();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MeshMapViewNodeElementArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_MeshMapViewNodeElement.Instance at construction, so that
        /// element type must be created before this one.
        /// </summary>
        public ES3UserType_MOD_MeshMapViewNodeElementArray() : base(typeof(MOD.MeshMapViewNodeElement[]), ES3UserType_MOD_MeshMapViewNodeElement.Instance)
        {
            Instance = this;
        }
    }
}
