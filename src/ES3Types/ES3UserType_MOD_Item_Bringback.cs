/*
 * Saves and loads MOD.Item_Bringback through Easy Save 3 as a single named SourceKey string
 * property, with an array type that wraps this element serializer. Loading a new object constructs
 * it with its parameterless constructor and then fills it through the in-place ReadObject.
 */
using System;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("SourceKey")]
    public class ES3UserType_MOD_Item_Bringback : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_Bringback() : base(typeof(MOD.Item_Bringback))
        {
            // Setting Instance here lets the array type's constructor pick up this serializer. If
            // the array type is created first, it receives null.
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_Bringback)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_Bringback)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Any key other than SourceKey is skipped, so SourceKey keeps its
                        // constructed value when it is absent.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_Bringback();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_BringbackArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_BringbackArray() : base(typeof(MOD.Item_Bringback[]), ES3UserType_MOD_Item_Bringback.Instance)
        {
            Instance = this;
        }
    }
}
