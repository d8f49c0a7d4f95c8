/*
 * Serializes MOD.Career_TriggerRoleConceptTraitOption, whose only saved property is SourceKey, and
 * arrays of it. Reading assigns SourceKey when that key is present and skips every other key. With
 * no SourceKey in the data, the field keeps its existing value.
 */
using System;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "SourceKey"})]
    public class ES3UserType_MOD_Career_TriggerRoleConceptTraitOption : ES3ObjectType
    {
        // Static handle read by the array serializer; it is null until this constructor runs.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_TriggerRoleConceptTraitOption() : base(typeof(MOD.Career_TriggerRoleConceptTraitOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_TriggerRoleConceptTraitOption)obj;
            
            // Only SourceKey is written; any other state on the object is not saved by this
            // serializer.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_TriggerRoleConceptTraitOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Every key except "SourceKey" is skipped, so extra properties in older or
                    // newer data are ignored.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The object's own default SourceKey remains if the data lacks the key.
            var instance = new MOD.Career_TriggerRoleConceptTraitOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_TriggerRoleConceptTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// Needs ES3UserType_MOD_Career_TriggerRoleConceptTraitOption constructed first for a
		/// non-null element serializer.
		/// </summary>
		public ES3UserType_MOD_Career_TriggerRoleConceptTraitOptionArray() : base(typeof(MOD.Career_TriggerRoleConceptTraitOption[]), ES3UserType_MOD_Career_TriggerRoleConceptTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
