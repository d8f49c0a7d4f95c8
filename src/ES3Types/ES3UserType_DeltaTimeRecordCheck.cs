/*
 * Converts DeltaTimeRecordCheck objects to and from save data as four named properties: the
 * RecordKey and _key strings, the State enum and the float Value. Loading matches each saved name
 * in the switch in ReadObject, so properties may come in any order. A name seen twice keeps its
 * last value, and names left out keep whatever the new object's constructor set. An array
 * serializer wraps this one for DeltaTimeRecordCheck arrays.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.PreserveAttribute]
    [ES3PropertiesAttribute(new string[] {"RecordKey", "State", "Value", "_key"})]
    public class ES3UserType_DeltaTimeRecordCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_DeltaTimeRecordCheck() : base(typeof(global::DeltaTimeRecordCheck))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::DeltaTimeRecordCheck)obj;
            
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            // State goes through the shared enum serializer and is read back as
            // DeltaTimeRecordCheck.EState, so the concrete enum type comes from the generic
            // argument at load.
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            writer.WriteProperty("Value", instance.Value, ES3Type_float.Instance);
            writer.WriteProperty("_key", instance._key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::DeltaTimeRecordCheck)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "State":
                        instance.State = reader.Read<global::DeltaTimeRecordCheck.EState>(ES3Type_enum.Instance);
                        break;
                    case "Value":
                        instance.Value = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    // The property name strings here and in WriteObject must match exactly. If one
                    // is renamed, older saves fall through to Skip and leave the field at its
                    // default.
                    case "_key":
                        instance._key = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::DeltaTimeRecordCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_DeltaTimeRecordCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_DeltaTimeRecordCheckArray() : base(typeof(global::DeltaTimeRecordCheck[]), ES3UserType_DeltaTimeRecordCheck.Instance)
        {
            Instance = this;
        }
    }
}
