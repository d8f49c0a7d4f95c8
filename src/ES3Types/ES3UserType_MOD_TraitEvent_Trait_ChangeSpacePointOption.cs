/*
 * Persists a Trait_ChangeSpacePointOption through Easy Save as a ChangeMode enum of type
 * MOD.ECalculationType and an integer Point. WriteObject writes both by name. The fill overload
 * assigns the ones it finds and skips others, and the create overload gives it a fresh object. The
 * array type maps each element to this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"ChangeMode", "Point"})]
    public class ES3UserType_MOD_TraitEvent_Trait_ChangeSpacePointOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_Trait_ChangeSpacePointOption() : base(typeof(MOD.TraitEvent.Trait_ChangeSpacePointOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.Trait_ChangeSpacePointOption)obj;
            
            // ChangeMode uses the generic enum serializer, and only the Read call's type argument
            // restores the concrete enum.
            writer.WriteProperty("ChangeMode", instance.ChangeMode, ES3Type_enum.Instance);
            writer.WriteProperty("Point", instance.Point, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.Trait_ChangeSpacePointOption)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "ChangeMode":
                        instance.ChangeMode = reader.Read<MOD.ECalculationType>(ES3Type_enum.Instance);
                        break;
                    case "Point":
                        // Point is stored and restored as a plain int with no range check here.
                        instance.Point = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.Trait_ChangeSpacePointOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_Trait_ChangeSpacePointOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element Instance is read at construction.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_Trait_ChangeSpacePointOptionArray() : base(typeof(MOD.TraitEvent.Trait_ChangeSpacePointOption[]), ES3UserType_MOD_TraitEvent_Trait_ChangeSpacePointOption.Instance)
        {
            Instance = this;
        }
    }
}
