/*
 * Saves an AddExtraOption as its ItemList of ints and its _baseKey string, and rebuilds it the
 * same way. The int list's serializer is fetched from the type manager on every write. On load, a
 * newly constructed object receives each recognised property in whatever order the names arrive,
 * and any other name is skipped.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "ItemList", "_baseKey" })]
    public class ES3UserType_MOD_MythicalItemEven_AddExtraOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MythicalItemEven_AddExtraOption() : base(typeof(MOD.MythicalItemEven.AddExtraOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MythicalItemEven.AddExtraOption)obj;

            // ItemList is written through the type manager's List<int> serializer rather than a
            // static field, so no element serializer has to be constructed first.
            writer.WriteProperty("ItemList", instance.ItemList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MythicalItemEven.AddExtraOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ItemList":
                        instance.ItemList = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    // _baseKey is read with the explicit string serializer, the same one
                    // WriteObject uses for it.
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // When the stream lacks ItemList, the returned object keeps the list its parameterless
        // constructor gives it, which need not be an empty list.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MythicalItemEven.AddExtraOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
