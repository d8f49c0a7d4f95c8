/*
 * Saves and loads ItemEvent.ItemTraitCheck with Easy Save 3. Id is a MOD.NameToId and is handed to
 * the NameToId user type's serializer, while IsExit is a plain bool. Reading matches stored names
 * to fields and skips any others. The array type handles ItemTraitCheck[] through this type's
 * static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Id", "IsExit")]
    public class ES3UserType_ItemEvent_ItemTraitCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ItemTraitCheck() : base(typeof(ItemEvent.ItemTraitCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ItemTraitCheck)obj;
            
            // Id is a nested object whose contents are written by ES3UserType_MOD_NameToId. That
            // type's static Instance has to be set before this write and the matching read run.
            writer.WriteProperty("Id", instance.Id, ES3UserType_MOD_NameToId.Instance);
            writer.WriteProperty("IsExit", instance.IsExit, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ItemTraitCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Id":
                        // Reading Id passes the same nested serializer to Read, so writing and
                        // reading agree on NameToId's layout.
                        instance.Id = reader.Read<MOD.NameToId>(ES3UserType_MOD_NameToId.Instance);
                        break;
                    case "IsExit":
                        instance.IsExit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.ItemTraitCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ItemTraitCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ItemTraitCheckArray() : base(typeof(ItemEvent.ItemTraitCheck[]), ES3UserType_ItemEvent_ItemTraitCheck.Instance)
        {
            Instance = this;
        }
    }
}
