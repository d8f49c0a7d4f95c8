/*
 * Saves and loads ItemEvent.ItemCharingCheck with Easy Save 3 as an int CharingCount followed by a
 * MOD.ECompareType CompareType. Writing follows the attribute's property order. Reading is driven
 * by the names in the data, so either order loads correctly. The array type handles
 * ItemCharingCheck[] using this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("CharingCount", "CompareType")]
    public class ES3UserType_ItemEvent_ItemCharingCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ItemCharingCheck() : base(typeof(ItemEvent.ItemCharingCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ItemCharingCheck)obj;
            
            writer.WriteProperty("CharingCount", instance.CharingCount, ES3Type_int.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            // The cast throws if obj is not an ItemCharingCheck; the one-argument ReadObject below
            // always passes one.
            var instance = (ItemEvent.ItemCharingCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CharingCount":
                        instance.CharingCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "CompareType":
                        // CompareType uses the same MOD.ECompareType enum as ExtraAttackCountCheck
                        // and Item_BattleRecordCheck, and is read back through the shared enum
                        // serializer.
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.ItemCharingCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ItemCharingCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ItemCharingCheckArray() : base(typeof(ItemEvent.ItemCharingCheck[]), ES3UserType_ItemEvent_ItemCharingCheck.Instance)
        {
            Instance = this;
        }
    }
}
