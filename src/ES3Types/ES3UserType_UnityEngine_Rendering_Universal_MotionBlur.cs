/*
 * Persists a MotionBlur component in ES3 by its active flag: one bool is written, and loading
 * walks the stored names, sets active on the given object and skips other names. The array type
 * serialises each element with this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_MotionBlur : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_MotionBlur() : base(typeof(UnityEngine.Rendering.Universal.MotionBlur))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.MotionBlur)obj;
            // active is read through the VolumeComponent base and is the only MotionBlur value
            // saved.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.MotionBlur)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // A stored active:true switches the component on; without that name, active
                    // keeps its current value.
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_MotionBlurArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// MotionBlur's Instance is read during construction, so that type must already be built or
		/// null becomes the element serializer.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_MotionBlurArray() : base(typeof(UnityEngine.Rendering.Universal.MotionBlur[]), ES3UserType_UnityEngine_Rendering_Universal_MotionBlur.Instance)
		{
			Instance = this;
		}
	}
}
