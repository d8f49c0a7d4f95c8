/*
 * Persists a Trait_AddAttrMaxValueOption through Easy Save as three enum selectors (Attribute,
 * Skill, ExtraAttr), an AddValue string and an IsRemove flag. WriteObject stores all five under
 * their names. The fill overload assigns those it recognizes, in whatever order they appear, and
 * skips other keys. The create overload makes a new object and fills it, and the array type defers
 * each element to this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Attribute", "Skill", "ExtraAttr", "AddValue", "IsRemove"})]
    public class ES3UserType_MOD_TraitEvent_Trait_AddAttrMaxValueOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_Trait_AddAttrMaxValueOption() : base(typeof(MOD.TraitEvent.Trait_AddAttrMaxValueOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.Trait_AddAttrMaxValueOption)obj;
            
            // The three enums go through one shared enum serializer, and on reading, each Read
            // call's type argument restores the specific enum.
            writer.WriteProperty("Attribute", instance.Attribute, ES3Type_enum.Instance);
            writer.WriteProperty("Skill", instance.Skill, ES3Type_enum.Instance);
            writer.WriteProperty("ExtraAttr", instance.ExtraAttr, ES3Type_enum.Instance);
            // AddValue is kept as a string and is not parsed as a number here.
            writer.WriteProperty("AddValue", instance.AddValue, ES3Type_string.Instance);
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.Trait_AddAttrMaxValueOption)obj;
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
                    case "AddValue":
                        instance.AddValue = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsRemove":
                        instance.IsRemove = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Keys absent from the save leave the constructor's values on this object.
            var instance = new MOD.TraitEvent.Trait_AddAttrMaxValueOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_Trait_AddAttrMaxValueOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element Instance is captured once, when this array type is constructed.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_Trait_AddAttrMaxValueOptionArray() : base(typeof(MOD.TraitEvent.Trait_AddAttrMaxValueOption[]), ES3UserType_MOD_TraitEvent_Trait_AddAttrMaxValueOption.Instance)
        {
            Instance = this;
        }
    }
}
