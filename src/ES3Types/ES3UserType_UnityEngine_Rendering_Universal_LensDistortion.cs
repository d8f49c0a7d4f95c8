/*
 * Stores a LensDistortion component through ES3 as its active flag and restores that flag onto the
 * object ES3 hands in. The read loop goes through each saved property name, sets active when it
 * appears and skips the value of any other. The array type reuses this type's Instance for each
 * element.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_LensDistortion : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_LensDistortion() : base(typeof(UnityEngine.Rendering.Universal.LensDistortion))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.LensDistortion)obj;
            // Writes active through the VolumeComponent base; the remaining LensDistortion
            // settings are not saved.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.LensDistortion)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // Saved data holding active:false and one other name leaves the component
                    // inactive and skips the other value.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_LensDistortionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads LensDistortion's Instance as this runs, so the element type must be constructed
		/// earlier or the elements get null.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_LensDistortionArray() : base(typeof(UnityEngine.Rendering.Universal.LensDistortion[]), ES3UserType_UnityEngine_Rendering_Universal_LensDistortion.Instance)
		{
			Instance = this;
		}
	}
}
