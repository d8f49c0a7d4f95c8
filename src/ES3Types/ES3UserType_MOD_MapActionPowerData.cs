/*
 * Saves and loads MapActionPowerData as a single int property, MaxPower, and wraps that element
 * type for arrays of MapActionPowerData. Reading assigns MaxPower only when the saved data
 * contains that name and skips any other name.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("MaxPower")]
    public class ES3UserType_MOD_MapActionPowerData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MapActionPowerData() : base(typeof(MOD.MapActionPowerData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MapActionPowerData)obj;
            writer.WriteProperty("MaxPower", instance.MaxPower, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MapActionPowerData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "MaxPower":
                        instance.MaxPower = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a new MapActionPowerData and fills it through the in-place overload, so a save
        /// without MaxPower yields the value the new object starts with.
        /// </summary>
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MapActionPowerData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MapActionPowerDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_MapActionPowerData.Instance at construction, so that element
        /// type must be created before this one.
        /// </summary>
        public ES3UserType_MOD_MapActionPowerDataArray() : base(typeof(MOD.MapActionPowerData[]), ES3UserType_MOD_MapActionPowerData.Instance)
        {
            Instance = this;
        }
    }
}
