/*
 * Saves and loads MOD.Buff_RuleModuleStageCheck for Easy Save as a string StageKey and a bool Not.
 * On read it matches stored names to fields and skips names it does not map. The reader-only
 * overload creates the check and delegates to the populating one.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("StageKey", "Not")]
	public class ES3UserType_MOD_Buff_RuleModuleStageCheck : ES3ObjectType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RuleModuleStageCheck() : base(typeof(MOD.Buff_RuleModuleStageCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RuleModuleStageCheck)obj;
            
            // Property names double as storage keys and must match the read cases below.
            writer.WriteProperty("StageKey", instance.StageKey, ES3Type_string.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RuleModuleStageCheck)obj;
            // The order of stored properties does not matter, and a missing one leaves its field
            // unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "StageKey":
                        instance.StageKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new instance with the parameterless constructor, then fills it in place.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RuleModuleStageCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
