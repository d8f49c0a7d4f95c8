/*
 * Saves and loads an achievement record, the Id and Unlocked pair, through Easy Save using the
 * built-in int and bool serializers. The static Instance fields let other types refer to these
 * serializers, and the array type wraps the record type for arrays of records.
 */
using UnityEngine;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Id", "Unlocked" })]
    public class ES3UserType_MOD_GameAchievementRecordData : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_GameAchievementRecordData() : base(typeof(MOD.GameAchievementRecordData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var data = (MOD.GameAchievementRecordData)obj;
            writer.WriteProperty("Id", data.Id, ES3Type_int.Instance);
            writer.WriteProperty("Unlocked", data.Unlocked, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var data = (MOD.GameAchievementRecordData)obj;
            // Unknown property names are skipped rather than rejected, so stored data carrying
            // extra names still loads. A missing Unlocked on a new record leaves it false, the
            // bool default.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        data.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Unlocked":
                        data.Unlocked = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var data = new MOD.GameAchievementRecordData();
            ReadObject<T>(reader, data);
            return data;
        }
    }

    public class ES3UserType_MOD_GameAchievementRecordDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads ES3UserType_MOD_GameAchievementRecordData.Instance at construction time, so that
        /// type must already exist or the element type given to the base is null.
        /// </summary>
        public ES3UserType_MOD_GameAchievementRecordDataArray() : base(typeof(MOD.GameAchievementRecordData[]), ES3UserType_MOD_GameAchievementRecordData.Instance)
        {
            Instance = this;
        }
    }
}
