/*
 * Saves and loads the single Completed flag of MOD.Buff_RoleBattleBehaviorCompleteCheck for Easy
 * Save. The reader-only overload builds a new check and fills it through the populating overload,
 * which ignores any other stored names.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("Completed")]
	public class ES3UserType_MOD_Buff_RoleBattleBehaviorCompleteCheck : ES3ObjectType
	{
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleBattleBehaviorCompleteCheck() : base(typeof(MOD.Buff_RoleBattleBehaviorCompleteCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RoleBattleBehaviorCompleteCheck)obj;
            
            writer.WriteProperty("Completed", instance.Completed, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RoleBattleBehaviorCompleteCheck)obj;
            // If Completed is missing from the data, the flag keeps its constructor value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Completed":
                        instance.Completed = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skip consumes values stored under names other than Completed, so reading
                    // continues cleanly.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the object first, then lets the populating overload assign whatever it finds.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RoleBattleBehaviorCompleteCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
