/*
 * Converts MOD.Item_ChangeNoConsumeLuckCount to Easy Save 3 data as an int Count and a string
 * SourceKey, and back again. The allocating ReadObject constructs the object and fills it through
 * the in-place overload, which matches stored keys by name and skips the others. The array type
 * reuses this serializer through its static Instance.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Count", "SourceKey")]
    public class ES3UserType_MOD_Item_ChangeNoConsumeLuckCount : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_ChangeNoConsumeLuckCount() : base(typeof(MOD.Item_ChangeNoConsumeLuckCount))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            // The cast fails with InvalidCastException if obj is not a
            // MOD.Item_ChangeNoConsumeLuckCount.
            var instance = (MOD.Item_ChangeNoConsumeLuckCount)obj;
            
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_ChangeNoConsumeLuckCount)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Count":
                        // Count is read as a 32-bit int, so a stored value of 5 sets Count to 5.
                        // With no Count key, the field keeps its constructed value.
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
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
            var instance = new MOD.Item_ChangeNoConsumeLuckCount();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_ChangeNoConsumeLuckCountArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// This depends on the element serializer's constructor having run, so that Instance is
        /// set.
        /// </summary>
        public ES3UserType_MOD_Item_ChangeNoConsumeLuckCountArray() : base(typeof(MOD.Item_ChangeNoConsumeLuckCount[]), ES3UserType_MOD_Item_ChangeNoConsumeLuckCount.Instance)
        {
            Instance = this;
        }
    }
}
