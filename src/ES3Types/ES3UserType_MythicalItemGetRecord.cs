/*
 * Serializes MythicalItemGetRecord for Easy Save 3 as four named properties: Index as an int, Name
 * and Key as strings, and RecordType as an enum. WriteObject emits all four. ReadObject(reader,
 * obj) assigns whichever of them appear in the data, and ReadObject(reader) provides the fresh
 * object to fill. The constructor publishes itself in Instance, and the array serializer reads
 * that value as its element serializer.
 */
using System;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Index", "Name", "RecordType", "Key")]
    public class ES3UserType_MythicalItemGetRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MythicalItemGetRecord() : base(typeof(MythicalItemGetRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MythicalItemGetRecord)obj;
            // Index and Name are independent properties, so one can load even if the other is
            // missing.
            writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
            writer.WriteProperty("Name", instance.Name, ES3Type_string.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MythicalItemGetRecord)obj;
            // Name matching makes load order-independent. For example, data holding only Name and
            // Key leaves Index at 0 and RecordType at its default.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Index":
                        instance.Index = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Name":
                        instance.Name = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skipping an unknown property consumes its value so the following names
                        // are still read correctly.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MythicalItemGetRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MythicalItemGetRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer is taken from ES3UserType_MythicalItemGetRecord.Instance at
        /// construction time.
        /// </summary>
        public ES3UserType_MythicalItemGetRecordArray() : base(typeof(MythicalItemGetRecord[]), ES3UserType_MythicalItemGetRecord.Instance)
        {
            Instance = this;
        }
    }
}
