/*
 * Makes SCPE.Transition scriptable objects saveable with Easy Save by writing and reading just the
 * active flag; a second type covers Transition arrays.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Transition : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Transition() : base(typeof(SCPE.Transition))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Transition)obj;
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Transition)obj;
			// Each stored key is visited once; active is read with the bool type and every other
			// key is skipped, so unmatched fields keep their current values.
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

	public class ES3UserType_SCPE_TransitionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_SCPE_Transition.Instance already being set.
		/// </summary>
		public ES3UserType_SCPE_TransitionArray() : base(typeof(SCPE.Transition[]), ES3UserType_SCPE_Transition.Instance)
		{
			Instance = this;
		}
	}
}
