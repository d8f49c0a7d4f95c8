/*
 * Serializes a SetNeedUnlockAllOption through Easy Save as its single NeedUnlockAll flag.
 * WriteObject stores the flag, and the fill overload sets it when the key is found. The create
 * overload builds an object first and then fills it. The array type reuses this type's Instance
 * for every element.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"NeedUnlockAll"})]
    public class ES3UserType_MOD_TraitEvent_SetNeedUnlockAllOption : ES3ObjectType
    {
        // Set by the constructor, and the array serializer below takes its element handler from
        // here.
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_SetNeedUnlockAllOption() : base(typeof(MOD.TraitEvent.SetNeedUnlockAllOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.SetNeedUnlockAllOption)obj;
            
            writer.WriteProperty("NeedUnlockAll", instance.NeedUnlockAll, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.SetNeedUnlockAllOption)obj;
            // If the flag's key is absent, NeedUnlockAll keeps the value it already had, and any
            // other key is skipped.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "NeedUnlockAll":
                        instance.NeedUnlockAll = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.SetNeedUnlockAllOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_SetNeedUnlockAllOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_TraitEvent_SetNeedUnlockAllOptionArray() : base(typeof(MOD.TraitEvent.SetNeedUnlockAllOption[]), ES3UserType_MOD_TraitEvent_SetNeedUnlockAllOption.Instance)
        {
            Instance = this;
        }
    }
}
