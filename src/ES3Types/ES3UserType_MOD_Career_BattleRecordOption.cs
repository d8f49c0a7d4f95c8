/*
 * Converts MOD.Career_BattleRecordOption objects to and from Easy Save 3 data as five named
 * properties: IsAddRecord, Key, Count, Value and SourceKey. The write and read sides use the same
 * key strings and the same built-in serializer per field; if a key is changed on one side only,
 * that field no longer loads and keeps its default.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"IsAddRecord", "Key", "Count", "Value", "SourceKey"})]
    public class ES3UserType_MOD_Career_BattleRecordOption : ES3ObjectType
    {
        // Null until a serializer of this class is constructed; the array serializer below depends
        // on it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_BattleRecordOption() : base(typeof(MOD.Career_BattleRecordOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_BattleRecordOption)obj;
            
            writer.WriteProperty("IsAddRecord", instance.IsAddRecord, ES3Type_bool.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            // Value is the only float property here; its write and its read in the switch both go
            // through ES3Type_float.
            writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_BattleRecordOption)obj;
            // Each stored key is handled once per occurrence, so a repeated key leaves the last
            // value read.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsAddRecord":
                        instance.IsAddRecord= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Key":
                        instance.Key= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Count":
                        instance.Count= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Value":
                        instance.Value= reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skip consumes the unknown property's data so the loop can continue to the
                    // next key.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a fresh MOD.Career_BattleRecordOption and fills it through the overload above.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_BattleRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_BattleRecordOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Career_BattleRecordOptionArray() : base(typeof(MOD.Career_BattleRecordOption[]), ES3UserType_MOD_Career_BattleRecordOption.Instance)
        {
            Instance = this;
        }
    }
}
