/*
 * Maps MOD.Buff_SelfCharacterIdCheck to Easy Save data as an int CharacterId and a bool Not.
 * Loading matches stored names to fields in any order and skips unknown names. The reader-only
 * overload builds a new check and delegates to the populating overload.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CharacterId", "Not")]
	public class ES3UserType_MOD_Buff_SelfCharacterIdCheck : ES3ObjectType
	{
        /// <summary>
        /// Set to the last constructed converter. The array converter reads it in its own
        /// constructor.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SelfCharacterIdCheck() : base(typeof(MOD.Buff_SelfCharacterIdCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_SelfCharacterIdCheck)obj;
            
            writer.WriteProperty("CharacterId", instance.CharacterId, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_SelfCharacterIdCheck)obj;
            // A property missing from the data leaves its field at its existing value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CharacterId":
                        instance.CharacterId = reader.Read<System.Int32>(ES3Type_int.Instance);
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
        /// Creates the check, then fills it in place, so constructor defaults cover any gaps.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_SelfCharacterIdCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
