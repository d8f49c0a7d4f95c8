/*
 * Converts MOD.Career_BattleRecordCheck objects to and from Easy Save 3 data as six named
 * properties: two strings, two booleans, an int and a MOD.ECompareType enum. WriteObject hands
 * each field to the built-in serializer for its type; ReadObject walks the stored keys and assigns
 * the matching field, and the parameterless ReadObject builds a new object before delegating to
 * it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Scripting;
using ES3Internal;

namespace ES3Types
{
    [Preserve][ES3PropertiesAttribute(new string[]{"Key", "IsCompareValue", "CompareType", "CompareValue", "Not", "Id"})]
    public class ES3UserType_MOD_Career_BattleRecordCheck : ES3ObjectType
    {
        // Assigned by the constructor and read by ES3UserType_MOD_Career_BattleRecordCheckArray
        // when that serializer is built.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_BattleRecordCheck() : base(typeof(MOD.Career_BattleRecordCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_BattleRecordCheck)obj;
            
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
            // The enum is written through the general ES3Type_enum serializer but read back typed
            // as MOD.ECompareType, so the field's type and the type argument in the matching case
            // must stay the same enum.
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_BattleRecordCheck)obj;
            // An empty property set leaves every field at the value it had on entry.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Key":
                        instance.Key= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsCompareValue":
                        instance.IsCompareValue= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType= reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue= reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not= reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id= reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Keys are compared case-sensitively, so a stored 'key' instead of 'Key'
                    // reaches this branch and is skipped without touching the object.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Fields missing from the data keep the values set by MOD.Career_BattleRecordCheck's
        // parameterless constructor.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Career_BattleRecordCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
    
    public class ES3UserType_MOD_Career_BattleRecordCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Career_BattleRecordCheckArray() : base(typeof(MOD.Career_BattleRecordCheck[]), ES3UserType_MOD_Career_BattleRecordCheck.Instance)
        {
            Instance = this;
        }
    }
}
