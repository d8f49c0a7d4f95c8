/*
 * Persists a SetCharacterFixedValueOption through Easy Save as four properties: three enum
 * selectors (Attribute, Skill, ExtraAttr) and a FixedValue string. Writing emits them in the order
 * of the ES3Properties list, while reading accepts them in any order and matches them by name. The
 * parameterless-read overload creates the object and reuses the fill overload. The array type maps
 * each element through this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Attribute", "Skill", "ExtraAttr", "FixedValue"})]
    public class ES3UserType_MOD_TraitEvent_SetCharacterFixedValueOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_SetCharacterFixedValueOption() : base(typeof(MOD.TraitEvent.SetCharacterFixedValueOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.SetCharacterFixedValueOption)obj;
            
            // All three enums share the generic enum serializer, and the concrete enum type is
            // supplied again only when reading.
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("FixedValue", instance.FixedValue, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.SetCharacterFixedValueOption)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Attribute":
                        instance.Attribute = reader.Read<EHeroAttribute>(ES3Type_enum.Instance);
                        break;
                    case "Skill":
                        instance.Skill = reader.Read<GamePlayEvent.EExploreSkill>(ES3Type_enum.Instance);
                        break;
                    case "ExtraAttr":
                        instance.ExtraAttr = reader.Read<ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "FixedValue":
                        // FixedValue stays text here, and nothing in this class parses or checks
                        // it.
                        instance.FixedValue = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Fields whose keys are missing from the save keep the values this constructor gives
            // them.
            var instance = new MOD.TraitEvent.SetCharacterFixedValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_SetCharacterFixedValueOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's Instance at this moment, so the object type must be
        /// constructed first.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_SetCharacterFixedValueOptionArray() : base(typeof(MOD.TraitEvent.SetCharacterFixedValueOption[]), ES3UserType_MOD_TraitEvent_SetCharacterFixedValueOption.Instance)
        {
            Instance = this;
        }
    }
}
