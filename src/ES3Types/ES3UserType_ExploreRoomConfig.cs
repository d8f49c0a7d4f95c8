/*
 * Saves and loads ExploreRoomConfig objects for Easy Save as eighteen named properties.
 * WriteObject emits each field with a matching ES3Type. ReadObject<T>(reader, obj) walks the
 * stored property names, assigns the matching fields and skips any name it does not know. The
 * one-argument ReadObject<T> creates a fresh ExploreRoomConfig and passes it to that overload, so
 * fields absent from the data keep their constructor values. The constructor stores itself in the
 * static Instance, which ES3UserType_ExploreRoomConfigArray reads when it is built.
 */
using System.Collections.Generic;
using ES3Internal;
using MOD;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	/// <summary>
	/// The string keys in WriteObject and ReadObject must match exactly. A value written under one
	/// spelling and looked up under another is skipped on load, and the field is left at its
	/// default.
	/// </summary>
	[Preserve]
	[ES3Properties(new string[]
	{
		"CameraSizeType",
		"CameraSize_PC",
		"CameraSize_Phone",
		"BattleConfig",
		"ArtBranchConfig",
		"ModuleKey",
		"RoomKey",
		"Localization_RoomName",
		"Auido",
		"Battlefield",
		"IsActiveTransferMap",
		"NodeKeys",
		"NpcKeys",
		"DoorKeys",
		"WayKeys",
		"PerformaceStatusKeys",
		"DefaultBattleScene",
		"OverrideBattleScenes"
	})]
	public class ES3UserType_ExploreRoomConfig : ES3ObjectType
	{
		public ES3UserType_ExploreRoomConfig() : base(typeof(ExploreRoomConfig))
		{
			// Instance holds the most recently constructed object. The array type reads it in its
			// own constructor, so this constructor must run first.
			ES3UserType_ExploreRoomConfig.Instance = this;
			this.priority = 1;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			ExploreRoomConfig exploreRoomConfig = (ExploreRoomConfig)obj;
			writer.WriteProperty("CameraSizeType", exploreRoomConfig.CameraSizeType, ES3Type_enum.Instance);
			writer.WriteProperty("CameraSize_PC", exploreRoomConfig.CameraSize_PC, ES3Type_float.Instance);
			writer.WriteProperty("CameraSize_Phone", exploreRoomConfig.CameraSize_Phone, ES3Type_float.Instance);
			// Types without a static Instance here are looked up through ES3TypeMgr.GetES3Type by
			// their runtime Type, including the generic List types below.
			writer.WriteProperty("BattleConfig", exploreRoomConfig.BattleConfig, ES3Internal.ES3TypeMgr.GetES3Type(typeof(BattleRoomConfigData)));
			writer.WriteProperty("ArtBranchConfig", exploreRoomConfig.ArtBranchConfig, ES3TypeMgr.GetES3Type(typeof(List<RoomArtBranchData>)));
			writer.WriteProperty("ModuleKey", exploreRoomConfig.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", exploreRoomConfig.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("Localization_RoomName", exploreRoomConfig.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			// The key and the field both keep the spelling Auido. Changing the string alone would
			// leave values already saved under it unread.
			writer.WriteProperty("Auido", exploreRoomConfig.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", exploreRoomConfig.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", exploreRoomConfig.IsActiveTransferMap, ES3Type_bool.Instance);
			writer.WriteProperty("NodeKeys", exploreRoomConfig.NodeKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("NpcKeys", exploreRoomConfig.NpcKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("DoorKeys", exploreRoomConfig.DoorKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("WayKeys", exploreRoomConfig.WayKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("PerformaceStatusKeys", exploreRoomConfig.PerformaceStatusKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
			writer.WriteProperty("DefaultBattleScene", exploreRoomConfig.DefaultBattleScene, ES3Type_string.Instance);
			writer.WriteProperty("OverrideBattleScenes", exploreRoomConfig.OverrideBattleScenes, ES3TypeMgr.GetES3Type(typeof(List<BattleSceneTrigger>)));
		}

		// Fills an existing ExploreRoomConfig in place; only fields whose names appear in the data
		// are assigned.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			ExploreRoomConfig exploreRoomConfig = (ExploreRoomConfig)obj;
			// Each pass takes one property name, and its value must be read or skipped before the
			// next name is taken.
			foreach (string text in reader.Properties)
			{
				// Every matched case continues the loop, so control reaches Skip only for names
				// with no case. This includes a null name, which a string switch matches to no
				// case.
				switch (text)
				{
				case "CameraSizeType":
					exploreRoomConfig.CameraSizeType = reader.Read<ECameraRoomType>(ES3Type_enum.Instance);
					continue;
				case "CameraSize_PC":
					exploreRoomConfig.CameraSize_PC = reader.Read<float>(ES3Type_float.Instance);
					continue;
				case "CameraSize_Phone":
					exploreRoomConfig.CameraSize_Phone = reader.Read<float>(ES3Type_float.Instance);
					continue;
				case "BattleConfig":
					exploreRoomConfig.BattleConfig = reader.Read<BattleRoomConfigData>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(BattleRoomConfigData)));
					continue;
				case "ArtBranchConfig":
					// List reads pass no ES3Type, so the reader resolves it from the generic
					// argument. On write the same lists get their types from ES3TypeMgr.
					exploreRoomConfig.ArtBranchConfig = reader.Read<List<RoomArtBranchData>>();
					continue;
				case "ModuleKey":
					exploreRoomConfig.ModuleKey = reader.Read<string>(ES3Type_string.Instance);
					continue;
				case "RoomKey":
					exploreRoomConfig.RoomKey = reader.Read<string>(ES3Type_string.Instance);
					continue;
				case "Localization_RoomName":
					exploreRoomConfig.Localization_RoomName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
					continue;
				case "Auido":
					exploreRoomConfig.Auido = reader.Read<AudioTrigger>(ES3UserType_AudioTrigger.Instance);
					continue;
				case "Battlefield":
					exploreRoomConfig.Battlefield = reader.Read<BattlefieldTrigger>(ES3UserType_BattlefieldTrigger.Instance);
					continue;
				case "IsActiveTransferMap":
					exploreRoomConfig.IsActiveTransferMap = reader.Read<bool>(ES3Type_bool.Instance);
					continue;
				case "NodeKeys":
					exploreRoomConfig.NodeKeys = reader.Read<List<string>>();
					continue;
				case "NpcKeys":
					exploreRoomConfig.NpcKeys = reader.Read<List<string>>();
					continue;
				case "DoorKeys":
					exploreRoomConfig.DoorKeys = reader.Read<List<string>>();
					continue;
				case "WayKeys":
					exploreRoomConfig.WayKeys = reader.Read<List<string>>();
					continue;
				case "PerformaceStatusKeys":
					exploreRoomConfig.PerformaceStatusKeys = reader.Read<List<string>>();
					continue;
				case "DefaultBattleScene":
					exploreRoomConfig.DefaultBattleScene = reader.Read<string>(ES3Type_string.Instance);
					continue;
				case "OverrideBattleScenes":
					exploreRoomConfig.OverrideBattleScenes = reader.Read<List<BattleSceneTrigger>>();
					continue;
				}
				// Passing over the unmatched value lets loading go on with the next property
				// instead of misreading the stream.
				reader.Skip();
			}
		}

		// Starts from a new ExploreRoomConfig. For example, data holding only RoomKey yields an
		// object with RoomKey set and every other field at its constructor default.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			ExploreRoomConfig exploreRoomConfig = new ExploreRoomConfig();
			this.ReadObject<T>(reader, exploreRoomConfig);
			return exploreRoomConfig;
		}

		// Stays null until the constructor above has run once.
		public static ES3Type Instance;
	}
}
