/*
 * Easy Save support for SCPE.Scanlines: only the active flag is written and restored, and a second
 * type handles Scanlines arrays.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Scanlines : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Scanlines() : base(typeof(SCPE.Scanlines))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Scanlines)obj;
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Scanlines)obj;
			// Properties are handled in the order they were stored; unknown names are skipped, and
			// an absent active key leaves the object's current flag in place.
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

	public class ES3UserType_SCPE_ScanlinesArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element type having set its Instance beforehand.
		/// </summary>
		public ES3UserType_SCPE_ScanlinesArray() : base(typeof(SCPE.Scanlines[]), ES3UserType_SCPE_Scanlines.Instance)
		{
			Instance = this;
		}
	}
}
