/*
 * Lets Easy Save 3 store and restore RoleRelationRecordData and arrays of it. Three flags, a coin
 * count, the current state, a nested RelationData and a list of InvalidSelect entries are written
 * under fixed names. They are read back by matching each name in the data. The object handler
 * registers itself through the static Instance, which the array handler captures in its
 * constructor, so the element handler must be built first.
 */
using System.Collections.Generic;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IsRepaired", "IsPleased", "IsBribed", "HoldingCoin", "State", "RecordData", "Invalids" })]
    public class ES3UserType_RoleRelationRecordData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationRecordData() : base(typeof(RoleRelationRecordData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationRecordData)obj;
            writer.WriteProperty("IsRepaired", instance.IsRepaired, ES3Type_bool.Instance);
            writer.WriteProperty("IsPleased", instance.IsPleased, ES3Type_bool.Instance);
            writer.WriteProperty("IsBribed", instance.IsBribed, ES3Type_bool.Instance);
            // HoldingCoin is written as a plain int, so any int value round-trips, negatives
            // included.
            writer.WriteProperty("HoldingCoin", instance.HoldingCoin, ES3Type_int.Instance);
            writer.WriteProperty("State", instance.State, ES3Type_enum.Instance);
            // RecordData is handed to the RelationData handler, which decides its inner fields.
            writer.WriteProperty("RecordData", instance.RecordData, ES3UserType_RelationData.Instance);
            writer.WriteProperty("Invalids", instance.Invalids, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<InvalidSelect>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationRecordData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsRepaired":
                        instance.IsRepaired = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsPleased":
                        instance.IsPleased = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsBribed":
                        instance.IsBribed = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "HoldingCoin":
                        instance.HoldingCoin = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "State":
                        instance.State = reader.Read<ERelationState>(ES3Type_enum.Instance);
                        break;
                    case "RecordData":
                        instance.RecordData = reader.Read<RoleRelationRecordData.RelationData>(ES3UserType_RelationData.Instance);
                        break;
                    case "Invalids":
                        // Here the list handler is inferred from the generic argument, while the
                        // writer fetched it from the type manager.
                        instance.Invalids = reader.Read<List<InvalidSelect>>();
                        break;
                    // Unknown names are skipped. A missing "State" leaves State at whatever value
                    // the object held; for a new object that is the enum's zero value.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Only this one-argument overload creates the object; the other overload fills an
            // object it is given.
            var instance = new RoleRelationRecordData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationRecordDataArray() : base(typeof(RoleRelationRecordData[]), ES3UserType_RoleRelationRecordData.Instance)
        {
            Instance = this;
        }
    }
}
