/*
 * Converts LocalizationInterludeExtraKeyData objects, and arrays of them, to and from Easy Save 3
 * data as four string properties: TarKey, SheetKey, InputText and Characteristic. Loading always
 * goes through the two-argument ReadObject. The one-argument overload only supplies a freshly
 * constructed object for it to fill.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    /// <summary>
    /// Preserve keeps this class from being removed by Unity's managed code stripping. The
    /// ES3Properties list names the same four properties that WriteObject and ReadObject use.
    /// </summary>
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationInterludeExtraKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationInterludeExtraKeyData() : base(typeof(LocalizationInterludeExtraKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationInterludeExtraKeyData)obj;
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // The cast throws InvalidCastException if obj is not a
            // LocalizationInterludeExtraKeyData or a type derived from it.
            var tData = (LocalizationInterludeExtraKeyData)obj;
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
                        // Skip consumes the value of an unrecognised property so the following
                        // name is read from the right place. An extra stored entry is ignored, and
                        // the four known fields still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var tData = new LocalizationInterludeExtraKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationInterludeExtraKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationInterludeExtraKeyDataArray() : base(typeof(LocalizationInterludeExtraKeyData[]), ES3UserType_LocalizationInterludeExtraKeyData.Instance)
        {
            Instance = this;
        }
    }
}
