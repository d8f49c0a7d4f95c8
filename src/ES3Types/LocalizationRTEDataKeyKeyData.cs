/*
 * Provides Easy Save 3 reading and writing for LocalizationRTEDataKeyKeyData as four string
 * properties, plus an array serializer for LocalizationRTEDataKeyKeyData[]. Loading creates the
 * object in one overload and fills it in the other.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationRTEDataKeyKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationRTEDataKeyKeyData() : base(typeof(LocalizationRTEDataKeyKeyData))
        {
            // The static Instance assigned here is the element serializer that the array type's
            // constructor passes to its base. It must be set before that constructor runs.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationRTEDataKeyKeyData)obj;
            // Write keys and the case labels in ReadObject must match exactly. A renamed key makes
            // older saves fall through to Skip, leaving that field at its default.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationRTEDataKeyKeyData)obj;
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
            // A parameterless constructor is required. Fields whose names are missing from the
            // data keep the values this constructor gives them.
            var tData = new LocalizationRTEDataKeyKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationRTEDataKeyKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationRTEDataKeyKeyDataArray() : base(typeof(LocalizationRTEDataKeyKeyData[]), ES3UserType_LocalizationRTEDataKeyKeyData.Instance)
        {
            Instance = this;
        }
    }
}
