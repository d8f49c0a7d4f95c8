/*
 * Easy Save 3 serializer for SwitchContentOption, whose two fields TargetId and _baseKey are both
 * stored as strings under their own names. Saving writes them in that order. Loading matches each
 * stored name, sets the field it names and skips the rest.
 */
using GamePlayEvent;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "TargetId", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_SwitchContentOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_SwitchContentOption() : base(typeof(SwitchContentOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SwitchContentOption)obj;
            writer.WriteProperty("TargetId", instance.TargetId, ES3Type_string.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SwitchContentOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                // A property stored under a different case, such as targetId, matches no case and
                // is skipped, leaving TargetId at its constructed value.
                switch (propertyName)
                {
                    case "TargetId":
                        instance.TargetId = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new SwitchContentOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_SwitchContentOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Construction order matters: the element serializer's Instance is read here and is null
        /// before that serializer exists.
        /// </summary>
        public ES3UserType_GamePlayEvent_SwitchContentOptionArray() : base(typeof(SwitchContentOption[]), ES3UserType_GamePlayEvent_SwitchContentOption.Instance)
        {
            Instance = this;
        }
    }
}
