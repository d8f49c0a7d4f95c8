/*
 * Maps MOD.Item_BurningGemstoneEffet to Easy Save 3 properties: an int, a List<int> and a string,
 * each keyed by name. WriteObject writes them in a fixed order, and the in-place ReadObject
 * assigns whichever keys it finds. The parameterless ReadObject creates a new object and delegates
 * to the in-place overload. The array companion takes this type's static Instance, which must
 * already be set when the array type is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("ReduceSanValue", "BuffList", "SourceKey")]
    public class ES3UserType_MOD_Item_BurningGemstoneEffet : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_BurningGemstoneEffet() : base(typeof(MOD.Item_BurningGemstoneEffet))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_BurningGemstoneEffet)obj;
            
            writer.WriteProperty("ReduceSanValue", instance.ReduceSanValue, ES3Type_int.Instance);
            // The list serializer is looked up from ES3TypeMgr by its closed generic type, unlike
            // the int and string serializers, which are held in static fields.
            writer.WriteProperty("BuffList", instance.BuffList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_BurningGemstoneEffet)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ReduceSanValue":
                        instance.ReduceSanValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "BuffList":
                        // The list is read without an explicit serializer, so the reader resolves
                        // one from the generic argument. The stored list replaces the field's list
                        // reference instead of adding to the existing list.
                        instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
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
            var instance = new MOD.Item_BurningGemstoneEffet();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_BurningGemstoneEffetArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Item_BurningGemstoneEffetArray() : base(typeof(MOD.Item_BurningGemstoneEffet[]), ES3UserType_MOD_Item_BurningGemstoneEffet.Instance)
        {
            Instance = this;
        }
    }
}
