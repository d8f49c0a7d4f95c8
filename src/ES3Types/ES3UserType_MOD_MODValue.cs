/*
 * Saves and loads MODValue by writing and reading its single string member under the property name
 * "Value". The array type reuses this element type for MODValue arrays, and any other saved name
 * is skipped on read.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Value")]
    public class ES3UserType_MOD_MODValue : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MODValue() : base(typeof(MOD.MODValue))
        {
            // The static Instance is what the array type below and other serializers pass as the
            // element serializer, so this constructor must run before they are built.
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MODValue)obj;
            writer.WriteProperty("Value", instance.Value, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MODValue)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Value":
                        instance.Value = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MODValue();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MODValueArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes whatever ES3UserType_MOD_MODValue.Instance holds at this moment. If that
        /// constructor has not run yet, the element type passed here is null.
        /// </summary>
        public ES3UserType_MOD_MODValueArray() : base(typeof(MOD.MODValue[]), ES3UserType_MOD_MODValue.Instance)
        {
            Instance = this;
        }
    }
}
