/*
 * Saves and restores a visual room component with the same sixteen keys and serializers as the
 * text room serializer: config, template name, scene roots, cameras, branch id, camera and node
 * data, and the door, way, performance and map node lists. Writing stores scene objects and node
 * data by reference and everything else by value through its ES3 type. Reading assigns only keys
 * found in the save and skips the rest, so fields with no saved key keep what the component held.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MOD;


namespace ES3Types
{
	/// <summary>
	/// Preserve keeps this class through Unity's managed code stripping.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Config", "CurSceneTemplateName", "ArtRoot", "CameraRoot", "DesignRoot", "LightRoot", "SceneTipRoot", "Cam", "VirtualCam", "ActiveBranchId", "CameraData", "NodeData", "Doors", "Ways", "PerformaceStatus", "MapNodes", "serializationData")]
	public class ES3UserType_MOD_Entity_VisualRoom : ES3ComponentType
	{
		/// <summary>
		/// Stays null until the constructor runs; the array serializer reads it then.
		/// </summary>
		public static ES3Type Instance;

		public ES3UserType_MOD_Entity_VisualRoom() : base(typeof(global::MOD_Entity_VisualRoom)){Instance = this; priority = 1;}


		/// <summary>
		/// Key strings written here are the ones ReadComponent switches on, so renaming one leaves
		/// older saves' values for it skipped.
		/// </summary>
		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (global::MOD_Entity_VisualRoom)obj;
			
			// Config and CurSceneTemplateName are stored inline through their own serializers.
			writer.WriteProperty("Config", instance.Config, ES3UserType_BaseRoomConfig.Instance);
			writer.WriteProperty("CurSceneTemplateName", instance.CurSceneTemplateName, ES3Type_string.Instance);
			writer.WritePropertyByRef("ArtRoot", instance.ArtRoot);
			writer.WritePropertyByRef("CameraRoot", instance.CameraRoot);
			writer.WritePropertyByRef("DesignRoot", instance.DesignRoot);
			writer.WritePropertyByRef("LightRoot", instance.LightRoot);
			writer.WritePropertyByRef("SceneTipRoot", instance.SceneTipRoot);
			// Both cameras are saved as references to the camera objects.
			writer.WritePropertyByRef("Cam", instance.Cam);
			writer.WritePropertyByRef("VirtualCam", instance.VirtualCam);
			writer.WriteProperty("ActiveBranchId", instance.ActiveBranchId, ES3Type_int.Instance);
			// CameraData and NodeData are written by reference, and on read they go through their
			// own user types.
			writer.WritePropertyByRef("CameraData", instance.CameraData);
			writer.WritePropertyByRef("NodeData", instance.NodeData);
			// The four list serializers come from the type manager by closed list type.
			writer.WriteProperty("Doors", instance.Doors, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_Door>)));
			writer.WriteProperty("Ways", instance.Ways, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Way>)));
			writer.WriteProperty("PerformaceStatus", instance.PerformaceStatus, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Extend_Performance>)));
			writer.WriteProperty("MapNodes", instance.MapNodes, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD_Data_MapNode>)));
        }

		/// <summary>
		/// Reads each key in the save order and routes it to the field of the same name.
		/// </summary>
		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			// Throws InvalidCastException if obj is not a MOD_Entity_VisualRoom.
			var instance = (global::MOD_Entity_VisualRoom)obj;
		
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
					// DesignRoot and LightRoot read through their user types for the room root
					// classes.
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
						// The branch id comes back as an Int32 through the int serializer.
						instance.ActiveBranchId = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "CameraData":
						instance.CameraData = reader.Read<global::BattleCameraNodeData>(ES3UserType_BattleCameraNodeData.Instance);
						break;
					case "NodeData":
						instance.NodeData = reader.Read<global::BattleRoomNodeData>(ES3UserType_BattleRoomNodeData.Instance);
						break;
					case "Doors":
						instance.Doors = reader.Read<System.Collections.Generic.List<global::MOD_Data_Door>>();
						break;
					case "Ways":
						instance.Ways = reader.Read<System.Collections.Generic.List<global::MOD_Extend_Way>>();
						break;
					case "PerformaceStatus":
						// Reading a list assigns a new list object to the field rather than adding
						// to the existing one.
						instance.PerformaceStatus = reader.Read<System.Collections.Generic.List<global::MOD_Extend_Performance>>();
						break;
					case "MapNodes":
						instance.MapNodes = reader.Read<System.Collections.Generic.List<global::MOD_Data_MapNode>>();
						break;
					default:
						// An unmatched key's value is consumed by Skip and leaves the component
						// unchanged.
						reader.Skip();
						break;
				}
			}
		}
	}


	public class ES3UserType_MOD_Entity_VisualRoomArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Requires ES3UserType_MOD_Entity_VisualRoom to be constructed earlier; its Instance is
		/// read here.
		/// </summary>
		public ES3UserType_MOD_Entity_VisualRoomArray() : base(typeof(global::MOD_Entity_VisualRoom[]), ES3UserType_MOD_Entity_VisualRoom.Instance)
		{
			Instance = this;
		}
	}
}
