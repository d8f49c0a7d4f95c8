/*
 * Easy Save 3 serializer for SleightOfHandOption: Target goes through the TargetData serializer,
 * Num is stored as an int and _baseKey as a string, each under its own property name.
 * ReadObject<T>(reader) makes a new object and fills it through the overload that takes an
 * existing instance.
 */
using GamePlayEvent;
using GamePlayEvent.Skill;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Target", "Num", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_Skill_SleightOfHandOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_Skill_SleightOfHandOption() : base(typeof(SleightOfHandOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (SleightOfHandOption)obj;
            writer.WriteProperty("Target", instance.Target, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("Num", instance.Num, ES3Type_int.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SleightOfHandOption)obj;
            // Worked case: stored properties Num = 3 and Extra give Num = 3. Extra is skipped by
            // the default branch, and Target and _baseKey keep the values the constructor set.
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target":
                        instance.Target = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "Num":
                        instance.Num = reader.Read<int>(ES3Type_int.Instance);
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
            var instance = new SleightOfHandOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_Skill_SleightOfHandOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Passes the element serializer's current static Instance, which stays null until
        /// ES3UserType_GamePlayEvent_Skill_SleightOfHandOption has been constructed.
        /// </summary>
        public ES3UserType_GamePlayEvent_Skill_SleightOfHandOptionArray() : base(typeof(SleightOfHandOption[]), ES3UserType_GamePlayEvent_Skill_SleightOfHandOption.Instance)
        {
            Instance = this;
        }
    }
}
