/*
 * Saves and loads a MOD_Entity_ExploreRoom component through ES3. WriteComponent emits a fixed set
 * of named properties. ReadComponent walks whatever property names the saved data holds and
 * assigns each one it recognises back onto a component that already exists. Scene objects such as
 * the roots, cameras and node-data objects are stored by reference, while the config, strings,
 * ints and lists are stored by value. The array serializer at the end reuses this element
 * serializer, so the element constructor has to run before the array constructor.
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
	public class ES3UserType_MOD_Entity_ExploreRoom : ES3ComponentType
	{
		// Holds the serializer set by the most recently run constructor and stays null until then;
		// the array serializer below reads it to get its element type.
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Entity_ExploreRoom() : base(typeof(global::MOD_Entity_ExploreRoom))
		{ 
			Instance = this;
			priority = 1; 
		}

		// Writes sixteen properties in a fixed order. Each name string must match a case label in
		// ReadComponent exactly, or that value is skipped on load.
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_ExploreRoom)obj;
			
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			// WritePropertyByRef stores a reference to the existing object rather than its
			// contents; the same call is used for the cameras and the two node-data fields.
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
			// Generic lists have no static Instance field to pass, so each list's ES3Type is
			// looked up from ES3TypeMgr by its closed list type on every write.
			writer.WriteProperty("Doors", instance.Doors, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Way>)));
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_MapNode>)));
		}

		// Fills a component that already exists instead of creating one. Properties are handled in
		// the order they appear in the saved data, and a field absent from the save keeps its
		// current value.
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (global::MOD_Entity_ExploreRoom)obj;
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
						// Lists are read without an explicit ES3Type, so the reader resolves the
						// serializer from the type argument, mirroring the ES3TypeMgr lookup in
						// WriteComponent.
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
					// Any name without a case has its value consumed by Skip, so the next pass of
					// the loop starts at the following property rather than inside an unread
					// value.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}

	public class ES3UserType_MOD_Entity_ExploreRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Passes the element serializer's Instance as the element type; if
		/// ES3UserType_MOD_Entity_ExploreRoom has not been constructed yet, that argument is null.
		/// </summary>
		public ES3UserType_MOD_Entity_ExploreRoomArray() : base(typeof(global::MOD_Entity_ExploreRoom[]), ES3UserType_MOD_Entity_ExploreRoom.Instance)
		{
			Instance = this;
		}
	}
}
