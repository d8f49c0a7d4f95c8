/*
 * Easy Save 3 serializer for TargetData, which the option serializers beside it use for their
 * Target, Target_Role and Target_Node fields through this class's static Instance. It stores two
 * bool flags, two string keys and a ShowType enum, with no _baseKey. Those serializers read
 * Instance each time they write or read, so this class must be constructed before any of them
 * saves or loads a target.
 */
using GamePlayEvent;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "IsHero", "IsUseTriggerElement", "TargetNodeKey", "TargetNpcKey", "ShowType" })]
    public class ES3UserType_GamePlayEvent_TargetData : ES3ObjectType
    {
        // Shared handle read by the ActiveNodeOption, SleightOfHandOption, StealItemOption and
        // SwitchRoleModelOption serializers. It holds whichever instance was constructed last.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TargetData() : base(typeof(TargetData))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (TargetData)obj;
            writer.WriteProperty("IsHero", instance.IsHero, ES3Type_bool.Instance);
            writer.WriteProperty("IsUseTriggerElement", instance.IsUseTriggerElement, ES3Type_bool.Instance);
            writer.WriteProperty("TargetNodeKey", instance.TargetNodeKey, ES3Type_string.Instance);
            writer.WriteProperty("TargetNpcKey", instance.TargetNpcKey, ES3Type_string.Instance);
            // ShowType uses the general enum serializer, and the read case supplies
            // TargetData.EShowType as the concrete enum type.
            writer.WriteProperty("ShowType", instance.ShowType, ES3Type_enum.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (TargetData)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "IsHero":
                        instance.IsHero = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "IsUseTriggerElement":
                        instance.IsUseTriggerElement = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "TargetNodeKey":
                        instance.TargetNodeKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "TargetNpcKey":
                        instance.TargetNpcKey = reader.Read<string>(ES3Type_string.Instance);
                        break;
                    case "ShowType":
                        instance.ShowType = reader.Read<TargetData.EShowType>(ES3Type_enum.Instance);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Changing the set of stored fields here changes the stored form of every option that
            // nests a TargetData.
            var instance = new TargetData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TargetDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Depends on the element serializer's Instance already being set when this constructor
        /// runs.
        /// </summary>
        public ES3UserType_GamePlayEvent_TargetDataArray() : base(typeof(TargetData[]), ES3UserType_GamePlayEvent_TargetData.Instance)
        {
            Instance = this;
        }
    }
}
