/*
 * Lets Easy Save 3 store and restore LocalizationHelpSystemKeyData objects, and arrays of them, as
 * four named string properties. WriteObject emits TarKey, SheetKey, InputText and Characteristic.
 * The one-argument ReadObject creates an empty object and hands it to the two-argument ReadObject,
 * which fills fields by matching property names.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationHelpSystemKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationHelpSystemKeyData() : base(typeof(LocalizationHelpSystemKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationHelpSystemKeyData)obj;
            // These names are the keys ReadObject matches on load. If one side is renamed, saved
            // values fall into the default branch, where they are skipped and the field keeps its
            // default.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationHelpSystemKeyData)obj;
            // Properties are taken in the order the file holds them, not declaration order. A
            // field missing from the file stays unchanged, and a name stored twice leaves the
            // later value.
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
            var tData = new LocalizationHelpSystemKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationHelpSystemKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element type's static Instance is read here.
        /// ES3UserType_LocalizationHelpSystemKeyData must therefore be constructed first, or the
        /// base receives null as its element type.
        /// </summary>
        public ES3UserType_LocalizationHelpSystemKeyDataArray() : base(typeof(LocalizationHelpSystemKeyData[]), ES3UserType_LocalizationHelpSystemKeyData.Instance)
        {
            Instance = this;
        }
    }
}
