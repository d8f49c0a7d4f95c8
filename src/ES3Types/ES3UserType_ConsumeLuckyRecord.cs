/*
 * Serializes ConsumeLuckyRecord for Easy Save 3 as three named properties: Value, RecordType and
 * Key. Loading goes through ReadObject(reader), which creates a blank record and passes it to
 * ReadObject(reader, obj) to be filled property by property. The constructor stores itself in
 * Instance, and the array serializer takes that value as its element type when it is constructed.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Value", "RecordType", "Key")]
    public class ES3UserType_ConsumeLuckyRecord : ES3ObjectType
    {
        /// <summary>
        /// Null until the constructor runs, and replaced each time a new instance is made.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_ConsumeLuckyRecord() : base(typeof(ConsumeLuckyRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ConsumeLuckyRecord)obj;
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ConsumeLuckyRecord)obj;
            // Properties are looked up by name, so data saved in another order still loads.
            // Properties that are absent keep the record's field defaults.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Value":
                        instance.Value = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes the value of a property this type does not know, so the
                        // loop stays in step with the data.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ConsumeLuckyRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ConsumeLuckyRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on ES3UserType_ConsumeLuckyRecord.Instance being set already. Otherwise the
        /// element type handed to the base is null.
        /// </summary>
        public ES3UserType_ConsumeLuckyRecordArray() : base(typeof(ConsumeLuckyRecord[]), ES3UserType_ConsumeLuckyRecord.Instance)
        {
            Instance = this;
        }
    }
}
