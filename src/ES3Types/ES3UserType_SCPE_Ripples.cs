/*
 * Saves and loads the mode and active fields of an SCPE.Ripples scriptable object, plus an array
 * type built on the element type's Instance. The mode value is written with the Easy Save type
 * looked up for RipplesModeParam, and on load the reader resolves that type itself.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("mode", "active", "<displayName>k__BackingField")]
	public class ES3UserType_SCPE_Ripples : ES3ScriptableObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_SCPE_Ripples() : base(typeof(SCPE.Ripples))
		{ 
            Instance = this;
            priority = 1;
		}

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (SCPE.Ripples)obj;
			writer.WriteProperty("mode", instance.mode, ES3Internal.ES3TypeMgr.GetES3Type(typeof(SCPE.Ripples.RipplesModeParam)));
			writer.WriteProperty("active", instance.active, ES3Type_bool.Instance);
		}

		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (SCPE.Ripples)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "mode":
						instance.mode = reader.Read<SCPE.Ripples.RipplesModeParam>();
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

	public class ES3UserType_SCPE_RipplesArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type's Instance is read here, so it is null if ES3UserType_SCPE_Ripples has
		/// not been constructed yet.
		/// </summary>
		public ES3UserType_SCPE_RipplesArray() : base(typeof(SCPE.Ripples[]), ES3UserType_SCPE_Ripples.Instance)
		{
			Instance = this;
		}
	}
}
