/*
 * Serializes a Trait_ComeByDayAndComeOutByNightEffectOption through Easy Save as one integer
 * property, "Id". WriteObject stores it. The fill overload assigns it when present and skips any
 * other key, and the create overload constructs a new object and fills it. The array type reuses
 * this type's Instance for each element.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Id"})]
    public class ES3UserType_MOD_TraitEvent_Trait_ComeByDayAndComeOutByNightEffectOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        // Every construction replaces the shared Instance, and priority is set to 1 as in the
        // other option types.
        public ES3UserType_MOD_TraitEvent_Trait_ComeByDayAndComeOutByNightEffectOption() : base(typeof(MOD.TraitEvent.Trait_ComeByDayAndComeOutByNightEffectOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.Trait_ComeByDayAndComeOutByNightEffectOption)obj;
            
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.Trait_ComeByDayAndComeOutByNightEffectOption)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    // A missing Id leaves the previous value, and a duplicated one ends with the
                    // last value read.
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
            var instance = new MOD.TraitEvent.Trait_ComeByDayAndComeOutByNightEffectOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_Trait_ComeByDayAndComeOutByNightEffectOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element Instance at construction.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_Trait_ComeByDayAndComeOutByNightEffectOptionArray() : base(typeof(MOD.TraitEvent.Trait_ComeByDayAndComeOutByNightEffectOption[]), ES3UserType_MOD_TraitEvent_Trait_ComeByDayAndComeOutByNightEffectOption.Instance)
        {
            Instance = this;
        }
    }
}
