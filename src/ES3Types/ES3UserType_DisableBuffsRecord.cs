/*
 * Converts DisableBuffsRecord objects, nested in DisableBuffsData, to and from save data as a
 * SourceKey string and a Datas list of MOD.DisableBuffElementData. ReadObject walks the saved
 * property names, assigns the two it knows and skips others. The one-argument overload first
 * builds a new record for it to fill. The array type applies this serializer to each element of a
 * record array.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"SourceKey", "Datas"})]
    public class ES3UserType_DisableBuffsRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DisableBuffsRecord() : base(typeof(global::DisableBuffsData.DisableBuffsRecord))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DisableBuffsData.DisableBuffsRecord)obj;
            
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
            // The list serializer comes from the type manager by the closed
            // List<DisableBuffElementData> type at each write.
            writer.WriteProperty("Datas", instance.Datas, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::MOD.DisableBuffElementData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DisableBuffsData.DisableBuffsRecord)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Datas":
                        // Replaces the record's Datas list with the loaded one rather than adding
                        // to it.
                        instance.Datas = reader.Read<System.Collections.Generic.List<global::MOD.DisableBuffElementData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Constructs the record before filling it, so a save without Datas leaves the list as the
        // constructor set it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DisableBuffsData.DisableBuffsRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DisableBuffsRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DisableBuffsRecordArray() : base(typeof(global::DisableBuffsData.DisableBuffsRecord[]), ES3UserType_DisableBuffsRecord.Instance)
        {
            Instance = this;
        }
    }
}
