/*
 * Converts MOD.Buff_RoleGoodSkillOption to and from Easy Save data as two properties, an int
 * ChangeValue and a string SourceKey. Reading matches stored names to fields and skips any others.
 * The reader-only overload builds a fresh option before filling it.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("ChangeValue", "SourceKey")]
	public class ES3UserType_MOD_Buff_RoleGoodSkillOption : ES3ObjectType
	{
        /// <summary>
        /// The last constructed converter, which the array converter takes as its element
        /// converter.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RoleGoodSkillOption() : base(typeof(MOD.Buff_RoleGoodSkillOption)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RoleGoodSkillOption)obj;
            
            writer.WriteProperty("ChangeValue", instance.ChangeValue, ES3Type_int.Instance);
            // SourceKey is written through the string converter, under the same key the read case
            // expects.
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RoleGoodSkillOption)obj;
            // Either property may be absent, and the field then keeps its existing value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ChangeValue":
                        instance.ChangeValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// The constructor's defaults survive for any property the data lacks.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RoleGoodSkillOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
