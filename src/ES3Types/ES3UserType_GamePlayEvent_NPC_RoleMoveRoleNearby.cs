/*
 * Persists GamePlayEvent.NPC.RoleMoveRoleNearby through Easy Save 3 as eight named properties.
 * These are two TargetData roles, the MoveType enum, the Offest vector, the IsLookTarget,
 * IsUnActive and IsUnBlock flags, and _baseKey. WriteObject writes them with fixed serializers,
 * and ReadObject assigns them back by name, skipping unknown entries. The one-argument ReadObject
 * creates a new object to fill.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Target_SelfRole", "Target_TarRole", "MoveType", "Offest", "IsLookTarget", "IsUnActive", "IsUnBlock", "_baseKey")]
	public class ES3UserType_GamePlayEvent_NPC_RoleMoveRoleNearby : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveRoleNearby() : base(typeof(GamePlayEvent.NPC.RoleMoveRoleNearby))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveRoleNearby)obj;
			
			writer.WriteProperty("Target_SelfRole", instance.Target_SelfRole, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Target_TarRole", instance.Target_TarRole, ES3UserType_GamePlayEvent_TargetData.Instance);
			// MoveType goes through the generic enum serializer.
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			// Offest is stored through the built-in Vector3 serializer and read back as a
			// UnityEngine.Vector3.
			writer.WriteProperty("Offest", instance.Offest, ES3Type_Vector3.Instance);
			writer.WriteProperty("IsLookTarget", instance.IsLookTarget, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnActive", instance.IsUnActive, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveRoleNearby)obj;
			// Any of the eight names may be absent. For example, a stream holding only
			// Target_SelfRole and MoveType leaves the other six fields at their constructor
			// values.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Target_SelfRole":
						instance.Target_SelfRole = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Target_TarRole":
						instance.Target_TarRole = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "MoveType":
						// On reading, the type argument ERoleMoveType tells the shared enum
						// serializer which enum to produce.
						instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
						break;
					case "Offest":
						instance.Offest = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "IsLookTarget":
						instance.IsLookTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnActive":
						instance.IsUnActive = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
			var instance = new GamePlayEvent.NPC.RoleMoveRoleNearby();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
