/*
 * Serializes BattleRoomConfig through ES3 as seventeen keyed properties. The first four keys hold
 * a bool, a float, a Vector2 and an enum. The remaining thirteen use the same names and
 * serializers as ES3UserType_BaseRoomConfig. WriteObject emits them in the attribute's order, and
 * ReadObject<T>(reader, obj) assigns recognised keys as they appear in the data and skips the
 * rest. ReadObject<T>(reader) constructs a fresh BattleRoomConfig before filling it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"IsNoise", "CameraSize", "CameraOffset", "SceneType", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_BattleRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance;

		// Each construction replaces Instance, so the serializer built last is the shared one.
		public ES3UserType_BattleRoomConfig() : base(typeof(BattleRoomConfig)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BattleRoomConfig)obj;
			
			writer.WriteProperty("IsNoise", instance.IsNoise, ES3Type_bool.Instance);
			
			writer.WriteProperty("CameraSize", instance.CameraSize, ES3Type_float.Instance);
			
			writer.WriteProperty("CameraOffset", instance.CameraOffset, ES3Type_Vector2.Instance);
			
			// SceneType goes through the generic enum serializer and is read back as
			// MOD.EBattleSceneType, so a change to the field's enum type must be mirrored in the
			// read call.
			writer.WriteProperty("SceneType", instance.SceneType, ES3Type_enum.Instance);
			
			// From here on, keys and serializers match ES3UserType_BaseRoomConfig one for one.
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			
			// Battlefield is a nested object written by ES3UserType_BattlefieldTrigger. It is
			// separate from the DefaultBattleScene and OverrideBattleScenes keys further down,
			// which are written directly on this config.
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3TypeMgr.GetES3Type(typeof(List<BattleSceneTrigger>)));
			}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (BattleRoomConfig)obj;
			// Data holding only RoomKey and CameraSize sets those two fields, and every other
			// field, SceneType included, keeps the value the object already had.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "IsNoise":
						instance.IsNoise = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					
					case "CameraSize":
						instance.CameraSize = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					
					case "CameraOffset":
						instance.CameraOffset = reader.Read<UnityEngine.Vector2>(ES3Type_Vector2.Instance);
						break;
					
					case "SceneType":
						instance.SceneType = reader.Read<MOD.EBattleSceneType>(ES3Type_enum.Instance);
						break;
					
					case "ModuleKey":
						instance.ModuleKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					
					case "Localization_RoomName":
						instance.Localization_RoomName = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
						break;
					
					case "Auido":
						instance.Auido = reader.Read<AudioTrigger>(ES3UserType_AudioTrigger.Instance);
						break;
					
					case "Battlefield":
						instance.Battlefield = reader.Read<BattlefieldTrigger>(ES3UserType_BattlefieldTrigger.Instance);
						break;
					
					case "IsActiveTransferMap":
						instance.IsActiveTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					
					case "NodeKeys":
						// List reads pass no serializer, so the reader picks one from the
						// requested list type.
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
						instance.OverrideBattleScenes = reader.Read<System.Collections.Generic.List<BattleSceneTrigger>>();
						break;
					// Skip consumes the value of an unknown key so that the following property
					// name is read from the right place.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Any key absent from the data leaves the field at BattleRoomConfig's constructor
			// default.
			var instance = new BattleRoomConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
