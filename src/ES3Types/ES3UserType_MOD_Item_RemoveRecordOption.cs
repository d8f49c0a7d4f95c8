/*
 * Saves and restores MOD.Item_RemoveRecordOption through Easy Save 3 as two string properties,
 * RecordKey and SourceKey. They are read back by name, so their stored order does not matter.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RecordKey", "SourceKey"})]
	public class ES3UserType_MOD_Item_RemoveRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_RemoveRecordOption() : base(typeof(MOD.Item_RemoveRecordOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_RemoveRecordOption)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_RemoveRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Both members use the same string serialiser, and only the property name
					// tells them apart. Swapping the keys in WriteObject would swap the values on
					// load.
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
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
			var instance = new MOD.Item_RemoveRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_RemoveRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serialiser's Instance to the base.
		/// ES3UserType_MOD_Item_RemoveRecordOption must already be constructed, or the base
		/// receives null.
		/// </summary>
		public ES3UserType_MOD_Item_RemoveRecordOptionArray() : base(typeof(MOD.Item_RemoveRecordOption[]), ES3UserType_MOD_Item_RemoveRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
