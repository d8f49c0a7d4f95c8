/*
 * Converts a VisualRoomConfig, a plain object rather than a component, to and from ES3 data. The
 * data holds camera size and position, four string keys, two flags, three nested localization and
 * trigger objects, five string lists and a list of battle scene overrides. WriteObject writes
 * seventeen named values. Nested objects go through the static Instance of their own user types,
 * and lists get their serializer by looking up the list type in ES3TypeMgr at write time. On load,
 * ReadObject<T>(reader) constructs a fresh VisualRoomConfig and fills it through the two-argument
 * ReadObject, which matches stored keys by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"CameraSize", "CameraPos", "PersonDialogKey", "IsNotSetCamTarget", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_VisualRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_VisualRoomConfig() : base(typeof(global::VisualRoomConfig))
		{
			Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::VisualRoomConfig)obj;
			
			writer.WriteProperty("CameraSize", instance.CameraSize, ES3Type_float.Instance);
			writer.WriteProperty("CameraPos", instance.CameraPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("PersonDialogKey", instance.PersonDialogKey, ES3Type_string.Instance);
			writer.WriteProperty("IsNotSetCamTarget", instance.IsNotSetCamTarget, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			// Localization_RoomName, Auido and Battlefield are serialized with other user types'
			// static Instance values. Those types must have been constructed before this runs, or
			// a null serializer is passed.
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// Each of the five key lists looks up the List<string> serializer through ES3TypeMgr
			// at write time rather than using a static Instance.
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::BattleSceneTrigger>)));
		}

		// Fills an existing VisualRoomConfig, matching keys by name in stored order. Keys not
		// present in the data keep the object's current values, and unknown keys are skipped so
		// the reader moves past them.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::VisualRoomConfig)obj;
			foreach (var item in reader.Properties)
			{
				switch(item)
				{
					
					case "CameraSize":
						instance.CameraSize = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CameraPos":
						instance.CameraPos = reader.Read<UnityEngine.Vector3>(ES3Type_Vector3.Instance);
						break;
					case "PersonDialogKey":
						instance.PersonDialogKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "IsNotSetCamTarget":
						instance.IsNotSetCamTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
						// Lists are read with no explicit ES3 type, leaving the reader to resolve
						// the serializer from the generic List type. The list that is read
						// replaces the field's previous list rather than being merged into it.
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

		// Creates the object with its parameterless constructor, so fields absent from the data
		// keep whatever that constructor sets. It then delegates to the overload above to apply
		// the stored keys.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new global::VisualRoomConfig();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	/// <summary>
	/// Handles VisualRoomConfig[] with ES3UserType_VisualRoomConfig.Instance as the element
	/// serializer, read once when this constructor runs.
	/// </summary>
	public class ES3UserType_VisualRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_VisualRoomConfigArray() : base(typeof(global::VisualRoomConfig[]), ES3UserType_VisualRoomConfig.Instance)
		{
			Instance = this;
		}
	}
}
