/*
 * Serializes MOD.Buff_HitTypeCheck for Easy Save 3 as one enum property, DamageTyp, of type
 * Game.SkillData.EDamageType. WriteObject passes it to the generic enum serializer. ReadObject
 * names the concrete enum type so the saved value is restored as an EDamageType. Unknown
 * properties are skipped, and a missing DamageTyp leaves the enum's zero value from construction.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "DamageTyp" })]
    public class ES3UserType_MOD_Buff_HitTypeCheck : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HitTypeCheck() : base(typeof(MOD.Buff_HitTypeCheck))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HitTypeCheck)obj;
            writer.WriteProperty("DamageTyp", buff.DamageTyp, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HitTypeCheck)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "DamageTyp":
                        // The generic type argument tells the shared enum serializer which enum to
                        // rebuild.
                        buff.DamageTyp = reader.Read<Game.SkillData.EDamageType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_HitTypeCheck();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HitTypeCheckArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on the element serializer's Instance having been assigned first.
        /// </summary>
        public ES3UserType_MOD_Buff_HitTypeCheckArray() : base(typeof(MOD.Buff_HitTypeCheck[]), ES3UserType_MOD_Buff_HitTypeCheck.Instance)
        {
            Instance = this;
        }
    }
}
