/*
 * Converts DamageChangePercentRecord objects to and from save data. WriteObject emits the
 * SourceKey string and the nested DamageChangeElement, and ReadObject walks the saved property
 * names and assigns each match onto a record. The one-argument ReadObject builds a fresh record
 * and hands it to that walk. The array type reuses this serializer for each element of a record
 * array, taking it from the static Instance field that the record constructor fills.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"SourceKey", "DamageChangeElement"})]
    public class ES3UserType_DamageChangePercentRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        // Publishes this object through the static Instance. The array constructor below reads
        // that field, so this constructor has to run first or the array gets a null element
        // serializer.
        public ES3UserType_DamageChangePercentRecord() : base(typeof(global::DamageChangePercentData.DamageChangePercentRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DamageChangePercentData.DamageChangePercentRecord)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            // The nested element is written by its own serializer's Instance, so that serializer
            // must already be constructed when a record is saved.
            writer.WriteProperty("DamageChangeElement", instance.DamageChangeElement, ES3UserType_DamageChangePercentElement.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DamageChangePercentData.DamageChangePercentRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "DamageChangeElement":
                        instance.DamageChangeElement = reader.Read<global::DamageChangePercentData.DamageChangePercentElement>(ES3UserType_DamageChangePercentElement.Instance);
                        break;
                    // Unknown names, such as a property this type no longer lists, are stepped
                    // over so the rest of the record still loads.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DamageChangePercentData.DamageChangePercentRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DamageChangePercentRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DamageChangePercentRecordArray() : base(typeof(global::DamageChangePercentData.DamageChangePercentRecord[]), ES3UserType_DamageChangePercentRecord.Instance)
        {
            Instance = this;
        }
    }
}
