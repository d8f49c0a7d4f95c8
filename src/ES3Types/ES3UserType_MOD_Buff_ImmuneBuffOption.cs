/*
 * Serializes MOD.Buff_ImmuneBuffOption for Easy Save 3 as a nested MOD.ImmunBuffData object, Data,
 * plus SourceKey. Data is written and read through ES3UserType_MOD_ImmunBuffData.Instance, so
 * saving this buff also runs that serializer. Unknown properties are skipped, and a save without
 * Data leaves the field as the new buff has it.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "Data", "SourceKey" })]
    public class ES3UserType_MOD_Buff_ImmuneBuffOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_ImmuneBuffOption() : base(typeof(MOD.Buff_ImmuneBuffOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_ImmuneBuffOption)obj;
            // The nested serializer's Instance must be set before this runs, because it is read at
            // the moment of writing.
            writer.WriteProperty("Data", buff.Data, ES3UserType_MOD_ImmunBuffData.Instance);
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_ImmuneBuffOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Data":
                        // Reading uses the same nested serializer, so its property names must
                        // match how it wrote Data.
                        buff.Data = reader.Read<MOD.ImmunBuffData>(ES3UserType_MOD_ImmunBuffData.Instance);
                        break;
                    case "SourceKey":
                        buff.SourceKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var buff = new MOD.Buff_ImmuneBuffOption();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_ImmuneBuffOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on ES3UserType_MOD_Buff_ImmuneBuffOption.Instance having been assigned first.
        /// </summary>
        public ES3UserType_MOD_Buff_ImmuneBuffOptionArray() : base(typeof(MOD.Buff_ImmuneBuffOption[]), ES3UserType_MOD_Buff_ImmuneBuffOption.Instance)
        {
            Instance = this;
        }
    }
}
