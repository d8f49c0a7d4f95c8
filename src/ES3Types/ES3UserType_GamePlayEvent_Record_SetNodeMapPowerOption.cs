/*
 * Serializes a SetNodeMapPowerOption with Easy Save 3 as a target, an int consume amount, a repeat
 * flag and _baseKey. The target goes through the TargetData user serializer's static Instance, so
 * that serializer has to exist before this one writes or reads a target. The other fields use the
 * built-in int, bool and string serializers. Reading assigns by name and skips unknown entries.
 */
using System;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"Target_Node", "Consume", "IsRepeatConsume", "_baseKey"})]
	public class ES3UserType_GamePlayEvent_Record_SetNodeMapPowerOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SetNodeMapPowerOption() : base(typeof(GamePlayEvent.Record.SetNodeMapPowerOption))
		{ 
			Instance = this; 
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Record.SetNodeMapPowerOption)obj;
			
			// The TargetData serializer is passed explicitly, so whatever that serializer's static
			// Instance holds at call time is the one used.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Consume", instance.Consume, ES3Type_int.Instance);
			writer.WriteProperty("IsRepeatConsume", instance.IsRepeatConsume, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Record.SetNodeMapPowerOption)obj;
			foreach(var propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_Node":
						// Reading uses the same TargetData serializer as WriteObject, which keeps
						// the two directions in matching formats.
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Consume":
						// Consume is stored as a plain int. No range is checked here, so zero or
						// negative values load as saved.
						instance.Consume = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "IsRepeatConsume":
						instance.IsRepeatConsume = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.Record.SetNodeMapPowerOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Record_SetNodeMapPowerOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_Record_SetNodeMapPowerOptionArray() : base(typeof(GamePlayEvent.Record.SetNodeMapPowerOption[]), ES3UserType_GamePlayEvent_Record_SetNodeMapPowerOption.Instance)
		{
			Instance = this;
		}
	}
}
