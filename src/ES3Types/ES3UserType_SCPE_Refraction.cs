/*
 * Saves and loads the active flag of an SCPE.Refraction scriptable object for Easy Save, and adds
 * a companion type for Refraction arrays. The array type reuses the element type's static
 * Instance, so the element type must be constructed first.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Refraction : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Refraction() : base(typeof(SCPE.Refraction))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Refraction)obj;
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Refraction)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// Any stored property other than active is skipped, so saves with extra keys
					// still load; a save with no active key leaves the current value in place.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_RefractionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_SCPE_RefractionArray() : base(typeof(SCPE.Refraction[]), ES3UserType_SCPE_Refraction.Instance)
		{
			Instance = this;
		}
	}
}
