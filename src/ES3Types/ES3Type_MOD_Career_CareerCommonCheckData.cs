/*
 * Lets the ES3 save system write and read MOD.CareerCommonCheckData, which holds a localization
 * key, a list of CareerBaseCheck entries and an AnyReach flag. Loc goes through the
 * LocalizationCareerKeyData serializer and AnyReach through the bool serializer. Checks has no
 * static serializer here and is resolved from the type manager by its list type. Reading matches
 * properties by name, skips unknown ones, and leaves missing ones untouched.
 */
using UnityEngine;
using UnityEngine.Scripting;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Loc", "Checks", "AnyReach" })]
	public class ES3UserType_MOD_CareerCommonCheckData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerCommonCheckData() : base(typeof(MOD.CareerCommonCheckData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.CareerCommonCheckData)obj;
			
			writer.WriteProperty("Loc", instance.Loc, ES3UserType_LocalizationCareerKeyData.Instance);
			// The list serializer is looked up by type on each write, rather than cached, and it
			// handles each element by the element type's own registration.
			writer.WriteProperty("Checks", instance.Checks, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.CareerBaseCheck>)));
			writer.WriteProperty("AnyReach", instance.AnyReach, ES3Type_bool.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.CareerCommonCheckData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Loc":
						instance.Loc = reader.Read<LocalizationCareerKeyData>(ES3UserType_LocalizationCareerKeyData.Instance);
						break;
					case "Checks":
						// No serializer is passed here, so the reader resolves one from the
						// generic List<MOD.CareerBaseCheck> argument. The list type must match the
						// one written above, or loading this property fails.
						instance.Checks = reader.Read<System.Collections.Generic.List<MOD.CareerBaseCheck>>();
						break;
					case "AnyReach":
						instance.AnyReach = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						// Unknown names are skipped; a save with only "AnyReach" sets that flag
						// and keeps the object's Loc and Checks values.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.CareerCommonCheckData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_CareerCommonCheckDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_CareerCommonCheckDataArray() : base(typeof(MOD.CareerCommonCheckData[]), ES3UserType_MOD_CareerCommonCheckData.Instance)
		{
			Instance = this;
		}
	}
}
