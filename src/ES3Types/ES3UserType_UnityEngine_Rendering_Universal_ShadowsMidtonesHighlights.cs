/*
 * Saves a ShadowsMidtonesHighlights component through ES3 by writing its active flag as one bool
 * and loading it back onto the object passed in. The read loop inspects every stored property
 * name, assigns active and skips the rest. An array type covers ShadowsMidtonesHighlights[] by
 * handing each element to this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_ShadowsMidtonesHighlights : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_ShadowsMidtonesHighlights() : base(typeof(UnityEngine.Rendering.Universal.ShadowsMidtonesHighlights))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ShadowsMidtonesHighlights)obj;
            // Only active, reached through the VolumeComponent base, is saved; the component's
            // other settings are not.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ShadowsMidtonesHighlights)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // With stored active:false and one extra name, active ends up false and the
                    // extra value is skipped.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_ShadowsMidtonesHighlightsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ShadowsMidtonesHighlights' Instance is captured at construction, so that type must be
		/// built first or the elements get a null serializer.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_ShadowsMidtonesHighlightsArray() : base(typeof(UnityEngine.Rendering.Universal.ShadowsMidtonesHighlights[]), ES3UserType_UnityEngine_Rendering_Universal_ShadowsMidtonesHighlights.Instance)
		{
			Instance = this;
		}
	}
}
