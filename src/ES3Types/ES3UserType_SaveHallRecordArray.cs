/*
 * Saves and loads SaveHallRecord objects through ES3, and adds an array type for arrays of them. A
 * record stores two string keys, two enums, a List of Int32, three Int32 counters and _baseKey.
 * The enums go through the generic enum serializer. The list serializer comes from ES3's type
 * manager. Reading matches the stored names in any order, skips unknown ones and leaves absent
 * fields at their constructed values. The array type reuses the element serializer.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ElementKey", "WorldKey", "Result", "RecordType", "RandomList", "Value", "RecordCount", "FinalFixedValue", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Hall_SaveHallRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Hall_SaveHallRecord() : base(typeof(GamePlayEvent.Hall.SaveHallRecord))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Hall.SaveHallRecord)obj;
			
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			// Result and RecordType are both written with the shared enum serializer. On read,
			// their concrete enum types come from the generic argument.
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// The List<int> serializer is looked up from ES3TypeMgr on every write rather than
			// held in a static field.
			writer.WriteProperty("RandomList", instance.RandomList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("RecordCount", instance.RecordCount, ES3Type_int.Instance);
			writer.WriteProperty("FinalFixedValue", instance.FinalFixedValue, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Hall.SaveHallRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Result":
						// Result is read as the nested enum SaveHallRecord.EResult. RecordType
						// below is read as Record.ERecordType.
						instance.Result = reader.Read<GamePlayEvent.Hall.SaveHallRecord.EResult>(ES3Type_enum.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "RandomList":
						// The reader resolves the List<int> serializer from the generic argument,
						// because none is passed here.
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
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						// For example, stored data holding Value, Legacy and ElementKey sets Value
						// and ElementKey and skips Legacy. WorldKey, Result, RecordType,
						// RandomList, RecordCount, FinalFixedValue and _baseKey then keep their
						// constructed values.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The parameterless constructor supplies every field's starting value before the
			// stored properties are applied.
			var instance = new GamePlayEvent.Hall.SaveHallRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_Hall_SaveHallRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read when this array type is built, so the element
		/// serializer must be constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_Hall_SaveHallRecordArray() : base(typeof(GamePlayEvent.Hall.SaveHallRecord[]), ES3UserType_GamePlayEvent_Hall_SaveHallRecord.Instance)
		{
			Instance = this;
		}
	}
}
