/*
 * Saves and loads a MOD_Entity_MeshRoom component through ES3, with the same property names,
 * serializers and by-reference choices as the ExploreRoom and MapRoom serializers. WriteComponent
 * emits sixteen properties: the config, template name, branch id and four lists by value, and the
 * roots, cameras and node-data objects by reference. ReadComponent iterates over whatever names
 * the saved data contains and sets each recognised field on an existing room, skipping values it
 * has no case for. The array serializer takes this serializer's static Instance as its element
 * type, so construction order matters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Keeps Unity's managed code stripping from removing this serializer class from builds.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[] {"Config", "CurSceneTemplateName", "ArtRoot", "CameraRoot", "DesignRoot", "LightRoot", "SceneTipRoot", "Cam", "VirtualCam", "ActiveBranchId", "CameraData", "NodeData", "Doors", "Ways", "PerformaceStatus", "MapNodes", "serializationData"})]
	public class ES3UserType_MOD_Entity_MeshRoom : ES3ComponentType
	{
		// Null until the constructor runs; the array serializer below reads it to get its element
		// type.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Entity_MeshRoom() : base(typeof(global::MOD_Entity_MeshRoom))
		{ 
			Instance = this;
			priority = 1; 
		}

		// The string names are the contract with ReadComponent; renaming one on only one side
		// makes that value load as skipped.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_MeshRoom)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			// WritePropertyByRef saves a reference to each scene object, not its contents; value
			// fields use WriteProperty with an explicit ES3Type.
			writer.WritePropertyByRef("ArtRoot", instance.ArtRoot);
			writer.WritePropertyByRef("CameraRoot", instance.CameraRoot);
			writer.WritePropertyByRef("DesignRoot", instance.DesignRoot);
			writer.WritePropertyByRef("LightRoot", instance.LightRoot);
			writer.WritePropertyByRef("SceneTipRoot", instance.SceneTipRoot);
			writer.WritePropertyByRef("Cam", instance.Cam);
			writer.WritePropertyByRef("VirtualCam", instance.VirtualCam);
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			writer.WritePropertyByRef("CameraData", instance.CameraData);
			writer.WritePropertyByRef("NodeData", instance.NodeData);
			// The four list fields get their ES3Type from ES3TypeMgr by closed list type on each
			// call, because no Instance field is passed for them.
			writer.WriteProperty("Doors", instance.Doors, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Way>)));
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_MapNode>)));
		}

		// Works on an already existing room and follows the saved property order; a field with no
		// saved entry is left as it was.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_MeshRoom)obj;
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
						// Lists are read without an explicit ES3Type, so the reader resolves one
						// from the type argument, matching the ES3TypeMgr lookup on the write
						// side.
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
					// Skip discards the value belonging to an unrecognised name, keeping the
					// reader positioned at the next property.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_MOD_Entity_MeshRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Uses ES3UserType_MOD_Entity_MeshRoom.Instance as the element serializer, which is null
		/// unless that constructor has already run.
		/// </summary>
		public ES3UserType_MOD_Entity_MeshRoomArray() : base(typeof(global::MOD_Entity_MeshRoom[]), ES3UserType_MOD_Entity_MeshRoom.Instance)
		{
			Instance = this;
		}
	}
}
