/*
 * Converts MOD.Buff_OralLiquidEffectOption objects to and from Easy Save 3 data by writing four
 * named members and reading them back by name, and adds an array converter built on this element
 * converter. Saving goes through WriteObject. Loading goes through the one-argument ReadObject,
 * which creates a new object and passes it to the two-argument ReadObject to fill. The static
 * Instance fields are the shared state: each constructor stores itself there, and the array
 * converter's constructor reads the element converter's Instance, so the element converter must be
 * built first.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"Luck", "RecordKey", "IsLoad", "SourceKey"})]
    public class ES3UserType_MOD_Buff_OralLiquidEffectOption : ES3ObjectType
    {
        // Stays null until the constructor below runs; the array converter reads it when it is
        // constructed.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_OralLiquidEffectOption() : base(typeof(global::MOD.Buff_OralLiquidEffectOption))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_OralLiquidEffectOption)obj;
            
            writer.WriteProperty("Luck", instance.Luck, ES3Type_int.Instance);
            writer.WriteProperty("RecordKey", instance.RecordKey, ES3Type_string.Instance);
            writer.WriteProperty("IsLoad", instance.IsLoad, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_OralLiquidEffectOption)obj;
            // Names are handled in the order they appear in the saved data, not the order
            // WriteObject uses. A member whose name is absent keeps its current value, and a
            // repeated name is assigned again, so the last one wins.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Luck":
                        instance.Luck = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "RecordKey":
                        instance.RecordKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsLoad":
                        instance.IsLoad = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // An unrecognised name has its value skipped so that the reader lands on the
                    // next name instead of misreading that value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::MOD.Buff_OralLiquidEffectOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_OralLiquidEffectOptionArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// If the element converter has not been constructed yet, its Instance is still null and
        /// null is what gets passed here.
        /// </summary>
        public ES3UserType_MOD_Buff_OralLiquidEffectOptionArray() : base(typeof(global::MOD.Buff_OralLiquidEffectOption[]), ES3UserType_MOD_Buff_OralLiquidEffectOption.Instance)
        {
            Instance = this;
        }
    }
}
