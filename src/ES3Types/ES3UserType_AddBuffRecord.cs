/*
 * Saves and loads AddBuffRecord objects with Easy Save 3. WriteObject emits BuffId, RecordType and
 * Key as named properties. ReadObject(reader) builds an empty record and fills it through
 * ReadObject(reader, obj). The constructor publishes itself in the static Instance. The array
 * serializer below reads that field when it is built, so this serializer has to be constructed
 * first.
 */
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's managed code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("BuffId", "RecordType", "Key")]
    public class ES3UserType_AddBuffRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_AddBuffRecord() : base(typeof(AddBuffRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (AddBuffRecord)obj;
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (AddBuffRecord)obj;
            // Fields are matched by property name, so stored order does not matter. A property
            // missing from the data leaves its field at the default.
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
                        // An unrecognised property is skipped, so the reader moves past its value
                        // and the properties after it still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new AddBuffRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_AddBuffRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Array elements go through the element serializer's Instance as it stands when this
        /// constructor runs.
        /// </summary>
        public ES3UserType_AddBuffRecordArray() : base(typeof(AddBuffRecord[]), ES3UserType_AddBuffRecord.Instance)
        {
            Instance = this;
        }
    }
}
