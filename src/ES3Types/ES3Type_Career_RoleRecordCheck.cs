/*
 * Reads and writes MOD.Career_RoleRecordCheck for Easy Save 3, along with an array form. Six
 * properties are stored: a string Key, the IsCompareValue and Not flags, a comparison enum, an int
 * CompareValue and Id. All six are written unconditionally, even when IsCompareValue is false, so
 * CompareType and CompareValue are always present in new saves. Loading matches keys by name,
 * skips the rest, and leaves fields unset by the data at their prior values.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Key", "IsCompareValue", "CompareType", "CompareValue", "Not", "Id"})]
    public class ES3UserType_MOD_Career_RoleRecordCheck : ES3ObjectType
    {
        // Filled by the constructor and captured by the array serializer's constructor.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_RoleRecordCheck() : base(typeof(MOD.Career_RoleRecordCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_RoleRecordCheck)obj;
            
            // Key and Id are separate strings, and both go through ES3Type_string.
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
            // CompareType and CompareValue are written regardless of IsCompareValue; they are
            // stored side by side and not combined here.
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_RoleRecordCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Each case maps one key to one field. Example: data {"Key", "Not"} sets those two
                // and leaves CompareValue at its earlier value.
                switch(propertyName)
                {
                    
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsCompareValue":
                        instance.IsCompareValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        // ECompareType here is the same MOD enum used by the filter and value
                        // checks.
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Unmatched keys, including any with different casing, are skipped.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Defaults from this constructor fill any key the save omits.
            var instance = new MOD.Career_RoleRecordCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_RoleRecordCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Depends on ES3UserType_MOD_Career_RoleRecordCheck having been constructed first.
		/// </summary>
		public ES3UserType_MOD_Career_RoleRecordCheckArray() : base(typeof(MOD.Career_RoleRecordCheck[]), ES3UserType_MOD_Career_RoleRecordCheck.Instance)
		{
			Instance = this;
		}
	}
}
