/*
 * Saves and loads only the active flag of the URP ColorAdjustments volume component, treated by
 * ES3 as a ScriptableObject. Writing stores active as a bool, and reading assigns it back onto the
 * ColorAdjustments passed in and skips any other stored name. The file holds only this element
 * serializer, exposed through its static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("active", "<displayName>k__BackingField")]
    public class ES3UserType_UnityEngine_Rendering_Universal_ColorAdjustments : ES3ScriptableObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UnityEngine_Rendering_Universal_ColorAdjustments() : base(typeof(UnityEngine.Rendering.Universal.ColorAdjustments))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorAdjustments)obj;

            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorAdjustments)obj;
            foreach (string propertyName in reader.Properties)
            {
                // If active is missing from the data, the loop never reaches this branch and the
                // object's current flag stays.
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
}
