/*
 * Saves and loads GamePlayEvent.NPC.SetRoleNpcTypeOption with Easy Save 3, and supplies an array
 * serializer over it. Type is written first, before Target_Role and _baseKey. Reading matches
 * names, so the stored order does not affect the result.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Type", "Target_Role", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_SetRoleNpcTypeOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_SetRoleNpcTypeOption() : base(typeof(GamePlayEvent.NPC.SetRoleNpcTypeOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.SetRoleNpcTypeOption)obj;
			
			// Type goes through the enum serializer and is read back as ENpcType.
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		// Fills the passed object in place. obj must be a SetRoleNpcTypeOption or the cast throws
		// InvalidCastException.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.SetRoleNpcTypeOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Type":
						instance.Type = reader.Read<ENpcType>(ES3Type_enum.Instance);
						break;
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Any other name is skipped, which keeps the reader positioned at the next
					// property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.SetRoleNpcTypeOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_SetRoleNpcTypeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer is taken from its static Instance, so it must be constructed
		/// before this array type.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_SetRoleNpcTypeOptionArray() : base(typeof(GamePlayEvent.NPC.SetRoleNpcTypeOption[]), ES3UserType_GamePlayEvent_NPC_SetRoleNpcTypeOption.Instance)
		{
			Instance = this;
		}
	}
}
