/*
 * Saves and loads GamePlayEvent.Transfer.SwitchRoomPlotIndexOption objects for Easy Save 3. The
 * properties are a room key, a plot branch index, a nested target, a key, a flag and a _baseKey
 * string. The nested Target_Node is handed to the TargetData user type serializer in both
 * directions, so this serializer depends on that one having set its Instance. Reading matches
 * names in any order, and the array type reuses this serializer through its static Instance.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RoomKey", "PlotBranchIndex", "Target_Node", "Key", "CloseCommon", "_baseKey")]
	public class ES3UserType_GamePlayEvent_Transfer_SwitchRoomPlotIndexOption : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_GamePlayEvent_Transfer_SwitchRoomPlotIndexOption() : base(typeof(GamePlayEvent.Transfer.SwitchRoomPlotIndexOption)){ Instance = this; priority = 1;}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (GamePlayEvent.Transfer.SwitchRoomPlotIndexOption)obj;
			
			writer.WriteProperty("RoomKey", instance.RoomKey, ES3Type_string.Instance);
			writer.WriteProperty("PlotBranchIndex", instance.PlotBranchIndex, ES3Type_int.Instance);
			// Target_Node is delegated to ES3UserType_GamePlayEvent_TargetData.Instance, so that
			// field is set only once the TargetData serializer's constructor has run.
			writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
			writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
			writer.WriteProperty("CloseCommon", instance.CloseCommon, ES3Type_bool.Instance);
			writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (GamePlayEvent.Transfer.SwitchRoomPlotIndexOption)obj;
			// Each property name from the data selects one case. Absent properties leave fields at
			// their constructor defaults.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "RoomKey":
						instance.RoomKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "PlotBranchIndex":
						instance.PlotBranchIndex = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "Target_Node":
						// Reading uses the same TargetData serializer as writing, so the nested
						// layout stays consistent between save and load.
						instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
						break;
					case "Key":
						instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "CloseCommon":
						instance.CloseCommon = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "_baseKey":
						instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Skip moves past the value of any name without a case, so data with extra
					// properties still loads the known ones.
					default:
						reader.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Allocates with the parameterless constructor and delegates filling to the overload
		/// above.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new GamePlayEvent.Transfer.SwitchRoomPlotIndexOption();
			this.ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_GamePlayEvent_Transfer_SwitchRoomPlotIndexOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Built on the element serializer's current Instance, so construction order between the
		/// two types matters.
		/// </summary>
		public ES3UserType_GamePlayEvent_Transfer_SwitchRoomPlotIndexOptionArray() : base(typeof(GamePlayEvent.Transfer.SwitchRoomPlotIndexOption[]), ES3UserType_GamePlayEvent_Transfer_SwitchRoomPlotIndexOption.Instance)
		{
			Instance = this;
		}
	}
}
