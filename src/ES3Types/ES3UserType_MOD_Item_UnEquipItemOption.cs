/*
 * Converts MOD.Item_UnEquipItemOption to and from Easy Save 3 properties Id (int) and SourceKey
 * (string), with an array type layered on the element serialiser.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Id", "SourceKey"})]
	public class ES3UserType_MOD_Item_UnEquipItemOption : ES3ObjectType
	{
		public static ES3Type Instance;

		// Each construction overwrites the shared Instance, so code reading it sees the most
		// recently built serialiser.
		public ES3UserType_MOD_Item_UnEquipItemOption() : base(typeof(MOD.Item_UnEquipItemOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_UnEquipItemOption)obj;
			
			writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_UnEquipItemOption)obj;
			// Reader.Properties yields the names stored for this object. If Id is missing from the
			// data, instance.Id stays as it was, which for an object from the one-argument
			// ReadObject is its constructed value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Id":
						instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_UnEquipItemOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_UnEquipItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_UnEquipItemOptionArray() : base(typeof(MOD.Item_UnEquipItemOption[]), ES3UserType_MOD_Item_UnEquipItemOption.Instance)
		{
			Instance = this;
		}
	}
}
