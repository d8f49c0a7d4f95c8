/*
 * Stores and restores a Tonemapping component with ES3 through its active flag alone. The writer
 * emits one bool; the reader goes through each saved name, assigns active on the object it
 * receives and skips any other. Tonemapping arrays are handled by an array type built around this
 * type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_Tonemapping : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_Tonemapping() : base(typeof(UnityEngine.Rendering.Universal.Tonemapping))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.Tonemapping)obj;
            // active is written via the VolumeComponent base; no other Tonemapping value is saved.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.Tonemapping)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // A stored active:true enables the component; if the name is absent, the
                    // existing value stays.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_TonemappingArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer comes from Tonemapping's Instance at this point, so that type
		/// must be constructed beforehand or null is used.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_TonemappingArray() : base(typeof(UnityEngine.Rendering.Universal.Tonemapping[]), ES3UserType_UnityEngine_Rendering_Universal_Tonemapping.Instance)
		{
			Instance = this;
		}
	}
}
