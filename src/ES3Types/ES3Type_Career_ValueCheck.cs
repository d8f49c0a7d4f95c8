/*
 * Lets Easy Save 3 store MOD.Career_ValueCheck and its array, with four properties: a ValueType
 * enum, a CompareType enum, an int CompareValue and Id. The static import of MOD.Career_ValueCheck
 * only shortens names, and the read names the nested EValueType in full. Keys are matched by name
 * on load, unknown ones are skipped, and fields without a key keep their value.
 */
using System;
using ES3Internal;
using UnityEngine;
using static MOD.Career_ValueCheck;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "ValueType", "CompareType", "CompareValue", "Id"})]
    public class ES3UserType_MOD_Career_ValueCheck : ES3ObjectType
    {
        // Assigned in the constructor and read by ES3UserType_MOD_Career_ValueCheckArray.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_ValueCheck() : base(typeof(MOD.Career_ValueCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_ValueCheck)obj;
            
            // Both enums share ES3Type_enum, so only the keys "ValueType" and "CompareType"
            // distinguish them in the data.
            writer.WriteProperty("ValueType", instance.ValueType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_ValueCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ValueType":
                        // EValueType is nested inside Career_ValueCheck, and the type argument
                        // tells ES3Type_enum which enum to produce.
                        instance.ValueType = reader.Read<MOD.Career_ValueCheck.EValueType>(ES3Type_enum.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Example: data {"CompareValue", "Extra"} sets CompareValue, skips "Extra",
                    // and leaves the other three fields unchanged.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Constructor defaults cover keys missing from the save.
            var instance = new MOD.Career_ValueCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_ValueCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer must be constructed before this one, since its static Instance is
		/// passed to the base.
		/// </summary>
		public ES3UserType_MOD_Career_ValueCheckArray() : base(typeof(MOD.Career_ValueCheck[]), ES3UserType_MOD_Career_ValueCheck.Instance)
		{
			Instance = this;
		}
	}
}
