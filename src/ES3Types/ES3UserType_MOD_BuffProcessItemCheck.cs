/*
 * Converts MOD.Buff_ProcessItemCheck to and from Easy Save 3 data as four named values: an int id,
 * an item-type enum and two bools. WriteObject writes them. Reading starts in the one-argument
 * ReadObject, which creates the object, and continues in the two-argument ReadObject, which
 * assigns each matched name. The array converter is given this class's static Instance when it is
 * built, so this converter must be constructed first.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"ItemId", "ItemType", "CheckCanThrow", "CanThrow"})]
    public class ES3UserType_MOD_Buff_ProcessItemCheck : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_ProcessItemCheck() : base(typeof(global::MOD.Buff_ProcessItemCheck))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_ProcessItemCheck)obj;
            
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            // The enum goes through the generic enum converter, and on read the enum type comes
            // from Read's type argument, MOD.EItemType.
            writer.WriteProperty("ItemType", instance.ItemType, ES3Type_enum.Instance);
            writer.WriteProperty("CheckCanThrow", instance.CheckCanThrow, ES3Type_bool.Instance);
            writer.WriteProperty("CanThrow", instance.CanThrow, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_ProcessItemCheck)obj;
            // Goes through the stored names as they come. Absent names keep the current values,
            // and repeated names are assigned again.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ItemId":
                        instance.ItemId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "ItemType":
                        instance.ItemType = reader.Read<global::MOD.EItemType>(ES3Type_enum.Instance);
                        break;
                    case "CheckCanThrow":
                        instance.CheckCanThrow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "CanThrow":
                        instance.CanThrow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skips the value of a name not listed above so that the loop reaches the next
                    // name intact.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Starts from a parameterless-constructed object, so values it sets survive for any
            // name not in the data.
            var instance = new global::MOD.Buff_ProcessItemCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_ProcessItemCheckArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Gets null if the element converter's constructor has not run yet.
        /// </summary>
        public ES3UserType_MOD_Buff_ProcessItemCheckArray() : base(typeof(global::MOD.Buff_ProcessItemCheck[]), ES3UserType_MOD_Buff_ProcessItemCheck.Instance)
        {
            Instance = this;
        }
    }
}
