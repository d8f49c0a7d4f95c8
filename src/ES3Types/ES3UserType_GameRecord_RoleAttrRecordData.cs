/*
 * Saves and loads GameRecord.RoleAttrRecordData with Easy Save 3. It holds a nested ChangeAttrData
 * under the name ArrtData, plus the before and after values stored as strings. Reading matches
 * names in any order and skips unknown ones. The array class reads this type's Instance when
 * built.
 */
using System;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"ArrtData", "BeforeValue", "AfterValue"})]
	public class ES3UserType_GameRecord_RoleAttrRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GameRecord_RoleAttrRecordData() : base(typeof(GameRecord.RoleAttrRecordData)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GameRecord.RoleAttrRecordData)obj;
			
			// The property name is spelled ArrtData both here and in the read switch. Renaming
			// only one side would stop the field from loading.
			writer.WriteProperty("ArrtData", instance.ArrtData, ES3UserType_MOD_ChangeAttrData.Instance);
			// BeforeValue and AfterValue are plain strings, so they are stored and restored as
			// text without conversion.
			writer.WriteProperty("BeforeValue", instance.BeforeValue, ES3Type_string.Instance);
			writer.WriteProperty("AfterValue", instance.AfterValue, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GameRecord.RoleAttrRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ArrtData":
						instance.ArrtData = reader.Read<MOD.ChangeAttrData>(ES3UserType_MOD_ChangeAttrData.Instance);
						break;
					case "BeforeValue":
						instance.BeforeValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AfterValue":
						instance.AfterValue = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GameRecord.RoleAttrRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GameRecord_RoleAttrRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_GameRecord_RoleAttrRecordData must be constructed first, because its
		/// Instance becomes the element serializer.
		/// </summary>
		public ES3UserType_GameRecord_RoleAttrRecordDataArray() : base(typeof(GameRecord.RoleAttrRecordData[]), ES3UserType_GameRecord_RoleAttrRecordData.Instance)
		{
			Instance = this;
		}
	}
}
