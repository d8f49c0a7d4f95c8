/*
 * Converts a GamePlayEvent.SaveShopRecord to and from Easy Save data. It writes Record, RecordType
 * and _baseKey as named properties and assigns them back by name on load. The constructor stores
 * itself in a static Instance, which the array type below hands on as its element serializer, so
 * this type must be built before the array type. Loading either fills a given object or first
 * creates one with the parameterless constructor.
 */
#pragma warning disable CS0104 // For Easy Save user types with the same name as Unity types (e.g. Color)

using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;
using TMPro;


#pragma warning restore CS0104

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
    "Record",
    "RecordType",
    "_baseKey"
)]
    public class ES3UserType_GamePlayEvent_SaveShopRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_SaveShopRecord() : base(typeof(GamePlayEvent.SaveShopRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.SaveShopRecord)obj;
            
            // Each written name must equal a case label in ReadObject. A renamed key would hit
            // Skip on load and leave that field at its prior value.
            writer.WriteProperty("Record", instance.Record, ES3Type_string.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.SaveShopRecord)obj;
            // Properties are matched by name, so their order in the data does not matter. A
            // repeated name keeps the later value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Record":
                        instance.Record = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<GamePlayEvent.Record.ERecordType>(ES3Type_enum.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown keys are stepped over so the remaining properties still load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.SaveShopRecord();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SaveShopRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element type's Instance at this moment. If that type has not been constructed
        /// yet, null is passed to the base.
        /// </summary>
        public ES3UserType_GamePlayEvent_SaveShopRecordArray() : base(typeof(GamePlayEvent.SaveShopRecord[]), ES3UserType_GamePlayEvent_SaveShopRecord.Instance)
        {
            Instance = this;
        }
    }
}
