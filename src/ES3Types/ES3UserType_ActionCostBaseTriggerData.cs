/*
 * Easy Save 3 serializer that turns an ActionCostBaseTriggerData into eight named properties and
 * back. WriteObject writes each field under a fixed name. The instance ReadObject walks whatever
 * property names appear in the stream, assigns the matching field and skips the rest. The
 * parameterless ReadObject builds a fresh object and fills it through the same switch, so the
 * names in the attribute, the writer and the reader must stay identical. The array type reuses the
 * element serializer through the static Instance, which only holds a value once the element
 * constructor has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"TriggerType", "TriggerActionCost", "CanClear", "TriggerLimitCount", "TriggerLoc", "Checks", "Opts", "_baseKey"})]
    public class ES3UserType_ActionCostBaseTriggerData : ES3ObjectType
    {
        // Set by the constructor. The array type below reads it when it is itself constructed, so
        // it is null until this class has been instantiated.
        public static ES3Type Instance = null;

        public ES3UserType_ActionCostBaseTriggerData() : base(typeof(ActionCostBaseTriggerData)){ Instance = this; priority = 1;}

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ActionCostBaseTriggerData)obj;
            
            // The enum goes through the generic enum serializer; on read, the target type
            // EActionCostTriggerType comes from the generic argument instead.
            writer.WriteProperty("TriggerType", instance.TriggerType, ES3Type_enum.Instance);
            writer.WriteProperty("TriggerActionCost", instance.TriggerActionCost, ES3Type_int.Instance);
            writer.WriteProperty("CanClear", instance.CanClear, ES3Type_bool.Instance);
            writer.WriteProperty("TriggerLimitCount", instance.TriggerLimitCount, ES3Type_int.Instance);
            writer.WriteProperty("TriggerLoc", instance.TriggerLoc, ES3UserType_LocalizationKeyData.Instance);
            // List serializers are looked up from the type manager at write time, while the read
            // side calls Read without a type and lets the reader resolve it.
            writer.WriteProperty("Checks", instance.Checks, ES3TypeMgr.GetES3Type(typeof(List<BaseBranchCheck>)));
            writer.WriteProperty("Opts", instance.Opts, ES3TypeMgr.GetES3Type(typeof(List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ActionCostBaseTriggerData)obj;
            // Fields whose names are absent from the stream keep whatever values the object
            // already had.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "TriggerType":
                        instance.TriggerType = reader.Read<EActionCostTriggerType>(ES3Type_enum.Instance);
                        break;
                    case "TriggerActionCost":
                        instance.TriggerActionCost = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CanClear":
                        instance.CanClear = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TriggerLimitCount":
                        instance.TriggerLimitCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TriggerLoc":
                        instance.TriggerLoc = reader.Read<LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "Checks":
                        instance.Checks = reader.Read<System.Collections.Generic.List<BaseBranchCheck>>();
                        break;
                    case "Opts":
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unrecognised names are skipped, so data that holds extra properties still
                    // loads.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ActionCostBaseTriggerData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_ActionCostBaseTriggerDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ActionCostBaseTriggerDataArray() : base(typeof(ActionCostBaseTriggerData[]), ES3UserType_ActionCostBaseTriggerData.Instance)
        {
            Instance = this;
        }
    }
}
