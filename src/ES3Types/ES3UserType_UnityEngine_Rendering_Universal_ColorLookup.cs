/*
 * Stores and restores a ColorLookup component with ES3 using only its active flag. The writer puts
 * out a single bool property; the reader loops over the saved names, assigns active on the object
 * it was handed and discards the rest. An array type delegates each ColorLookup element to this
 * type's shared Instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve, ES3Properties("active", "<displayName>k__BackingField")]
	public class ES3UserType_UnityEngine_Rendering_Universal_ColorLookup : ES3ScriptableObjectType
	{
        public static ES3Type Instance = null;
        public ES3UserType_UnityEngine_Rendering_Universal_ColorLookup() : base(typeof(UnityEngine.Rendering.Universal.ColorLookup))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorLookup)obj;
            // Only active is written, through the VolumeComponent base, so every other ColorLookup
            // setting is absent from the data.
            writer.WriteProperty("active", ((UnityEngine.Rendering.VolumeComponent)instance).active, ES3Type_bool.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnityEngine.Rendering.Universal.ColorLookup)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "active":
                        ((UnityEngine.Rendering.VolumeComponent)instance).active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Any saved name besides active, such as a second property, is skipped so the
                    // loop can move on to the next name.
                    default:
                        reader.Skip();
                        break;
			}
		}
		}
	}


	public class ES3UserType_UnityEngine_Rendering_Universal_ColorLookupArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read here, so ColorLookup's type must be
		/// constructed before this array type.
		/// </summary>
		public ES3UserType_UnityEngine_Rendering_Universal_ColorLookupArray() : base(typeof(UnityEngine.Rendering.Universal.ColorLookup[]), ES3UserType_UnityEngine_Rendering_Universal_ColorLookup.Instance)
		{
			Instance = this;
		}
	}
}
