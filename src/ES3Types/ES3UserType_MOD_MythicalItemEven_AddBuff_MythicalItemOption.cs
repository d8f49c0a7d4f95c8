/*
 * Converts an AddBuff_MythicalItemOption to and from two named properties: BuffList, a list of
 * ints, and the _baseKey string. The list serializer comes from the type manager and the string
 * from the built-in string type. On load, a new object is made with the parameterless constructor,
 * and each recognised name overwrites one member. Unknown names are skipped.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "BuffList", "_baseKey" })]
    public class ES3UserType_MOD_MythicalItemEven_AddBuff_MythicalItemOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddBuff_MythicalItemOption() : base(typeof(MOD.MythicalItemEven.AddBuff_MythicalItemOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEven.AddBuff_MythicalItemOption)obj;

            writer.WriteProperty("BuffList", instance.BuffList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEven.AddBuff_MythicalItemOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "BuffList":
                        // The reader finds the List<int> serializer from the generic argument,
                        // matching the lookup used in WriteObject.
                        instance.BuffList = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Empty data yields an option in its constructed state. For example, a stream holding only
        // _baseKey leaves BuffList as the constructor set it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemEven.AddBuff_MythicalItemOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
