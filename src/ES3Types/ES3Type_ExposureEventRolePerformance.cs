/*
 * Saves and loads GamePlayEvent.NPC.RolePerformaceDataOption objects with Easy Save 3, and adds an
 * array type built on the same element serializer. Writing emits Target_Role, Data and _baseKey by
 * name, each through a nested ES3 type. Reading walks whatever property names the stored data
 * holds and assigns the matching fields. The array type takes the element type's static Instance
 * in its constructor, so the element serializer must be constructed first.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "Data", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_RolePerformaceDataOption : ES3ObjectType
	{
		// Set by the constructor and null until then; the array type below reads it from here.
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RolePerformaceDataOption() : base(typeof(GamePlayEvent.NPC.RolePerformaceDataOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RolePerformaceDataOption)obj;
			
			// Each property is written under a string key, and these keys must match the read
			// cases below or the values are skipped on load.
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Data", instance.Data, ES3UserType_RolePerformanceRecordData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RolePerformaceDataOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Data":
						instance.Data = reader.Read<RolePerformanceRecordData>(ES3UserType_RolePerformanceRecordData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names are skipped so the reader stays aligned on the next property.
					// Fields absent from the data keep the values the object already had.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Builds an empty option with its parameterless constructor and fills it through the
		// overload above.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RolePerformaceDataOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RolePerformaceDataOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RolePerformaceDataOptionArray() : base(typeof(GamePlayEvent.NPC.RolePerformaceDataOption[]), ES3UserType_GamePlayEvent_NPC_RolePerformaceDataOption.Instance)
		{
			Instance = this;
		}
	}
}
