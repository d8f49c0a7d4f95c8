/*
 * Converts a MOD_Pack_Map to and from three named properties: the MovePower int, the BigMapKey
 * string and the MapKeys list of strings. The int and string members use built-in serializers, and
 * the string list's serializer is looked up by type on each write. Reading makes a new map,
 * assigns the recognised names in any order and skips others.
 */
using Pathfinding;
using UnityEngine;
using Sirenix.Serialization;
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "MovePower", "BigMapKey", "MapKeys" })]
    public class ES3UserType_MOD_Pack_Map : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Pack_Map() : base(typeof(global::MOD_Pack_Map))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (global::MOD_Pack_Map)obj;

            writer.WriteProperty("MovePower", instance.MovePower, ES3Type_int.Instance);
            writer.WriteProperty("BigMapKey", instance.BigMapKey, ES3Type_string.Instance);
            // MapKeys goes through the type manager's List<string> serializer, separate from the
            // single-string serializer used for BigMapKey.
            writer.WriteProperty("MapKeys", instance.MapKeys, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.String>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (global::MOD_Pack_Map)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "MovePower":
                        instance.MovePower = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "BigMapKey":
                        instance.BigMapKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "MapKeys":
                        // A repeated MapKeys entry replaces the earlier list, because the member
                        // is assigned outright rather than merged.
                        instance.MapKeys = reader.Read<System.Collections.Generic.List<System.String>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Data holding only MovePower = 4 and BigMapKey returns a map with those two set and
        // MapKeys as the constructor left it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new global::MOD_Pack_Map();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
