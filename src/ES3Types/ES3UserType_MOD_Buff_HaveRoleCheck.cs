/*
 * Serializes MOD.Buff_HaveRoleCheck for Easy Save 3 as two named properties, the int CharacterId
 * and the bool Not. The same names are used when writing and when reading. Reading assigns each
 * value only when its name appears, so a save with just CharacterId = 7 loads as CharacterId 7 and
 * Not false. The static Instance is handed to the array serializer as its element type.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "CharacterId", "Not" })]
    public class ES3UserType_MOD_Buff_HaveRoleCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HaveRoleCheck() : base(typeof(MOD.Buff_HaveRoleCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HaveRoleCheck)obj;
            // These property names are the load keys; renaming one here without changing its case
            // label drops that value on load.
            writer.WriteProperty("CharacterId", buff.CharacterId, ES3Type_int.Instance);
            writer.WriteProperty("Not", buff.Not, ES3Type_bool.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HaveRoleCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "CharacterId":
                        buff.CharacterId = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "Not":
                        buff.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        // Any other property is skipped.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_HaveRoleCheck();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HaveRoleCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance must be set before this constructor runs.
        /// </summary>
        public ES3UserType_MOD_Buff_HaveRoleCheckArray() : base(typeof(MOD.Buff_HaveRoleCheck[]), ES3UserType_MOD_Buff_HaveRoleCheck.Instance)
        {
            Instance = this;
        }
    }
}
