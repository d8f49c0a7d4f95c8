/*
 * Converts HeroSaveRecordData to and from Easy Save 3 data by naming each of its 25 saved members
 * explicitly, pairing every key with a chosen ES3Type. WriteObject emits the members as named
 * properties. ReadObject<T>(reader, obj) walks whatever keys the stored data holds and assigns the
 * matching members. ReadObject<T>(reader) builds a fresh instance and delegates to that keyed
 * reader. The companion array type reuses the element serializer through the static Instance that
 * the element constructor sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
	/// <summary>
	/// Preserve keeps the class from being stripped by Unity, since it is reached only through
	/// reflection. The property list names exactly the 25 members WriteObject writes. Saving a new
	/// member needs a name here, a WriteProperty call and a matching read case.
	/// </summary>
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("IsActiveTransferMap", "MoveType", "LastLoaction", "RelationState", "PerformanceState", "RoleInfo", "IsReachTarget", "IsLoopMove", "IsFindWay", "IsPlotMove", "FindWayPath", "CacheFindWayPath", "CacheMoveRoom", "UnitRecordSaveStr", "Loaction", "FxRecords", "SeekerLayer", "UnitNodeActiveDict", "SceneItemActive", "CacheActionTime", "CacheCheckDisTime", "IsTriggerEvents", "Records", "DynamicDataMap", "ScenarioRecords")]
	public class ES3UserType_HeroSaveRecordData : ES3ObjectType
	{
		/// <summary>
		/// Set by the constructor, so it stays null until this serializer has been constructed
		/// once; other serializers, such as the array type below, read it.
		/// </summary>
		public static ES3Type Instance = null;

		/// <summary>
		/// Binds this serializer to HeroSaveRecordData and publishes itself through Instance as a
		/// side effect of construction.
		/// </summary>
		public ES3UserType_HeroSaveRecordData() : base(typeof(HeroSaveRecordData))
		{ Instance = this; priority = 1;}

		
		protected override void WriteObject(object obj, ES3Writer writer)
		{
			// The cast throws InvalidCastException if obj is another type; a null obj casts to
			// null, and the first member access then throws NullReferenceException.
			var instance = (HeroSaveRecordData)obj;
			
			writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
			// The generic enum serializer writes MoveType; the concrete enum type is supplied only
			// on read, through Read<ERoleMoveType>.
			writer.WriteProperty("MoveType", instance.MoveType, ES3Type_enum.Instance);
			writer.WriteProperty("LastLoaction", instance.LastLoaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("RelationState", instance.RelationState, ES3UserType_RoleRelationRecordData.Instance);
			writer.WriteProperty("PerformanceState", instance.PerformanceState, ES3UserType_RolePerformanceRecordData.Instance);
			// Nested user types are passed by their static Instance, so those serializers must
			// already be constructed when this runs.
			writer.WriteProperty("RoleInfo", instance.RoleInfo, ES3UserType_Game_BattleNpcRole.Instance);
			writer.WriteProperty("IsReachTarget", instance.IsReachTarget, ES3Type_bool.Instance);
			writer.WriteProperty("IsLoopMove", instance.IsLoopMove, ES3Type_bool.Instance);
			writer.WriteProperty("IsFindWay", instance.IsFindWay, ES3Type_bool.Instance);
			writer.WriteProperty("IsPlotMove", instance.IsPlotMove, ES3Type_bool.Instance);
			// Collection members have no static serializer here, so the type manager resolves one
			// from the closed generic type on every call; both path lists use the List<Vector3>
			// serializer.
			writer.WriteProperty("FindWayPath", instance.FindWayPath, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.Vector3>)));
			writer.WriteProperty("CacheFindWayPath", instance.CacheFindWayPath, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<UnityEngine.Vector3>)));
			writer.WriteProperty("CacheMoveRoom", instance.CacheMoveRoom, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("UnitRecordSaveStr", instance.UnitRecordSaveStr, ES3Type_string.Instance);
			writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("FxRecords", instance.FxRecords, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<FXRecordData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Boolean>)));
			writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<SceneItemRecordData>)));
			writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
			writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
			writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MapRecordValue>)));
			writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.String, System.String>)));
			writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>)));
		}

		
		/// <summary>
		/// Fills an existing object. The loop follows the key order found in the data, not the
		/// order WriteObject used, so reordering the writes does no harm. A member whose key is
		/// absent keeps its current value.
		/// </summary>
		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (HeroSaveRecordData)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					// Each case string must match its written key character for character; a key
					// that matches no case falls to default and its value is lost.
					case "IsActiveTransferMap":
						instance.IsActiveTransferMap = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "MoveType":
						instance.MoveType = reader.Read<ERoleMoveType>(ES3Type_enum.Instance);
						break;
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
						// Lists and dictionaries are read with only the generic argument, so the
						// reader derives the serializer from that type; it must be the same type
						// used on write.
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
					// Loaction and LastLoaction are distinct keys read with the same serializer,
					// so each must stay paired with its own member in both methods.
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
					// Skip consumes the value of an unrecognised key, such as one for a member no
					// longer in this switch, so the loop moves on to the next key instead of
					// failing.
					default:
						reader.Skip();
						break;
				}
			}
		}

		
		/// <summary>
		/// Builds the object with its parameterless constructor before filling it, so members
		/// missing from the data keep constructor defaults. For example, data holding only
		/// IsLoopMove yields an object whose other 24 members are whatever new HeroSaveRecordData()
		/// set.
		/// </summary>
		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new HeroSaveRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}

	public class ES3UserType_HeroSaveRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		/// <summary>
		/// ES3UserType_HeroSaveRecordData.Instance is read when this constructor runs, so the
		/// element serializer must be built first; otherwise the array type captures null.
		/// </summary>
		public ES3UserType_HeroSaveRecordDataArray() : base(typeof(HeroSaveRecordData[]), ES3UserType_HeroSaveRecordData.Instance)
		{
			Instance = this;
		}
	}
}
