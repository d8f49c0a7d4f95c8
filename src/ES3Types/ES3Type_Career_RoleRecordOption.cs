/*
 * Gives Easy Save 3 the save format for MOD.Career_RoleRecordOption and its array. Five properties
 * are written: the IsAddRecord flag, a string Key, an int Count, a float Value and SourceKey. On
 * load, each saved key present is read back with the same serializer kind it was written with, and
 * unknown keys are skipped. A fresh object is created only by the parameterless ReadObject, which
 * then delegates.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "IsAddRecord", "Key", "Count", "Value", "SourceKey"})]
    public class ES3UserType_MOD_Career_RoleRecordOption : ES3ObjectType
    {
        // Set once the constructor runs; it is used by the array serializer.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_RoleRecordOption() : base(typeof(MOD.Career_RoleRecordOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_RoleRecordOption)obj;
            
            writer.WriteProperty("IsAddRecord", instance.IsAddRecord, ES3Type_bool.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            // Count is stored as an int and Value as a float. Loading must use the same kinds, as
            // the read cases do, so that the stored value round-trips.
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_RoleRecordOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsAddRecord":
                        instance.IsAddRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Value":
                        // Value is read as Single through ES3Type_float, mirroring the write.
                        instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // An unrecognised key is skipped. Example: "Amount" in place of "Count" leaves
                    // Count at its default.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Keys absent from the data keep the defaults this constructor sets.
            var instance = new MOD.Career_RoleRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_RoleRecordOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// ES3UserType_MOD_Career_RoleRecordOption must be constructed before this, or the base
		/// receives a null element serializer.
		/// </summary>
		public ES3UserType_MOD_Career_RoleRecordOptionArray() : base(typeof(MOD.Career_RoleRecordOption[]), ES3UserType_MOD_Career_RoleRecordOption.Instance)
		{
			Instance = this;
		}
	}
}
