/*
 * Stores and restores only the active flag of an SCPE.SpeedLines scriptable object, with a
 * companion Easy Save type for SpeedLines arrays.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_SpeedLines : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_SpeedLines() : base(typeof(SCPE.SpeedLines))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.SpeedLines)obj;
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.SpeedLines)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "active":
						instance.active = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					// For an unhandled key, this call moves past its value before the next
					// property name is read.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_SCPE_SpeedLinesArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built from ES3UserType_SCPE_SpeedLines.Instance, so that type has to be constructed
		/// first.
		/// </summary>
		public ES3UserType_SCPE_SpeedLinesArray() : base(typeof(SCPE.SpeedLines[]), ES3UserType_SCPE_SpeedLines.Instance)
		{
			Instance = this;
		}
	}
}
