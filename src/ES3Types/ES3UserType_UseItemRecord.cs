/*
 * Writes and reads UseItemRecord through Easy Save 3 as seven named properties. ItemId and User
 * are ints, Targets uses the List<int> serializer from ES3TypeMgr, IsNeedDice is a bool, and
 * DiceResult and RecordType both go through the generic enum serializer. ReadObject(reader)
 * creates a record with an empty Targets list and passes it to ReadObject(reader, obj) to fill.
 * The constructor stores itself in Instance, which the array serializer reads when it is built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's managed code stripping from removing this class.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute("ItemId", "User", "Targets", "IsNeedDice", "DiceResult", "RecordType", "Key")]
    public class ES3UserType_UseItemRecord : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_UseItemRecord() : base(typeof(UseItemRecord))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (UseItemRecord)obj;
            writer.WriteProperty("ItemId", instance.ItemId, ES3Type_int.Instance);
            writer.WriteProperty("User", instance.User, ES3Type_int.Instance);
            // The List<int> serializer is looked up through ES3TypeMgr on each write, because no
            // static instance is named for it here.
            writer.WriteProperty("Targets", instance.Targets, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<int>)));
            writer.WriteProperty("IsNeedDice", instance.IsNeedDice, ES3Type_bool.Instance);
            // DiceResult shares the enum serializer with RecordType and is read back as
            // EDiceResult.
            writer.WriteProperty("DiceResult", instance.DiceResult, ES3Type_enum.Instance);
            writer.WriteProperty("RecordType", instance.RecordType, ES3Type_enum.Instance);
            writer.WriteProperty("Key", instance.Key, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (UseItemRecord)obj;
            // Each stored property is applied by name. For example, data without Targets keeps the
            // empty list made by the field initializer, and data without IsNeedDice leaves it
            // false.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "ItemId":
                        instance.ItemId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "User":
                        instance.User = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Targets":
                        // The loaded list replaces Targets as a whole and is not appended to the
                        // existing one.
                        instance.Targets = reader.Read<List<int>>();
                        break;
                    case "IsNeedDice":
                        instance.IsNeedDice = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "DiceResult":
                        instance.DiceResult = reader.Read<EDiceResult>(ES3Type_enum.Instance);
                        break;
                    case "RecordType":
                        instance.RecordType = reader.Read<EGameRecordType>(ES3Type_enum.Instance);
                        break;
                    case "Key":
                        instance.Key = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skip consumes any property this serializer does not map, so later ones
                        // still line up.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new UseItemRecord();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_UseItemRecordArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer comes from ES3UserType_UseItemRecord.Instance at construction
        /// time.
        /// </summary>
        public ES3UserType_UseItemRecordArray() : base(typeof(UseItemRecord[]), ES3UserType_UseItemRecord.Instance)
        {
            Instance = this;
        }
    }
}
