/*
 * Converts GamePlayEvent.TimeLine.HideNodeOption objects, and arrays of them, to and from Easy
 * Save 3 data. Target_Node is a TargetData passed to its own user-type converter, IsHide is a bool
 * and _baseKey is a string. WriteObject and ReadObject share only these three property names, and
 * ReadObject<T>(reader) creates the instance that the filling overload populates.
 */
using System;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using GamePlayEvent_TimeLine_HideNodeOption = global::GamePlayEvent.TimeLine.HideNodeOption;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"Target_Node", "IsHide", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_HideNodeOption : ES3ObjectType
    {
        // Set by the constructor. The array converter below takes its element type from it.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_HideNodeOption() : base(typeof(GamePlayEvent.TimeLine.HideNodeOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for HideNodeOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.HideNodeOption)obj;
            
            // Target_Node uses ES3UserType_GamePlayEvent_TargetData.Instance, which must already
            // be set when a save runs.
            writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("IsHide", instance.IsHide, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.HideNodeOption)obj;
            // Each recognised name overwrites one field. Names left out of the saved data leave
            // their fields as they were.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Node":
                        instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "IsHide":
                        instance.IsHide = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown names are skipped so that an extra property does not stop the
                        // remaining ones from loading.
                        reader.Skip();
                        break;
                }
            }
        }

        // New instances come from the parameterless constructor, whose defaults stay in place for
        // any missing property.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.HideNodeOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_HideNodeOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Captures the element converter's Instance at construction time; it is null if that
        /// converter was not built first.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_HideNodeOptionArray() : base(typeof(GamePlayEvent.TimeLine.HideNodeOption[]), ES3UserType_GamePlayEvent_TimeLine_HideNodeOption.Instance)
        {
            Instance = this;
        }
    }
}
