/*
 * Saves and loads a SaveRecordOption through Easy Save as one string property, "Key". WriteObject
 * stores it. One ReadObject overload copies saved values onto an existing object, and the other
 * constructs a new object and fills it through that overload. The paired array type defers each
 * element to this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Key"})]
    public class ES3UserType_MOD_TraitEvent_SaveRecordOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        // Each construction replaces the shared Instance, so the most recently built one is what
        // the array type picks up.
        public ES3UserType_MOD_TraitEvent_SaveRecordOption() : base(typeof(MOD.TraitEvent.SaveRecordOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.SaveRecordOption)obj;
            
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.SaveRecordOption)obj;
            // If "Key" is absent from the saved data, the field keeps its prior value, and any
            // other key is skipped.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.SaveRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_SaveRecordOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_TraitEvent_SaveRecordOptionArray() : base(typeof(MOD.TraitEvent.SaveRecordOption[]), ES3UserType_MOD_TraitEvent_SaveRecordOption.Instance)
        {
            Instance = this;
        }
    }
}
