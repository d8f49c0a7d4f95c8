/*
 * Saves and loads a MOD_Pack_MeshMap as two lists of trigger data, ActionCostTriggerEvents and
 * RuleModuleStageTriggers. Both list serializers are looked up by type from the type manager on
 * write and inferred from the generic argument on read. Loading builds a new mesh map with its
 * parameterless constructor, assigns whichever list keys are present and skips any others.
 */
using Pathfinding;
using UnityEngine;
using Sirenix.Serialization;
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "ActionCostTriggerEvents", "RuleModuleStageTriggers" })]
    public class ES3UserType_MOD_Pack_MeshMap : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Pack_MeshMap() : base(typeof(global::MOD_Pack_MeshMap))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD_Pack_MeshMap)obj;

            // Each list element type is resolved through the list serializer fetched here, so no
            // nested Instance field needs to be constructed first.
            writer.WriteProperty("ActionCostTriggerEvents", instance.ActionCostTriggerEvents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::ActionCostBaseTriggerData>)));
            writer.WriteProperty("RuleModuleStageTriggers", instance.RuleModuleStageTriggers, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::RuleModuleStageTriggerData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD_Pack_MeshMap)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ActionCostTriggerEvents":
                        // The generic argument alone decides which list serializer the reader
                        // uses, so it must name the same list type that WriteObject looks up.
                        instance.ActionCostTriggerEvents = reader.Read<System.Collections.Generic.List<global::ActionCostBaseTriggerData>>();
                        break;
                    case "RuleModuleStageTriggers":
                        instance.RuleModuleStageTriggers = reader.Read<System.Collections.Generic.List<global::RuleModuleStageTriggerData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // A stream with only one of the two keys returns a mesh map whose other list is whatever
        // the constructor set.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::MOD_Pack_MeshMap();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
