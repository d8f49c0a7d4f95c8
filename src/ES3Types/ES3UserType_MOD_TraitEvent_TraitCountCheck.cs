/*
 * Persists a TraitCountCheck through Easy Save as three enums (Type, State, CompareType) and an
 * integer Count. WriteObject stores each under its own name using the shared enum and int
 * serializers. The fill overload matches names as they come and recovers each enum's concrete type
 * from the generic argument. The create overload constructs the object and fills it, and the array
 * type hands each element to this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"Type", "State", "CompareType", "Count"})]
    public class ES3UserType_MOD_TraitEvent_TraitCountCheck : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_TraitCountCheck() : base(typeof(MOD.TraitEvent.TraitCountCheck)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.TraitCountCheck)obj;
            
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.TraitCountCheck)obj;
            // Properties can arrive in any order: unknown names are skipped and a repeated name
            // keeps its last value.
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "Type":
                        instance.Type = reader.Read<MOD.ETraitType>(ES3Type_enum.Instance);
                        break;
                    case "State":
                        instance.State = reader.Read<ETraitState>(ES3Type_enum.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Absent keys leave this new object's constructor values untouched.
            var instance = new MOD.TraitEvent.TraitCountCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_TraitCountCheckArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element Instance now, so the object type is expected to be built first.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_TraitCountCheckArray() : base(typeof(MOD.TraitEvent.TraitCountCheck[]), ES3UserType_MOD_TraitEvent_TraitCountCheck.Instance)
        {
            Instance = this;
        }
    }
}
