/*
 * Saves and loads TalkRecord with Easy Save 3 as just RecordType and Key. ReadObject(reader)
 * creates an empty record, and the filling overload assigns each property it recognises by name.
 * This serializer also handles the elements inside HallTalkRecord.Records whenever the type
 * manager resolves it for them. The constructor sets Instance for the array serializer to capture.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RecordType", "Key")]
    public class ES3UserType_TalkRecord : ES3ObjectType
    {
        /// <summary>
        /// Null until the constructor runs.
        /// </summary>
        public static ES3Type Instance = null;

        public ES3UserType_TalkRecord() : base(typeof(TalkRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (TalkRecord)obj;
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (TalkRecord)obj;
            // Name-based matching makes field order irrelevant, and missing properties keep their
            // defaults.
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
                        // Skip reads past a property this type does not map.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new TalkRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_TalkRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses ES3UserType_TalkRecord.Instance as it stands when this constructor runs.
        /// </summary>
        public ES3UserType_TalkRecordArray() : base(typeof(TalkRecord[]), ES3UserType_TalkRecord.Instance)
        {
            Instance = this;
        }
    }
}
