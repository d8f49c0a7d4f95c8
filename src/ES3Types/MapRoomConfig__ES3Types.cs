/*
 * Persists MapRoomConfig with Easy Save 3. It stores background position and scale, a map
 * background trigger, module and room keys, a localized room name, audio and battlefield triggers,
 * a transfer-map flag, five lists of string keys, a default battle scene and a list of battle
 * scene overrides. Nested objects use their own user-type serializers, and lists use serializers
 * looked up from the type manager. Reading fills a new instance by property name, so WriteObject
 * and the read switch must agree on all sixteen names character for character.
 */
using UnityEngine;
using System.Collections.Generic;
using ES3Types;

namespace ES3Types
{
	/// <summary>
	/// The attribute lists the same sixteen members that WriteObject writes, in the same order.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"BgRootLocalPos", "BgRootLocalScale", "MapBgTrigger", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_MapRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance = null;
		public ES3UserType_MapRoomConfig() : base(typeof(global::MapRoomConfig))
		{ 
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::MapRoomConfig)obj;
			
			writer.WriteProperty("BgRootLocalPos", instance.BgRootLocalPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("BgRootLocalScale", instance.BgRootLocalScale, ES3Type_Vector3.Instance);
			// MapBgTrigger comes from the MOD namespace and is written by
			// ES3UserType_MOD_MapBgTrigger, which has to be constructed before this type writes.
			writer.WriteProperty("MapBgTrigger", instance.MapBgTrigger, ES3UserType_MOD_MapBgTrigger.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Localization_RoomName uses the same LocalizationKeyData serializer as
			// MapConfig.MapName, so room and map names share one stored layout.
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			// The property name Auido is stored exactly as written; changing it here without
			// changing the read case would make saved audio triggers be skipped on load.
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// The five key lists each look up the List<string> serializer separately. An empty
			// list is still written, because every WriteProperty call here is unconditional.
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			// PerformaceStatusKeys is matched literally by the read switch, so this string and its
			// case label have to change together.
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			// OverrideBattleScenes holds BattleSceneTrigger entries alongside the
			// DefaultBattleScene string. Both are stored, and this code does not choose between
			// them.
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BattleSceneTrigger>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MapRoomConfig)obj;
			// Properties are handled in the order stored in the data, not the order above, so
			// reordering the writes does not break reading.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "BgRootLocalPos":
						instance.BgRootLocalPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "BgRootLocalScale":
						instance.BgRootLocalScale = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "MapBgTrigger":
						instance.MapBgTrigger = reader.Read<MOD.MapBgTrigger>(ES3UserType_MOD_MapBgTrigger.Instance);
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
						// Each key list read here replaces its field outright rather than
						// appending to it.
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
						instance.OverrideBattleScenes = reader.Read<System.Collections.Generic.List<global::BattleSceneTrigger>>();
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Only properties found in the data overwrite the new MapRoomConfig, so data lacking,
			// say, OverrideBattleScenes leaves that field at its constructor value.
			var instance = new global::MapRoomConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_MapRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes ES3UserType_MapRoomConfig.Instance as the element serializer, which is null until
		/// that type's constructor has run.
		/// </summary>
		public ES3UserType_MapRoomConfigArray() : base(typeof(global::MapRoomConfig[]), ES3UserType_MapRoomConfig.Instance)
		{
			Instance = this;
		}
	}
}
