/*
 * Saves and restores two fields of the UIFlashScreen component: Duartion as a float, and Audio
 * through the ES3UserType_AudioClipData serializer. ReadComponent fills the component passed in,
 * and no overload here creates a new one. The array type wraps this serializer through its static
 * Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Duartion", "Audio", "serializationData")]
    public class ES3UserType_UIFlashScreen : ES3ComponentType
    {
        public static ES3Type Instance;

        public ES3UserType_UIFlashScreen() : base(typeof(UIFlashScreen))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteComponent(object obj, ES3Writer writer)
        {
            var instance = (UIFlashScreen)obj;

            writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
            // Relies on ES3UserType_AudioClipData.Instance already being set when this runs; the
            // Audio read case uses the same serializer.
            writer.WriteProperty("Audio", instance.Audio, ES3UserType_AudioClipData.Instance);
        }

        protected override void ReadComponent<T>(ES3Reader reader, object obj)
        {
            var instance = (UIFlashScreen)obj;
            // Only Duartion and Audio are matched, and each other stored name is skipped, leaving
            // the component's other fields unchanged.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Duartion":
                        instance.Duartion = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "Audio":
                        instance.Audio = reader.Read<AudioClipData>(ES3UserType_AudioClipData.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }
    }

    public class ES3UserType_UIFlashScreenArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_UIFlashScreenArray() : base(typeof(UIFlashScreen[]), ES3UserType_UIFlashScreen.Instance)
        {
            Instance = this;
        }
    }
}
