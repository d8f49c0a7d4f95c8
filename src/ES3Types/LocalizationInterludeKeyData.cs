/*
 * Serializes LocalizationInterludeKeyData for Easy Save 3 as four string properties and
 * deserializes it by property name. A companion array type reuses the element serializer through
 * its static Instance.
 */
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TarKey", "SheetKey", "InputText", "Characteristic" })]
    public class ES3UserType_LocalizationInterludeKeyData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationInterludeKeyData() : base(typeof(LocalizationInterludeKeyData))
        {
            // The array type below reads this static field in its own constructor, so this
            // assignment has to happen before that array type is built.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var tData = (LocalizationInterludeKeyData)obj;
            // Written in the same order as ES3Properties, although ReadObject does not depend on
            // that order because it switches on each stored name.
            writer.WriteProperty("TarKey", tData.TarKey, ES3Type_string.Instance);
            writer.WriteProperty("SheetKey", tData.SheetKey, ES3Type_string.Instance);
            writer.WriteProperty("InputText", tData.InputText, ES3Type_string.Instance);
            writer.WriteProperty("Characteristic", tData.Characteristic, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var tData = (LocalizationInterludeKeyData)obj;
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
            // Requires a parameterless constructor. The new object keeps default field values for
            // any property the file lacks, since the overload above only sets the names it finds.
            var tData = new LocalizationInterludeKeyData();
            ReadObject<T>(reader, tData);
            return tData;
        }
    }

    public class ES3UserType_LocalizationInterludeKeyDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_LocalizationInterludeKeyDataArray() : base(typeof(LocalizationInterludeKeyData[]), ES3UserType_LocalizationInterludeKeyData.Instance)
        {
            Instance = this;
        }
    }
}
