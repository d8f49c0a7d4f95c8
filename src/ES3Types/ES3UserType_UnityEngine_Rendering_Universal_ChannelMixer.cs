/*
 * Saves and loads only the active flag of the URP ChannelMixer volume component, treated by ES3 as
 * a ScriptableObject. Writing stores active as a bool, reading assigns it back to the ChannelMixer
 * passed in, and any other name found in the data is skipped. The array type wraps this serializer
 * through its static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("active", "<displayName>k__BackingField")]
    public class ES3UserType_UnityEngine_Rendering_Universal_ChannelMixer : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UnityEngine_Rendering_Universal_ChannelMixer() : base(typeof(UnityEngine.Rendering.Universal.ChannelMixer))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ChannelMixer)obj;

            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ChannelMixer)obj;
            foreach (string propertyName in reader.Properties)
            {
                // A stored active overwrites the flag. When the data has no active entry, the
                // object's current flag is kept.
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

    public class ES3UserType_UnityEngine_Rendering_Universal_ChannelMixerArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires the ChannelMixer serializer to have been constructed already, or the element
        /// type passed here is null.
        /// </summary>
        public ES3UserType_UnityEngine_Rendering_Universal_ChannelMixerArray() : base(typeof(UnityEngine.Rendering.Universal.ChannelMixer[]), ES3UserType_UnityEngine_Rendering_Universal_ChannelMixer.Instance)
        {
            Instance = this;
        }
    }
}
