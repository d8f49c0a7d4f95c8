/*
 * Serializes BaseSheetData through ES3 as a single string property, EditorSheetKey. WriteObject
 * writes it, and ReadObject<T>(reader, obj) assigns it when present and skips anything else.
 * ReadObject<T>(reader) starts from a newly constructed BaseSheetData.
 */
using UnityEngine;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"EditorSheetKey"})]
	public class ES3UserType_BaseSheetData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseSheetData() : base(typeof(BaseSheetData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseSheetData)obj;
			
			writer.WriteProperty("EditorSheetKey", instance.EditorSheetKey, ES3Type_string.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseSheetData)obj;
			// A missing EditorSheetKey leaves the field at its current value, and extra keys are
			// consumed by Skip.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "EditorSheetKey":
						instance.EditorSheetKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseSheetData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseSheetDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Reads ES3UserType_BaseSheetData.Instance at construction, so that serializer has to
		/// exist already.
		/// </summary>
		public ES3UserType_BaseSheetDataArray() : base(typeof(BaseSheetData[]), ES3UserType_BaseSheetData.Instance){Instance = this;}
	}
}
