/*
 * Saves and loads MOD.Career_SanStateCheck, with three properties: a global ESanState State, a Not
 * flag and Id. An array serializer is built on the element serializer's static Instance. Load
 * matches keys by name, skips the rest, and leaves missing fields untouched.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "State", "Not", "Id"})]
    public class ES3UserType_MOD_Career_SanStateCheck : ES3ObjectType
    {
        // Null until the constructor assigns it.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_SanStateCheck() : base(typeof(MOD.Career_SanStateCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_SanStateCheck)obj;
            
            // The enum goes through the shared ES3Type_enum; on read, the generic argument
            // ESanState chooses the type.
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_SanStateCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                // Example: data {"State", "Id"} with no "Not" loads State and Id and leaves Not at
                // its current value.
                switch(propertyName)
                {
                    
                    case "State":
                        instance.State = reader.Read<global::ESanState>(ES3Type_enum.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips unknown keys so that extra saved properties do not block loading.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // A new object with constructor defaults for any absent key.
            var instance = new MOD.Career_SanStateCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_SanStateCheckArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Relies on the element serializer having been constructed first.
		/// </summary>
		public ES3UserType_MOD_Career_SanStateCheckArray() : base(typeof(MOD.Career_SanStateCheck[]), ES3UserType_MOD_Career_SanStateCheck.Instance)
		{
			Instance = this;
		}
	}
}
