/*
 * Describes to the ES3 serializer how a TransferMapConfig is stored: twenty-one named properties
 * covering flags, keys, camera placement, nested trigger objects and several lists, plus an array
 * serializer for TransferMapConfig[]. WriteObject emits every property in the same order as the
 * ES3Properties list. ReadObject loops over the names actually present in the stream and
 * dispatches each through the switch, so stored order does not matter and omitted properties leave
 * the object's existing values. Nested user types are delegated to their own serializers' static
 * Instance fields, and list fields to serializers resolved by the type manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsRoot", "ParentKey", "ActionPowerTrigger", "MapLevelData", "CameraSize", "CameraPos", "PersonDialogKey", "IsNotSetCamTarget", "ModuleKey", "RoomKey", "Localization_RoomName", "Auido", "Battlefield", "IsActiveTransferMap", "NodeKeys", "NpcKeys", "DoorKeys", "WayKeys", "PerformaceStatusKeys", "DefaultBattleScene", "OverrideBattleScenes"})]
	public class ES3UserType_TransferMapConfig : ES3ObjectType
	{
        // Filled in by the constructor and read by ES3UserType_TransferMapConfigArray when that
        // serializer is built.
        public static ES3Type Instance = null;

        public ES3UserType_TransferMapConfig() : base(typeof(global::TransferMapConfig))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TransferMapConfig)obj;
			
            #region Attributes
			writer.WriteProperty("IsRoot", instance.IsRoot, ES3Type_bool.Instance);
			writer.WriteProperty("ParentKey", instance.ParentKey, ES3Type_string.Instance);
			writer.WriteProperty("ActionPowerTrigger", instance.ActionPowerTrigger, ES3UserType_MOD_MapActionPowerData.Instance);
			// List fields resolve their serializer through ES3TypeMgr on every write; the read
			// side gets the same list type from the generic argument of reader.Read instead.
			writer.WriteProperty("MapLevelData", instance.MapLevelData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::TransferMapLevelData>)));
			writer.WriteProperty("CameraSize", instance.CameraSize, ES3Type_float.Instance);
			writer.WriteProperty("CameraPos", instance.CameraPos, ES3Type_Vector3.Instance);
			writer.WriteProperty("PersonDialogKey", instance.PersonDialogKey, ES3Type_string.Instance);
			writer.WriteProperty("IsNotSetCamTarget", instance.IsNotSetCamTarget, ES3Type_bool.Instance);
			writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("Localization_RoomName", instance.Localization_RoomName, ES3UserType_LocalizationKeyData.Instance);
			// The key strings identify each value in saved data: writing under "Auido" means the
			// matching case in ReadObject must use the identical spelling, or the audio trigger is
			// skipped on load.
			writer.WriteProperty("Auido", instance.Auido, ES3UserType_AudioTrigger.Instance);
			writer.WriteProperty("Battlefield", instance.Battlefield, ES3UserType_BattlefieldTrigger.Instance);
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// The five key lists share one serializer type, List<string>, looked up separately for
			// each property.
			writer.WriteProperty("NodeKeys", instance.NodeKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::System.String>)));
			writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::System.String>)));
			writer.WriteProperty("DoorKeys", instance.DoorKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::System.String>)));
			writer.WriteProperty("WayKeys", instance.WayKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::System.String>)));
			writer.WriteProperty("PerformaceStatusKeys", instance.PerformaceStatusKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::System.String>)));
			writer.WriteProperty("DefaultBattleScene", instance.DefaultBattleScene, ES3Type_string.Instance);
			writer.WriteProperty("OverrideBattleScenes", instance.OverrideBattleScenes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::BattleSceneTrigger>)));
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TransferMapConfig)obj;
            // Example: if the stream holds only RoomKey and CameraSize, the loop runs twice, sets
            // those two fields and leaves the other nineteen as they were on the passed-in object.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "IsRoot":
						instance.IsRoot = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ParentKey":
						instance.ParentKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ActionPowerTrigger":
						instance.ActionPowerTrigger = reader.Read<MOD.MapActionPowerData>(ES3UserType_MOD_MapActionPowerData.Instance);
						break;
					case "MapLevelData":
						instance.MapLevelData = reader.Read<System.Collections.Generic.List<global::TransferMapLevelData>>();
						break;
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
						// Battlefield is delegated to the BattlefieldTrigger serializer, and like
						// the other nested triggers it receives whatever that serializer's
						// Instance holds at this moment.
						instance.Battlefield = reader.Read<global::BattlefieldTrigger>(ES3UserType_BattlefieldTrigger.Instance);
						break;
					case "IsActiveTransferMap":
						instance.IsActiveTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "NodeKeys":
						instance.NodeKeys = reader.Read<System.Collections.Generic.List<global::System.String>>();
						break;
					case "NpcKeys":
						instance.NpcKeys = reader.Read<System.Collections.Generic.List<global::System.String>>();
						break;
					case "DoorKeys":
						instance.DoorKeys = reader.Read<System.Collections.Generic.List<global::System.String>>();
						break;
					case "WayKeys":
						instance.WayKeys = reader.Read<System.Collections.Generic.List<global::System.String>>();
						break;
					case "PerformaceStatusKeys":
						instance.PerformaceStatusKeys = reader.Read<System.Collections.Generic.List<global::System.String>>();
						break;
					case "DefaultBattleScene":
						instance.DefaultBattleScene = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "OverrideBattleScenes":
						instance.OverrideBattleScenes = reader.Read<System.Collections.Generic.List<global::BattleSceneTrigger>>();
						break;
					// A stored property this class does not know, such as one from a field dropped
					// from TransferMapConfig, is skipped so the properties after it still load.
					default:
						reader.Skip();
						break;
                }
            }
        }

        // Builds a new TransferMapConfig through its parameterless constructor and fills it via
        // the overload above, so unsaved fields keep constructor defaults.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TransferMapConfig();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TransferMapConfigArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_TransferMapConfig.Instance when constructed, which is null if the
        /// element serializer has not been created yet.
        /// </summary>
        public ES3UserType_TransferMapConfigArray() : base(typeof(global::TransferMapConfig[]), ES3UserType_TransferMapConfig.Instance)
        {
            Instance = this;
        }
    }
}
