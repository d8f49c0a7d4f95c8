/*
 * Serializes MOD.Buff_HpChangeBuff for Easy Save 3 as IsReset, Value and SourceKey. The buff's
 * IsSet property is not among them and is not saved. Loading starts from a new buff, where IsReset
 * is initialised to true, so a save without IsReset loads as true rather than false. For example,
 * a save holding only Value = -2 yields IsReset true and Value -2.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "IsReset", "Value", "SourceKey" })]
    public class ES3UserType_MOD_Buff_HpChangeBuff : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HpChangeBuff() : base(typeof(MOD.Buff_HpChangeBuff))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HpChangeBuff)obj;
            // IsReset is written even when it is true, so a saved false survives the load despite
            // the true initializer.
            writer.WriteProperty("IsReset", buff.IsReset, ES3Type_bool.Instance);
            writer.WriteProperty("Value", buff.Value, ES3Type_int.Instance);
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HpChangeBuff)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsReset":
                        buff.IsReset = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "Value":
                        buff.Value = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skipping unknown names lets the remaining properties load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // The field initializers run here, which is where the true default for IsReset comes
            // from.
            var buff = new MOD.Buff_HpChangeBuff();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HpChangeBuffArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must already exist, because its Instance is passed to the array
        /// type here.
        /// </summary>
        public ES3UserType_MOD_Buff_HpChangeBuffArray() : base(typeof(MOD.Buff_HpChangeBuff[]), ES3UserType_MOD_Buff_HpChangeBuff.Instance)
        {
            Instance = this;
        }
    }
}
