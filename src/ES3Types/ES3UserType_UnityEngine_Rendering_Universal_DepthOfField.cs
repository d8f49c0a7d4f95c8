/*
 * Saves a DepthOfField component through ES3 as just its active flag and loads that flag back onto
 * an existing instance. The reader visits each stored property name, handles active and skips
 * everything else. The companion array type uses this type's Instance as its element serializer.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_DepthOfField : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_DepthOfField() : base(typeof(UnityEngine.Rendering.Universal.DepthOfField))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.DepthOfField)obj;
            // active is reached through the VolumeComponent base type; nothing else from
            // DepthOfField goes into the save.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.DepthOfField)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // A stored active:true turns the component on; if active is missing, the
                    // current value on the object is kept.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_DepthOfFieldArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// DepthOfField's Instance is captured when this runs, so that type needs to exist first or
		/// null is used for elements.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_DepthOfFieldArray() : base(typeof(UnityEngine.Rendering.Universal.DepthOfField[]), ES3UserType_UnityEngine_Rendering_Universal_DepthOfField.Instance)
		{
			Instance = this;
		}
	}
}
