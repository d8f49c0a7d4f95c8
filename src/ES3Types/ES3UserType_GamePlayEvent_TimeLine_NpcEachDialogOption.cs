/*
 * Converts GamePlayEvent.TimeLine.NpcEachDialogOption objects, and arrays of them, to and from
 * Easy Save 3 data. IgnoreTextModuleLimit and _baseKey are written through the bool and string
 * converters. The Dialogs list of EachData uses a converter that ES3TypeMgr looks up at run time.
 * ReadObject matches the same three names, and ReadObject<T>(reader) creates the object it fills.
 */
using System;
using GamePlayEvent_TimeLine_NpcEachDialogOption = global::GamePlayEvent.TimeLine.NpcEachDialogOption;

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"IgnoreTextModuleLimit", "Dialogs", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOption : ES3ObjectType
    {
        // Set by the constructor; the array converter below reads it as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOption() : base(typeof(GamePlayEvent.TimeLine.NpcEachDialogOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for NpcEachDialogOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.NpcEachDialogOption)obj;
            
            writer.WriteProperty("IgnoreTextModuleLimit", instance.IgnoreTextModuleLimit, ES3Type_bool.Instance);
            // No static converter for List<EachData> is held here, so one is fetched from
            // ES3TypeMgr on each write.
            writer.WriteProperty("Dialogs", instance.Dialogs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData>)));
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.NpcEachDialogOption)obj;
            // Properties are matched by name in saved order. Fields without a saved property keep
            // their current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IgnoreTextModuleLimit":
                        instance.IgnoreTextModuleLimit = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Dialogs":
                        // Reads without an explicit ES3Type, so the reader finds the list
                        // converter itself, the same way it was found when writing.
                        instance.Dialogs = reader.Read<System.Collections.Generic.List<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData>>();
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Unrecognised names are skipped instead of ending the load.
                        reader.Skip();
                        break;
                }
            }
        }

        // The parameterless constructor supplies the starting values that missing properties leave
        // unchanged.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.NpcEachDialogOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Requires ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOption.Instance to be set
        /// already; otherwise null is stored as the element type.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOptionArray() : base(typeof(GamePlayEvent.TimeLine.NpcEachDialogOption[]), ES3UserType_GamePlayEvent_TimeLine_NpcEachDialogOption.Instance)
        {
            Instance = this;
        }
    }
}
