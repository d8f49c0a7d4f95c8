/*
 * Saves and loads ItemEvent.ClueNumCheck objects with Easy Save 3. It writes the Count and TarType
 * fields as named properties and reads them back in whatever order they appear. The object type
 * sets its static Instance when it is constructed. The array type below reads that static to
 * handle ClueNumCheck[], so the element type has to be constructed first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Count", "TarType")]
    public class ES3UserType_ItemEvent_ClueNumCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ClueNumCheck() : base(typeof(ItemEvent.ClueNumCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ClueNumCheck)obj;
            
            writer.WriteProperty("Count", instance.Count, ES3Type_int.Instance);
            writer.WriteProperty("TarType", instance.TarType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ClueNumCheck)obj;
            // Looping over the property names found in the data means the read does not depend on
            // write order. Names with no case are skipped so their values don't shift the reader.
            // Names that are absent leave their field unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Count":
                        instance.Count = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "TarType":
                        instance.TarType = reader.Read<ItemEvent.ClueNumCheck.EType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.ClueNumCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ClueNumCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ClueNumCheckArray() : base(typeof(ItemEvent.ClueNumCheck[]), ES3UserType_ItemEvent_ClueNumCheck.Instance)
        {
            Instance = this;
        }
    }
}
