/*
 * An Easy Save 3 type for an SCPE.CloudShadows scriptable object. It saves the static isOrtho flag
 * alongside the instance's active flag. Because isOrtho is static, it is written from and read
 * into the class itself, not the instance being processed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("isOrtho", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_CloudShadows : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_CloudShadows() : base(typeof(SCPE.CloudShadows)){Instance = this; priority = 1;}


		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
            var instance = (global::SCPE.CloudShadows)obj;
            
			// isOrtho is read from the type, not from instance, so every saved CloudShadows
			// records whatever value is current at that moment.
			writer.WriteProperty("isOrtho", SCPE.CloudShadows.isOrtho, ES3Type_bool.Instance);
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
            var instance = (global::SCPE.CloudShadows)obj;
            
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "isOrtho":
						// Loading assigns the static field. The value from the most recently
						// loaded object therefore applies to every CloudShadows instance.
						SCPE.CloudShadows.isOrtho = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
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


	public class ES3UserType_SCPE_CloudShadowsArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_CloudShadowsArray() : base(typeof(global::SCPE.CloudShadows[]), ES3UserType_SCPE_CloudShadows.Instance)
		{
			Instance = this;
		}
	}
}
