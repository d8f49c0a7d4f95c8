/*
 * Stores a SetLifeStateOption through Easy Save as an ELifeState State and an EnableFracture flag,
 * written under those names and read back by name in any order. The parameterless-read overload
 * builds a new object and the other overload fills it. The array type defers each element to this
 * type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"State", "EnableFracture"})]
    public class ES3UserType_MOD_TraitEvent_SetLifeStateOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_SetLifeStateOption() : base(typeof(MOD.TraitEvent.SetLifeStateOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.SetLifeStateOption)obj;
            
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("EnableFracture", instance.EnableFracture, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.SetLifeStateOption)obj;
            // An unrecognized key is skipped, and a key that appears twice leaves the last value
            // read.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "State":
                        instance.State = reader.Read<ELifeState>(ES3Type_enum.Instance);
                        break;
                    case "EnableFracture":
                        instance.EnableFracture = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Keys missing from the save leave the constructor's values on the new object.
            var instance = new MOD.TraitEvent.SetLifeStateOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_SetLifeStateOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element Instance is read once, here.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_SetLifeStateOptionArray() : base(typeof(MOD.TraitEvent.SetLifeStateOption[]), ES3UserType_MOD_TraitEvent_SetLifeStateOption.Instance)
        {
            Instance = this;
        }
    }
}
