/*
 * Persists HallLibraryData through Easy Save 3 as two named lists, inherited roles and library
 * roles. WriteObject fetches the converter for each List<T> from ES3TypeMgr, and ReadObject
 * matches the stored names and reads each list by its generic type. The one-argument ReadObject
 * constructs an empty HallLibraryData and delegates the filling to the two-argument overload.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("RoleInherits", "LibraryRoles")]
    public class ES3UserType_HallLibraryData : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_HallLibraryData() : base(typeof(HallLibraryData))
        { Instance = this; priority = 1; }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (HallLibraryData)obj;
            writer.WriteProperty("RoleInherits", instance.RoleInherits, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleInheritData>)));
            writer.WriteProperty("LibraryRoles", instance.LibraryRoles, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<RoleLibraryData>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (HallLibraryData)obj;
            // Property order in the saved data does not matter, because each name is dispatched
            // independently; a name that is absent leaves that member at its constructed value.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {

                    case "RoleInherits":
                        instance.RoleInherits = reader.Read<List<RoleInheritData>>();
                        break;
                    case "LibraryRoles":
                        instance.LibraryRoles = reader.Read<List<RoleLibraryData>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new HallLibraryData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_HallLibraryDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter must exist before this one is built.
        /// </summary>
        public ES3UserType_HallLibraryDataArray() : base(typeof(HallLibraryData[]), ES3UserType_HallLibraryData.Instance)
        {
            Instance = this;
        }
    }
}
