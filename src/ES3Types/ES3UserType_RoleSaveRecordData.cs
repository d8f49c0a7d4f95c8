/*
 * Serializes the per-role record RoleSaveRecordData with Easy Save 3, writing 23 fields under
 * fixed string names and restoring them by name. Nested records go through the shared Instance of
 * other user-type serializers. Lists and dictionaries use serializers looked up from ES3TypeMgr by
 * their closed generic type, and primitives and enums use the built-in ES3Type singletons. The
 * names in the properties attribute, in WriteObject and in the read switch must match exactly,
 * spelling included, because a read ignores any name it does not recognise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps Unity's code stripping from removing this class; the property list names the
	/// fields handled below.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"LastLoaction", "RelationState", "PerformanceState", "RoleInfo", "IsReachTarget", "IsLoopMove", "IsFindWay", "IsPlotMove", "FindWayPath", "CacheFindWayPath", "CacheMoveRoom", "UnitRecordSaveStr", "Loaction", "FxRecords", "SeekerLayer", "UnitNodeActiveDict", "SceneItemActive", "CacheActionTime", "CacheCheckDisTime", "IsTriggerEvents", "Records", "DynamicDataMap", "ScenarioRecords"})]
	public class ES3UserType_RoleSaveRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_RoleSaveRecordData() : base(typeof(RoleSaveRecordData))
		{ 
			Instance = this;
			priority = 1;
		}

		
		// Writes every field in the fixed order below. The order only shapes the output, since
		// ReadObject matches by name.
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (RoleSaveRecordData)obj;
			
			// LastLoaction and Loaction are two separate fields that share the LocationRecordData
			// serializer. Keep the names as spelled: changing them would make stored values under
			// the old name fall to the skip case on load.
			writer.WriteProperty("LastLoaction", instance.LastLoaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("RelationState", instance.RelationState, ES3UserType_RoleRelationRecordData.Instance);
			writer.WriteProperty("PerformanceState", instance.PerformanceState, ES3UserType_RolePerformanceRecordData.Instance);
			// RoleInfo is a Game.BattleNpcRole written through its own user-type serializer, so
			// its inner fields are whatever that serializer emits.
			writer.WriteProperty("RoleInfo", instance.RoleInfo, ES3UserType_Game_BattleNpcRole.Instance);
			writer.WriteProperty("IsReachTarget", instance.IsReachTarget, ES3Type_bool.Instance);
			writer.WriteProperty("IsLoopMove", instance.IsLoopMove, ES3Type_bool.Instance);
			writer.WriteProperty("IsFindWay", instance.IsFindWay, ES3Type_bool.Instance);
			writer.WriteProperty("IsPlotMove", instance.IsPlotMove, ES3Type_bool.Instance);
			// Both path lists use the same lookup by the closed List<Vector3> type, and the lookup
			// runs on every write.
			writer.WriteProperty("FindWayPath", instance.FindWayPath, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.Vector3>)));
			writer.WriteProperty("CacheFindWayPath", instance.CacheFindWayPath, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.Vector3>)));
			writer.WriteProperty("CacheMoveRoom", instance.CacheMoveRoom, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("UnitRecordSaveStr", instance.UnitRecordSaveStr, ES3Type_string.Instance);
			writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("FxRecords", instance.FxRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<FXRecordData>)));
			// SeekerLayer goes through the generic enum serializer. The concrete enum,
			// ESeekerType, is supplied only on read, by the generic argument.
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Boolean>)));
			writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<SceneItemRecordData>)));
			writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
			writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
			writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordValue>)));
			writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.String, System.String>)));
			writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>)));
		}

		// Fills an existing instance: for each property name in the data, the matching case reads
		// one value into its field, and fields whose names do not appear keep their current
		// values. For example, data holding only Loaction and one unrecognised name sets Loaction,
		// skips the other name and leaves the remaining 22 fields untouched.
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (RoleSaveRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "LastLoaction":
						instance.LastLoaction = reader.Read<LocationRecordData>(ES3UserType_LocationRecordData.Instance);
						break;
					case "RelationState":
						instance.RelationState = reader.Read<RoleRelationRecordData>(ES3UserType_RoleRelationRecordData.Instance);
						break;
					case "PerformanceState":
						instance.PerformanceState = reader.Read<RolePerformanceRecordData>(ES3UserType_RolePerformanceRecordData.Instance);
						break;
					case "RoleInfo":
						instance.RoleInfo = reader.Read<Game.BattleNpcRole>(ES3UserType_Game_BattleNpcRole.Instance);
						break;
					case "IsReachTarget":
						instance.IsReachTarget = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsLoopMove":
						instance.IsLoopMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsFindWay":
						instance.IsFindWay = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "IsPlotMove":
						instance.IsPlotMove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "FindWayPath":
						// Collection reads name only the generic type and let the reader find the
						// serializer. The enum and primitive cases instead pass an explicit
						// ES3Type.
						instance.FindWayPath = reader.Read<System.Collections.Generic.List<UnityEngine.Vector3>>();
						break;
					case "CacheFindWayPath":
						instance.CacheFindWayPath = reader.Read<System.Collections.Generic.List<UnityEngine.Vector3>>();
						break;
					case "CacheMoveRoom":
						instance.CacheMoveRoom = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "UnitRecordSaveStr":
						instance.UnitRecordSaveStr = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "Loaction":
						instance.Loaction = reader.Read<LocationRecordData>(ES3UserType_LocationRecordData.Instance);
						break;
					case "FxRecords":
						instance.FxRecords = reader.Read<System.Collections.Generic.List<FXRecordData>>();
						break;
					case "SeekerLayer":
						instance.SeekerLayer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
						break;
					case "UnitNodeActiveDict":
						instance.UnitNodeActiveDict = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Boolean>>();
						break;
					case "SceneItemActive":
						instance.SceneItemActive = reader.Read<System.Collections.Generic.List<SceneItemRecordData>>();
						break;
					case "CacheActionTime":
						instance.CacheActionTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "CacheCheckDisTime":
						instance.CacheCheckDisTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "IsTriggerEvents":
						instance.IsTriggerEvents = reader.Read<System.Collections.Generic.List<System.String>>();
						break;
					case "Records":
						instance.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
						break;
					case "DynamicDataMap":
						instance.DynamicDataMap = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
						break;
					case "ScenarioRecords":
						instance.ScenarioRecords = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
						break;
					// Skip moves past the unmatched value so the loop can continue with the next
					// property.
					default:
						reader.Skip();
						break;
				}
			}
		}

		// Creates a RoleSaveRecordData with its parameterless constructor and fills it in place,
		// so any field missing from the data keeps that constructor's value.
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new RoleSaveRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_RoleSaveRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Array serializer for RoleSaveRecordData[] that captures
		/// ES3UserType_RoleSaveRecordData.Instance when it is constructed, so the element
		/// serializer must be built first.
		/// </summary>
		public ES3UserType_RoleSaveRecordDataArray() : base(typeof(RoleSaveRecordData[]), ES3UserType_RoleSaveRecordData.Instance)
		{
			Instance = this;
		}
	}
}
