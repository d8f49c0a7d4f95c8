/*
 * Converts GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption objects, and arrays of them, to and
 * from Easy Save 3 data. WriteObject stores four fields: Target_Node through the TargetData
 * user-type converter, Index as an int, and AnimName and _baseKey as strings. ReadObject matches
 * those names back onto an instance, which ReadObject<T>(reader) creates with the parameterless
 * constructor.
 */
using System;
using GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOption = global::GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"Target_Node", "Index", "AnimName", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOption : ES3ObjectType
    {
        // Set by the constructor. The array converter below takes its element type from it.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOption() : base(typeof(GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for
            // PlayUnitNodeAnimatorOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption)obj;
            
            // Target_Node is written with ES3UserType_GamePlayEvent_TargetData.Instance, which
            // must be set by the time a save runs.
            writer.WriteProperty("Target_Node", instance.Target_Node, ES3UserType_GamePlayEvent_TargetData.Instance);
            // Index is written through the int converter, and ReadObject reads it back as
            // System.Int32 with the same converter.
            writer.WriteProperty("Index", instance.Index, ES3Type_int.Instance);
            writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption)obj;
            // Each name updates one field, in saved order. Fields whose names are missing keep
            // their current values.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Node":
                        instance.Target_Node = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "Index":
                        instance.Index = reader.Read<System.Int32>(ES3Type_int.Instance);
                        break;
                    case "AnimName":
                        instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skips names without a case so that extra properties do not stop the
                        // load.
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the instance first, so missing properties fall back to the constructor's values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes the element converter from its static Instance; if that converter has not been
        /// built, null is passed.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOptionArray() : base(typeof(GamePlayEvent.TimeLine.PlayUnitNodeAnimatorOption[]), ES3UserType_GamePlayEvent_TimeLine_PlayUnitNodeAnimatorOption.Instance)
        {
            Instance = this;
        }
    }
}
