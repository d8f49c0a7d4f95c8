/*
 * Gives Easy Save 3 a serializer for LocalizationKeyData that writes TarKey, SheetKey, InputText
 * and Characteristic as strings and restores them by name. The one-argument ReadObject creates the
 * object, and the two-argument one fills it. An array serializer is built on top of the element
 * serializer.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class. The ES3Properties names must
    /// match the property names written and switched on below.
    /// </summary>
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationKeyData() : base(typeof(LocalizationKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // obj must be a LocalizationKeyData or a derived type, otherwise this cast throws
            // InvalidCastException before anything is written.
            var tData = (LocalizationKeyData)obj;
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationKeyData)obj;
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
                        // Unknown names are skipped rather than rejected. Skip also advances past
                        // their values, so an extra stored property does not stop the known ones
                        // from loading.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tData = new LocalizationKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationKeyDataArray() : base(typeof(LocalizationKeyData[]), ES3UserType_LocalizationKeyData.Instance)
        {
            Instance = this;
        }
    }
}
