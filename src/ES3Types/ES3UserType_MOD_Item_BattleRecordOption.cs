/*
 * Converts MOD.Item_BattleRecordOption objects to and from Easy Save 3 data by name. WriteObject
 * stores the object's five fields as named properties, and the ReadObject pair restores them. The
 * parameterless ReadObject builds a fresh instance and fills it through the in-place overload, so
 * both load paths share one name switch. Each constructor publishes itself through a static
 * Instance field. The array constructor reads the element type's Instance, so the element type
 * must be built first or the array type gets null.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("IsAddRecord", "Key", "Count", "Value", "SourceKey")]
    public class ES3UserType_MOD_Item_BattleRecordOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_BattleRecordOption() : base(typeof(MOD.Item_BattleRecordOption))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_BattleRecordOption)obj;
            
            writer.WriteProperty("IsAddRecord", instance.IsAddRecord, ES3Type_bool.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_BattleRecordOption)obj;
            // Properties are matched by name, so their stored order does not matter. A field that
            // is absent from the data keeps its current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsAddRecord":
                        instance.IsAddRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown keys are skipped instead of failing the load, so data that holds
                        // extra properties still loads.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_BattleRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_BattleRecordOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_BattleRecordOptionArray() : base(typeof(MOD.Item_BattleRecordOption[]), ES3UserType_MOD_Item_BattleRecordOption.Instance)
        {
            Instance = this;
        }
    }
}
