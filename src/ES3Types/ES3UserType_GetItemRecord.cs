/*
 * Serializes GetItemRecord for Easy Save 3 as the properties Id, RecordType and Key. WriteObject
 * writes them by name, and the filling ReadObject assigns them back by name. The parameterless
 * ReadObject supplies a new record to fill. Constructing the serializer sets the static Instance,
 * which the array serializer needs when it is constructed.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id", "RecordType", "Key")]
    public class ES3UserType_GetItemRecord : ES3ObjectType
    {
        /// <summary>
        /// Holds the most recently constructed serializer, and stays null before any is made.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_GetItemRecord() : base(typeof(GetItemRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GetItemRecord)obj;
            writer.WriteProperty("Id", instance.Id, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GetItemRecord)obj;
            // Because matching is by name, a missing Id leaves the record's Id at 0, and property
            // order in the file is irrelevant.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        instance.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip reads past an unmapped property's value so the next name lines up
                        // with its value.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GetItemRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GetItemRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_GetItemRecord.Instance as the element type, so that serializer must
        /// exist first.
        /// </summary>
        public ES3UserType_GetItemRecordArray() : base(typeof(GetItemRecord[]), ES3UserType_GetItemRecord.Instance)
        {
            Instance = this;
        }
    }
}
