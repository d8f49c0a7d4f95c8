/*
 * Saves and loads a SaveMaxSanLimitOption through Easy Save as one integer property, "Id".
 * WriteObject writes it out. One ReadObject overload fills an existing object from the reader, and
 * the other builds a fresh object and passes it to that overload. The array type below serializes
 * each element with this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Id"})]
    public class ES3UserType_MOD_TraitEvent_SaveMaxSanLimitOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_SaveMaxSanLimitOption() : base(typeof(MOD.TraitEvent.SaveMaxSanLimitOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.SaveMaxSanLimitOption)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.SaveMaxSanLimitOption)obj;
            // Keys are handled as they appear: a repeated "Id" overwrites the earlier value, and
            // unknown keys are skipped so reading stays aligned.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Id":
                        instance.Id = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.SaveMaxSanLimitOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_SaveMaxSanLimitOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element serializer's Instance now, so the object type must already be
        /// constructed.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_SaveMaxSanLimitOptionArray() : base(typeof(MOD.TraitEvent.SaveMaxSanLimitOption[]), ES3UserType_MOD_TraitEvent_SaveMaxSanLimitOption.Instance)
        {
            Instance = this;
        }
    }
}
