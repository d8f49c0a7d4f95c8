/*
 * Converts GamePlayEvent.TimeLine.ScreenBlackSwitchOption objects, and arrays of them, to and from
 * Easy Save 3 data. ConfigOptions, a List<BaseOption>, uses a converter that ES3TypeMgr looks up
 * at run time, and _baseKey is a string. ReadObject restores the same two names onto an instance
 * that ReadObject<T>(reader) creates.
 */
using System;
using GamePlayEvent_TimeLine_ScreenBlackSwitchOption = global::GamePlayEvent.TimeLine.ScreenBlackSwitchOption;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"ConfigOptions", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_ScreenBlackSwitchOption : ES3ObjectType
    {
        // Set by the constructor; the array converter below reads it as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_ScreenBlackSwitchOption() : base(typeof(GamePlayEvent.TimeLine.ScreenBlackSwitchOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for
            // ScreenBlackSwitchOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.ScreenBlackSwitchOption)obj;
            
            // The list converter is looked up from ES3TypeMgr on every write because this code
            // holds no static one for List<BaseOption>.
            writer.WriteProperty("ConfigOptions", instance.ConfigOptions, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.ScreenBlackSwitchOption)obj;
            // Properties are matched by name; a field with no saved property keeps its current
            // value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "ConfigOptions":
                        // No ES3Type is passed, so the reader resolves the List<BaseOption>
                        // converter itself.
                        instance.ConfigOptions = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unknown names are skipped so that later properties are still read.
                        reader.Skip();
                        break;
                }
            }
        }

        // Starts from the parameterless constructor's values and overwrites only the fields found
        // in the data.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.ScreenBlackSwitchOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_ScreenBlackSwitchOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires the element converter's Instance to be set already; otherwise the stored
        /// element type is null.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_ScreenBlackSwitchOptionArray() : base(typeof(GamePlayEvent.TimeLine.ScreenBlackSwitchOption[]), ES3UserType_GamePlayEvent_TimeLine_ScreenBlackSwitchOption.Instance)
        {
            Instance = this;
        }
    }
}
