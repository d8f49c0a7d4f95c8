/*
 * Converts GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord to and from Easy Save 3
 * data as RoomKey, AddRecord, RemoveRecord and _baseKey. Each value uses a built-in string or bool
 * serializer. The filling ReadObject drives loading from the names in the data, and the creating
 * ReadObject allocates a new object before calling it.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] { "RoomKey", "AddRecord", "RemoveRecord", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleRoomEnterRecord : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleRoomEnterRecord() : base(typeof(GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord))
		{
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord)obj;
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// AddRecord and RemoveRecord are written as two separate bools exactly as set, with no
			// check between them.
			writer.WriteProperty("AddRecord", instance.AddRecord, ES3Type_bool.Instance);
			writer.WriteProperty("RemoveRecord", instance.RemoveRecord, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "AddRecord":
						instance.AddRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "RemoveRecord":
						instance.RemoveRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// For example, data holding RoomKey and an unknown Extra property assigns
					// RoomKey and skips Extra, leaving the other fields untouched.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleRoomEnterRecordArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is read from the static Instance at construction, so that type
		/// must be constructed first.
		/// </summary>
		public ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleRoomEnterRecordArray() : base(typeof(global::GamePlayEvent.ModuleGamePlay.ChangeRuleModuleRoomEnterRecord[]), ES3UserType_GamePlayEvent_ModuleGamePlay_ChangeRuleModuleRoomEnterRecord.Instance)
		{
			Instance = this;
		}
	}
}
