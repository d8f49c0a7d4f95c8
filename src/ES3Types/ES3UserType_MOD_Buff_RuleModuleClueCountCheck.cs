/*
 * Serializes MOD.Buff_RuleModuleClueCountCheck for Easy Save as three properties: a bool
 * CheckCurModule, an ECompareType enum and an int CompareValue. WriteObject stores them by name.
 * ReadObject assigns each recognised name it finds and skips the rest. The reader-only overload
 * creates a new check before filling it.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("CheckCurModule", "CompareType", "CompareValue")]
	public class ES3UserType_MOD_Buff_RuleModuleClueCountCheck : ES3ObjectType
	{
        /// <summary>
        /// The latest converter instance. The matching array converter takes it as its element
        /// converter when constructed.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RuleModuleClueCountCheck() : base(typeof(MOD.Buff_RuleModuleClueCountCheck)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_RuleModuleClueCountCheck)obj;
            
            writer.WriteProperty("CheckCurModule", instance.CheckCurModule, ES3Type_bool.Instance);
            // The enum goes through the shared enum converter, and its concrete type comes back
            // only from Read<MOD.ECompareType> on load.
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_RuleModuleClueCountCheck)obj;
            // Stored properties may come in any order, and a missing one leaves its field
            // untouched.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CheckCurModule":
                        instance.CheckCurModule = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    // Unrecognised names are skipped so their values do not disrupt reading the
                    // remaining properties.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_RuleModuleClueCountCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
