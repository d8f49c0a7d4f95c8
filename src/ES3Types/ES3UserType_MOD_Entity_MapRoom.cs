/*
 * Saves and loads a MOD_Entity_MapRoom component through ES3, using the same sixteen property
 * names and value types as the ExploreRoom and MeshRoom serializers. WriteComponent stores the
 * config, scene template name, branch id and four lists by value, and the scene roots, cameras and
 * node-data objects by reference. ReadComponent walks the property names present in the saved
 * data, assigns each recognised one onto an existing room, and skips any other name. The array
 * serializer reuses this one as its element type, so it relies on the constructor having already
 * run.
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
	public class ES3UserType_MOD_Entity_MapRoom : ES3ComponentType
	{
		// Assigned in the constructor; until then it is null, and the array serializer below would
		// receive null as its element type.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Entity_MapRoom() : base(typeof(global::MOD_Entity_MapRoom))
		{ 
			Instance = this;
			priority = 1; 
		}

		// Every name written here must match a case label in ReadComponent character for
		// character, since that string is the only link between a saved value and its field.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_MapRoom)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			// Scene objects are written by reference with WritePropertyByRef, so the save holds a
			// reference rather than a copy of the GameObject.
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
			// List serializers are looked up from ES3TypeMgr by closed generic type, because no
			// static Instance field is passed for them.
			writer.WriteProperty("Doors", instance.Doors, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Way>)));
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_MapNode>)));
		}

		// Updates an existing room in place; fields whose names are not in the saved data keep
		// their current values, and the order follows the saved data.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_MapRoom)obj;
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
						// No ES3Type argument is given for lists, so the reader resolves one from
						// the type argument, as ES3TypeMgr did on write.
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
					// Skip consumes the value of an unknown name so the next iteration reads a
					// property name rather than leftover value data.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_MOD_Entity_MapRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on ES3UserType_MOD_Entity_MapRoom.Instance already being set when this
		/// constructor runs.
		/// </summary>
		public ES3UserType_MOD_Entity_MapRoomArray() : base(typeof(global::MOD_Entity_MapRoom[]), ES3UserType_MOD_Entity_MapRoom.Instance)
		{
			Instance = this;
		}
	}
}
