/*
 * Serializes MOD.Buff_HaveActionCheck for Easy Save 3 using one integer property, Id. Only Id is
 * written, so any other field of the buff is left out of the save. Loading constructs a new buff
 * and sets Id only if the save contains it. The constructor publishes the serializer through
 * Instance for the array type to reuse.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Id" })]
    public class ES3UserType_MOD_Buff_HaveActionCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HaveActionCheck() : base(typeof(MOD.Buff_HaveActionCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HaveActionCheck)obj;
            writer.WriteProperty("Id", buff.Id, ES3Type_int.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HaveActionCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Id":
                        buff.Id = reader.Read<int>(ES3Type_int.Instance);
                        break;
                    default:
                        // A property other than Id is skipped so it does not stop the load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_HaveActionCheck();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HaveActionCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer must be constructed first, because its Instance is read here.
        /// </summary>
        public ES3UserType_MOD_Buff_HaveActionCheckArray() : base(typeof(MOD.Buff_HaveActionCheck[]), ES3UserType_MOD_Buff_HaveActionCheck.Instance)
        {
            Instance = this;
        }
    }
}
