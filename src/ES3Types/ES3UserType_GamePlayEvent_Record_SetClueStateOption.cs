/*
 * Round-trips a SetClueStateOption through Easy Save 3 as a clue key, a SetMultiple flag, a list
 * of nested ClueRecordData entries and _baseKey. Writing emits the four values by name. Reading
 * walks the stored names, assigns the matching field and skips any other name. A parameterless
 * overload builds a fresh object before filling it, and the array serializer reuses the static
 * Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"ClueKey", "SetMultiple", "data", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SetClueStateOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SetClueStateOption() : base(typeof(GamePlayEvent.Record.SetClueStateOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SetClueStateOption)obj;
			
			writer.WriteProperty("ClueKey", instance.ClueKey, ES3Type_string.Instance);
			writer.WriteProperty("SetMultiple", instance.SetMultiple, ES3Type_bool.Instance);
			// The list serializer is obtained per write from the element type ClueRecordData,
			// which is nested in SetClueStateOption.
			writer.WriteProperty("data", instance.data, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.Record.SetClueStateOption.ClueRecordData>)));
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SetClueStateOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ClueKey":
						instance.ClueKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "SetMultiple":
						// SetMultiple and data are restored independently, so a save that holds
						// only one of them sets just that field.
						instance.SetMultiple = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "data":
						instance.data = reader.Read<System.Collections.Generic.List<GamePlayEvent.Record.SetClueStateOption.ClueRecordData>>();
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
			// Properties absent from the data stay at whatever this parameterless constructor
			// assigns.
			var instance = new GamePlayEvent.Record.SetClueStateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SetClueStateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SetClueStateOptionArray() : base(typeof(GamePlayEvent.Record.SetClueStateOption[]), ES3UserType_GamePlayEvent_Record_SetClueStateOption.Instance)
		{
			Instance = this;
		}
	}
}
