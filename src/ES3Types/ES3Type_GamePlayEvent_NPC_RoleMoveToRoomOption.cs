/*
 * Saves and loads GamePlayEvent.NPC.RoleMoveToRoomOption with Easy Save 3, and provides a matching
 * array serializer. WriteObject emits eight named properties. It uses nested ES3 types for the
 * target data, the string list and the BaseOption list, and the shared enum and bool types for the
 * rest. ReadObject matches each stored name to a field, so property order in the data is free and
 * unrecognised names are skipped. The array type reuses the element serializer's static Instance,
 * which must already be set when it is constructed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] { "Target_Role", "MoveRooms", "MoveType", "IsRandomMoveRoom", "IsUnBlock", "ConfigOpts", "IsReachClose", "_baseKey", "Opts" })]
	public class ES3UserType_GamePlayEvent_NPC_RoleMoveToRoomOption : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveToRoomOption() : base(typeof(GamePlayEvent.NPC.RoleMoveToRoomOption))
		{ 
			Instance = this;
			priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveToRoomOption)obj;
			
			writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
			// The serializer for List<string> is looked up from the type manager on each write
			// rather than held in a static field.
			writer.WriteProperty("MoveRooms", instance.MoveRooms, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// MoveType goes through the shared enum serializer. On read, the concrete enum type
			// comes from the generic argument ERoleMoveType.
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			writer.WriteProperty("IsRandomMoveRoom", instance.IsRandomMoveRoom, ES3Type_bool.Instance);
			writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
			writer.WriteProperty("ConfigOpts", instance.ConfigOpts, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
			writer.WriteProperty("IsReachClose", instance.IsReachClose, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.NPC.RoleMoveToRoomOption)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					 
					case "Target_Role":
						instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "MoveRooms":
						// No serializer is passed here, so the reader resolves one from the
						// generic list type.
						instance.MoveRooms = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "MoveType":
						instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
						break;
					case "IsRandomMoveRoom":
						instance.IsRandomMoveRoom = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsUnBlock":
						instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ConfigOpts":
						instance.ConfigOpts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
						break;
					case "IsReachClose":
						instance.IsReachClose = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Opts is restored only when a property of that name is present in the stored
					// data.
					case "Opts":
						instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
						break;
					// Skipping an unknown property consumes its value, so the next name is read
					// from the right position.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates the option with its parameterless constructor, so any field the data lacks keeps
		// that constructor's default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.NPC.RoleMoveToRoomOption();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_GamePlayEvent_NPC_RoleMoveToRoomOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_GamePlayEvent_NPC_RoleMoveToRoomOptionArray() : base(typeof(GamePlayEvent.NPC.RoleMoveToRoomOption[]), ES3UserType_GamePlayEvent_NPC_RoleMoveToRoomOption.Instance)
		{
			Instance = this;
		}
	}
}
