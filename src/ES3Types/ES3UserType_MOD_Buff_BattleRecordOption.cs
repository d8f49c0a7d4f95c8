/*
 * Saves and loads MOD.Buff_BattleRecordOption through ES3 as IsAddRecord (bool), Key (string),
 * Count (int), Value (float) and SourceKey (string). WriteObject emits each field under its name.
 * The filling ReadObject maps names back to fields, and the creating ReadObject wraps it around a
 * new instance. An array type reuses the element serializer.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"IsAddRecord", "Key", "Count", "Value", "SourceKey"})]
	public class ES3UserType_MOD_Buff_BattleRecordOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleRecordOption() : base(typeof(MOD.Buff_BattleRecordOption))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Buff_BattleRecordOption)obj;
			
			writer.WriteProperty("IsAddRecord", instance.IsAddRecord, ES3Type_bool.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			// Value is stored as a float and read back as System.Single; changing only one side
			// would misread saved data.
			writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Buff_BattleRecordOption)obj;
			// Only names present in the data are visited: data holding just Key and Count = 2 sets
			// those two and leaves IsAddRecord, Value and SourceKey as constructed.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsAddRecord":
						instance.IsAddRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Count":
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Value":
						instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip advances past the value of any name not listed, so extra properties do
					// not stop the read.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Buff_BattleRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

    public class ES3UserType_MOD_Buff_BattleRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Buff_BattleRecordOptionArray() : base(typeof(MOD.Buff_BattleRecordOption[]), ES3UserType_MOD_Buff_BattleRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
