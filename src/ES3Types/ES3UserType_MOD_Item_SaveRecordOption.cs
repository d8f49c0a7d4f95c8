/*
 * Writes and reads MOD.Item_SaveRecordOption through Easy Save 3 as nine named properties: a
 * record key, two target flags, an EResult enum, a list of ints, three ints and a source key.
 * WriteObject emits them in a fixed order. ReadObject matches each stored name in a switch, so
 * order in the data is irrelevant and missing names leave members untouched. The one-argument
 * ReadObject builds a fresh object and fills it through the two-argument overload.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"RecordKey", "SaveToSelf", "SaveToTarget", "Result", "RandomList", "Value", "RecordCount", "FinalFixedValue", "SourceKey"})]
	public class ES3UserType_MOD_Item_SaveRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_SaveRecordOption() : base(typeof(MOD.Item_SaveRecordOption)){Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (MOD.Item_SaveRecordOption)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("SaveToSelf", instance.SaveToSelf, ES3Type_bool.Instance);
			writer.WriteProperty("SaveToTarget", instance.SaveToTarget, ES3Type_bool.Instance);
			// Result goes through the general enum serialiser. The read side supplies the concrete
			// type MOD.Item_SaveRecordOption.EResult as the generic argument.
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("RandomList", instance.RandomList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			// Value, RecordCount and FinalFixedValue share the int serialiser and are told apart
			// only by their property names.
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("RecordCount", instance.RecordCount, ES3Type_int.Instance);
			writer.WriteProperty("FinalFixedValue", instance.FinalFixedValue, ES3Type_int.Instance);
			writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (MOD.Item_SaveRecordOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SaveToSelf":
						instance.SaveToSelf = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "SaveToTarget":
						instance.SaveToTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<MOD.Item_SaveRecordOption.EResult>(ES3Type_enum.Instance);
						break;
					case "RandomList":
						instance.RandomList = reader.Read<System.Collections.Generic.List<System.Int32>>();
						break;
					case "Value":
						instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RecordCount":
						instance.RecordCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "FinalFixedValue":
						instance.FinalFixedValue = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "SourceKey":
						instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// Skip consumes the value of any name not listed above, so one unexpected
						// property does not misalign the rest of the read.
						reader.Skip();
						break;
				}
			}
		}
		
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new MOD.Item_SaveRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MOD_Item_SaveRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_MOD_Item_SaveRecordOptionArray() : base(typeof(MOD.Item_SaveRecordOption[]), ES3UserType_MOD_Item_SaveRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
