/*
 * Saves and loads HallTalkRecord with Easy Save 3. The nested Records list is stored through the
 * List<TalkRecord> serializer obtained from ES3TypeMgr, and RecordType and Key are stored as an
 * enum and a string. ReadObject(reader) creates a record whose Records list starts empty and
 * passes it to the filling overload. The constructor sets Instance for the array serializer to
 * pick up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Records", "RecordType", "Key")]
    public class ES3UserType_HallTalkRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_HallTalkRecord() : base(typeof(HallTalkRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (HallTalkRecord)obj;
            // No static serializer is named for List<TalkRecord>, so ES3TypeMgr resolves one at
            // write time.
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<TalkRecord>)));
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (HallTalkRecord)obj;
            // Properties are applied by name. If Records is absent, the record keeps the empty
            // list from its field initializer.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Records":
                        // The loaded list replaces the one created by the field initializer,
                        // rather than being merged into it.
                        instance.Records = reader.Read<List<TalkRecord>>();
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip steps over a property's value that this serializer does not map.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new HallTalkRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_HallTalkRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_HallTalkRecord.Instance, which must already be set.
        /// </summary>
        public ES3UserType_HallTalkRecordArray() : base(typeof(HallTalkRecord[]), ES3UserType_HallTalkRecord.Instance)
        {
            Instance = this;
        }
    }
}
