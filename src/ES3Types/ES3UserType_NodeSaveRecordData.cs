/*
 * An Easy Save 3 serializer for the global NodeSaveRecordData type, an aggregate of nested
 * records, several lists, two dictionaries, two floats and an enum. WriteObject writes each field
 * under a fixed key. ReadObject assigns each value back as its key is met in the stored data.
 * MapPowerData is handed to the NodeMapPowerData serializer and Loaction to the LocationRecordData
 * serializer. SearchRecord and every collection are looked up through ES3TypeMgr by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MOD;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[] {"SearchRecord", "MapPowerData", "StorageData", "Loaction", "FxRecords", "SeekerLayer", "UnitNodeActiveDict", "SceneItemActive", "CacheActionTime", "CacheCheckDisTime", "IsTriggerEvents", "Records", "DynamicDataMap", "ScenarioRecords"})]
	public class ES3UserType_NodeSaveRecordData : ES3ObjectType
	{
		public static ES3Type Instance;

		public ES3UserType_NodeSaveRecordData() : base(typeof(global::NodeSaveRecordData)){Instance = this; priority = 1;}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (global::NodeSaveRecordData)obj;
			
			// SearchRecord uses a type lookup instead of a static Instance, both here and on read.
			// Whatever serializer ES3TypeMgr resolves for MOD.SearchConfig.SearchRecord handles
			// it.
			writer.WriteProperty("SearchRecord", instance.SearchRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
			writer.WriteProperty("MapPowerData", instance.MapPowerData, ES3UserType_NodeMapPowerData.Instance);
			writer.WriteProperty("StorageData", instance.StorageData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::ItemStorageSaveData>)));
			// "Loaction" is the stored key as spelled. Changing it on one side only would make the
			// location unreadable.
			writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("FxRecords", instance.FxRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::FXRecordData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// Dictionaries go through the same ES3TypeMgr lookup as lists, keyed by their full
			// generic type, Dictionary<int, bool> here.
			writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<System.Int32, System.Boolean>)));
			writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::SceneItemRecordData>)));
			// CacheActionTime and CacheCheckDisTime are written through the float serializer and
			// read back as System.Single.
			writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
			writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
			writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<System.String>)));
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<global::MapRecordValue>)));
			writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<System.String, System.String>)));
			writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ScenarioConfig.ScenarioRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (global::NodeSaveRecordData)obj;
			// Example: data holding "SeekerLayer" and "Records" assigns those two fields. The
			// dictionaries, lists and floats keep what the instance already held.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "SearchRecord":
						// The read uses the same ES3TypeMgr lookup as the write, so both sides
						// agree on the SearchRecord serializer.
						instance.SearchRecord = reader.Read<MOD.SearchConfig.SearchRecord>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
						break;
					case "MapPowerData":
						instance.MapPowerData = reader.Read<global::NodeMapPowerData>(ES3UserType_NodeMapPowerData.Instance);
						break;
					case "StorageData":
						instance.StorageData = reader.Read<System.Collections.Generic.List<global::ItemStorageSaveData>>();
						break;
					case "Loaction":
						instance.Loaction = reader.Read<global::LocationRecordData>(ES3UserType_LocationRecordData.Instance);
						break;
					case "FxRecords":
						instance.FxRecords = reader.Read<System.Collections.Generic.List<global::FXRecordData>>();
						break;
					case "SeekerLayer":
						instance.SeekerLayer = reader.Read<global::ESeekerType>(ES3Type_enum.Instance);
						break;
					case "UnitNodeActiveDict":
						// Only the generic argument is given, so the reader resolves the
						// dictionary serializer from Dictionary<int, bool> itself.
						instance.UnitNodeActiveDict = reader.Read<System.Collections.Generic.Dictionary<System.Int32, System.Boolean>>();
						break;
					case "SceneItemActive":
						instance.SceneItemActive = reader.Read<System.Collections.Generic.List<global::SceneItemRecordData>>();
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
						instance.Records = reader.Read<System.Collections.Generic.List<global::MapRecordValue>>();
						break;
					case "DynamicDataMap":
						// The stored dictionary replaces the field as a whole. Entries already in
						// the instance's dictionary are not merged in.
						instance.DynamicDataMap = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
						break;
					case "ScenarioRecords":
						instance.ScenarioRecords = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
						break;
					default:
						// Skipping unknown keys lets data that holds extra properties still load
						// every field named above.
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// Creates the record with its parameterless constructor and fills it through the
			// overload above.
			var instance = new global::NodeSaveRecordData();
			ReadObject<T>(reader, instance);
			return instance;
		}
	}


	public class ES3UserType_NodeSaveRecordDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_NodeSaveRecordData.Instance having been set before this array
		/// type is built.
		/// </summary>
		public ES3UserType_NodeSaveRecordDataArray() : base(typeof(global::NodeSaveRecordData[]), ES3UserType_NodeSaveRecordData.Instance)
		{
			Instance = this;
		}
	}
}
