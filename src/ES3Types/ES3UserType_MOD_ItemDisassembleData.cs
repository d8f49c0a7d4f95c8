/*
 * Saves and loads MOD.ItemDisassembleData, the record that MOD.ItemData stores under Disassemble,
 * as two named properties: Items through the NameToIdList serializer and PartsCount as an int.
 * Reading assigns only the names present and skips unknown ones.
 */
using System;
using ES3Types;
using UnityEngine;


namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Items","PartsCount"})]
	public class ES3UserType_MOD_ItemDisassembleData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemDisassembleData() : base(typeof(MOD.ItemDisassembleData))
		{ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.ItemDisassembleData)obj;
			
			// Items
			writer.WriteProperty("Items", instance.Items, ES3UserType_MOD_NameToIdList.Instance);
			
			// PartsCount
			writer.WriteProperty("PartsCount", instance.PartsCount, ES3Type_int.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.ItemDisassembleData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Items is read as a whole MOD.NameToIdList through its own serializer, and
					// the assignment replaces the member rather than merging into it.
					case "Items":
						instance.Items = reader.Read<MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
						break;
					case "PartsCount":
						instance.PartsCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Used when there is no target object. A stored record without PartsCount leaves it at the
		// constructor's value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.ItemDisassembleData();
			ReadObject<T>(reader, instance);
			return instance;
		}

	}


	public class ES3UserType_MOD_ItemDisassembleDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_ItemDisassembleDataArray() : base(typeof(MOD.ItemDisassembleData[]), ES3UserType_MOD_ItemDisassembleData.Instance)
		{
			Instance = this;
		}
	}
}
