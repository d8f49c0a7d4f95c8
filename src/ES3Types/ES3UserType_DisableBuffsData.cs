/*
 * Converts DisableBuffsData objects to and from save data through a single Records list of
 * DisableBuffsRecord items. The list serializer is looked up from the type manager when writing
 * and chosen from the generic type when reading. ReadObject fills a new or given object, skipping
 * any other saved names, and the array type reuses this serializer per element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"Records"})]
    public class ES3UserType_DisableBuffsData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DisableBuffsData() : base(typeof(global::DisableBuffsData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DisableBuffsData)obj;
            
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::DisableBuffsData.DisableBuffsRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DisableBuffsData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Records":
                        // The whole list is replaced by the one read from the save; records the
                        // object held before are not merged in.
                        instance.Records = reader.Read<System.Collections.Generic.List<global::DisableBuffsData.DisableBuffsRecord>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Without a Records entry in the save, the new object's list stays as its constructor left
        // it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DisableBuffsData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DisableBuffsDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DisableBuffsDataArray() : base(typeof(global::DisableBuffsData[]), ES3UserType_DisableBuffsData.Instance)
        {
            Instance = this;
        }
    }
}
