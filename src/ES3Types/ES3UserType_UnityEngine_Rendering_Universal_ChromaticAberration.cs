/*
 * Persists the URP ChromaticAberration volume component through ES3's ScriptableObject handling,
 * limited to its active flag. WriteScriptableObject writes active with ES3Type_bool, and
 * ReadScriptableObject restores it onto the object passed in while skipping every other stored
 * name. The array type serializes ChromaticAberration[] by reusing this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("active", "<displayName>k__BackingField")]
    public class ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberration : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberration() : base(typeof(UnityEngine.Rendering.Universal.ChromaticAberration))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ChromaticAberration)obj;

            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ChromaticAberration)obj;
            foreach (string propertyName in reader.Properties)
            {
                // Any name other than active is skipped so the reader moves on to the next
                // property.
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

    public class ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberrationArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer comes from
        /// ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberration.Instance, so that type
        /// must be constructed before this one.
        /// </summary>
        public ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberrationArray() : base(typeof(UnityEngine.Rendering.Universal.ChromaticAberration[]), ES3UserType_UnityEngine_Rendering_Universal_ChromaticAberration.Instance)
        {
            Instance = this;
        }
    }
}
