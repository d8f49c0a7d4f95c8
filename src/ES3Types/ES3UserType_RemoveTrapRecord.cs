/*
 * Writes and reads RemoveTrapRecord through Easy Save 3 using only the two properties RecordType
 * and Key. ReadObject(reader) creates a new record and hands it to ReadObject(reader, obj), which
 * assigns those two by name. The constructor stores itself in Instance, which the array serializer
 * captures as its element type.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RecordType", "Key")]
    public class ES3UserType_RemoveTrapRecord : ES3ObjectType
    {
        /// <summary>
        /// Set when this serializer is constructed, and read by the array serializer's constructor.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_RemoveTrapRecord() : base(typeof(RemoveTrapRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RemoveTrapRecord)obj;
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RemoveTrapRecord)obj;
            // Only RecordType and Key are mapped. Any other stored property goes to the default
            // branch.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes the unmapped value so the loop keeps reading the
                        // properties that follow.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RemoveTrapRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RemoveTrapRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element type comes from ES3UserType_RemoveTrapRecord.Instance at construction time.
        /// </summary>
        public ES3UserType_RemoveTrapRecordArray() : base(typeof(RemoveTrapRecord[]), ES3UserType_RemoveTrapRecord.Instance)
        {
            Instance = this;
        }
    }
}
