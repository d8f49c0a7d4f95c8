/*
 * Easy Save 3 serializer for the nested AdditionalBattleSuccessGetItemRecord type, mapping six
 * fields to named properties. Scalars use the built-in string, bool and int serializers. The
 * ERoleType list and the int list get list serializers from the type manager on write and are
 * resolved by the reader on read. The instance ReadObject fills an existing record by name, and
 * the parameterless one creates a record and delegates to it. The array type holds the element
 * serializer through Instance, so the element class must be constructed before it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[]{"SourceKey", "IsRandomGet", "RandomGetCount", "RepeatByRoleType", "RoleTypeLimits", "Items"})]
    public class ES3UserType_AdditionalBattleSuccessGetItemRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        // The handled type is named through its containing class, because the record is nested
        // inside AdditionalBattleSuccessGetItemData.
        public ES3UserType_AdditionalBattleSuccessGetItemRecord() : base(typeof(AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord)){ Instance = this; priority = 1;}

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            writer.WriteProperty("IsRandomGet", instance.IsRandomGet, ES3Type_bool.Instance);
            writer.WriteProperty("RandomGetCount", instance.RandomGetCount, ES3Type_int.Instance);
            writer.WriteProperty("RepeatByRoleType", instance.RepeatByRoleType, ES3Type_bool.Instance);
            // Both lists are written as whole properties, with one serializer lookup each time
            // WriteObject runs.
            writer.WriteProperty("RoleTypeLimits", instance.RoleTypeLimits, ES3TypeMgr.GetES3Type(typeof(List<ERoleType>)));
            writer.WriteProperty("Items", instance.Items, ES3TypeMgr.GetES3Type(typeof(List<int>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord)obj;
            // Each property name read drives one assignment; an unrecognised one is skipped so
            // that the properties after it stay aligned.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsRandomGet":
                        instance.IsRandomGet = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RandomGetCount":
                        instance.RandomGetCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "RepeatByRoleType":
                        instance.RepeatByRoleType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RoleTypeLimits":
                        instance.RoleTypeLimits = reader.Read<System.Collections.Generic.List<ERoleType>>();
                        break;
                    case "Items":
                        instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Created through the nested type's parameterless constructor before its fields are
            // filled.
            var instance = new AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }


    public class ES3UserType_AdditionalBattleSuccessGetItemRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Elements are serialized with the record serializer captured when this constructor runs.
        /// </summary>
        public ES3UserType_AdditionalBattleSuccessGetItemRecordArray() : base(typeof(AdditionalBattleSuccessGetItemData.AdditionalBattleSuccessGetItemRecord[]), ES3UserType_AdditionalBattleSuccessGetItemRecord.Instance)
        {
            Instance = this;
        }
    }
}
