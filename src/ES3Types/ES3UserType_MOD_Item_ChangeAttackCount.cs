/*
 * Persists MOD.Item_ChangeAttackCount with Easy Save 3 as three named properties: an int, a bool
 * and a string. The in-place ReadObject restores them by name from whatever the reader yields. The
 * parameterless ReadObject builds a new instance first, and the array serializer wraps this one
 * through its static Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Count", "IsRemove", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeAttackCount : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeAttackCount() : base(typeof(MOD.Item_ChangeAttackCount))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast throws InvalidCastException if obj is of another type.
            var instance = (MOD.Item_ChangeAttackCount)obj;
            
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeAttackCount)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    // A stored IsRemove overwrites the field. When the key is missing, the
                    // instance keeps the value it already had, which for a newly built object is
                    // its constructed default.
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_ChangeAttackCount();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeAttackCountArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Constructing this before ES3UserType_MOD_Item_ChangeAttackCount leaves the base element
        /// serializer null, because Instance is only set by that class's constructor.
        /// </summary>
        public ES3UserType_MOD_Item_ChangeAttackCountArray() : base(typeof(MOD.Item_ChangeAttackCount[]), ES3UserType_MOD_Item_ChangeAttackCount.Instance)
        {
            Instance = this;
        }
    }
}
