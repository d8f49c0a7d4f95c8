/*
 * Tells Easy Save 3 how to save and load TextRoomConfig. It covers fourteen named properties:
 * three nested trigger objects, a localized room name, several strings and a boolean, five lists
 * of key strings, and a list of BattleSceneTrigger overrides. Nested objects are delegated to
 * other serializers' shared Instance fields, and lists to serializers looked up by their List<T>
 * type. Reading matches stored names independently and skips unknown ones. The array type reuses
 * this serializer for each element.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using ES3Types;
using Sirenix.OdinInspector;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace ES3Types
{
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[] {"ResTrigger", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_TextRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_TextRoomConfig() : base(typeof(global::TextRoomConfig)){ Instance = this; priority = 1; }

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::TextRoomConfig)obj;

			// Each nested trigger goes through its own serializer's shared Instance: ResTrigger
			// through the MOD RuleModuleTrigger one, Auido through AudioTrigger and Battlefield
			// through BattlefieldTrigger. Each of those Instance fields must be set before the
			// first save or load of a room.
			writer.WriteProperty("ResTrigger", instance.ResTrigger, ES3UserType_MOD_RuleModuleTrigger.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// The room name is saved as LocalizationKeyData, not as display text.
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// The five key lists share the same List<string> lookup but are separate properties,
			// so a key stored under NodeKeys is only ever read back into NodeKeys.
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// DefaultBattleScene is a single string; OverrideBattleScenes is a separate list of
			// BattleSceneTrigger written through the ES3TypeMgr lookup.
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<BattleSceneTrigger>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::TextRoomConfig)obj;
			// Stored order doesn't matter because each name is matched on its own; a duplicated
			// name would simply be assigned again, leaving the last value read.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "ResTrigger":
						// The generic argument states the expected type while the Instance
						// supplies the serializer, so both have to refer to the same
						// RuleModuleTrigger type.
						instance.ResTrigger = reader.Read<MOD.RuleModuleTrigger>(ES3UserType_MOD_RuleModuleTrigger.Instance);
						break;
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Localization_RoomName":
						instance.Localization_RoomName = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					case "Auido":
						instance.Auido = reader.Read<global::AudioTrigger>(ES3UserType_AudioTrigger.Instance);
						break;
					case "Battlefield":
						instance.Battlefield = reader.Read<global::BattlefieldTrigger>(ES3UserType_BattlefieldTrigger.Instance);
						break;
					case "IsActiveTransferMap":
						instance.IsActiveTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "NodeKeys":
						// Each list read replaces the field. For example, a save holding NodeKeys
						// with two entries gives a NodeKeys of exactly those two, whatever the
						// object held before.
						instance.NodeKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "NpcKeys":
						instance.NpcKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "DoorKeys":
						instance.DoorKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "WayKeys":
						instance.WayKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "PerformaceStatusKeys":
						instance.PerformaceStatusKeys = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "DefaultBattleScene":
						instance.DefaultBattleScene = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideBattleScenes":
						// Read without an explicit serializer; the reader resolves one for
						// List<BattleSceneTrigger> from the generic argument.
						instance.OverrideBattleScenes = reader.Read<System.Collections.Generic.List<BattleSceneTrigger>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// A new room is built and filled, so properties missing from the save keep the
			// constructor's values.
			var instance = new global::TextRoomConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_TextRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer's Instance is read here at construction, so TextRoomConfig's
		/// serializer must already exist.
		/// </summary>
		public ES3UserType_TextRoomConfigArray() : base(typeof(global::TextRoomConfig[]), ES3UserType_TextRoomConfig.Instance)
		{
			Instance = this;
		}
	}
}
