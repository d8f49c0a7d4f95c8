/*
 * Saves and loads ItemEvent.ItemRecordCheck with Easy Save 3 as three named properties: the string
 * RecordKey, the MOD.ERecordState ContrastType and the int Value. WriteObject emits them in
 * attribute order. The two-argument ReadObject assigns each one by name and skips any unknown
 * name, and the one-argument ReadObject supplies a new object to fill. The array type wraps this
 * type's static Instance for ItemRecordCheck[].
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RecordKey", "ContrastType", "Value")]
    public class ES3UserType_ItemEvent_ItemRecordCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_ItemEvent_ItemRecordCheck() : base(typeof(ItemEvent.ItemRecordCheck))
        { 
            Instance = this; 
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ItemEvent.ItemRecordCheck)obj;
            
            // RecordKey is the only string property in this type and goes through ES3Type_string;
            // the other two use the enum and int serializers.
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            writer.WriteProperty("ContrastType", instance.ContrastType, ES3Type_enum.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ItemEvent.ItemRecordCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "ContrastType":
                        // ContrastType is an ERecordState, not the ECompareType used by the other
                        // compare-style checks, so the Read<T> argument must stay in step with the
                        // field's type.
                        instance.ContrastType = reader.Read<MOD.ERecordState>(ES3Type_enum.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new ItemEvent.ItemRecordCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_ItemEvent_ItemRecordCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_ItemEvent_ItemRecordCheckArray() : base(typeof(ItemEvent.ItemRecordCheck[]), ES3UserType_ItemEvent_ItemRecordCheck.Instance)
        {
            Instance = this;
        }
    }
}
