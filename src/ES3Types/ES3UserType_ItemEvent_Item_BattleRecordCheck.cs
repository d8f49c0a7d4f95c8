/*
 * Saves and loads ItemEvent.Item_BattleRecordCheck with Easy Save 3 as five named properties: the
 * string Key, the bool IsCompareValue, a MOD.ECompareType CompareType, the int CompareValue and
 * the bool Not. WriteObject emits all five in attribute order. The two-argument ReadObject assigns
 * whichever of them appear, in any order, and skips other names. The one-argument ReadObject
 * creates a new object and delegates to it. The array type handles Item_BattleRecordCheck[]
 * through this type's static Instance.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("Key", "IsCompareValue", "CompareType", "CompareValue", "Not")]
    public class ES3UserType_ItemEvent_Item_BattleRecordCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_Item_BattleRecordCheck() : base(typeof(ItemEvent.Item_BattleRecordCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.Item_BattleRecordCheck)obj;
            
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            // CompareType and CompareValue are saved even when IsCompareValue is false, so the
            // pair survives a round trip unchanged whichever way the flag is set.
            writer.WriteProperty("IsCompareValue", instance.IsCompareValue, ES3Type_bool.Instance);
            writer.WriteProperty("CompareType", instance.CompareType, ES3Type_enum.Instance);
            writer.WriteProperty("CompareValue", instance.CompareValue, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.Item_BattleRecordCheck)obj;
            // For example, data holding Not, then Key, then an unknown name sets Not, sets Key,
            // skips the unknown value and leaves the other three fields as they were.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Key":
                        instance.Key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsCompareValue":
                        instance.IsCompareValue = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CompareType":
                        instance.CompareType = reader.Read<MOD.ECompareType>(ES3Type_enum.Instance);
                        break;
                    case "CompareValue":
                        instance.CompareValue = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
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
            var instance = new ItemEvent.Item_BattleRecordCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_Item_BattleRecordCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_Item_BattleRecordCheckArray() : base(typeof(ItemEvent.Item_BattleRecordCheck[]), ES3UserType_ItemEvent_Item_BattleRecordCheck.Instance)
        {
            Instance = this;
        }
    }
}
