/*
 * Easy Save 3 serializer for StealItemOption, holding a TargetData target, a list of integer item
 * entries and _baseKey. The target relies on ES3UserType_GamePlayEvent_TargetData.Instance. The
 * list relies on a serializer fetched from ES3TypeMgr for List<int>, so both must be available
 * when saving or loading.
 */
using ES3Internal;
using GamePlayEvent;
using GamePlayEvent.Skill;
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "Target_Role", "Items", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_Skill_StealItemOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_Skill_StealItemOption() : base(typeof(StealItemOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (StealItemOption)obj;
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            // The List<int> serializer is looked up by type on every write instead of being
            // cached.
            writer.WriteProperty("Items", instance.Items, ES3TypeMgr.GetES3Type(typeof(List<int>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (StealItemOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "Target_Role":
                        instance.Target_Role = reader.Read<TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "Items":
                        // Assigning replaces the Items reference outright, so the loaded list does
                        // not merge with any list the object already held.
                        instance.Items = reader.Read<List<int>>();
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
            var instance = new StealItemOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_Skill_StealItemOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Uses whatever the element serializer's Instance holds at construction time, so
        /// ES3UserType_GamePlayEvent_Skill_StealItemOption must be created first.
        /// </summary>
        public ES3UserType_GamePlayEvent_Skill_StealItemOptionArray() : base(typeof(StealItemOption[]), ES3UserType_GamePlayEvent_Skill_StealItemOption.Instance)
        {
            Instance = this;
        }
    }
}
