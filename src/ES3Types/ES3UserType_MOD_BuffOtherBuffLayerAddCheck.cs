/*
 * Saves and loads MOD.Buff_OtherBuffLayerAddCheck through Easy Save 3 as two named values, an int
 * and a bool, with a companion converter for arrays of it. WriteObject emits the pair by name, and
 * the one-argument ReadObject creates an object and fills it through the two-argument ReadObject.
 * Both constructors publish themselves in static Instance fields, and the array converter takes
 * the element converter's Instance as it is at that moment.
 */
namespace ES3Types {
    [UnityEngine.Scripting.PreserveAttribute]
    [global::ES3PropertiesAttribute(new string[] {"BuffId", "Not"})]
    public class ES3UserType_MOD_Buff_OtherBuffLayerAddCheck : ES3ObjectType
    {
        // Null until the constructor runs.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Buff_OtherBuffLayerAddCheck() : base(typeof(global::MOD.Buff_OtherBuffLayerAddCheck))
        {
            Instance = this;
            priority = 1;
        }

        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD.Buff_OtherBuffLayerAddCheck)obj;
            
            writer.WriteProperty("BuffId", instance.BuffId, ES3Type_int.Instance);
            writer.WriteProperty("Not", instance.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD.Buff_OtherBuffLayerAddCheck)obj;
            // Loops over whatever names the saved data holds. Missing names leave the field
            // untouched, and a duplicate name overwrites the earlier value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "BuffId":
                        instance.BuffId = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        instance.Not = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    // Skipping consumes the value of an unknown name so that the next name is read
                    // from the right place.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Relies on a parameterless constructor; anything it sets stays in place for names the
            // data does not contain.
            var instance = new global::MOD.Buff_OtherBuffLayerAddCheck();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Buff_OtherBuffLayerAddCheckArray : ES3ArrayType 
    {
        public static ES3Type Instance;

        /// <summary>
        /// Must run after the element converter's constructor, or the element converter passed here
        /// is null.
        /// </summary>
        public ES3UserType_MOD_Buff_OtherBuffLayerAddCheckArray() : base(typeof(global::MOD.Buff_OtherBuffLayerAddCheck[]), ES3UserType_MOD_Buff_OtherBuffLayerAddCheck.Instance)
        {
            Instance = this;
        }
    }
}
