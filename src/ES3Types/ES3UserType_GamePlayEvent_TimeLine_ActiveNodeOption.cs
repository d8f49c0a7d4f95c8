/*
 * Easy Save 3 serializer for ActiveNodeOption, storing Target_Node, IsActive and _baseKey under
 * fixed property names. Target_Node is written and read through the TargetData serializer's static
 * Instance, so that serializer has to be constructed before this one saves or loads.
 */
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Target_Node", "IsActive", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_ActiveNodeOption() : base(typeof(ActiveNodeOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (ActiveNodeOption)obj;
            // Hands the nested TargetData to its own serializer, so a change to TargetData's
            // stored fields is handled there, not here.
            writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("IsActive", instance.IsActive, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (ActiveNodeOption)obj;
            // The order of properties in the data does not matter, because each name is matched on
            // its own. A property absent from the data leaves the value set by new
            // ActiveNodeOption().
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target_Node":
                        instance.Target_Node = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "IsActive":
                        instance.IsActive = reader.Read<bool>(ES3Type_bool.Instance);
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
            var instance = new ActiveNodeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }
}
