/*
 * Saves and loads GameWorldShoppingRecord with Easy Save 3. It stores ItemId and Cost as ints,
 * RecordType as an enum and Key as a string, each under its own property name. On load,
 * ReadObject(reader) creates an empty record and the filling overload assigns fields by matching
 * names. The constructor stores itself in Instance, and the array serializer captures that field
 * when it is built.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ItemId", "Cost", "RecordType", "Key")]
    public class ES3UserType_GameWorldShoppingRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GameWorldShoppingRecord() : base(typeof(GameWorldShoppingRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GameWorldShoppingRecord)obj;
            // ItemId and Cost both use the int serializer. They stay separate only because their
            // property names differ.
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("Cost", instance.Cost, ES3Type_int.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GameWorldShoppingRecord)obj;
            // Reading is driven by the names in the data, not by the order of writes above. A
            // record saved without Cost, for example, loads with Cost left at 0.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ItemId":
                        instance.ItemId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Cost":
                        instance.Cost = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skipping keeps the reader aligned when the data holds properties this
                        // type does not map.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GameWorldShoppingRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GameWorldShoppingRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer passed here is the one registered in
        /// ES3UserType_GameWorldShoppingRecord.Instance at construction time.
        /// </summary>
        public ES3UserType_GameWorldShoppingRecordArray() : base(typeof(GameWorldShoppingRecord[]), ES3UserType_GameWorldShoppingRecord.Instance)
        {
            Instance = this;
        }
    }
}
