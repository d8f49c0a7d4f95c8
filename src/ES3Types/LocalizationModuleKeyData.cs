/*
 * Lets Easy Save 3 store LocalizationModuleKeyData as the four strings TarKey, SheetKey, InputText
 * and Characteristic, and rebuild it from them. An array serializer is provided alongside.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationModuleKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationModuleKeyData() : base(typeof(LocalizationModuleKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationModuleKeyData)obj;
            // Each of the four fields is written on every save, whatever its value. Reading them
            // back sets all four when the data comes from this method.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationModuleKeyData)obj;
            // Stored order does not matter because each name is matched separately. If a name
            // appears twice, the later value overwrites the earlier one.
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
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tData = new LocalizationModuleKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationModuleKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's static Instance now.
        /// ES3UserType_LocalizationModuleKeyData therefore has to be constructed before this array
        /// type.
        /// </summary>
        public ES3UserType_LocalizationModuleKeyDataArray() : base(typeof(LocalizationModuleKeyData[]), ES3UserType_LocalizationModuleKeyData.Instance)
        {
            Instance = this;
        }
    }
}
