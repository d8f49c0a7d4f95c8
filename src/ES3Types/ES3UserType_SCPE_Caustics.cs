/*
 * An Easy Save 3 type that saves only the active flag of an SCPE.Caustics scriptable object and
 * restores it onto an existing instance. When loading, every other stored key is skipped,
 * including the display-name backing field named in the attribute.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Caustics : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Caustics() : base(typeof(SCPE.Caustics)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.Caustics)obj;
            
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.Caustics)obj;
            
			// The loop runs over the stored keys, not a fixed list. A stored object with no
			// properties therefore leaves active unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_SCPE_CausticsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_CausticsArray() : base(typeof(global::SCPE.Caustics[]), ES3UserType_SCPE_Caustics.Instance)
		{
			Instance = this;
		}
	}
}
