/*
 * Lets Easy Save 3 write LocalizationItemKeyData as four named strings and read them back into a
 * new or existing object. The array type wraps the element serializer for
 * LocalizationItemKeyData[].
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationItemKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationItemKeyData() : base(typeof(LocalizationItemKeyData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationItemKeyData)obj;
            // All four fields are written on every save, even when empty. A later load through
            // ReadObject therefore finds and sets each of them.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationItemKeyData)obj;
            // Each stored property name is dispatched on its own, so values can arrive in any
            // order. Properties absent from the file leave the object's current values untouched.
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
            var tData = new LocalizationItemKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationItemKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes ES3UserType_LocalizationItemKeyData.Instance at construction time. If the element
        /// type has not been constructed yet, null is passed as the element type.
        /// </summary>
        public ES3UserType_LocalizationItemKeyDataArray() : base(typeof(LocalizationItemKeyData[]), ES3UserType_LocalizationItemKeyData.Instance)
        {
            Instance = this;
        }
    }
}
