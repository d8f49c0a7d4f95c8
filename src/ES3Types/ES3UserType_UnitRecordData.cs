/*
 * Saves and loads UnitRecordData as 29 named properties. For each field, WriteObject gets its
 * serializer in one of three ways: a user type's static Instance, a built-in type such as
 * ES3Type_float or ES3Type_bool, or a lookup by closed type in ES3TypeMgr for lists, dictionaries
 * and SearchRecord. ReadObject reverses this per name in any order, with one case for every name
 * written, and the create overload builds a new UnitRecordData and fills it. The array type reuses
 * this serializer through its static Instance.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Loaction", "LastLoaction", "RelationState", "PerformanceState", "DoorRelation", "NpcRecord", "ScenarioRecords", "SearchRecord", "FxRecords", "SeekerLayer", "CacheActionTime", "CacheCheckDisTime", "IsActiveTransferMap", "IsTriggerEvents", "Records", "UnitNodeActiveDict", "SceneItemActive", "DynamicDataMap", "RoleInfo", "IsReachTarget", "IsLoopMove", "IsFindWay", "IsPlotMove", "FindWayPath", "CacheFindWayPath", "CacheMoveRoom", "StorageData", "MapPowerData", "UnitRecordSaveStr")]
    public class ES3UserType_UnitRecordData : ES3ObjectType
    {
        /// <summary>
        /// Assigned in the constructor and read by ES3UserType_UnitRecordDataArray to reach this
        /// serializer.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_UnitRecordData() : base(typeof(UnitRecordData))
        {
            Instance = this;
            priority = 1;
        }

        /// <summary>
        /// Writes the fields in a fixed order. That order only shapes the output, because reading
        /// matches properties by name rather than by position.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (UnitRecordData)obj;

            // Loaction and LastLoaction share the LocationRecordData serializer. Its Instance,
            // like those of the other user types named in this method, must already be set when
            // this runs.
            writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);
            writer.WriteProperty("LastLoaction", instance.LastLoaction, ES3UserType_LocationRecordData.Instance);
            writer.WriteProperty("RelationState", instance.RelationState, ES3UserType_RoleRelationRecordData.Instance);
            writer.WriteProperty("PerformanceState", instance.PerformanceState, ES3UserType_RolePerformanceRecordData.Instance);
            writer.WriteProperty("DoorRelation", instance.DoorRelation, ES3UserType_DoorRelationRecordData.Instance);
            writer.WriteProperty("NpcRecord", instance.NpcRecord, ES3UserType_NpcRecordData.Instance);
            // ScenarioRecords is a list looked up by its closed type. SearchRecord is a single
            // object but is also looked up through ES3TypeMgr rather than an Instance field, and
            // its read case repeats the same lookup.
            writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3TypeMgr.GetES3Type(typeof(List<MOD.ScenarioConfig.ScenarioRecord>)));
            writer.WriteProperty("SearchRecord", instance.SearchRecord, ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
            writer.WriteProperty("FxRecords", instance.FxRecords, ES3TypeMgr.GetES3Type(typeof(List<FXRecordData>)));
            // SeekerLayer goes through the shared ES3Type_enum; the read case names ESeekerType so
            // the stored value comes back as that enum.
            writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);
            // The two cached times are plain floats; a float stored as 1.5 reads back as 1.5 into
            // the same named field.
            writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);
            writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);
            writer.WriteProperty("IsActiveTransferMap", instance.IsActiveTransferMap, ES3Type_bool.Instance);
            // IsTriggerEvents is a list of strings despite its name, and it is written and read as
            // List<string>.
            writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3TypeMgr.GetES3Type(typeof(List<string>)));
            writer.WriteProperty("Records", instance.Records, ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));
            // Each dictionary is looked up by its exact closed type, Dictionary<int, bool> here
            // and Dictionary<string, string> for DynamicDataMap. The read cases use the same key
            // and value types.
            writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3TypeMgr.GetES3Type(typeof(Dictionary<int, bool>)));
            writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3TypeMgr.GetES3Type(typeof(List<SceneItemRecordData>)));
            writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3TypeMgr.GetES3Type(typeof(Dictionary<string, string>)));
            // RoleInfo is a Game.BattleNpcRole written through its own user type, and its read
            // case uses that same Instance.
            writer.WriteProperty("RoleInfo", instance.RoleInfo, ES3UserType_Game_BattleNpcRole.Instance);
            writer.WriteProperty("IsReachTarget", instance.IsReachTarget, ES3Type_bool.Instance);
            writer.WriteProperty("IsLoopMove", instance.IsLoopMove, ES3Type_bool.Instance);
            writer.WriteProperty("IsFindWay", instance.IsFindWay, ES3Type_bool.Instance);
            writer.WriteProperty("IsPlotMove", instance.IsPlotMove, ES3Type_bool.Instance);
            // FindWayPath and CacheFindWayPath have the same list type but are stored under
            // separate names, so each is restored to its own field.
            writer.WriteProperty("FindWayPath", instance.FindWayPath, ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.Vector3>)));
            writer.WriteProperty("CacheFindWayPath", instance.CacheFindWayPath, ES3TypeMgr.GetES3Type(typeof(List<UnityEngine.Vector3>)));
            writer.WriteProperty("CacheMoveRoom", instance.CacheMoveRoom, ES3TypeMgr.GetES3Type(typeof(List<string>)));
            writer.WriteProperty("StorageData", instance.StorageData, ES3TypeMgr.GetES3Type(typeof(List<ItemStorageSaveData>)));
            // MapPowerData uses the NodeMapPowerData user type; UnitRecordSaveStr after it is a
            // plain string.
            writer.WriteProperty("MapPowerData", instance.MapPowerData, ES3UserType_NodeMapPowerData.Instance);
            writer.WriteProperty("UnitRecordSaveStr", instance.UnitRecordSaveStr, ES3Type_string.Instance);
        }

        /// <summary>
        /// Runs the switch once for each property in the data. A record holding only Loaction and
        /// IsFindWay sets those two fields and leaves the other 27 as they were. A key renamed in
        /// WriteObject but not here would send old saves to Skip.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UnitRecordData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Loaction":
                        instance.Loaction = reader.Read<LocationRecordData>(ES3UserType_LocationRecordData.Instance);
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
                    case "DoorRelation":
                        instance.DoorRelation = reader.Read<DoorRelationRecordData>(ES3UserType_DoorRelationRecordData.Instance);
                        break;
                    case "NpcRecord":
                        instance.NpcRecord = reader.Read<NpcRecordData>(ES3UserType_NpcRecordData.Instance);
                        break;
                    case "ScenarioRecords":
                        // Collections are read without an explicit ES3Type. Read<T>() resolves the
                        // serializer from T, which must match the type WriteObject looked up.
                        instance.ScenarioRecords = reader.Read<List<MOD.ScenarioConfig.ScenarioRecord>>();
                        break;
                    case "SearchRecord":
                        // Repeats the ES3TypeMgr lookup used when writing, so both sides use the
                        // same serializer for SearchRecord.
                        instance.SearchRecord = reader.Read<MOD.SearchConfig.SearchRecord>(ES3Internal.ES3TypeMgr.GetES3Type(typeof(MOD.SearchConfig.SearchRecord)));
                        break;
                    case "FxRecords":
                        instance.FxRecords = reader.Read<List<FXRecordData>>();
                        break;
                    case "SeekerLayer":
                        // The generic argument ESeekerType tells the enum serializer which enum to
                        // produce.
                        instance.SeekerLayer = reader.Read<ESeekerType>(ES3Type_enum.Instance);
                        break;
                    case "CacheActionTime":
                        instance.CacheActionTime = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "CacheCheckDisTime":
                        instance.CacheCheckDisTime = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "IsActiveTransferMap":
                        instance.IsActiveTransferMap = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsTriggerEvents":
                        instance.IsTriggerEvents = reader.Read<List<string>>();
                        break;
                    case "Records":
                        instance.Records = reader.Read<List<MapRecordValue>>();
                        break;
                    case "UnitNodeActiveDict":
                        // Each dictionary and list assigned here replaces the field's current
                        // collection outright.
                        instance.UnitNodeActiveDict = reader.Read<Dictionary<int, bool>>();
                        break;
                    case "SceneItemActive":
                        instance.SceneItemActive = reader.Read<List<SceneItemRecordData>>();
                        break;
                    case "DynamicDataMap":
                        instance.DynamicDataMap = reader.Read<Dictionary<string, string>>();
                        break;
                    case "RoleInfo":
                        // Uses the same BattleNpcRole user type that wrote it.
                        instance.RoleInfo = reader.Read<Game.BattleNpcRole>(ES3UserType_Game_BattleNpcRole.Instance);
                        break;
                    case "IsReachTarget":
                        instance.IsReachTarget = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsLoopMove":
                        instance.IsLoopMove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsFindWay":
                        instance.IsFindWay = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsPlotMove":
                        instance.IsPlotMove = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "FindWayPath":
                        // Each path list is read separately, so a save holding only FindWayPath
                        // leaves CacheFindWayPath unchanged.
                        instance.FindWayPath = reader.Read<List<UnityEngine.Vector3>>();
                        break;
                    case "CacheFindWayPath":
                        instance.CacheFindWayPath = reader.Read<List<UnityEngine.Vector3>>();
                        break;
                    case "CacheMoveRoom":
                        instance.CacheMoveRoom = reader.Read<List<string>>();
                        break;
                    case "StorageData":
                        instance.StorageData = reader.Read<List<ItemStorageSaveData>>();
                        break;
                    case "MapPowerData":
                        instance.MapPowerData = reader.Read<NodeMapPowerData>(ES3UserType_NodeMapPowerData.Instance);
                        break;
                    case "UnitRecordSaveStr":
                        instance.UnitRecordSaveStr = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unmatched names are skipped so the reader stays aligned on the next
                        // property.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A fresh UnitRecordData starts from its own defaults, and fields missing from the
            // data keep them.
            var instance = new UnitRecordData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_UnitRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is only non-null if ES3UserType_UnitRecordData was constructed
        /// before this type.
        /// </summary>
        public ES3UserType_UnitRecordDataArray() : base(typeof(UnitRecordData[]), ES3UserType_UnitRecordData.Instance)
        {
            Instance = this;
        }
    }
}
