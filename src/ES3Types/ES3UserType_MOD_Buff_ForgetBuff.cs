/*
 * Lets Easy Save 3 store MOD.Buff_ForgetBuff, whose only saved property is the string SourceKey.
 * WriteObject emits that string under its name. ReadObject assigns SourceKey only when the save
 * contains it and skips every other property. The static Instance set in the constructor is the
 * element serializer that the array type uses.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "SourceKey" })]
    public class ES3UserType_MOD_Buff_ForgetBuff : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ForgetBuff() : base(typeof(MOD.Buff_ForgetBuff))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_ForgetBuff)obj;
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_ForgetBuff)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Any other property name is skipped, so its value is consumed and the next
                    // property can be read.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_ForgetBuff();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_ForgetBuffArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance is read here, so it has to be constructed first.
        /// </summary>
        public ES3UserType_MOD_Buff_ForgetBuffArray() : base(typeof(MOD.Buff_ForgetBuff[]), ES3UserType_MOD_Buff_ForgetBuff.Instance)
        {
            Instance = this;
        }
    }
}
