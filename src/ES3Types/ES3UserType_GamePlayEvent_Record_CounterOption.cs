/*
 * Converts a record's counter option to and from Easy Save data as four named properties: key,
 * count, record type and base key. WriteObject emits them in the order listed in the ES3Properties
 * attribute. Reading runs through the name switch, so missing names leave defaults and unknown
 * names are skipped. The counter option handler must exist before its array handler is
 * constructed, because the array handler takes its Instance.
 */
using System;
using UnityEngine;
using ES3Types;
namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"Key", "Count", "RecordType", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_CounterOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_CounterOption() : base(typeof(GamePlayEvent.Record.CounterOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.CounterOption)obj;
			
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
			// Enums share the generic enum handler. On reading, the type argument tells it which
			// enum to rebuild.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.CounterOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Count":
						// Count is stored as a 32-bit int, so it is read back into an Int32.
						instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Example: data with Key, Count and an unknown Extra sets Key and Count, skips
					// Extra, and leaves RecordType and _baseKey at their defaults.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Needs a parameterless constructor on the option type.
			var instance = new GamePlayEvent.Record.CounterOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_CounterOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_CounterOptionArray() : base(typeof(GamePlayEvent.Record.CounterOption[]), ES3UserType_GamePlayEvent_Record_CounterOption.Instance)
		{
			Instance = this;
		}
	}
}
