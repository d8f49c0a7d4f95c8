/*
 * Converts MOD.Buff_SaveRecordOption to and from Easy Save data as five named properties:
 * RecordKey, Count, Value, SaveCurrentBattleRound and SourceKey. WriteObject writes all five with
 * their primitive converters. ReadObject matches each name in the stored data to its field and
 * skips unknown names. The reader-only overload builds a new option and fills it through the
 * populating overload.
 */
using UnityEngine;
using System;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
	[ES3PropertiesAttribute("RecordKey", "Count", "Value", "SaveCurrentBattleRound", "SourceKey")]
	public class ES3UserType_MOD_Buff_SaveRecordOption : ES3ObjectType
	{
        /// <summary>
        /// The most recently constructed converter, read by the array converter's constructor.
        /// </summary>
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_SaveRecordOption() : base(typeof(MOD.Buff_SaveRecordOption)) 
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Buff_SaveRecordOption)obj;
            
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            // Count is an int and Value is a float. The read side uses Int32 and Single, so the
            // stored types line up.
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
            writer.WriteProperty("SaveCurrentBattleRound", instance.SaveCurrentBattleRound, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Buff_SaveRecordOption)obj;
            // Each name is handled on its own, so the order of properties in the data does not
            // matter and missing fields keep their values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "SaveCurrentBattleRound":
                        instance.SaveCurrentBattleRound = reader.Read<System.Boolean>(ES3Type_bool.Instance);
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
        /// The constructor's defaults remain for anything the loop did not assign.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.Buff_SaveRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
