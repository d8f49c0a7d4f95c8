/*
 * Serializes MOD.Buff_HumanDirectDeathInBattleOption for Easy Save 3 as the bool DirectDeath and
 * the string SourceKey. WriteObject writes both under fixed names, and ReadObject switches on
 * those names to restore them while skipping any others. The parameterless ReadObject creates the
 * buff and delegates to the filling overload, so both load paths share one set of rules. A save
 * missing DirectDeath loads it as false.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "DirectDeath", "SourceKey" })]
    public class ES3UserType_MOD_Buff_HumanDirectDeathInBattleOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_HumanDirectDeathInBattleOption() : base(typeof(MOD.Buff_HumanDirectDeathInBattleOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_HumanDirectDeathInBattleOption)obj;
            writer.WriteProperty("DirectDeath", buff.DirectDeath, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        // Properties are processed in save order, and a name that appears twice would be assigned
        // twice, with the last value kept.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_HumanDirectDeathInBattleOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "DirectDeath":
                        buff.DirectDeath = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    // Unrecognised names are skipped so their values are consumed.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_HumanDirectDeathInBattleOption();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_HumanDirectDeathInBattleOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element serializer's static Instance, so that serializer must be constructed
        /// first.
        /// </summary>
        public ES3UserType_MOD_Buff_HumanDirectDeathInBattleOptionArray() : base(typeof(MOD.Buff_HumanDirectDeathInBattleOption[]), ES3UserType_MOD_Buff_HumanDirectDeathInBattleOption.Instance)
        {
            Instance = this;
        }
    }
}
