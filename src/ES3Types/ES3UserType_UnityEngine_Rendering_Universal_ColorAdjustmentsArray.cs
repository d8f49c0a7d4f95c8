/*
 * Lets ES3 handle ColorAdjustments[] by pairing the array type with the element serializer's
 * Instance, which is read at construction, so that serializer must be built first.
 */
namespace ES3Types
{
    public class ES3UserType_UnityEngine_Rendering_Universal_ColorAdjustmentsArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_UnityEngine_Rendering_Universal_ColorAdjustmentsArray() : base(typeof(UnityEngine.Rendering.Universal.ColorAdjustments[]), ES3UserType_UnityEngine_Rendering_Universal_ColorAdjustments.Instance)
        {
            Instance = this;
        }
    }
}
