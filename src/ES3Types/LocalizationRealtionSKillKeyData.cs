/*
 * Lets Easy Save 3 save LocalizationRealtionSKillKeyData as four named strings and load them back
 * by name. An array serializer built on the element serializer is included.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationRealtionSKillKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationRealtionSKillKeyData() : base(typeof(LocalizationRealtionSKillKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationRealtionSKillKeyData)obj;
            // All four fields are written on every save. Because ReadObject handles each of these
            // names, data produced here restores every field.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationRealtionSKillKeyData)obj;
            // Names are processed in the order they were stored. A name missing from the data
            // leaves that field unchanged on the object passed in.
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
            var tData = new LocalizationRealtionSKillKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationRealtionSKillKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses ES3UserType_LocalizationRealtionSKillKeyData.Instance as the element serializer.
        /// That class must be constructed first, or null is passed.
        /// </summary>
        public ES3UserType_LocalizationRealtionSKillKeyDataArray() : base(typeof(LocalizationRealtionSKillKeyData[]), ES3UserType_LocalizationRealtionSKillKeyData.Instance)
        {
            Instance = this;
        }
    }
}
