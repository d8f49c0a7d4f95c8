/*
 * Saves and loads ItemEvent.InBattleCheck with Easy Save 3; its only persisted state is the bool
 * Not. WriteObject stores Not as a named property, and ReadObject reads it back by name and skips
 * any other stored property. The array type serializes InBattleCheck[] through this type's static
 * Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Not")]
    public class ES3UserType_ItemEvent_InBattleCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_InBattleCheck() : base(typeof(ItemEvent.InBattleCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.InBattleCheck)obj;
            
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.InBattleCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    default:
                        // With only one known property, every other stored name lands here, and
                        // the skip keeps the reader aligned with the next name.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // When Not is absent, the returned object keeps the value set by InBattleCheck's
            // constructor.
            var instance = new ItemEvent.InBattleCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_InBattleCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_InBattleCheckArray() : base(typeof(ItemEvent.InBattleCheck[]), ES3UserType_ItemEvent_InBattleCheck.Instance)
        {
            Instance = this;
        }
    }
}
