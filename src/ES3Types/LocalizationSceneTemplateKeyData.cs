/*
 * Converts LocalizationSceneTemplateKeyData to and from Easy Save 3 data through four string
 * properties, and supplies an array serializer for LocalizationSceneTemplateKeyData[]. The
 * one-argument ReadObject constructs the object, and the two-argument one sets its fields by name.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps this class from being stripped from Unity builds. The ES3Properties names
    /// must stay in step with the keys used below.
    /// </summary>
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationSceneTemplateKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationSceneTemplateKeyData() : base(typeof(LocalizationSceneTemplateKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationSceneTemplateKeyData)obj;
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // This cast throws InvalidCastException if obj is not a
            // LocalizationSceneTemplateKeyData or a type derived from it.
            var tData = (LocalizationSceneTemplateKeyData)obj;
            foreach (string tPropertyName in reader.Properties)
            {
                switch (tPropertyName)
                {
                    case "TarKey":
                        tData.TarKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "SheetKey":
                        tData.SheetKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "InputText":
                        tData.InputText = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Characteristic":
                        tData.Characteristic = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip discards the value of any property not listed above. Loading
                        // continues with the next name instead of misreading that value as one of
                        // the four fields.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tData = new LocalizationSceneTemplateKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationSceneTemplateKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance is captured when this constructor runs, so the element
        /// type has to be constructed before it.
        /// </summary>
        public ES3UserType_LocalizationSceneTemplateKeyDataArray() : base(typeof(LocalizationSceneTemplateKeyData[]), ES3UserType_LocalizationSceneTemplateKeyData.Instance)
        {
            Instance = this;
        }
    }
}
