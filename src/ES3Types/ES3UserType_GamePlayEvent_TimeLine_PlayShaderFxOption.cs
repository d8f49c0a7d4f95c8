/*
 * Converts GamePlayEvent.TimeLine.PlayShaderFxOption objects, and arrays of them, to and from Easy
 * Save 3 data. WriteObject stores eight fields under the names listed in the properties attribute.
 * Target_Role goes through the TargetData user-type converter, Duartion is a float, FX, SpriteAnim
 * and _baseKey are strings, the two flags are bools and Type is an enum. ReadObject sets each
 * field from the property of the same name, on an object that ReadObject<T>(reader) creates first.
 */
using System;
using GamePlayEvent_TimeLine_PlayShaderFxOption = global::GamePlayEvent.TimeLine.PlayShaderFxOption;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;

namespace ES3Types
{
    /// <summary>
    /// These eight names, including the spelling Duartion, must match the strings used in both
    /// WriteObject and ReadObject. A name that differs on one side is skipped on load.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"Target_Role", "Duartion", "FX", "SpriteAnim", "IsNoBackDefaultAnim", "Type", "IsUnBlock", "_baseKey"})]
    public class ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOption : ES3ObjectType
    {
        // Set by the constructor; the array converter below reads it as its element type.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOption() : base(typeof(GamePlayEvent.TimeLine.PlayShaderFxOption))
        {
            Instance = this;
            // Priority 1 ranks this converter above priority-0 converters for PlayShaderFxOption.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.PlayShaderFxOption)obj;
            
            // Target_Role needs ES3UserType_GamePlayEvent_TargetData.Instance to be set before a
            // save.
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("Duartion", instance.Duartion, ES3Type_float.Instance);
            writer.WriteProperty("FX", instance.FX, ES3Type_string.Instance);
            writer.WriteProperty("SpriteAnim", instance.SpriteAnim, ES3Type_string.Instance);
            writer.WriteProperty("IsNoBackDefaultAnim", instance.IsNoBackDefaultAnim, ES3Type_bool.Instance);
            // Type is written through the shared enum converter, and on load it is read back as
            // ERolePointType.
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            writer.WriteProperty("IsUnBlock", instance.IsUnBlock, ES3Type_bool.Instance);
            writer.WriteProperty("_baseKey", instance._baseKey, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.PlayShaderFxOption)obj;
            // Properties are visited in saved order and matched by name. A field with no saved
            // property keeps its current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Target_Role":
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "Duartion":
                        instance.Duartion = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "FX":
                        instance.FX = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "SpriteAnim":
                        instance.SpriteAnim = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "IsNoBackDefaultAnim":
                        instance.IsNoBackDefaultAnim = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Type":
                        // T selects ERolePointType, so the enum converter returns a value of that
                        // enum type for the field.
                        instance.Type = reader.Read<ERolePointType>(ES3Type_enum.Instance);
                        break;
                    case "IsUnBlock":
                        instance.IsUnBlock = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "_baseKey":
                        instance._baseKey = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    default:
                        // Any unrecognised property is skipped so the remaining ones are still
                        // read.
                        reader.Skip();
                        break;
                }
            }
        }

        // The parameterless constructor sets the starting values that stay in place for missing
        // properties.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.PlayShaderFxOption();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOptionArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOption.Instance is read here, so the
        /// element converter must be constructed before this one.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOptionArray() : base(typeof(GamePlayEvent.TimeLine.PlayShaderFxOption[]), ES3UserType_GamePlayEvent_TimeLine_PlayShaderFxOption.Instance)
        {
            Instance = this;
        }
    }
}
