/*
 * Serializes LocalizationMythicalItemKeyData for Easy Save 3 as four named strings and restores
 * them by name into a new or given object. The paired array type reuses the element serializer.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps the class through Unity's managed code stripping. ES3Properties lists the
    /// four names that WriteObject writes and ReadObject recognises.
    /// </summary>
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationMythicalItemKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationMythicalItemKeyData() : base(typeof(LocalizationMythicalItemKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationMythicalItemKeyData)obj;
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // The cast throws InvalidCastException unless obj is a LocalizationMythicalItemKeyData
            // or a type derived from it.
            var tData = (LocalizationMythicalItemKeyData)obj;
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
                        // Skip moves the reader past the value of an unrecognised property. This
                        // keeps the next property name aligned, so stray entries in saved data are
                        // simply ignored.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tData = new LocalizationMythicalItemKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationMythicalItemKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationMythicalItemKeyDataArray() : base(typeof(LocalizationMythicalItemKeyData[]), ES3UserType_LocalizationMythicalItemKeyData.Instance)
        {
            Instance = this;
        }
    }
}
