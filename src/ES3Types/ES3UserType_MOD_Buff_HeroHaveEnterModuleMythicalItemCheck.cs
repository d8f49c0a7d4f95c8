/*
 * Serializes MOD.Buff_HeroHaveEnterModuleMythicalItemCheck for Easy Save 3 with one bool property,
 * Not. WriteObject stores it by name and ReadObject assigns it back when the name is found,
 * skipping anything else. When the property is absent, a newly constructed buff keeps Not at
 * false. Instance exposes this serializer for the array type.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Not" })]
    public class ES3UserType_MOD_Buff_HeroHaveEnterModuleMythicalItemCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HeroHaveEnterModuleMythicalItemCheck() : base(typeof(MOD.Buff_HeroHaveEnterModuleMythicalItemCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HeroHaveEnterModuleMythicalItemCheck)obj;
            writer.WriteProperty("Not", buff.Not, ES3Type_bool.Instance);
        }

        // Fills an object already created by the caller, or by the parameterless overload below,
        // instead of allocating one itself.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HeroHaveEnterModuleMythicalItemCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Not":
                        buff.Not = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_HeroHaveEnterModuleMythicalItemCheck();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HeroHaveEnterModuleMythicalItemCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element serializer through its static Instance, so that serializer must
        /// already be constructed.
        /// </summary>
        public ES3UserType_MOD_Buff_HeroHaveEnterModuleMythicalItemCheckArray() : base(typeof(MOD.Buff_HeroHaveEnterModuleMythicalItemCheck[]), ES3UserType_MOD_Buff_HeroHaveEnterModuleMythicalItemCheck.Instance)
        {
            Instance = this;
        }
    }
}
