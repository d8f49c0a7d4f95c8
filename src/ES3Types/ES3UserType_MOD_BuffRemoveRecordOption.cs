/*
 * Converts MOD.Buff_RemoveRecordOption to and from Easy Save 3 data as two named strings,
 * RecordKey and SourceKey. WriteObject writes both. The one-argument ReadObject creates an object
 * and passes it to the two-argument ReadObject, which assigns matching names and skips the others.
 * The array converter uses this class's static Instance, so this converter must be constructed
 * first.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"RecordKey", "SourceKey"})]
    public class ES3UserType_MOD_Buff_RemoveRecordOption : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_RemoveRecordOption() : base(typeof(global::MOD.Buff_RemoveRecordOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_RemoveRecordOption)obj;
            
            // Both names must match the case labels in ReadObject exactly, or the value is skipped
            // when loading.
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_RemoveRecordOption)obj;
            // Goes through the names in stored order. Absent names leave fields unchanged, and a
            // duplicate name overwrites the earlier value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Consumes the value of an unknown name so that the next name is read from the
                    // right place.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The parameterless constructor's values remain for any name the data lacks.
            var instance = new global::MOD.Buff_RemoveRecordOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_RemoveRecordOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_RemoveRecordOptionArray() : base(typeof(global::MOD.Buff_RemoveRecordOption[]), ES3UserType_MOD_Buff_RemoveRecordOption.Instance)
        {
            Instance = this;
        }
    }
}
