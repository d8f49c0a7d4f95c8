/*
 * Persists TeamOption through Easy Save 3 as a list of NPC key strings, two bool flags (IsAdd and
 * NoTip) and _baseKey. The list serializer is fetched from ES3TypeMgr on each save, while reading
 * lets the reader resolve it from the generic List<string> argument. Both sides must name the same
 * list type for the data to round-trip.
 */
using ES3Internal;
using GamePlayEvent;
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace ES3Types
{
    [Preserve]
    [ES3Properties(new string[] { "NpcKeys", "IsAdd", "NoTip", "_baseKey" })]
    public class ES3UserType_GamePlayEvent_TeamOption : ES3ObjectType
    {
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TeamOption() : base(typeof(TeamOption))
        {
            Instance = this;
            priority = 1;
        }

        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (TeamOption)obj;
            // Looks up the List<string> serializer by type on each call rather than caching it in
            // a field.
            writer.WriteProperty("NpcKeys", instance.NpcKeys, ES3TypeMgr.GetES3Type(typeof(List<string>)));
            writer.WriteProperty("IsAdd", instance.IsAdd, ES3Type_bool.Instance);
            writer.WriteProperty("NoTip", instance.NoTip, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (TeamOption)obj;
            foreach (string propertyName in reader.Properties)
            {
                switch (propertyName)
                {
                    case "NpcKeys":
                        // Assigns the loaded list, replacing any list the new TeamOption already
                        // had.
                        instance.NpcKeys = reader.Read<List<string>>();
                        break;
                    case "IsAdd":
                        instance.IsAdd = reader.Read<bool>(ES3Type_bool.Instance);
                        break;
                    case "NoTip":
                        instance.NoTip = reader.Read<bool>(ES3Type_bool.Instance);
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
            // Fields whose names are absent from the data keep the values set by new TeamOption().
            var instance = new TeamOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TeamOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element serializer's Instance is read here, so ES3UserType_GamePlayEvent_TeamOption
        /// must be constructed before this array type.
        /// </summary>
        public ES3UserType_GamePlayEvent_TeamOptionArray() : base(typeof(TeamOption[]), ES3UserType_GamePlayEvent_TeamOption.Instance)
        {
            Instance = this;
        }
    }
}
