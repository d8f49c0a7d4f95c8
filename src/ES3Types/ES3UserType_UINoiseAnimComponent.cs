/*
 * Persists four tuning values of UINoiseAnimComponent by name: Amplitude, Frequency and Hold as
 * floats, and Octaves as an int. Reading walks the stored names in any order and writes each match
 * onto the existing component. The array type wraps this serializer through its static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Amplitude", "Frequency", "Octaves", "Hold", "_orginValue", "_orginPos", "serializationData")]
    public class ES3UserType_UINoiseAnimComponent : ES3ComponentType
    {
        public static ES3Type Instance;

        public ES3UserType_UINoiseAnimComponent() : base(typeof(UINoiseAnimComponent))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (UINoiseAnimComponent)obj;

            writer.WriteProperty("Amplitude", instance.Amplitude, ES3Type_float.Instance);
            writer.WriteProperty("Frequency", instance.Frequency, ES3Type_float.Instance);
            // Octaves uses ES3Type_int and the others ES3Type_float; the read cases mirror these
            // types name for name.
            writer.WriteProperty("Octaves", instance.Octaves, ES3Type_int.Instance);
            writer.WriteProperty("Hold", instance.Hold, ES3Type_float.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (UINoiseAnimComponent)obj;
            // Names not listed in the switch are skipped, so the fields they might belong to stay
            // as they are on the component.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Amplitude":
                        instance.Amplitude = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "Frequency":
                        instance.Frequency = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "Octaves":
                        instance.Octaves = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Hold":
                        instance.Hold = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_UINoiseAnimComponentArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// This type is only wired to the element serializer if ES3UserType_UINoiseAnimComponent
        /// was constructed first; otherwise it receives null.
        /// </summary>
        public ES3UserType_UINoiseAnimComponentArray() : base(typeof(UINoiseAnimComponent[]), ES3UserType_UINoiseAnimComponent.Instance)
        {
            Instance = this;
        }
    }
}
