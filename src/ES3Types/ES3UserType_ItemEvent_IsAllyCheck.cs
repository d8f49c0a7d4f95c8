/*
 * Persists ItemEvent.IsAllyCheck through Easy Save 3 as a single bool property, Not, which
 * WriteObject writes and ReadObject restores by name. The one-argument ReadObject builds a new
 * IsAllyCheck and hands it to the two-argument overload. That overload can also fill an existing
 * instance. The array type pairs IsAllyCheck[] with this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Not")]
    public class ES3UserType_ItemEvent_IsAllyCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_IsAllyCheck() : base(typeof(ItemEvent.IsAllyCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.IsAllyCheck)obj;
            
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.IsAllyCheck)obj;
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
            var instance = new ItemEvent.IsAllyCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_IsAllyCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The base constructor receives ES3UserType_ItemEvent_IsAllyCheck.Instance as it stands at
        /// this moment. If the element type had not been built yet, a null would be passed on.
        /// </summary>
        public ES3UserType_ItemEvent_IsAllyCheckArray() : base(typeof(ItemEvent.IsAllyCheck[]), ES3UserType_ItemEvent_IsAllyCheck.Instance)
        {
            Instance = this;
        }
    }
}
