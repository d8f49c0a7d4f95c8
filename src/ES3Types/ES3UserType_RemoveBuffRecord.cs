/*
 * Saves and loads RemoveBuffRecord with Easy Save 3 as the properties BuffId, RecordType and Key.
 * WriteObject writes each one under its name. ReadObject(reader, obj) assigns them by name, and
 * ReadObject(reader) creates the empty record it fills. The constructor stores itself in the
 * static Instance, and the array serializer reads that field as its element type, so construction
 * order matters.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("BuffId", "RecordType", "Key")]
    public class ES3UserType_RemoveBuffRecord : ES3ObjectType
    {
        /// <summary>
        /// Null until this serializer's constructor runs.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_RemoveBuffRecord() : base(typeof(RemoveBuffRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RemoveBuffRecord)obj;
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RemoveBuffRecord)obj;
            // Stored properties are matched by name, so their order is free. A missing BuffId
            // stays 0.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "BuffId":
                        instance.BuffId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unrecognised properties are read past, which keeps the reader aligned
                        // for the rest of the object.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RemoveBuffRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RemoveBuffRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses the RemoveBuffRecord serializer's Instance, which has to be set before this runs.
        /// </summary>
        public ES3UserType_RemoveBuffRecordArray() : base(typeof(RemoveBuffRecord[]), ES3UserType_RemoveBuffRecord.Instance)
        {
            Instance = this;
        }
    }
}
