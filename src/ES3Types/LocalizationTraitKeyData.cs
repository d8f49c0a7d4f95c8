/*
 * Gives Easy Save 3 a serializer for LocalizationTraitKeyData that writes its four string fields
 * under fixed names and reads them back by name. An array serializer for
 * LocalizationTraitKeyData[] is also provided.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationTraitKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationTraitKeyData() : base(typeof(LocalizationTraitKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationTraitKeyData)obj;
            // Each key written here must match a case label in ReadObject. A mismatched name means
            // that field is skipped on load and keeps its previous value.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationTraitKeyData)obj;
            // Stored properties can arrive in any order. Absent names leave fields untouched, and
            // a repeated name keeps the later value.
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
            var tData = new LocalizationTraitKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationTraitKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's static Instance, so ES3UserType_LocalizationTraitKeyData
        /// must be constructed first. Otherwise the base receives null as its element type.
        /// </summary>
        public ES3UserType_LocalizationTraitKeyDataArray() : base(typeof(LocalizationTraitKeyData[]), ES3UserType_LocalizationTraitKeyData.Instance)
        {
            Instance = this;
        }
    }
}
