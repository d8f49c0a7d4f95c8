/*
 * Persists a ColorCurves volume component through ES3 by its active flag alone. Writing emits one
 * bool; reading walks the stored names, sets active on the existing object and skips any other
 * name. The array type reuses this type's Instance for every element.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_ColorCurves : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_ColorCurves() : base(typeof(UnityEngine.Rendering.Universal.ColorCurves))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorCurves)obj;
            // The cast to the VolumeComponent base reaches active; no other setting of the
            // component is saved.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorCurves)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // For stored data with active:false plus one extra name, active becomes false
                    // and the extra value is skipped.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_ColorCurvesArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ColorCurves' Instance during construction, so that type must be built first or the
		/// element serializer passed is null.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_ColorCurvesArray() : base(typeof(UnityEngine.Rendering.Universal.ColorCurves[]), ES3UserType_UnityEngine_Rendering_Universal_ColorCurves.Instance)
		{
			Instance = this;
		}
	}
}
