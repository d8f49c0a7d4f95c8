/*
 * Stores a PaniniProjection component with ES3 as just its active flag and restores it onto an
 * existing instance. The loader visits each saved name, applies active and skips every other
 * value. PaniniProjection arrays use an array type that wraps this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_PaniniProjection : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_PaniniProjection() : base(typeof(UnityEngine.Rendering.Universal.PaniniProjection))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.PaniniProjection)obj;
            // Going through the VolumeComponent base, only active is written; no other
            // PaniniProjection setting enters the save.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.PaniniProjection)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skipping keeps the loop going past names this type does not handle, such as
                    // a second saved property.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_PaniniProjectionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is fetched here, so PaniniProjection's serializer must be
		/// constructed before this array type.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_PaniniProjectionArray() : base(typeof(UnityEngine.Rendering.Universal.PaniniProjection[]), ES3UserType_UnityEngine_Rendering_Universal_PaniniProjection.Instance)
		{
			Instance = this;
		}
	}
}
