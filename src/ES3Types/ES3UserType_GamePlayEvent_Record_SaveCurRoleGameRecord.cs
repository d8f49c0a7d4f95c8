/*
 * Converts a SaveCurRoleGameRecord event to and from Easy Save 3 data as seven named properties:
 * strings, an enum, ints and a list of ints. WriteObject writes them in a fixed order. ReadObject
 * matches names in whatever order the data presents them, so write order and read order do not
 * have to agree. The parameterless ReadObject creates the object with its default constructor and
 * hands it to the filling overload. The array serializer depends on this type's static Instance
 * being set first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"RecordKey", "Result", "RandomList", "Value", "RecordCount", "FinalFixedValue", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SaveCurRoleGameRecord : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveCurRoleGameRecord() : base(typeof(GamePlayEvent.Record.SaveCurRoleGameRecord))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SaveCurRoleGameRecord)obj;
			
			writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
			writer.WriteProperty("Result", instance.Result, ES3Type_enum.Instance);
			// No fixed serializer for List<int> is referenced here, so ES3TypeMgr looks one up
			// from the runtime type on each write.
			writer.WriteProperty("RandomList", instance.RandomList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
			writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
			writer.WriteProperty("RecordCount", instance.RecordCount, ES3Type_int.Instance);
			writer.WriteProperty("FinalFixedValue", instance.FinalFixedValue, ES3Type_int.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SaveCurRoleGameRecord)obj;
			// A property missing from the data leaves the field untouched, which for a freshly
			// built object means its constructor default. If a name appears twice, the later value
			// wins because each occurrence assigns again.
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RecordKey":
						instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Result":
						// Result is the enum nested in SaveCurRoleGameRecord. All enums share
						// ES3Type_enum, and the target enum type comes from the generic argument.
						instance.Result = reader.Read<GamePlayEvent.Record.SaveCurRoleGameRecord.EResult>(ES3Type_enum.Instance);
						break;
					case "RandomList":
						// No serializer is passed, so the reader resolves one from the List<int>
						// type argument, matching the lookup used when writing.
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
			var instance = new GamePlayEvent.Record.SaveCurRoleGameRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SaveCurRoleGameRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SaveCurRoleGameRecordArray() : base(typeof(GamePlayEvent.Record.SaveCurRoleGameRecord[]), ES3UserType_GamePlayEvent_Record_SaveCurRoleGameRecord.Instance)
		{
			Instance = this;
		}
	}
}
