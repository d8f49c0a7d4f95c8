/*
 * Maps a TimeCheck to seven named properties for the ES3 serializer and back, plus an array
 * serializer built on it. WriteObject emits every field in a fixed order. ReadObject accepts the
 * fields in any order, fills only the names it recognises and skips the rest, so a field missing
 * from the data keeps the value the TimeCheck constructor gave it.
 */
using System;
using UnityEngine;

namespace ES3Types
{
	[UnityEngine.Scripting.Preserve]
	[ES3Properties(new string[]{"IsLoadRecord", "ElementKey", "WorldKey", "RecordType", "Time", "Type", "_key"})]
	public class ES3UserType_TimeCheck : ES3ObjectType
	{
        public static ES3Type Instance = null;

        public ES3UserType_TimeCheck() : base(typeof(global::TimeCheck))
        {
			Instance = this;
			priority = 1;
		}


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::TimeCheck)obj;
			
            #region Attributes
			writer.WriteProperty("IsLoadRecord", instance.IsLoadRecord, ES3Type_bool.Instance);
			writer.WriteProperty("ElementKey", instance.ElementKey, ES3Type_string.Instance);
			writer.WriteProperty("WorldKey", instance.WorldKey, ES3Type_string.Instance);
			// Both enum fields use the shared enum serializer on write; on read the generic
			// argument of reader.Read supplies the concrete enum type, ERecordType here and
			// TimeCheck.EType for Type.
			writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
			writer.WriteProperty("Time", instance.Time, ES3Type_float.Instance);
			writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
			writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
			#endregion
		}

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::TimeCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
					case "IsLoadRecord":
						instance.IsLoadRecord = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ElementKey":
						instance.ElementKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "WorldKey":
						instance.WorldKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "RecordType":
						instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
						break;
					case "Time":
						instance.Time = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "Type":
						instance.Type = reader.Read<global::TimeCheck.EType>(ES3Type_enum.Instance);
						break;
					case "_key":
						instance._key = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					// Unknown names, for example one left by a field removed from TimeCheck, are
					// skipped so the remaining properties still load; a renamed key string lands
					// here too and its stored value is not loaded.
					default:
						reader.Skip();
						break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::TimeCheck();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TimeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_TimeCheck.Instance at construction, so it captures null if the element
        /// serializer has not been constructed yet.
        /// </summary>
        public ES3UserType_TimeCheckArray() : base(typeof(global::TimeCheck[]), ES3UserType_TimeCheck.Instance)
        {
            Instance = this;
        }
    }
}
