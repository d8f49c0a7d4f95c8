/*
 * Persists a WhiteBalance component with ES3 by writing one bool, active, and reading it back into
 * the object passed in. The loader walks the stored property names, sets active and skips the
 * rest. A companion array type hands each WhiteBalance element to this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_WhiteBalance : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_WhiteBalance() : base(typeof(UnityEngine.Rendering.Universal.WhiteBalance))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.WhiteBalance)obj;
            // The VolumeComponent cast gives access to active, the only WhiteBalance value
            // written.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.WhiteBalance)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    // Saved data with active:false plus one other name leaves the component
                    // disabled and skips the other value.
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


	public class ES3UserType_UnityEngine_Rendering_Universal_WhiteBalanceArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// WhiteBalance's Instance is taken as this constructor runs, so the element type must be
		/// built earlier or null is passed.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_WhiteBalanceArray() : base(typeof(UnityEngine.Rendering.Universal.WhiteBalance[]), ES3UserType_UnityEngine_Rendering_Universal_WhiteBalance.Instance)
		{
			Instance = this;
		}
	}
}
