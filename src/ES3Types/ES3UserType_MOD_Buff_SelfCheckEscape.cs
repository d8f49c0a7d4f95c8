/*
 * Saves and loads the single Not flag of MOD.Buff_SelfCheckEscape for Easy Save. The reader-only
 * overload builds a new check and fills it through the populating overload, which skips any other
 * stored names.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Not")]
	public class ES3UserType_MOD_Buff_SelfCheckEscape : ES3ObjectType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfCheckEscape() : base(typeof(MOD.Buff_SelfCheckEscape)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_SelfCheckEscape)obj;
            
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_SelfCheckEscape)obj;
            // If Not is absent from the data, the flag keeps its constructor value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skip consumes values for other names so the loop can move on to the next
                    // property.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Construction and population are split so that both load paths share one switch.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_SelfCheckEscape();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
