/*
 * Serializes MOD.Buff_GetStorageItemCheck for Easy Save 3: two flags, two integer ids and an
 * ERoleExtraAttribute enum. WriteObject emits each field under its own name with an explicit bool,
 * int or enum serializer, and ReadObject matches the same names to restore them. Properties are
 * matched by name rather than position, so their order in the save does not matter. A property
 * missing from the save leaves the field at its value in a new buff, for example ItemId 0 and
 * IsItem false.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IsItem", "ItemId", "ExtraAttr", "CheckSourceRole", "CharacterId" })]
    public class ES3UserType_MOD_Buff_GetStorageItemCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_GetStorageItemCheck() : base(typeof(MOD.Buff_GetStorageItemCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_GetStorageItemCheck)obj;
            writer.WriteProperty("IsItem", buff.IsItem, ES3Type_bool.Instance);
            writer.WriteProperty("ItemId", buff.ItemId, ES3Type_int.Instance);
            // The enum goes through the shared ES3Type_enum serializer, and the read side must
            // request the same enum type, ERoleExtraAttribute, to restore it.
            writer.WriteProperty("ExtraAttr", buff.ExtraAttr, ES3Type_enum.Instance);
            writer.WriteProperty("CheckSourceRole", buff.CheckSourceRole, ES3Type_bool.Instance);
            writer.WriteProperty("CharacterId", buff.CharacterId, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_GetStorageItemCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsItem":
                        buff.IsItem = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "ItemId":
                        buff.ItemId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "ExtraAttr":
                        buff.ExtraAttr = reader.Read<global::ERoleExtraAttribute>(ES3Type_enum.Instance);
                        break;
                    case "CheckSourceRole":
                        buff.CheckSourceRole = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "CharacterId":
                        buff.CharacterId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    // Unknown names are skipped so that the remaining known properties still load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_GetStorageItemCheck();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_GetStorageItemCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's Instance into the array type, so the element serializer
        /// must be constructed first.
        /// </summary>
        public ES3UserType_MOD_Buff_GetStorageItemCheckArray() : base(typeof(MOD.Buff_GetStorageItemCheck[]), ES3UserType_MOD_Buff_GetStorageItemCheck.Instance)
        {
            Instance = this;
        }
    }
}
