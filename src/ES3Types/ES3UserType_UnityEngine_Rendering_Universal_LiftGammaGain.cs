/*
 * Saves and loads a LiftGammaGain component with ES3 through its active flag only. Writing
 * produces one bool property; reading iterates the stored names, assigns active on the existing
 * object and skips the rest. A second type handles LiftGammaGain[] by delegating elements to this
 * type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_LiftGammaGain : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_LiftGammaGain() : base(typeof(UnityEngine.Rendering.Universal.LiftGammaGain))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.LiftGammaGain)obj;
            // The VolumeComponent cast exposes active; it is the single value written for
            // LiftGammaGain.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.LiftGammaGain)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Names other than active are skipped, so only the flag is ever applied when
                    // loading.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_LiftGammaGainArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from LiftGammaGain's Instance here, which requires that
		/// type to be constructed beforehand.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_LiftGammaGainArray() : base(typeof(UnityEngine.Rendering.Universal.LiftGammaGain[]), ES3UserType_UnityEngine_Rendering_Universal_LiftGammaGain.Instance)
		{
			Instance = this;
		}
	}
}
