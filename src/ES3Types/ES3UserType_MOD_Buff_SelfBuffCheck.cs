/*
 * Saves and loads MOD.Buff_SelfBuffCheck for Easy Save as an int BuffId and a bool Not. Reading
 * assigns each recognised stored name and skips others. The reader-only overload creates the check
 * before filling it.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("BuffId", "Not")]
	public class ES3UserType_MOD_Buff_SelfBuffCheck : ES3ObjectType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfBuffCheck() : base(typeof(MOD.Buff_SelfBuffCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_SelfBuffCheck)obj;
            
            // These key strings must stay identical to the case labels in ReadObject, or the value
            // is skipped on load.
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_SelfBuffCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skip moves past values stored under names this converter does not map.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Fields absent from the data keep the constructor's values.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_SelfBuffCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
