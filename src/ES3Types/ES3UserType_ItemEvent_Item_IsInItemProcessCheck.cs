/*
 * Saves and loads ItemEvent.Item_IsInItemProcessCheck with Easy Save 3 as one bool property, Not.
 * WriteObject writes it under that name. ReadObject looks for it among the stored names and skips
 * anything else. The array type pairs Item_IsInItemProcessCheck[] with this type's static
 * Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Not")]
    public class ES3UserType_ItemEvent_Item_IsInItemProcessCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_Item_IsInItemProcessCheck() : base(typeof(ItemEvent.Item_IsInItemProcessCheck))
        { 
            Instance = this; 
            // Each construction sets priority to 1 and publishes itself through Instance. The
            // array type's constructor depends on that Instance already being set.
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.Item_IsInItemProcessCheck)obj;
            
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.Item_IsInItemProcessCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.Item_IsInItemProcessCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_Item_IsInItemProcessCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Only the element serializer is passed on; handling the array element by element is left
        /// to ES3ArrayType.
        /// </summary>
        public ES3UserType_ItemEvent_Item_IsInItemProcessCheckArray() : base(typeof(ItemEvent.Item_IsInItemProcessCheck[]), ES3UserType_ItemEvent_Item_IsInItemProcessCheck.Instance)
        {
            Instance = this;
        }
    }
}
