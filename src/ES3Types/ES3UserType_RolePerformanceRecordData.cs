/*
 * Lets Easy Save 3 store and restore RolePerformanceRecordData, which holds one enum field, and
 * arrays of it. The array handler takes the element handler's static Instance, so the element
 * handler must be built first.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "DialogNoLookHero" })]
    public class ES3UserType_RolePerformanceRecordData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RolePerformanceRecordData() : base(typeof(RolePerformanceRecordData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RolePerformanceRecordData)obj;
            writer.WriteProperty("DialogNoLookHero", instance.DialogNoLookHero, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RolePerformanceRecordData)obj;
            foreach (string propertyName in reader.Properties)
            {
                // With only one known property, a single comparison replaces a switch. If the name
                // is absent from the data, DialogNoLookHero keeps its prior value.
                if (propertyName == "DialogNoLookHero")
                {
                    instance.DialogNoLookHero = reader.Read<MOD.ERecord>(ES3Type_enum.Instance);
                }
                else
                {
                    // Skipping consumes the unknown value so the next name is read from the right
                    // place.
                    reader.Skip();
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RolePerformanceRecordData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RolePerformanceRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RolePerformanceRecordDataArray() : base(typeof(RolePerformanceRecordData[]), ES3UserType_RolePerformanceRecordData.Instance)
        {
            Instance = this;
        }
    }
}
