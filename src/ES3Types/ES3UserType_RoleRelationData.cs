/*
 * Lets Easy Save 3 store and restore RoleRelationData and arrays of it. The state pool is written
 * through a list handler looked up at write time, and the enums through the shared enum handler.
 * The record goes through the RelationData handler, and the float, string and Vector3 through
 * built-in handlers. Loading matches names one by one, so the field order in the data does not
 * matter. The array handler captures the static Instance that the object handler sets when it is
 * constructed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "RelationPool", "OriginState", "FailState", "RecordData", "IsUseKeyShop", "ShopMul", "ShoppingKey", "ShopOffest" })]
    public class ES3UserType_RoleRelationData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationData() : base(typeof(RoleRelationData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (RoleRelationData)obj;
            // The list handler is fetched from the type manager on each write rather than taken
            // from a cached Instance field.
            writer.WriteProperty("RelationPool", instance.RelationPool, ES3Internal.ES3TypeMgr.GetES3Type(typeof(List<ERelationState>)));
            writer.WriteProperty("OriginState", instance.OriginState, ES3Type_enum.Instance);
            writer.WriteProperty("FailState", instance.FailState, ES3Type_enum.Instance);
            // RecordData uses the same RelationData handler as RoleRelationRecordData, so a change
            // to that handler alters both save layouts.
            writer.WriteProperty("RecordData", instance.RecordData, ES3UserType_RelationData.Instance);
            writer.WriteProperty("IsUseKeyShop", instance.IsUseKeyShop, ES3Type_bool.Instance);
            writer.WriteProperty("ShopMul", instance.ShopMul, ES3Type_float.Instance);
            writer.WriteProperty("ShoppingKey", instance.ShoppingKey, ES3Type_string.Instance);
            writer.WriteProperty("ShopOffest", instance.ShopOffest, ES3Type_Vector3.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (RoleRelationData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "RelationPool":
                        // No handler is passed here; the reader picks one from the generic
                        // argument.
                        instance.RelationPool = reader.Read<List<ERelationState>>();
                        break;
                    case "OriginState":
                        instance.OriginState = reader.Read<ERelationState>(ES3Type_enum.Instance);
                        break;
                    case "FailState":
                        instance.FailState = reader.Read<ERelationState>(ES3Type_enum.Instance);
                        break;
                    case "RecordData":
                        instance.RecordData = reader.Read<RoleRelationRecordData.RelationData>(ES3UserType_RelationData.Instance);
                        break;
                    case "IsUseKeyShop":
                        instance.IsUseKeyShop = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ShopMul":
                        instance.ShopMul = reader.Read<float>(ES3Type_float.Instance);
                        break;
                    case "ShoppingKey":
                        instance.ShoppingKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ShopOffest":
                        instance.ShopOffest = reader.Read<Vector3>(ES3Type_Vector3.Instance);
                        break;
                    // Unknown names are skipped. Fields not in the data keep the values they held
                    // before loading; for example, a missing "ShopMul" leaves ShopMul at whatever
                    // the object started with.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new RoleRelationData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_RoleRelationDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        public ES3UserType_RoleRelationDataArray() : base(typeof(RoleRelationData[]), ES3UserType_RoleRelationData.Instance)
        {
            Instance = this;
        }
    }
}
