/*
 * Saves a NameToIdList as a Type enum and an Ids list of ints, and loads it back by name. The list
 * serializer is fetched from the type manager each time the object is written. On read, the reader
 * resolves the list serializer from the generic argument. Names other than the two listed are
 * skipped, and a missing name leaves its member as constructed.
 */
using MOD;
using Pathfinding;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "Type", "Ids" })]
    public class ES3UserType_MOD_NameToIdList : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_NameToIdList() : base(typeof(MOD.NameToIdList))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.NameToIdList)obj;

            // Type uses the same shared enum serializer as in NameToId, so both types store their
            // sheet type the same way.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            // Ids has no dedicated serializer field, so the generic List<int> serializer is looked
            // up here on every write.
            writer.WriteProperty("Ids", instance.Ids, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.NameToIdList)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Type":
                        instance.Type = reader.Read<MOD.ESheetType>(ES3Type_enum.Instance);
                        break;
                    case "Ids":
                        // A repeated Ids key replaces the earlier list rather than appending to
                        // it, because the member is assigned outright.
                        instance.Ids = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.NameToIdList();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
