/*
 * Converts GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel objects, and arrays of them, to and
 * from Easy Save 3 data. WriteObject writes AnimName and _baseKey as strings and Time as a float.
 * ReadObject matches the same three names back onto an object, which ReadObject<T>(reader) creates
 * first.
 */
using System;
using GamePlayEvent_TimeLine_EnterAnimFirestPersonPanel = global::GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel;

namespace ES3Types
{
    /// <summary>
    /// The three names listed here must match the strings used in WriteObject and ReadObject.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"AnimName", "Time", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_EnterAnimFirestPersonPanel : ES3ObjectType
    {
        // Assigned in the constructor; the array converter below reads it as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_EnterAnimFirestPersonPanel() : base(typeof(GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for the same class.
            priority = 1;
        }
        
        // Writes the fields in a fixed order. Reading does not depend on that order because
        // ReadObject matches by name.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel)obj;
            
            writer.WriteProperty("AnimName", instance.AnimName, ES3Type_string.Instance);
            writer.WriteProperty("Time", instance.Time, ES3Type_float.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel)obj;
            // Each saved property sets at most one field. A field whose name is absent keeps its
            // current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "AnimName":
                        instance.AnimName = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Time":
                        instance.Time = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Skipping unrecognised names lets data that contains extra properties
                        // still load.
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates the object with its parameterless constructor before filling it, so missing
        // properties fall back to that constructor's values.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_EnterAnimFirestPersonPanelArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// The element converter's Instance must be set before this runs, or null is passed as the
        /// element type.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_EnterAnimFirestPersonPanelArray() : base(typeof(GamePlayEvent.TimeLine.EnterAnimFirestPersonPanel[]), ES3UserType_GamePlayEvent_TimeLine_EnterAnimFirestPersonPanel.Instance)
        {
            Instance = this;
        }
    }
}
