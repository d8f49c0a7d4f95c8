/*
 * Saves and loads the URP Bloom volume component through ES3's ScriptableObject handling, keeping
 * only its active flag. WriteScriptableObject writes active as a bool, and ReadScriptableObject
 * sets it back on the Bloom passed in and skips every other stored name, so this type writes and
 * reads no other Bloom setting. The array type reuses this serializer through its static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("active", "<displayName>k__BackingField")]
    public class ES3UserType_UnityEngine_Rendering_Universal_Bloom : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UnityEngine_Rendering_Universal_Bloom() : base(typeof(UnityEngine.Rendering.Universal.Bloom))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.Bloom)obj;

            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.Bloom)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Only one property is handled, so an if stands in for a switch.
                if (propertyName == "active")
                {
                    instance.active = reader.Read<bool>(ES3Type_bool.Instance);
                }
                else
                {
                    reader.Skip();
                }
            }
        }
    }

    public class ES3UserType_UnityEngine_Rendering_Universal_BloomArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the Bloom serializer's Instance as the element type, so the Bloom type must be
        /// constructed first.
        /// </summary>
        public ES3UserType_UnityEngine_Rendering_Universal_BloomArray() : base(typeof(UnityEngine.Rendering.Universal.Bloom[]), ES3UserType_UnityEngine_Rendering_Universal_Bloom.Instance)
        {
            Instance = this;
        }
    }
}
