/*
 * Saves and restores a text room component: its config, scene template name, scene roots, cameras,
 * node data and the lists of doors, ways, performance entries and map nodes. The scene roots,
 * cameras and node data are written as references, while config, the branch id and the lists go
 * through their own ES3 serializers. Reading goes key by key with unknown keys skipped, and any
 * field absent from the save keeps its current value. The VisualRoom serializer uses the same keys
 * and serializers for its room fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MOD;


namespace ES3Types
{
	/// <summary>
	/// Preserve protects this class from Unity's managed code stripping.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Config", "CurSceneTemplateName", "ArtRoot", "CameraRoot", "DesignRoot", "LightRoot", "SceneTipRoot", "Cam", "VirtualCam", "ActiveBranchId", "CameraData", "NodeData", "Doors", "Ways", "PerformaceStatus", "MapNodes", "serializationData")]
	public class ES3UserType_MOD_Entity_TextRoom : ES3ComponentType
	{
		/// <summary>
		/// Filled by the constructor; the array type takes it as its element serializer.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_MOD_Entity_TextRoom() : base(typeof(global::MOD_Entity_TextRoom)){Instance = this; priority = 1;}


		/// <summary>
		/// Writes sixteen keyed properties; ReadComponent has a case for each of these keys.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_TextRoom)obj;
			
			// Config is written through the BaseRoomConfig user type, so its contents are stored
			// inline rather than as a reference.
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			// Each of these scene objects is written as a reference to the object, not as a copy
			// of its state.
			writer.WritePropertyByRef("ArtRoot", instance.ArtRoot);
			writer.WritePropertyByRef("CameraRoot", instance.CameraRoot);
			writer.WritePropertyByRef("DesignRoot", instance.DesignRoot);
			writer.WritePropertyByRef("LightRoot", instance.LightRoot);
			writer.WritePropertyByRef("SceneTipRoot", instance.SceneTipRoot);
			writer.WritePropertyByRef("Cam", instance.Cam);
			writer.WritePropertyByRef("VirtualCam", instance.VirtualCam);
			// ActiveBranchId is stored as a plain int.
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			writer.WritePropertyByRef("CameraData", instance.CameraData);
			writer.WritePropertyByRef("NodeData", instance.NodeData);
			// Each list is written with the serializer for its closed list type, fetched from the
			// type manager.
			writer.WriteProperty("Doors", instance.Doors, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Way>)));
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_MapNode>)));
        }

		/// <summary>
		/// Matches keys by name, so keys can arrive in any order; unmatched keys fall to the
		/// default case.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_TextRoom)obj;
		
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "Config":
						instance.Config = reader.Read<global::BaseRoomConfig>(ES3UserType_BaseRoomConfig.Instance);
						break;
					case "CurSceneTemplateName":
						instance.CurSceneTemplateName = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "ArtRoot":
						// Roots written by reference are read back with the serializer for their
						// declared Unity type.
						instance.ArtRoot = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "CameraRoot":
						instance.CameraRoot = reader.Read<UnityEngine.GameObject>(ES3Type_GameObject.Instance);
						break;
					case "DesignRoot":
						instance.DesignRoot = reader.Read<global::MapRoomDesignRoot>(ES3UserType_MapRoomDesignRoot.Instance);
						break;
					case "LightRoot":
						instance.LightRoot = reader.Read<global::MapRoomLightRoot>(ES3UserType_MapRoomLightRoot.Instance);
						break;
					case "SceneTipRoot":
						instance.SceneTipRoot = reader.Read<UnityEngine.Transform>(ES3Type_Transform.Instance);
						break;
					case "Cam":
						instance.Cam = reader.Read<UnityEngine.Camera>(ES3Type_Camera.Instance);
						break;
					case "VirtualCam":
						// The Cinemachine virtual camera is read through its own user type.
						instance.VirtualCam = reader.Read<Cinemachine.CinemachineVirtualCamera>(ES3UserType_CinemachineVirtualCamera.Instance);
						break;
					case "ActiveBranchId":
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CameraData":
						instance.CameraData = reader.Read<global::BattleCameraNodeData>(ES3UserType_BattleCameraNodeData.Instance);
						break;
					case "NodeData":
						instance.NodeData = reader.Read<global::BattleRoomNodeData>(ES3UserType_BattleRoomNodeData.Instance);
						break;
					case "Doors":
						// The loaded list replaces the room's existing list object.
						instance.Doors = reader.Read<System.Collections.Generic.List<global::MOD_Data_Door>>();
						break;
					case "Ways":
						instance.Ways = reader.Read<System.Collections.Generic.List<global::MOD_Extend_Way>>();
						break;
					case "PerformaceStatus":
						instance.PerformaceStatus = reader.Read<System.Collections.Generic.List<global::MOD_Extend_Performance>>();
						break;
					case "MapNodes":
						instance.MapNodes = reader.Read<System.Collections.Generic.List<global::MOD_Data_MapNode>>();
						break;
					default:
						// Skip consumes the unread value so the loop lands on the next key.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Entity_TextRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Takes the element serializer from ES3UserType_MOD_Entity_TextRoom.Instance as it stands
		/// when this constructor runs.
		/// </summary>
		public ES3UserType_MOD_Entity_TextRoomArray() : base(typeof(global::MOD_Entity_TextRoom[]), ES3UserType_MOD_Entity_TextRoom.Instance)
		{
			Instance = this;
		}
	}
}
