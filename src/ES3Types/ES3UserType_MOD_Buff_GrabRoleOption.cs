/*
 * Serializes MOD.Buff_GrabRoleOption for Easy Save 3: a target-type enum, a nested
 * BuffTargetAdditionalData object, a bool flag and SourceKey. The enum goes through the generic
 * enum serializer. The nested object is handed to ES3UserType_MOD_BuffTargetAdditionalData through
 * that class's static Instance, so writing or reading a GrabRoleOption also runs the nested
 * serializer. Unknown properties are skipped, and missing ones keep the values a new buff is
 * constructed with.
 */
namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(new string[] { "TargetType", "TargetAddData", "IgnoreRoleTag", "SourceKey" })]
    public class ES3UserType_MOD_Buff_GrabRoleOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_MOD_Buff_GrabRoleOption() : base(typeof(MOD.Buff_GrabRoleOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var buff = (MOD.Buff_GrabRoleOption)obj;
            writer.WriteProperty("TargetType", buff.TargetType, ES3Type_enum.Instance);
            // Whatever ES3UserType_MOD_BuffTargetAdditionalData.Instance holds when this runs is
            // the serializer used, so that serializer must be constructed before a GrabRoleOption
            // is saved.
            writer.WriteProperty("TargetAddData", buff.TargetAddData, ES3UserType_MOD_BuffTargetAdditionalData.Instance);
            writer.WriteProperty("IgnoreRoleTag", buff.IgnoreRoleTag, ES3Type_bool.Instance);
            writer.WriteProperty("SourceKey", buff.SourceKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var buff = (MOD.Buff_GrabRoleOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "TargetType":
                        buff.TargetType = reader.Read<MOD.BaseBuffOption.EBuffOptionTargetType>(ES3Type_enum.Instance);
                        break;
                    case "TargetAddData":
                        // Reading uses the same nested serializer, so its property names must stay
                        // in step with how it wrote them.
                        buff.TargetAddData = reader.Read<MOD.BaseBuffOption.BuffTargetAdditionalData>(ES3UserType_MOD_BuffTargetAdditionalData.Instance);
                        break;
                    case "IgnoreRoleTag":
                        buff.IgnoreRoleTag = reader.Read<bool>(ES3Type_bool.Instance);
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
            var buff = new MOD.Buff_GrabRoleOption();
            ReadObject<T>(reader, buff);
            return buff;
        }
    }

    public class ES3UserType_MOD_Buff_GrabRoleOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on ES3UserType_MOD_Buff_GrabRoleOption.Instance already being set when this
        /// constructor runs.
        /// </summary>
        public ES3UserType_MOD_Buff_GrabRoleOptionArray() : base(typeof(MOD.Buff_GrabRoleOption[]), ES3UserType_MOD_Buff_GrabRoleOption.Instance)
        {
            Instance = this;
        }
    }
}
