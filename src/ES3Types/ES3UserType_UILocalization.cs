/*
 * Saves and restores the two string keys of a UILocalization component, Key and CharacteristicKey.
 * WriteComponent writes them under those names, ReadComponent assigns each one it finds back onto
 * the component passed in, and the array type serializes UILocalization[] by reusing this type's
 * static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Key", "CharacteristicKey", "_Text", "_textMesh", "_textMeshProUGUI", "_textAddSpace", "serializationData")]
    public class ES3UserType_UILocalization : ES3ComponentType
    {
        public static ES3Type Instance;

        public ES3UserType_UILocalization() : base(typeof(UILocalization))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (UILocalization)obj;

            // Only these two strings are written. Fields named in ES3Properties but not here keep
            // whatever the component already holds after loading.
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("CharacteristicKey", instance.CharacteristicKey, ES3Type_string.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (UILocalization)obj;
            // A property present in the data overwrites its field and a missing one leaves it as
            // is. For example, stored data with only Key changes Key and keeps the current
            // CharacteristicKey.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "CharacteristicKey":
                        instance.CharacteristicKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_UILocalizationArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_UILocalizationArray() : base(typeof(UILocalization[]), ES3UserType_UILocalization.Instance)
        {
            Instance = this;
        }
    }
}
