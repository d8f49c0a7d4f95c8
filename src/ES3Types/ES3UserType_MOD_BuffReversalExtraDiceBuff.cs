/*
 * Converts MOD.Buff_ReversalExtraDiceBuff to and from Easy Save 3 data as two nested
 * MOD.ChangeAttrData values and a string. WriteObject writes DataA and DataB through the same
 * nested converter's static Instance, followed by SourceKey. The one-argument ReadObject creates
 * the object, and the two-argument ReadObject assigns each matched name. The ChangeAttrData
 * converter and this class's Instance (read by the array converter) must both be constructed
 * before use.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"DataA", "DataB", "SourceKey"})]
    public class ES3UserType_MOD_Buff_ReversalExtraDiceBuff : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ReversalExtraDiceBuff() : base(typeof(global::MOD.Buff_ReversalExtraDiceBuff))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_ReversalExtraDiceBuff)obj;
            
            // DataA and DataB share one converter but are stored under separate names, so each one
            // is restored independently.
            writer.WriteProperty("DataA", instance.DataA, ES3UserType_MOD_ChangeAttrData.Instance);
            writer.WriteProperty("DataB", instance.DataB, ES3UserType_MOD_ChangeAttrData.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_ReversalExtraDiceBuff)obj;
            // Goes through the stored names as they appear. A missing name leaves its field
            // unchanged, and a repeated one overwrites the earlier value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "DataA":
                        // Deserialised by the nested converter's Instance, which must be the same
                        // converter that wrote it.
                        instance.DataA = reader.Read<global::MOD.ChangeAttrData>(ES3UserType_MOD_ChangeAttrData.Instance);
                        break;
                    case "DataB":
                        instance.DataB = reader.Read<global::MOD.ChangeAttrData>(ES3UserType_MOD_ChangeAttrData.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Skips the value of any unknown name so that the next name is read from the
                    // right position.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The parameterless constructor supplies the starting values for names that are
            // absent.
            var instance = new global::MOD.Buff_ReversalExtraDiceBuff();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_ReversalExtraDiceBuffArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// If the element converter has not been constructed yet, null is passed here.
        /// </summary>
        public ES3UserType_MOD_Buff_ReversalExtraDiceBuffArray() : base(typeof(global::MOD.Buff_ReversalExtraDiceBuff[]), ES3UserType_MOD_Buff_ReversalExtraDiceBuff.Instance)
        {
            Instance = this;
        }
    }
}
