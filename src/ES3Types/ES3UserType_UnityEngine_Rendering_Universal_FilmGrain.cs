/*
 * Persists a FilmGrain component with ES3 by writing one bool, active, and reading it back into
 * the object passed in. During loading every stored name is checked, with active assigned and all
 * others skipped. FilmGrain arrays are handled by an array type built on this type's Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_FilmGrain : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_FilmGrain() : base(typeof(UnityEngine.Rendering.Universal.FilmGrain))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.FilmGrain)obj;
            // Only the active flag, read via the VolumeComponent base, is saved for FilmGrain.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.FilmGrain)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Unknown names are skipped, so extra saved values never reach the component
                    // and do not stop the loop.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_FilmGrainArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer comes from FilmGrain's Instance at construction time, so that
		/// type must be built first.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_FilmGrainArray() : base(typeof(UnityEngine.Rendering.Universal.FilmGrain[]), ES3UserType_UnityEngine_Rendering_Universal_FilmGrain.Instance)
		{
			Instance = this;
		}
	}
}
