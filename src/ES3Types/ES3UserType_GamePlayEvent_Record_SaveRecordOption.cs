/*
 * Carries a SaveRecordOption through Easy Save 3 as eleven named properties: three keys, a flag
 * that chooses between WorldKey and CustomWorldKey, two enums, a list of ints, three ints and
 * _baseKey. Each property is written with an explicit element serializer and read back by name
 * through a switch, so saved order does not matter. Any field the data lacks keeps its current
 * value. The parameterless ReadObject first builds the object with its default constructor. The
 * array serializer reuses this type's static Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ElementKey", "WorldKey", "UseCustomWorldKey", "CustomWorldKey", "Result", "RecordType", "RandomList", "Value", "RecordCount", "FinalFixedValue", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SaveRecordOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveRecordOption() : base(typeof(GamePlayEvent.Record.SaveRecordOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SaveRecordOption)obj;
			
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			// UseCustomWorldKey and CustomWorldKey are both saved whatever the flag's value, so a
			// load restores both even when the custom key is unused.
			writer.WriteProperty("UseCustomWorldKey", instance.UseCustomWorldKey, ES3Type_bool.Instance);
			writer.WriteProperty("CustomWorldKey", instance.CustomWorldKey, ES3Type_string.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			// The list serializer is looked up at write time from List<int>. Reading at the
			// RandomList case resolves it from the same type argument.
			writer.WriteProperty("RandomList", instance.RandomList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("RecordCount", instance.RecordCount, ES3Type_int.Instance);
			writer.WriteProperty("FinalFixedValue", instance.FinalFixedValue, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SaveRecordOption)obj;
			// Properties come in the order they were saved. A recognised name overwrites its
			// field, and each unknown name is skipped so that the remaining properties still line
			// up.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "UseCustomWorldKey":
						instance.UseCustomWorldKey = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "CustomWorldKey":
						instance.CustomWorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Result":
						instance.Result = reader.Read<GamePlayEvent.Record.SaveRecordOption.EResult>(ES3Type_enum.Instance);
						break;
					case "RecordType":
						// RecordType uses ERecordType declared in GamePlayEvent.Record, not the
						// nested EResult that Result uses, yet both go through the shared enum
						// serializer.
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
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
			// The default constructor runs before any saved value is applied, so fields missing
			// from the data keep the defaults that constructor sets.
			var instance = new GamePlayEvent.Record.SaveRecordOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SaveRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveRecordOptionArray() : base(typeof(GamePlayEvent.Record.SaveRecordOption[]), ES3UserType_GamePlayEvent_Record_SaveRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
