/*
 * Persists MOD.Career_ItemChangeOption through Easy Save 3, along with an array form. Two
 * properties, ItemIds and RandomItemIds, are integer lists whose serializer is found through the
 * type manager when writing and inferred from the generic argument when reading. The remaining
 * properties use the shared enum, bool, int and string serializers. Loading either fills a
 * supplied object or first creates one, then assigns fields key by key and skips unrecognised
 * keys.
 */
using System;
using System.Collections.Generic;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] { "ChangeType", "ItemIds", "AddByRandomPool", "RandomItemIds", "RandomCount", "SourceKey"})]
    public class ES3UserType_MOD_Career_ItemChangeOption : ES3ObjectType
    {
        // Static handle used by ES3UserType_MOD_Career_ItemChangeOptionArray; it stays null until
        // the constructor runs.
        public static ES3Type Instance = null;

        public ES3UserType_MOD_Career_ItemChangeOption() : base(typeof(MOD.Career_ItemChangeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.Career_ItemChangeOption)obj;
            
            writer.WriteProperty("ChangeType", instance.ChangeType, ES3Type_enum.Instance);
            // The lookup by List<int> runs on every write. ItemIds and RandomItemIds resolve to
            // the same serializer, and only the key tells them apart.
            writer.WriteProperty("ItemIds", instance.ItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            writer.WriteProperty("AddByRandomPool", instance.AddByRandomPool, ES3Type_bool.Instance);
            writer.WriteProperty("RandomItemIds", instance.RandomItemIds, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<System.Int32>)));
            // RandomCount is stored as a plain int, independent of how many entries RandomItemIds
            // holds.
            writer.WriteProperty("RandomCount", instance.RandomCount, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", instance.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.Career_ItemChangeOption)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ChangeType":
                        instance.ChangeType = reader.Read<MOD.EAddChangeMode>(ES3Type_enum.Instance);
                        break;
                    case "ItemIds":
                        // Both list keys read List<int> with no explicit serializer, letting the
                        // reader pick one from the type argument.
                        instance.ItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "AddByRandomPool":
                        instance.AddByRandomPool = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "RandomItemIds":
                        instance.RandomItemIds = reader.Read<System.Collections.Generic.List<System.Int32>>();
                        break;
                    case "RandomCount":
                        instance.RandomCount = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        instance.SourceKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // A key not listed above is skipped. For example, "ItemId" in singular form
                    // would not fill ItemIds.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Defaults from this constructor survive for any key the data lacks, such as an empty
            // save missing RandomItemIds.
            var instance = new MOD.Career_ItemChangeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_Career_ItemChangeOptionArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element serializer comes from the static Instance, so
		/// ES3UserType_MOD_Career_ItemChangeOption must exist before this runs.
		/// </summary>
		public ES3UserType_MOD_Career_ItemChangeOptionArray() : base(typeof(MOD.Career_ItemChangeOption[]), ES3UserType_MOD_Career_ItemChangeOption.Instance)
		{
			Instance = this;
		}
	}
}
