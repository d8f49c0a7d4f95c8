/*
 * Serializes DoorSaveRecordData as fifteen named properties that mix nested user types, enums,
 * floats, lists and dictionaries. Nested records use their own serializers' static Instance
 * fields. On write, collections and the MOD types are resolved with ES3TypeMgr.GetES3Type; on
 * read, collections are requested by generic type alone. Loading walks the stored property names,
 * assigns each known one and skips the rest. The result is a constructor-default object overlaid
 * with whatever the data holds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Types;
using ES3Internal;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute(new string[]{"DoorRelation", "SearchRecord", "MapPowerData", "StorageData", "Loaction", "FxRecords", "SeekerLayer", "UnitNodeActiveDict", "SceneItemActive", "CacheActionTime", "CacheCheckDisTime", "IsTriggerEvents", "Records", "DynamicDataMap", "ScenarioRecords"})]
	public class ES3UserType_DoorSaveRecordData : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3UserType_DoorSaveRecordData() : base(typeof(DoorSaveRecordData))
        {
            Instance = this;
			priority = 1;
		}


		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (DoorSaveRecordData)obj;
            
            // Three of these properties depend on other user-type serializers:
            // DoorRelationRecordData, NodeMapPowerData and LocationRecordData. Their Instance
            // fields must be set before this runs.
            writer.WriteProperty("DoorRelation", instance.DoorRelation, ES3UserType_DoorRelationRecordData.Instance);
			// No dedicated serializer is referenced for SearchRecord, so the type manager looks
			// one up for MOD.SearchConfig.SearchRecord on each write.
			writer.WriteProperty("SearchRecord", instance.SearchRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
			writer.WriteProperty("MapPowerData", instance.MapPowerData, ES3UserType_NodeMapPowerData.Instance);
			writer.WriteProperty("StorageData", instance.StorageData, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ItemStorageSaveData>)));
			// The key "Loaction" is the stored name. It must stay spelled exactly this way to
			// match the read branch and previously saved data.
			writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
			writer.WriteProperty("FxRecords", instance.FxRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<FXRecordData>)));
			writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
			// Each dictionary is saved with its key and value types fixed by the requested type,
			// here int to bool. The string-to-string map below works the same way.
			writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.Int32, System.Boolean>)));
			writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::SceneItemRecordData>)));
			writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
			writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
			writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
			writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MapRecordValue>)));
			writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.Dictionary<System.String, System.String>)));
			writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>)));
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (DoorSaveRecordData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "DoorRelation":
						// Each nested record is read with the same serializer instance used to
						// write it, so the two sides must stay paired.
						instance.DoorRelation = reader.Read<DoorRelationRecordData>(ES3UserType_DoorRelationRecordData.Instance);
						break;
					case "SearchRecord":
						instance.SearchRecord = reader.Read<MOD.SearchConfig.SearchRecord>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
						break;
					case "MapPowerData":
						instance.MapPowerData = reader.Read<global::NodeMapPowerData>(ES3UserType_NodeMapPowerData.Instance);
						break;
					case "StorageData":
						// Collection reads pass no ES3Type. The reader resolves one from the
						// generic argument, which must match the type used when writing.
						instance.StorageData = reader.Read<System.Collections.Generic.List<global::ItemStorageSaveData>>();
						break;
					case "Loaction":
						instance.Loaction = reader.Read<global::LocationRecordData>(ES3UserType_LocationRecordData.Instance);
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
						instance.DynamicDataMap = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
						break;
					case "ScenarioRecords":
						instance.ScenarioRecords = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
						break;
					default:
						// A stored name with no case here only moves the reader past its value, so
						// removing a property from this switch does not stop older saves from
						// loading.
						reader.Skip();
						break;
                }
            }
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			// The object starts from its parameterless constructor, so any collection not present
			// in the data keeps whatever that constructor assigned.
			var instance = new DoorSaveRecordData();
            ReadObject<T>(reader, instance);
            return instance;
		}
	}


	public class ES3UserType_DoorSaveRecordDataArray : ES3ArrayType
	{
        public static ES3Type Instance;

        /// <summary>
        /// Array serializer for DoorSaveRecordData[]. It captures the element Instance when
        /// constructed.
        /// </summary>
        public ES3UserType_DoorSaveRecordDataArray() : base(typeof(DoorSaveRecordData[]), ES3UserType_DoorSaveRecordData.Instance)
		{
			Instance = this;
		}
	}
}
