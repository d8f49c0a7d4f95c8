/*
 * Saves and loads the VolumeComponent base type through ES3 by its active flag. Writing emits one
 * bool; reading walks each stored name, sets active on the existing object and skips everything
 * else. The array type reuses this type's Instance for each element.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_VolumeComponent : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_VolumeComponent() : base(typeof(UnityEngine.Rendering.VolumeComponent))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.VolumeComponent)obj;
            // The object is already a VolumeComponent, so no extra cast is needed to reach active.
            writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.VolumeComponent)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        // A stored active:true enables the component; when the name is absent, the
                        // current value stays.
                        instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Names other than active are skipped so the loop can continue to the next
                    // one.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_VolumeComponentArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// VolumeComponent's Instance is read here, so that serializer must be constructed first or
		/// null is used.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_VolumeComponentArray() : base(typeof(UnityEngine.Rendering.VolumeComponent[]), ES3UserType_UnityEngine_Rendering_VolumeComponent.Instance)
		{
			Instance = this;
		}
	}
}
