/*
 * Saves and loads BaseRoomConfig objects as thirteen named properties through ES3. The constructor
 * publishes the serializer in the static Instance field, and the array serializer at the bottom
 * copies it. WriteObject emits each field under its key. ReadObject<T>(reader, obj) walks whatever
 * keys the stored data holds and assigns the matching fields. ReadObject<T>(reader) first creates
 * a fresh BaseRoomConfig and then fills it the same way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine.Scripting;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
		[ES3PropertiesAttribute(new string[] {"ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_BaseRoomConfig : ES3ObjectType
	{
		public static ES3Type Instance;

		// Each construction overwrites Instance, so the serializer built last is the one shared.
		public ES3UserType_BaseRoomConfig() : base(typeof(BaseRoomConfig)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (BaseRoomConfig)obj;
			
			// Each key string is the link to stored data and must equal its case label in
			// ReadObject, or a value saved under it falls to the default branch and is skipped on
			// load.
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			
			// Collection serializers are looked up through ES3TypeMgr from the closed list type on
			// every write, not held in a field.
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
			var instance = (BaseRoomConfig)obj;
			// Keys are visited in the order they appear in the stored data, not the order
			// WriteObject used. For example, data holding RoomKey, then an unknown key, then
			// ModuleKey sets RoomKey, skips the unknown value and sets ModuleKey, leaving every
			// other field as the object already had it.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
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
						// List reads pass no serializer, so the reader resolves one from the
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
					// Skip consumes the unrecognised value so that the next name read lines up
					// with the next stored property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Fields whose keys the data lacks keep BaseRoomConfig's own constructor defaults.
			var instance = new BaseRoomConfig();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_BaseRoomConfigArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes ES3UserType_BaseRoomConfig.Instance as it stands at this moment, so the element
		/// serializer has to be constructed first or the array serializer receives null as its
		/// element type.
		/// </summary>
		public ES3UserType_BaseRoomConfigArray() : base(typeof(BaseRoomConfig[]), ES3UserType_BaseRoomConfig.Instance){Instance = this;}
	}
}
