/*
 * Saves and loads GamePlayEvent.NPC.RoleSetRoleNearbyPos with Easy Save 3, and supplies an array
 * serializer over it. Two TargetData fields go through the shared TargetData serializer, Offest as
 * a Vector3, Dir through the enum serializer and _baseKey as a string. Reading is driven by name,
 * so the order of stored properties does not matter and fields missing from the data stay at their
 * defaults.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's managed code stripping from removing this class.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_SelfRole", "Target_TarRole", "Offest", "Dir", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_RoleSetRoleNearbyPos : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleSetRoleNearbyPos() : base(typeof(GamePlayEvent.NPC.RoleSetRoleNearbyPos))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleSetRoleNearbyPos)obj;
			
			writer.WriteProperty("Target_SelfRole", instance.Target_SelfRole, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Target_TarRole", instance.Target_TarRole, ES3UserType_GamePlayEvent_TargetData.Instance);
			// Offest is written under that exact key, and the read case below must use the same
			// spelling or the value is skipped on load.
			writer.WriteProperty("Offest", instance.Offest, ES3Type_Vector3.Instance);
			writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleSetRoleNearbyPos)obj;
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
					case "Offest":
						instance.Offest = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "Dir":
						// The enum serializer is untyped; ERoleDir as the generic argument fixes
						// which enum the stored value becomes.
						instance.Dir = reader.Read<ERoleDir>(ES3Type_enum.Instance);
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
			var instance = new GamePlayEvent.NPC.RoleSetRoleNearbyPos();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleSetRoleNearbyPosArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's static Instance, which is still null if the element type
		/// has not been constructed yet.
		/// </summary>
		public ES3UserType_GamePlayEvent_NPC_RoleSetRoleNearbyPosArray() : base(typeof(GamePlayEvent.NPC.RoleSetRoleNearbyPos[]), ES3UserType_GamePlayEvent_NPC_RoleSetRoleNearbyPos.Instance)
		{
			Instance = this;
		}
	}
}
