/*
 * Stores global::InvalidSelect with Easy Save 3 as three named properties: RelationId as an int,
 * NameKey as a string, and SelectData through the BaseSelectData serializer. Loading creates an
 * InvalidSelect with its parameterless constructor and assigns each recognised property as it
 * appears in the data. The array class serializes InvalidSelect[] with the same element
 * serializer.
 */
using System;
using ES3Types;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute("RelationId", "NameKey", "SelectData")]
	public class ES3UserType_InvalidSelect : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_InvalidSelect() : base(typeof(global::InvalidSelect)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::InvalidSelect)obj;
			
			writer.WriteProperty("RelationId", instance.RelationId, ES3Type_int.Instance);
			writer.WriteProperty("NameKey", instance.NameKey, ES3Type_string.Instance);
			// SelectData is written and read with ES3UserType_BaseSelectData.Instance, so its
			// inner layout belongs to that serializer and this class only sees the field as a
			// whole.
			writer.WriteProperty("SelectData", instance.SelectData, ES3UserType_BaseSelectData.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::InvalidSelect)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RelationId":
						instance.RelationId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "NameKey":
						instance.NameKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SelectData":
						instance.SelectData = reader.Read<global::BaseSelectData>(ES3UserType_BaseSelectData.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::InvalidSelect();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
	
	
	public class ES3UserType_InvalidSelectArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_InvalidSelectArray() : base(typeof(global::InvalidSelect[]), ES3UserType_InvalidSelect.Instance)
		{
			Instance = this;
		}
	}
}
