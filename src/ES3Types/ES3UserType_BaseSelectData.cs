/*
 * Serializes BaseSelectData through ES3 as a single string property, _baseKey. WriteObject writes
 * it, and ReadObject<T>(reader, obj) assigns it when the key is present and skips any other key.
 * ReadObject<T>(reader) creates a new BaseSelectData before reading into it.
 */
using UnityEngine;
using System;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"_baseKey"})]
	public class ES3UserType_BaseSelectData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_BaseSelectData() : base(typeof(BaseSelectData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseSelectData)obj;
			
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BaseSelectData)obj;
			// If _baseKey is missing from the data, the field keeps whatever value it already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new BaseSelectData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseSelectDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses whatever ES3UserType_BaseSelectData.Instance holds at construction, so the element
		/// serializer must be created first.
		/// </summary>
		public ES3UserType_BaseSelectDataArray() : base(typeof(BaseSelectData[]), ES3UserType_BaseSelectData.Instance){Instance = this;}
	}
}
