/*
 * Converts DisableOverlayBuffData objects to and from save data through one Records list of
 * DisableOverlayBuffRecord items. Writing looks up the list serializer from the type manager.
 * Reading picks one from the generic list type, assigns the list if its name is found and skips
 * other names. A new object is made by the one-argument ReadObject, and the array type reuses this
 * serializer per element.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"Records"})]
    public class ES3UserType_DisableOverlayBuffData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DisableOverlayBuffData() : base(typeof(global::DisableOverlayBuffData))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DisableOverlayBuffData)obj;
            
            writer.WriteProperty("Records", instance.Records, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::DisableOverlayBuffData.DisableOverlayBuffRecord>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DisableOverlayBuffData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "Records":
                        // Assigns the loaded list in place of the current one. If the save has no
                        // Records entry, the field keeps its constructor value.
                        instance.Records = reader.Read<System.Collections.Generic.List<global::DisableOverlayBuffData.DisableOverlayBuffRecord>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DisableOverlayBuffData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DisableOverlayBuffDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DisableOverlayBuffDataArray() : base(typeof(global::DisableOverlayBuffData[]), ES3UserType_DisableOverlayBuffData.Instance)
        {
            Instance = this;
        }
    }
}
