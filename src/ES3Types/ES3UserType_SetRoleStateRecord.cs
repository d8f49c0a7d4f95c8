/*
 * Serializes SetRoleStateRecord for Easy Save 3 using only RecordType, stored through the enum
 * serializer, and Key, stored as a string. WriteObject emits both by name. ReadObject(reader)
 * makes a new record, and ReadObject(reader, obj) fills it from whichever of the two properties
 * are present. The constructor publishes itself in Instance, and the array serializer below takes
 * that value when it is built.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RecordType", "Key")]
    public class ES3UserType_SetRoleStateRecord : ES3ObjectType
    {
        /// <summary>
        /// Stays null until the constructor runs.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_SetRoleStateRecord() : base(typeof(SetRoleStateRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SetRoleStateRecord)obj;
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SetRoleStateRecord)obj;
            // Properties are assigned by name. An absent Key leaves the record's Key at its
            // default.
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
                        // Unknown properties are skipped so their values are consumed and reading
                        // continues.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new SetRoleStateRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_SetRoleStateRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes ES3UserType_SetRoleStateRecord.Instance as the element serializer, so that type
        /// must be constructed first.
        /// </summary>
        public ES3UserType_SetRoleStateRecordArray() : base(typeof(SetRoleStateRecord[]), ES3UserType_SetRoleStateRecord.Instance)
        {
            Instance = this;
        }
    }
}
