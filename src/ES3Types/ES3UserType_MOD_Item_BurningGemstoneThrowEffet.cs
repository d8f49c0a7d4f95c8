/*
 * Serializes MOD.Item_BurningGemstoneThrowEffet for Easy Save 3 as four named properties: a
 * List<int>, a string, an int and a string. Writing emits them in a fixed order. Reading walks the
 * stored property names, so order does not matter, and keys that are not found leave fields
 * untouched. ReadObject without a target allocates the object and reuses the in-place overload.
 * The array type borrows this element serializer through the static Instance set in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("BuffList", "DamgeValue", "AddDamgeValue", "SourceKey")]
    public class ES3UserType_MOD_Item_BurningGemstoneThrowEffet : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Item_BurningGemstoneThrowEffet() : base(typeof(MOD.Item_BurningGemstoneThrowEffet))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Item_BurningGemstoneThrowEffet)obj;
            
            writer.WriteProperty("BuffList", instance.BuffList, ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            // DamgeValue is stored with the string serializer, and its case below reads it back as
            // a string. Both sides must change together if the field's type changes.
            writer.WriteProperty("DamgeValue", instance.DamgeValue, ES3Type_string.Instance);
            writer.WriteProperty("AddDamgeValue", instance.AddDamgeValue, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Item_BurningGemstoneThrowEffet)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "BuffList":
                        instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "DamgeValue":
                        instance.DamgeValue = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "AddDamgeValue":
                        instance.AddDamgeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skipping consumes the value of an unrecognised key so the loop can
                        // continue with the next property name.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Item_BurningGemstoneThrowEffet();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Item_BurningGemstoneThrowEffetArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passing the element serializer's Instance means each element is read and written through
        /// the class above.
        /// </summary>
        public ES3UserType_MOD_Item_BurningGemstoneThrowEffetArray() : base(typeof(MOD.Item_BurningGemstoneThrowEffet[]), ES3UserType_MOD_Item_BurningGemstoneThrowEffet.Instance)
        {
            Instance = this;
        }
    }
}
