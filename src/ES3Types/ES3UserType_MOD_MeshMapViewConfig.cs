/*
 * Saves and loads MeshMapViewConfig as a string Key plus a list of MeshMapViewNodeElement. The
 * list items are serialized by the element user type in the next file, by way of the list
 * serializer ES3TypeMgr resolves. Reading dispatches by property name, so saved order does not
 * matter and unknown names are skipped. The array type wraps this element type.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("Key", "Elements")]
    public class ES3UserType_MOD_MeshMapViewConfig : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MeshMapViewConfig() : base(typeof(MOD.MeshMapViewConfig))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MeshMapViewConfig)obj;
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
            writer.WriteProperty("Elements", instance.Elements, ES3TypeMgr.GetES3Type(typeof(List<MOD.MeshMapViewNodeElement>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MeshMapViewConfig)obj;
            // If Elements is missing from the data, the list field is not touched, so callers of
            // the in-place overload keep their existing list.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "Elements":
                        instance.Elements = reader.Read<List<MOD.MeshMapViewNodeElement>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MeshMapViewConfig();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MeshMapViewConfigArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures ES3UserType_MOD_MeshMapViewConfig.Instance at construction, so that type must
        /// be created first.
        /// </summary>
        public ES3UserType_MOD_MeshMapViewConfigArray() : base(typeof(MOD.MeshMapViewConfig[]), ES3UserType_MOD_MeshMapViewConfig.Instance)
        {
            Instance = this;
        }
    }
}
