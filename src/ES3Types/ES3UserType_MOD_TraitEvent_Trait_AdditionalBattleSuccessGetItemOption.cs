/*
 * Saves and loads a Trait_AdditionalBattleSuccessGetItemOption through Easy Save as six
 * properties: an Items list of integers, IsRandomGet, RandomGetCount, RepeatByEnemyType, a
 * RoleTypeLimits list of ERoleType, and IsRemove. Scalar fields use the built-in bool and int
 * serializers. Both lists get their serializer from Easy Save's type manager on write and from
 * their generic type on read. The fill overload assigns recognized keys in any order and skips
 * others, and the create overload builds a new object and fills it. The array type processes each
 * element through this type's Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Items", "IsRandomGet", "RandomGetCount", "RepeatByEnemyType", "RoleTypeLimits", "IsRemove"})]
    public class ES3UserType_MOD_TraitEvent_Trait_AdditionalBattleSuccessGetItemOption : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_Trait_AdditionalBattleSuccessGetItemOption() : base(typeof(MOD.TraitEvent.Trait_AdditionalBattleSuccessGetItemOption)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.Trait_AdditionalBattleSuccessGetItemOption)obj;
            
            // Looks up the List<int> serializer on each write instead of holding a static one.
            writer.WriteProperty("Items", instance.Items, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("IsRandomGet", instance.IsRandomGet, ES3Type_bool.Instance);
            writer.WriteProperty("RandomGetCount", instance.RandomGetCount, ES3Type_int.Instance);
            writer.WriteProperty("RepeatByEnemyType", instance.RepeatByEnemyType, ES3Type_bool.Instance);
            writer.WriteProperty("RoleTypeLimits", instance.RoleTypeLimits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<ERoleType>)));
            writer.WriteProperty("IsRemove", instance.IsRemove, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.Trait_AdditionalBattleSuccessGetItemOption)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Items":
                        // The list read from the save replaces the object's Items reference
                        // outright.
                        instance.Items = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "IsRandomGet":
                        instance.IsRandomGet = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RandomGetCount":
                        // RandomGetCount is restored independently of IsRandomGet, and nothing
                        // here ties the two together.
                        instance.RandomGetCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "RepeatByEnemyType":
                        instance.RepeatByEnemyType = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RoleTypeLimits":
                        // As with Items, the reader resolves the List<ERoleType> serializer from
                        // the type argument.
                        instance.RoleTypeLimits = reader.Read<System.Collections.Generic.List<ERoleType>>();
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
            // Keys missing from the save keep whatever the constructor set on this object.
            var instance = new MOD.TraitEvent.Trait_AdditionalBattleSuccessGetItemOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_Trait_AdditionalBattleSuccessGetItemOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element Instance during construction.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_Trait_AdditionalBattleSuccessGetItemOptionArray() : base(typeof(MOD.TraitEvent.Trait_AdditionalBattleSuccessGetItemOption[]), ES3UserType_MOD_TraitEvent_Trait_AdditionalBattleSuccessGetItemOption.Instance)
        {
            Instance = this;
        }
    }
}
