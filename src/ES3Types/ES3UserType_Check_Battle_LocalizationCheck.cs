/*
 * Lets Easy Save 3 store and load Check.Battle.LocalizationCheck and arrays of it. Both saved
 * values, LanguageType and _key, are strings written through the string serializer and read back
 * by key, so their stored order does not matter when loading.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("LanguageType", "_key")]
	public class ES3UserType_Check_Battle_LocalizationCheck : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Check_Battle_LocalizationCheck() : base(typeof(Check.Battle.LocalizationCheck))
		{ Instance = this; priority = 1; }


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Check.Battle.LocalizationCheck)obj;
			
			// LanguageType is a string rather than an enum, so it uses the string serializer just
			// as _key does.
			writer.WriteProperty("LanguageType", instance.LanguageType, ES3Type_string.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Check.Battle.LocalizationCheck)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LanguageType":
						instance.LanguageType = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unmatched keys are skipped rather than failing the whole read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Check.Battle.LocalizationCheck();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_Check_Battle_LocalizationCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on the element serializer having been constructed before this one.
		/// </summary>
		public ES3UserType_Check_Battle_LocalizationCheckArray() : base(typeof(Check.Battle.LocalizationCheck[]), ES3UserType_Check_Battle_LocalizationCheck.Instance)
		{
			Instance = this;
		}
	}
}
