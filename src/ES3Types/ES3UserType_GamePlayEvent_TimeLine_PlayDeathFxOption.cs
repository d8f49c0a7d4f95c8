/*
 * Converts GamePlayEvent.TimeLine.PlayDeathFxOption objects, and arrays of them, to and from Easy
 * Save 3 data. Two fields are stored: Target_Role through the TargetData user-type converter and
 * _baseKey as a string. ReadObject matches these names back, and ReadObject<T>(reader) supplies a
 * newly created instance for it to fill.
 */
using System;
using GamePlayEvent_TimeLine_PlayDeathFxOption = global::GamePlayEvent.TimeLine.PlayDeathFxOption;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"Target_Role", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_PlayDeathFxOption : ES3ObjectType
    {
        // Set by the constructor and used by the array converter below as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_PlayDeathFxOption() : base(typeof(GamePlayEvent.TimeLine.PlayDeathFxOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above any priority-0 converter for
            // PlayDeathFxOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.PlayDeathFxOption)obj;
            
            // Target_Role is written through ES3UserType_GamePlayEvent_TargetData.Instance, so
            // that converter must already be constructed.
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.PlayDeathFxOption)obj;
            // Each saved property sets only its own field. A property missing from the data leaves
            // the field unchanged.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Role":
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skips names that no case handles so the following properties still load.
                        reader.Skip();
                        break;
                }
            }
        }

        // Missing properties keep the values assigned by the parameterless constructor.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.PlayDeathFxOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_PlayDeathFxOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Reads the element converter's Instance when constructed, so that converter has to exist
        /// first.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_PlayDeathFxOptionArray() : base(typeof(GamePlayEvent.TimeLine.PlayDeathFxOption[]), ES3UserType_GamePlayEvent_TimeLine_PlayDeathFxOption.Instance)
        {
            Instance = this;
        }
    }
}
