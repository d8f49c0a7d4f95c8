/*
 * Persists a TraitRepeateCountCheck through Easy Save as two flags (CountCheck, TimesCheck), a
 * CompareType enum and two integers (CompareCount, CompareTimes). WriteObject emits all five by
 * name with the matching built-in serializers. The fill overload assigns each one it recognizes
 * and skips the rest. The create overload constructs the object and fills it, and the array type
 * routes each element through this type's Instance.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] {"CountCheck", "TimesCheck", "CompareType", "CompareCount", "CompareTimes"})]
    public class ES3UserType_MOD_TraitEvent_TraitRepeateCountCheck : ES3ObjectType
    {
        public static ES3Type Instance;
        
        public ES3UserType_MOD_TraitEvent_TraitRepeateCountCheck() : base(typeof(MOD.TraitEvent.TraitRepeateCountCheck)) { Instance = this; priority = 1; }
        
        protected override void WriteObject(object obj, ES3Writer writer) {
            var instance = (MOD.TraitEvent.TraitRepeateCountCheck)obj;
            
            // Both flags and both integers are written whatever the flags' values, so a load
            // restores all five fields together.
            writer.WriteProperty("CountCheck", instance.CountCheck, ES3Type_bool.Instance);
            writer.WriteProperty("TimesCheck", instance.TimesCheck, ES3Type_bool.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareCount", instance.CompareCount, ES3Type_int.Instance);
            writer.WriteProperty("CompareTimes", instance.CompareTimes, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj) {
            var instance = (MOD.TraitEvent.TraitRepeateCountCheck)obj;
            foreach(var propertyName in reader.Properties) {
                switch(propertyName) {
                    case "CountCheck":
                        instance.CountCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TimesCheck":
                        instance.TimesCheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        // The enum is written with the shared enum serializer, and the generic
                        // argument here is what restores it as MOD.ECompareType.
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareCount":
                        instance.CompareCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CompareTimes":
                        instance.CompareTimes = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        // Skipping consumes the unknown value, so the next key is read from the
                        // right position.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.TraitEvent.TraitRepeateCountCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_TraitEvent_TraitRepeateCountCheckArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element Instance is read at construction.
        /// </summary>
        public ES3UserType_MOD_TraitEvent_TraitRepeateCountCheckArray() : base(typeof(MOD.TraitEvent.TraitRepeateCountCheck[]), ES3UserType_MOD_TraitEvent_TraitRepeateCountCheck.Instance)
        {
            Instance = this;
        }
    }
}
