/*
 * Saves a Vignette component through ES3 as its active flag and loads that flag back onto an
 * existing instance. During reading, each stored name is checked, active is assigned and every
 * other value is skipped. The array type uses this type's Instance for each Vignette element.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_Vignette : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_Vignette() : base(typeof(UnityEngine.Rendering.Universal.Vignette))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.Vignette)obj;
            // Only active is saved, read through the VolumeComponent base type.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.Vignette)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skipping moves past names other than active, so, for example, a second saved
                    // property is ignored.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_VignetteArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Vignette's Instance is read during construction, so that type must already exist or the
		/// element serializer is null.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_VignetteArray() : base(typeof(UnityEngine.Rendering.Universal.Vignette[]), ES3UserType_UnityEngine_Rendering_Universal_Vignette.Instance)
		{
			Instance = this;
		}
	}
}
