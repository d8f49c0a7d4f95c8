/*
 * Saves and loads ItemEvent.ExtraAttackCountCheck with Easy Save 3 as a MOD.ECompareType
 * CompareType and an int CompareCount. Writing emits the two properties in attribute order.
 * Reading walks the stored names, assigns the matching field and skips any other name. The array
 * type handles ExtraAttackCountCheck[] through this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("CompareType", "CompareCount")]
    public class ES3UserType_ItemEvent_ExtraAttackCountCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ExtraAttackCountCheck() : base(typeof(ItemEvent.ExtraAttackCountCheck))
        { 
            Instance = this; 
            // Every construction overwrites Instance, so the most recently constructed serializer
            // is the one that others reach through the static.
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ExtraAttackCountCheck)obj;
            
            // CompareType is written before CompareCount to match the attribute's order, though
            // reading does not depend on that order.
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareCount", instance.CompareCount, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ExtraAttackCountCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareCount":
                        instance.CompareCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Properties missing from the data leave the new object's CompareType and CompareCount
            // at the values its constructor set.
            var instance = new ItemEvent.ExtraAttackCountCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ExtraAttackCountCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ExtraAttackCountCheckArray() : base(typeof(ItemEvent.ExtraAttackCountCheck[]), ES3UserType_ItemEvent_ExtraAttackCountCheck.Instance)
        {
            Instance = this;
        }
    }
}
