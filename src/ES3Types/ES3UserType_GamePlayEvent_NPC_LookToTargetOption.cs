/*
 * Serializes GamePlayEvent.NPC.LookToTargetOption for Easy Save 3 as four named properties: two
 * TargetData values (Role, Target), the LookingEachOther flag and _baseKey. Writing goes through
 * WriteObject. Loading either fills an existing object or, through the one-argument ReadObject, a
 * new one created with the parameterless constructor. The array wrapper borrows this type's static
 * Instance as its element serializer.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Role", "Target", "LookingEachOther", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_LookToTargetOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_LookToTargetOption() : base(typeof(GamePlayEvent.NPC.LookToTargetOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.LookToTargetOption)obj;
			
			// Role and Target share one TargetData serializer, but each is written as its own
			// property, so either can be read back without the other.
			writer.WriteProperty("Role", instance.Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("LookingEachOther", instance.LookingEachOther, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.LookToTargetOption)obj;
			// The loop follows the order of properties in the stream, not the write order, so the
			// switch assigns each field by name wherever it sits. A property missing from the
			// stream leaves its field at the constructed value.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Role":
						instance.Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target":
						instance.Target = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "LookingEachOther":
						instance.LookingEachOther = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.NPC.LookToTargetOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_LookToTargetOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_LookToTargetOptionArray() : base(typeof(GamePlayEvent.NPC.LookToTargetOption[]), ES3UserType_GamePlayEvent_NPC_LookToTargetOption.Instance)
		{
			Instance = this;
		}
	}
}
