/*
 * Saves and loads GamePlayEvent.NPC.TeleportRolePosOption with Easy Save 3, and provides an array
 * serializer over it. The role and node targets both use the TargetData serializer,
 * IsUseInteractivePos is a bool, WorldPos a Vector3 and _baseKey a string. WorldPos and
 * IsUseInteractivePos are both written whatever the flag's value, and reading restores each by
 * name in any order.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "Target_Node", "IsUseInteractivePos", "WorldPos", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_TeleportRolePosOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_TeleportRolePosOption() : base(typeof(GamePlayEvent.NPC.TeleportRolePosOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.TeleportRolePosOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("IsUseInteractivePos", instance.IsUseInteractivePos, ES3Type_bool.Instance);
			// WorldPos is encoded through the Vector3 serializer and read back as
			// UnityEngine.Vector3.
			writer.WriteProperty("WorldPos", instance.WorldPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.TeleportRolePosOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target_Node":
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "IsUseInteractivePos":
						instance.IsUseInteractivePos = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "WorldPos":
						instance.WorldPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown property names are skipped rather than failing the load.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the option and fills it in place. The generic argument does not change which
		// type is created.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.TeleportRolePosOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_TeleportRolePosOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_GamePlayEvent_NPC_TeleportRolePosOption to be constructed first so its
		/// Instance is set.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_TeleportRolePosOptionArray() : base(typeof(GamePlayEvent.NPC.TeleportRolePosOption[]), ES3UserType_GamePlayEvent_NPC_TeleportRolePosOption.Instance)
		{
			Instance = this;
		}
	}
}
