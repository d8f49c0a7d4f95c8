/*
 * Persists a SplitToning component using ES3 with its active flag as the only saved value. Writing
 * emits that bool; reading iterates the stored names, sets active on the existing object and skips
 * others. The array type delegates every SplitToning element to this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_SplitToning : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_SplitToning() : base(typeof(UnityEngine.Rendering.Universal.SplitToning))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.SplitToning)obj;
            // The cast to VolumeComponent reaches active, the one SplitToning value that is
            // written.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.SplitToning)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Any stored name other than active is skipped, so extra data does not change
                    // the component.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_SplitToningArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// SplitToning's Instance is read when this constructor runs, so the element type has to be
		/// constructed first.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_SplitToningArray() : base(typeof(UnityEngine.Rendering.Universal.SplitToning[]), ES3UserType_UnityEngine_Rendering_Universal_SplitToning.Instance)
		{
			Instance = this;
		}
	}
}
