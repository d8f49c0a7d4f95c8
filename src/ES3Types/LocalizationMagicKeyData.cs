/*
 * Maps LocalizationMagicKeyData to and from Easy Save 3 data as four string properties. It also
 * exposes an array serializer that uses the element serializer's static Instance.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationMagicKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationMagicKeyData() : base(typeof(LocalizationMagicKeyData))
        {
            // The array type's constructor reads Instance. This constructor must run first, or
            // that array type gets a null element type.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationMagicKeyData)obj;
            // The string key used here must equal the matching case label in ReadObject. Otherwise
            // a saved value is skipped on load and the field keeps whatever it held.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationMagicKeyData)obj;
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
            // Needs a parameterless constructor. The new object is returned after the overload
            // above has set only those of the four fields present in the stored data.
            var tData = new LocalizationMagicKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationMagicKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationMagicKeyDataArray() : base(typeof(LocalizationMagicKeyData[]), ES3UserType_LocalizationMagicKeyData.Instance)
        {
            Instance = this;
        }
    }
}
