/*
 * Saves and loads GamePlayEvent.NPC.SetRoleMoveStateOption with Easy Save 3, plus its array
 * serializer. The written properties are the role target, a ReplaceAnim string, a MoveType enum, a
 * float Speed and _baseKey, each paired with the ES3 type that encodes it. Reading loops over
 * stored names, assigns matching fields and skips the rest, so a save lacking a property leaves
 * that field at its constructor default.
 */
using UnityEngine;
using System;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "ReplaceAnim", "MoveType", "Speed", "_baseKey" })]
	public class ES3UserType_GamePlayEvent_NPC_SetRoleMoveStateOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_SetRoleMoveStateOption() : base(typeof(GamePlayEvent.NPC.SetRoleMoveStateOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.SetRoleMoveStateOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// ReplaceAnim and _baseKey share the same string serializer.
			writer.WriteProperty("ReplaceAnim", instance.ReplaceAnim, ES3Type_string.Instance);
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			// Speed is stored as a single-precision float, matching the System.Single read below.
			writer.WriteProperty("Speed", instance.Speed, ES3Type_float.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.SetRoleMoveStateOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "ReplaceAnim":
						instance.ReplaceAnim = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "MoveType":
						// Read as ERoleMoveType, the same enum RoleMoveToRoomOption uses for its
						// MoveType.
						instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
						break;
					case "Speed":
						instance.Speed = reader.Read<System.Single>(ES3Type_float.Instance);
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
			// Creates the object first and delegates to the filling overload, so both read paths
			// share one switch.
			var instance = new GamePlayEvent.NPC.SetRoleMoveStateOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_SetRoleMoveStateOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_SetRoleMoveStateOptionArray() : base(typeof(GamePlayEvent.NPC.SetRoleMoveStateOption[]), ES3UserType_GamePlayEvent_NPC_SetRoleMoveStateOption.Instance)
		{
			Instance = this;
		}
	}
}
