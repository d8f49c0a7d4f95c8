/*
 * Saves and loads MagicUnlockData as two named properties, an int UnlockLevel and a List<int>
 * MagicPool, and wraps that element type for MagicUnlockData arrays. The list serializer is
 * fetched from ES3TypeMgr when writing, while reading resolves it from the generic argument.
 * Unknown saved names are skipped.
 */
using System.Collections.Generic;
using ES3Internal;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties("UnlockLevel", "MagicPool")]
    public class ES3UserType_MOD_MagicUnlockData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_MagicUnlockData() : base(typeof(MOD.MagicUnlockData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (MOD.MagicUnlockData)obj;
            writer.WriteProperty("UnlockLevel", instance.UnlockLevel, ES3Type_int.Instance);
            writer.WriteProperty("MagicPool", instance.MagicPool, ES3TypeMgr.GetES3Type(typeof(List<int>)));
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (MOD.MagicUnlockData)obj;
            // Only names present in the data are assigned. A save without MagicPool leaves that
            // field as the object had it before reading.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "UnlockLevel":
                        instance.UnlockLevel = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "MagicPool":
                        instance.MagicPool = reader.Read<List<int>>();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new MOD.MagicUnlockData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_MOD_MagicUnlockDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_MagicUnlockData.Instance at construction, so that element type
        /// must be created first.
        /// </summary>
        public ES3UserType_MOD_MagicUnlockDataArray() : base(typeof(MOD.MagicUnlockData[]), ES3UserType_MOD_MagicUnlockData.Instance)
        {
            Instance = this;
        }
    }
}
