/*
 * Easy Save 3 converters for several game data classes. Each ES3ObjectType subclass writes one
 * class as named properties and rebuilds an instance from those properties on load. Each
 * ES3ArrayType subclass handles arrays of that class through the matching object converter. Every
 * converter publishes itself through a static Instance field set in its constructor, and
 * converters for nesting types use those fields, so a converter must exist before another one uses
 * it. Writing emits properties in a fixed order. Reading walks whatever keys the stored data
 * holds, assigns the known ones and skips the rest, so the key strings must match exactly on both
 * sides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game;
using MOD;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class, so it survives builds that
    /// strip code nothing references directly.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
        "NpcRecord",
        "LastLoaction",
        "RelationState",
        "PerformanceState",
        "RoleInfo", "IsReachTarget",
        "IsLoopMove",
        "IsFindWay",
        "IsPlotMove",
        "FindWayPath",
        "CacheFindWayPath",
        "CacheMoveRoom",
        "UnitRecordSaveStr",
        "Loaction",
        "FxRecords",
        "SeekerLayer",
        "UnitNodeActiveDict",
        "SceneItemActive",
        "CacheActionTime",
        "CacheCheckDisTime",
        "IsTriggerEvents",
        "Records",
        "DynamicDataMap",
        "ScenarioRecords"
        )]
    public class ES3UserType_NpcSaveRecordData : ES3ObjectType
    {
        /// <summary>
        /// Set by the constructor and read by nesting converters and by the array converter below.
        /// It is null until this class has been constructed, and each later construction replaces
        /// it.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_NpcSaveRecordData() : base(typeof(global::NpcSaveRecordData)) { Instance = this; priority = 1; }

        /// <summary>
        /// Emits one property per member, each with an explicit converter. Nested record types go
        /// through their own static Instance converters, and primitives and enums through the
        /// built-in converters. Generic collections resolve their converter through
        /// ES3TypeMgr.GetES3Type for the closed generic type on every call.
        /// </summary>
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // A direct cast, so passing an object of any other type throws InvalidCastException
            // here.
            var instance = (global::NpcSaveRecordData)obj;
            writer.WriteProperty("NpcRecord", instance.NpcRecord, ES3UserType_NpcRecordData.Instance);

            // LastLoaction and the later Loaction share the LocationRecordData converter but are
            // stored under separate keys, so each location round-trips on its own.
            writer.WriteProperty("LastLoaction", instance.LastLoaction, ES3UserType_LocationRecordData.Instance);

            writer.WriteProperty("RelationState", instance.RelationState, ES3UserType_RoleRelationRecordData.Instance);

            writer.WriteProperty("PerformanceState", instance.PerformanceState, ES3UserType_RolePerformanceRecordData.Instance);

            // RoleInfo is a Game.BattleNpcRole and uses the converter registered for that type.
            writer.WriteProperty("RoleInfo", instance.RoleInfo, ES3UserType_Game_BattleNpcRole.Instance);

            writer.WriteProperty("IsReachTarget", instance.IsReachTarget, ES3Type_bool.Instance);

            writer.WriteProperty("IsLoopMove", instance.IsLoopMove, ES3Type_bool.Instance);

            writer.WriteProperty("IsFindWay", instance.IsFindWay, ES3Type_bool.Instance);

            writer.WriteProperty("IsPlotMove", instance.IsPlotMove, ES3Type_bool.Instance);

            // FindWayPath and CacheFindWayPath are both List<Vector3>, so the same lookup resolves
            // the same list converter for both.
            writer.WriteProperty("FindWayPath", instance.FindWayPath, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Vector3>)));

            writer.WriteProperty("CacheFindWayPath", instance.CacheFindWayPath, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<Vector3>)));

            writer.WriteProperty("CacheMoveRoom", instance.CacheMoveRoom, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));

            // UnitRecordSaveStr is saved as an opaque string; nothing here parses or checks its
            // contents.
            writer.WriteProperty("UnitRecordSaveStr", instance.UnitRecordSaveStr, ES3Type_string.Instance);

            writer.WriteProperty("Loaction", instance.Loaction, ES3UserType_LocationRecordData.Instance);

            writer.WriteProperty("FxRecords", instance.FxRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<FXRecordData>)));

            // The shared enum converter does not fix a concrete enum type; on load the type comes
            // from the generic argument ESeekerType.
            writer.WriteProperty("SeekerLayer", instance.SeekerLayer, ES3Type_enum.Instance);

            // Integer keys map to flags. The whole dictionary is replaced on load rather than
            // merged into an existing one.
            writer.WriteProperty("UnitNodeActiveDict", instance.UnitNodeActiveDict, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<int, bool>)));

            writer.WriteProperty("SceneItemActive", instance.SceneItemActive, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<SceneItemRecordData>)));

            writer.WriteProperty("CacheActionTime", instance.CacheActionTime, ES3Type_float.Instance);

            writer.WriteProperty("CacheCheckDisTime", instance.CacheCheckDisTime, ES3Type_float.Instance);

            // IsTriggerEvents holds a List<string> and is written with the same list converter as
            // CacheMoveRoom.
            writer.WriteProperty("IsTriggerEvents", instance.IsTriggerEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));

            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MapRecordValue>)));

            writer.WriteProperty("DynamicDataMap", instance.DynamicDataMap, ES3Internal.ES3TypeMgr.GetES3Type(typeof(Dictionary<string, string>)));

            // ScenarioRecords uses the record type nested in MOD.ScenarioConfig. Its element
            // converter is resolved the same way as the other lists.
            writer.WriteProperty("ScenarioRecords", instance.ScenarioRecords, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<MOD.ScenarioConfig.ScenarioRecord>)));
        }

        /// <summary>
        /// Fills an existing object instead of creating one. Each member whose key is absent from
        /// the data keeps the value obj already had. Matching is by name, so the order of
        /// WriteObject's calls does not affect loading, and data saved before a member existed
        /// still loads.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::NpcSaveRecordData)obj;
            // Every branch consumes exactly one value, by Read or Skip, which keeps the reader
            // positioned on the next stored key.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    // Labels must equal the write keys character for character. A key changed only
                    // on the write side would land in default on load, leaving the member
                    // untouched.
                    case "NpcRecord":
                        instance.NpcRecord = reader.Read<global::NpcRecordData>(ES3UserType_NpcRecordData.Instance);
                        break;

                    case "LastLoaction":
                        instance.LastLoaction = reader.Read<global::LocationRecordData>(ES3UserType_LocationRecordData.Instance);
                        break;

                    case "RelationState":
                        instance.RelationState = reader.Read<global::RoleRelationRecordData>(ES3UserType_RoleRelationRecordData.Instance);
                        break;

                    case "PerformanceState":
                        instance.PerformanceState = reader.Read<global::RolePerformanceRecordData>(ES3UserType_RolePerformanceRecordData.Instance);
                        break;

                    case "RoleInfo":
                        instance.RoleInfo = reader.Read<global::Game.BattleNpcRole>(ES3UserType_Game_BattleNpcRole.Instance);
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
                        // Collection reads pass no converter. Read<T>() resolves one from the
                        // generic argument, which is the same type the write side passed to
                        // GetES3Type.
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
                        instance.Loaction = reader.Read<global::LocationRecordData>(ES3UserType_LocationRecordData.Instance);
                        break;

                    case "FxRecords":
                        instance.FxRecords = reader.Read<System.Collections.Generic.List<global::FXRecordData>>();
                        break;

                    case "SeekerLayer":
                        // The generic argument ESeekerType tells the shared enum converter which
                        // enum to produce.
                        instance.SeekerLayer = reader.Read<global::ESeekerType>(ES3Type_enum.Instance);
                        break;

                    case "UnitNodeActiveDict":
                        // Produces a new dictionary that replaces the current one, along with any
                        // entries it held.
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
                        instance.Records = reader.Read<System.Collections.Generic.List<MapRecordValue>>();
                        break;

                    case "DynamicDataMap":
                        instance.DynamicDataMap = reader.Read<System.Collections.Generic.Dictionary<System.String, System.String>>();
                        break;
                    case "ScenarioRecords":
                        instance.ScenarioRecords = reader.Read<System.Collections.Generic.List<MOD.ScenarioConfig.ScenarioRecord>>();
                        break;
                    // A key this class does not recognise, for example one written for a member
                    // that no longer exists, is skipped so the remaining properties still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a NpcSaveRecordData with its parameterless constructor, then fills it through
        /// the overload above. For a key absent from the data, the member keeps the value that
        /// constructor gave it.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::NpcSaveRecordData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_NpcSaveRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter is read from ES3UserType_NpcSaveRecordData.Instance when this
        /// constructor runs, so the object converter must already be constructed or the base
        /// receives null.
        /// </summary>
        public ES3UserType_NpcSaveRecordDataArray() : base(typeof(global::NpcSaveRecordData[]), ES3UserType_NpcSaveRecordData.Instance)
        {
            Instance = this;
        }
    }


    /// <summary>
    /// Covers N_ItemCheck, including the _key member alongside its public-looking fields.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
        "RoleKey",

        "Id",
        "OneOfItems",
        "NeedItems",
        "Tag",
        "Type",
        "_key"
        )]
    public class ES3UserType_N_ItemCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Binds this converter to N_ItemCheck and makes it the value other converters get from
        /// Instance.
        /// </summary>
        public ES3UserType_N_ItemCheck() : base(typeof(global::N_ItemCheck)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::N_ItemCheck)obj;
            writer.WriteProperty("RoleKey", instance.RoleKey, ES3Type_string.Instance);

            // Id goes through the MOD.NameToId converter, which must already be constructed for
            // its Instance to be usable here.
            writer.WriteProperty("Id", instance.Id, ES3UserType_MOD_NameToId.Instance);

            // OneOfItems and NeedItems share the NameToIdList converter but use separate keys, so
            // the two lists stay distinct in saved data.
            writer.WriteProperty("OneOfItems", instance.OneOfItems, ES3UserType_MOD_NameToIdList.Instance);

            writer.WriteProperty("NeedItems", instance.NeedItems, ES3UserType_MOD_NameToIdList.Instance);

            writer.WriteProperty("Tag", instance.Tag, ES3Type_string.Instance);

            // Type is the nested N_ItemCheck.EType enum, written with the shared enum converter.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);

            // _key is written like any other member, so it forms part of the saved state and is
            // restored on load.
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        /// <summary>
        /// Same name-driven loop as the other converters. The two NameToIdList members read with
        /// the same converter but land in different fields according to their key.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::N_ItemCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RoleKey":
                        instance.RoleKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;

                    case "Id":
                        instance.Id = reader.Read<global::MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
                        break;

                    case "OneOfItems":
                        instance.OneOfItems = reader.Read<global::MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
                        break;

                    case "NeedItems":
                        instance.NeedItems = reader.Read<global::MOD.NameToIdList>(ES3UserType_MOD_NameToIdList.Instance);
                        break;

                    case "Tag":
                        instance.Tag = reader.Read<System.String>(ES3Type_string.Instance);
                        break;

                    case "Type":
                        // The nested enum type N_ItemCheck.EType comes from the generic argument.
                        instance.Type = reader.Read<global::N_ItemCheck.EType>(ES3Type_enum.Instance);
                        break;

                    case "_key":
                        instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unrecognised keys are skipped rather than failing the load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a fresh N_ItemCheck and fills it; keys missing from the data leave the
        /// constructor's values in place.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::N_ItemCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_N_ItemCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on ES3UserType_N_ItemCheck.Instance already being set when this runs.
        /// </summary>
        public ES3UserType_N_ItemCheckArray() : base(typeof(global::N_ItemCheck[]), ES3UserType_N_ItemCheck.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// OverrideConceptTraitEffectData stores a single list of nested records, and the converter for
    /// those records follows this one.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Records")]
    public class ES3UserType_OverrideConceptTraitEffectData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_OverrideConceptTraitEffectData() : base(typeof(global::OverrideConceptTraitEffectData)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::OverrideConceptTraitEffectData)obj;
            // The list converter is resolved for the nested record type. Each element is handled
            // by the record converter defined below.
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::OverrideConceptTraitEffectData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Records":
                        // The stored list replaces the member wholesale; no existing entries are
                        // kept.
                        instance.Records = reader.Read<System.Collections.Generic.List<OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord>>();
                        break;

                    // Any key other than Records is skipped, so extra stored properties do not
                    // break loading.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// New instance from the parameterless constructor; if Records is missing from the data,
        /// its constructor value stays.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::OverrideConceptTraitEffectData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_OverrideConceptTraitEffectDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the object converter's Instance at construction, so that converter must be built
        /// first.
        /// </summary>
        public ES3UserType_OverrideConceptTraitEffectDataArray() : base(typeof(global::OverrideConceptTraitEffectData[]), ES3UserType_OverrideConceptTraitEffectData.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Converts one OverrideConceptTraitEffectRecord: a source key, trait event data and an integer
    /// priority.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
        "SourceKey",
        "OverrideData",
        "Priority"
        )]
    public class ES3UserType_OverrideConceptTraitEffectRecord : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Bound to the type nested inside OverrideConceptTraitEffectData, not a top-level class.
        /// </summary>
        public ES3UserType_OverrideConceptTraitEffectRecord() : base(typeof(global::OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord)obj;
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);

            // OverrideData is a MOD.TraitEventData written through that type's own converter.
            writer.WriteProperty("OverrideData", instance.OverrideData, ES3UserType_MOD_TraitEventData.Instance);

            // Priority is stored as a plain int; no sorting or comparison happens here.
            writer.WriteProperty("Priority", instance.Priority, ES3Type_int.Instance);
        }

        /// <summary>
        /// Members not present in the stored data keep their existing values on obj.
        /// </summary>
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;

                    case "OverrideData":
                        instance.OverrideData = reader.Read<global::MOD.TraitEventData>(ES3UserType_MOD_TraitEventData.Instance);
                        break;

                    case "Priority":
                        instance.Priority = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the nested record type and fills it through the overload above.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_OverrideConceptTraitEffectRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array form of the nested record, built on the record converter's Instance at
        /// construction time.
        /// </summary>
        public ES3UserType_OverrideConceptTraitEffectRecordArray() : base(typeof(global::OverrideConceptTraitEffectData.OverrideConceptTraitEffectRecord[]), ES3UserType_OverrideConceptTraitEffectRecord.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Covers OverrideRelationData: an integer Id, a MOD.ERecord state and two nested override
    /// objects.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
        "Id",
        "State",
        "OverrideSelect",
        "OverrideRuleModuleActionCostLimit"
        )]
    public class ES3UserType_OverrideRelationData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_OverrideRelationData() : base(typeof(global::OverrideRelationData)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::OverrideRelationData)obj;
            // Id is stored as a raw int and restored without any range check.
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);

            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);

            // OverrideSelect and OverrideRuleModuleActionCostLimit each use their own converter's
            // Instance, so both converters must exist before this writes.
            writer.WriteProperty("OverrideSelect", instance.OverrideSelect, ES3UserType_CheckSelectOperationData.Instance);

            writer.WriteProperty("OverrideRuleModuleActionCostLimit", instance.OverrideRuleModuleActionCostLimit, ES3UserType_MOD_ActionCostLimitData.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::OverrideRelationData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;

                    case "State":
                        // State is read back as MOD.ERecord, named by the generic argument to the
                        // shared enum converter.
                        instance.State = reader.Read<global::MOD.ERecord>(ES3Type_enum.Instance);
                        break;

                    case "OverrideSelect":
                        instance.OverrideSelect = reader.Read<global::CheckSelectOperationData>(ES3UserType_CheckSelectOperationData.Instance);
                        break;

                    case "OverrideRuleModuleActionCostLimit":
                        instance.OverrideRuleModuleActionCostLimit = reader.Read<global::MOD.ActionCostLimitData>(ES3UserType_MOD_ActionCostLimitData.Instance);
                        break;

                    // Extra keys are skipped so the other members still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Fresh OverrideRelationData filled from whatever keys the data holds.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::OverrideRelationData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_OverrideRelationDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array converter for OverrideRelationData; needs the object converter's Instance set
        /// beforehand.
        /// </summary>
        public ES3UserType_OverrideRelationDataArray() : base(typeof(global::OverrideRelationData[]), ES3UserType_OverrideRelationData.Instance)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Converts TextParserConfig.ParamCommandBindData: an enum type plus a list of pattern strings.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
        "Type",
        "Patterns"
        )]
    public class ES3UserType_ParamCommandBindData : ES3ObjectType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Bound to the type nested in TextParserConfig and published through Instance.
        /// </summary>
        public ES3UserType_ParamCommandBindData() : base(typeof(global::TextParserConfig.ParamCommandBindData)) { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TextParserConfig.ParamCommandBindData)obj;
            // Type is the nested EType enum and is written with the shared enum converter.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);

            // Patterns is saved as a List<string> in its stored order.
            writer.WriteProperty("Patterns", instance.Patterns, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<string>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TextParserConfig.ParamCommandBindData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Type":
                        // The nested enum type TextParserConfig.ParamCommandBindData.EType comes
                        // from the generic argument.
                        instance.Type = reader.Read<global::TextParserConfig.ParamCommandBindData.EType>(ES3Type_enum.Instance);
                        break;

                    case "Patterns":
                        // A new list replaces any existing Patterns value.
                        instance.Patterns = reader.Read<System.Collections.Generic.List<System.String>>();
                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a ParamCommandBindData and fills it; a key missing from the data leaves that
        /// member at its constructor value.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TextParserConfig.ParamCommandBindData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ParamCommandBindDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Built from ES3UserType_ParamCommandBindData.Instance, so the object converter must be
        /// constructed before this one.
        /// </summary>
        public ES3UserType_ParamCommandBindDataArray() : base(typeof(global::TextParserConfig.ParamCommandBindData[]), ES3UserType_ParamCommandBindData.Instance)
        {
            Instance = this;
        }
    }
}
