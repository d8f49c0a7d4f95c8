/*
 * Writes and reads HallShoppingRecord through Easy Save 3 as three named properties: ItemId,
 * RecordType and Key. ReadObject(reader) makes a new record and fills it through
 * ReadObject(reader, obj), which walks the stored property names. The constructor publishes itself
 * in Instance, which the array serializer reads as its element type, so the element serializer has
 * to be constructed before the array one.
 */
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's managed code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ItemId", "RecordType", "Key")]
    public class ES3UserType_HallShoppingRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_HallShoppingRecord() : base(typeof(HallShoppingRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (HallShoppingRecord)obj;
            // RecordType and Key are written here alongside ItemId, so they round-trip with the
            // record.
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (HallShoppingRecord)obj;
            // Each case assigns one field by name. A property absent from the data leaves its
            // field at the record's default.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ItemId":
                        instance.ItemId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unmapped properties are consumed rather than left unread, which keeps
                        // later properties readable.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new HallShoppingRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_HallShoppingRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses the HallShoppingRecord serializer's Instance as it stands when this constructor
        /// runs.
        /// </summary>
        public ES3UserType_HallShoppingRecordArray() : base(typeof(HallShoppingRecord[]), ES3UserType_HallShoppingRecord.Instance)
        {
            Instance = this;
        }
    }
}
