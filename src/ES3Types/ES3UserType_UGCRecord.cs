/*
 * Serializes UGCRecord for ES3 as a single property, SubscribeItems, a list of UGCItemLocalData
 * whose ES3Type is looked up by its closed generic type. Reading fills either an existing record
 * or, through the create overload, a new one, and skips any other name found in the data.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("SubscribeItems")]
    public class ES3UserType_UGCRecord : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_UGCRecord() : base(typeof(UGCRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (UGCRecord)obj;

            writer.WriteProperty("SubscribeItems", instance.SubscribeItems, ES3TypeMgr.GetES3Type(typeof(List<UGCItemLocalData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UGCRecord)obj;
            foreach (string propertyName in reader.Properties)
            {
                // With only one known property, an if stands in for a switch; any other name is
                // skipped so the reader stays aligned.
                if (propertyName == "SubscribeItems")
                {
                    instance.SubscribeItems = reader.Read<List<UGCItemLocalData>>();
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new UGCRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_UGCRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_UGCRecord.Instance, so that type must already be constructed for this
        /// array type to get a non-null element serializer.
        /// </summary>
        public ES3UserType_UGCRecordArray() : base(typeof(UGCRecord[]), ES3UserType_UGCRecord.Instance)
        {
            Instance = this;
        }
    }
}
