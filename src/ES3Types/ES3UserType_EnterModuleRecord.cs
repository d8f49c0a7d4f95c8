/*
 * Writes and reads EnterModuleRecord through Easy Save 3. ModuleKey and Key are stored as strings,
 * and RecordType is stored through the generic enum serializer. The parameterless ReadObject
 * allocates a new record and delegates to the overload that fills an existing object. Instance is
 * set in the constructor and read by the array serializer's constructor, so creation order
 * matters.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ModuleKey", "RecordType", "Key")]
    public class ES3UserType_EnterModuleRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_EnterModuleRecord() : base(typeof(EnterModuleRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (EnterModuleRecord)obj;
            // Property names written here must match the case labels in ReadObject, or the value
            // is skipped on load.
            writer.WriteProperty("ModuleKey", instance.ModuleKey, ES3Type_string.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (EnterModuleRecord)obj;
            // Each stored property is handled once by name. Anything not written by the current
            // WriteObject falls to the default branch.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ModuleKey":
                        instance.ModuleKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "RecordType":
                        // RecordType is read back as EGameRecordType through the shared enum
                        // serializer.
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new EnterModuleRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_EnterModuleRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Wraps arrays of EnterModuleRecord, using whatever the element serializer's Instance
        /// holds at this moment.
        /// </summary>
        public ES3UserType_EnterModuleRecordArray() : base(typeof(EnterModuleRecord[]), ES3UserType_EnterModuleRecord.Instance)
        {
            Instance = this;
        }
    }
}
