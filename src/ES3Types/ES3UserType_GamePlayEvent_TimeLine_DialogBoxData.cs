/*
 * Converts GamePlayEvent.TimeLine.DialogBoxData objects, and arrays of them, to and from Easy Save
 * 3 data. WriteObject writes all seventeen fields under fixed property names, each through the
 * ES3Type that matches the field's type. ReadObject maps those same names back onto an object,
 * which ReadObject<T>(reader) first creates with the parameterless constructor. The two sides are
 * linked only by the property name strings, so a name changed on one side but not the other turns
 * that field into an unknown property that is skipped on load. The array type gets its element
 * converter through the static Instance field, so the element converter must be constructed first.
 */
using System;
using UnityEngine;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using GamePlayEvent_TimeLine_DialogBoxData = global::GamePlayEvent.TimeLine.DialogBoxData;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;
using GamePlayEvent_TimeLine_NpcEachDialogOption_EachData_EDir = global::GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir;
using TextureResourceReference = global::TextureResourceReference;
using ES3UserType_TextureResourceReference = global::ES3Types.ES3UserType_TextureResourceReference;
using HeadIconData_EExpression = global::HeadIconData.EExpression;
using GamePlayEvent_TimeLine_DialogBoxData_EType = global::GamePlayEvent.TimeLine.DialogBoxData.EType;
using LocalizationKeyData = global::LocalizationKeyData;
using ES3UserType_LocalizationKeyData = global::ES3Types.ES3UserType_LocalizationKeyData;

namespace ES3Types
{
    /// <summary>
    /// Preserve stops Unity's code stripping from removing this class. The properties attribute
    /// lists the same seventeen names, in the same order, that WriteObject writes.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"IsNarrator", "Target_Role", "ShowType", "ExpressionBox", "Dir", "CloseupReference", "Expression", "HeadIconStr", "Type", "Localization_DesKey", "Time", "Override_Localization_Name", "OverrideHead", "IsCloseHead", "OverHeadReferenece", "IsCloseVoice", "OverrideSpeaker"})]
    public class ES3UserType_GamePlayEvent_TimeLine_DialogBoxData : ES3ObjectType
    {
        // Set by the constructor to the most recently built converter. The array type below and
        // other converters reach this class through it, so it stays null until the constructor has
        // run once.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_DialogBoxData() : base(typeof(GamePlayEvent.TimeLine.DialogBoxData))
        {
            Instance = this;
            // Priority 1 ranks this converter above any priority-0 converter registered for
            // DialogBoxData.
            priority = 1;
        }
        
        // The cast throws InvalidCastException if obj is not a DialogBoxData. Nested values such
        // as Target_Role, CloseupReference and both localization keys are written by their own
        // user-type converters through those converters' static Instance fields.
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.DialogBoxData)obj;
            
            writer.WriteProperty("IsNarrator", instance.IsNarrator, ES3Type_bool.Instance);
            writer.WriteProperty("Target_Role", instance.Target_Role, ES3UserType_GamePlayEvent_TargetData.Instance);
            writer.WriteProperty("ShowType", instance.ShowType, ES3Type_enum.Instance);
            writer.WriteProperty("ExpressionBox", instance.ExpressionBox, ES3Type_enum.Instance);
            writer.WriteProperty("Dir", instance.Dir, ES3Type_enum.Instance);
            writer.WriteProperty("CloseupReference", instance.CloseupReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("Expression", instance.Expression, ES3Type_enum.Instance);
            writer.WriteProperty("HeadIconStr", instance.HeadIconStr, ES3Type_string.Instance);
            writer.WriteProperty("Type", instance.Type, ES3Type_enum.Instance);
            writer.WriteProperty("Localization_DesKey", instance.Localization_DesKey, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("Time", instance.Time, ES3Type_float.Instance);
            writer.WriteProperty("Override_Localization_Name", instance.Override_Localization_Name, ES3UserType_LocalizationKeyData.Instance);
            // OverrideHead holds a Sprite asset, so it is written as a reference rather than by
            // value. ReadObject reads it back through ES3Type_Sprite.
            writer.WritePropertyByRef("OverrideHead", instance.OverrideHead);
            writer.WriteProperty("IsCloseHead", instance.IsCloseHead, ES3Type_bool.Instance);
            writer.WriteProperty("OverHeadReferenece", instance.OverHeadReferenece, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("IsCloseVoice", instance.IsCloseVoice, ES3Type_bool.Instance);
            writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
        }

        // Fills an existing object instead of creating one, so ReadObject<T>(reader) and callers
        // that already hold an instance share this one loop.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.DialogBoxData)obj;
            // Visits properties in the order they appear in the saved data, so the saved field
            // order does not matter. Each name sets only its own field, and fields with no saved
            // property keep their current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "IsNarrator":
                        instance.IsNarrator = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Target_Role":
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "ShowType":
                        // ShowType and ExpressionBox use enums declared on UIDialogBoxElement,
                        // while Dir uses the EDir enum of NpcEachDialogOption.EachData. All three
                        // are read through the shared enum converter, with the field's own enum
                        // type given as T.
                        instance.ShowType = reader.Read<UIDialogBoxElement.EType>(ES3Type_enum.Instance);
                        break;
                    case "ExpressionBox":
                        instance.ExpressionBox = reader.Read<UIDialogBoxElement.EExpression>(ES3Type_enum.Instance);
                        break;
                    case "Dir":
                        instance.Dir = reader.Read<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir>(ES3Type_enum.Instance);
                        break;
                    case "CloseupReference":
                        instance.CloseupReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "Expression":
                        instance.Expression = reader.Read<global::HeadIconData.EExpression>(ES3Type_enum.Instance);
                        break;
                    case "HeadIconStr":
                        instance.HeadIconStr = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Type":
                        instance.Type = reader.Read<GamePlayEvent.TimeLine.DialogBoxData.EType>(ES3Type_enum.Instance);
                        break;
                    case "Localization_DesKey":
                        instance.Localization_DesKey = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "Time":
                        instance.Time = reader.Read<System.Single>(ES3Type_float.Instance);
                        break;
                    case "Override_Localization_Name":
                        instance.Override_Localization_Name = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "OverrideHead":
                        instance.OverrideHead = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
                        break;
                    case "IsCloseHead":
                        instance.IsCloseHead = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "OverHeadReferenece":
                        instance.OverHeadReferenece = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "IsCloseVoice":
                        instance.IsCloseVoice = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "OverrideSpeaker":
                        instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    // Any name without a case, such as a property saved under a name that has
                    // since changed, is skipped. This leaves the reader on the next property
                    // instead of stopping the load.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Creates a new DialogBoxData with its parameterless constructor and fills it through the
        // overload above. Fields missing from the data keep the constructor's defaults.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.DialogBoxData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    /// <summary>
    /// Converts DialogBoxData[] values, passing each element to the element converter above.
    /// </summary>
    public class ES3UserType_GamePlayEvent_TimeLine_DialogBoxDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance is read at this moment. If the
        /// element converter has not been constructed yet, a null element type is stored.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_DialogBoxDataArray() : base(typeof(GamePlayEvent.TimeLine.DialogBoxData[]), ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance)
        {
            Instance = this;
        }
    }
}
