/*
 * Saves and restores the Game.MOD_Entity_BattleRoom component through ES3. The room Config, scene
 * template name, active branch id and the door, way, performance and map-node lists are written by
 * value. The scene roots, cameras and camera and node data are written by reference. Loading fills
 * a component the caller supplies, matching each stored property by name. The static Instance set
 * in the constructor is what the array type below passes on as its element type, so the two must
 * be constructed in that order.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;


#pragma warning disable
namespace ES3Types
{
	/// <summary>
	/// serializationData is listed here but is neither written nor matched by a read case, so when
	/// it appears in saved data it goes to Skip.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"Config", "CurSceneTemplateName", "ArtRoot", "CameraRoot", "DesignRoot", "LightRoot", "SceneTipRoot", "Cam", "VirtualCam", "ActiveBranchId", "CameraData", "NodeData", "Doors", "Ways", "PerformaceStatus", "MapNodes", "serializationData"})]
	public class ES3UserType_Game_MOD_Entity_BattleRoom : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3UserType_Game_MOD_Entity_BattleRoom() : base(typeof(Game.MOD_Entity_BattleRoom))
		{
			Instance = this;
			priority = 1;
		}

		
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Game.MOD_Entity_BattleRoom)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			// The by-ref writes for ArtRoot through VirtualCam, and for CameraData and NodeData,
			// store references to those objects rather than their fields. Their read cases resolve
			// each reference through the target type's ES3 type.
			writer.WritePropertyByRef("ArtRoot", instance.ArtRoot);
			writer.WritePropertyByRef("CameraRoot", instance.CameraRoot);
			writer.WritePropertyByRef("DesignRoot", instance.DesignRoot);
			writer.WritePropertyByRef("LightRoot", instance.LightRoot);
			writer.WritePropertyByRef("SceneTipRoot", instance.SceneTipRoot);
			writer.WritePropertyByRef("Cam", instance.Cam);
			writer.WritePropertyByRef("VirtualCam", instance.VirtualCam);
			// ActiveBranchId is a plain int written between the reference groups. Write order does
			// not constrain reading, because reads match by name.
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			writer.WritePropertyByRef("CameraData", instance.CameraData);
			writer.WritePropertyByRef("NodeData", instance.NodeData);
			writer.WriteProperty("Doors", instance.Doors, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Extend_Way>)));
			// The property key keeps the PerformaceStatus spelling used by the field. Renaming the
			// key would send this list to Skip when loading data saved under the current name.
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD_Data_MapNode>)));
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Game.MOD_Entity_BattleRoom)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Config":
						instance.Config = reader.Read<BaseRoomConfig>(ES3UserType_BaseRoomConfig.Instance);
						break;
					case "CurSceneTemplateName":
						instance.CurSceneTemplateName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ArtRoot":
						instance.ArtRoot = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "CameraRoot":
						instance.CameraRoot = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "DesignRoot":
						instance.DesignRoot = reader.Read<MapRoomDesignRoot>(ES3UserType_MapRoomDesignRoot.Instance);
						break;
					case "LightRoot":
						instance.LightRoot = reader.Read<MapRoomLightRoot>(ES3UserType_MapRoomLightRoot.Instance);
						break;
					case "SceneTipRoot":
						instance.SceneTipRoot = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Cam":
						instance.Cam = reader.Read<UnityEngine.Camera>(ES3Type_Camera.Instance);
						break;
					case "VirtualCam":
						// Read through the Cinemachine virtual camera's ES3 type, which pairs with
						// the by-ref write for VirtualCam.
						instance.VirtualCam = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					case "ActiveBranchId":
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CameraData":
						instance.CameraData = reader.Read<BattleCameraNodeData>(ES3UserType_BattleCameraNodeData.Instance);
						break;
					case "NodeData":
						instance.NodeData = reader.Read<BattleRoomNodeData>(ES3UserType_BattleRoomNodeData.Instance);
						break;
					case "Doors":
						instance.Doors = reader.Read<System.Collections.Generic.List<MOD_Data_Door>>();
						break;
					case "Ways":
						instance.Ways = reader.Read<System.Collections.Generic.List<MOD_Extend_Way>>();
						break;
					case "PerformaceStatus":
						instance.PerformaceStatus = reader.Read<System.Collections.Generic.List<MOD_Extend_Performance>>();
						break;
					case "MapNodes":
						instance.MapNodes = reader.Read<System.Collections.Generic.List<MOD_Data_MapNode>>();
						break;
					default:
						// Skip consumes the value of an unmatched name so the following property
						// name is read from the right place.
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_Game_MOD_Entity_BattleRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		public ES3UserType_Game_MOD_Entity_BattleRoomArray() : base(typeof(Game.MOD_Entity_BattleRoom[]), ES3UserType_Game_MOD_Entity_BattleRoom.Instance)
		{
			Instance = this;
		}
	}
}
