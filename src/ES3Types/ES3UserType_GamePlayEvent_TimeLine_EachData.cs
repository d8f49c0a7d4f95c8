/*
 * Converts GamePlayEvent.TimeLine.NpcEachDialogOption.EachData objects, and arrays of them, to and
 * from Easy Save 3 data. WriteObject saves three properties: the nested DialogBoxData through its
 * user-type converter, the Opts list through a converter looked up at run time, and CloseupSprite
 * by reference. ReadObject accepts those three names plus eight more that WriteObject never
 * writes, so those eight fields are set only when the loaded data contains them.
 * ReadObject<T>(reader) builds a new EachData and fills it through the same switch.
 */
using System;
using UnityEngine;
using GamePlayEvent_TargetData = global::GamePlayEvent.TargetData;
using GamePlayEvent_TimeLine_NpcEachDialogOption_EachData = global::GamePlayEvent.TimeLine.NpcEachDialogOption.EachData;
using ES3UserType_GamePlayEvent_TargetData = global::ES3Types.ES3UserType_GamePlayEvent_TargetData;
using GamePlayEvent_TimeLine_NpcEachDialogOption_EachData_EDir = global::GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir;
using GamePlayEvent_TimeLine_DialogBoxData = global::GamePlayEvent.TimeLine.DialogBoxData;
using ES3UserType_GamePlayEvent_TimeLine_DialogBoxData = global::ES3Types.ES3UserType_GamePlayEvent_TimeLine_DialogBoxData;
using GamePlayEvent_BaseOption = global::GamePlayEvent.BaseOption;
using TextureResourceReference = global::TextureResourceReference;
using ES3UserType_TextureResourceReference = global::ES3Types.ES3UserType_TextureResourceReference;
using LocalizationKeyData = global::LocalizationKeyData;
using ES3UserType_LocalizationKeyData = global::ES3Types.ES3UserType_LocalizationKeyData;

namespace ES3Types
{
    /// <summary>
    /// The properties attribute lists all eleven names that ReadObject recognises, not only the
    /// three that WriteObject writes.
    /// </summary>
    [UnityEngine.Scripting.Preserve]
    [ES3PropertiesAttribute(new string[] {"Data", "Opts", "CloseupSprite", "Target_Role", "IsNarrator", "OverrideSpeaker", "CloseupReference", "Localization_DesKey", "IsCloseHead", "ShowType", "Dir"})]
    public class ES3UserType_GamePlayEvent_TimeLine_EachData : ES3ObjectType
    {
        // Set by the constructor. The array type below reads it to get its element converter.
        public static ES3Type Instance;

        public ES3UserType_GamePlayEvent_TimeLine_EachData() : base(typeof(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData))
        {
            Instance = this;
            // Priority 1 ranks this converter above any priority-0 converter for EachData.
            priority = 1;
        }
        
        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.TimeLine.NpcEachDialogOption.EachData)obj;
            
            // Data is written with the DialogBoxData converter's static Instance, so that
            // converter must already be constructed before a save.
            writer.WriteProperty("Data", instance.Data, ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
            // No static converter for List<BaseOption> exists here, so ES3TypeMgr looks one up on
            // every write.
            writer.WriteProperty("Opts", instance.Opts, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            // CloseupSprite is stored as a reference to the Sprite asset, not as its pixel data.
            writer.WritePropertyByRef("CloseupSprite", instance.CloseupSprite);
        }

        // Fills an existing EachData one property at a time, in saved order. Fields with no
        // matching property keep their current value.
        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.TimeLine.NpcEachDialogOption.EachData)obj;
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Data":
                        instance.Data = reader.Read<GamePlayEvent.TimeLine.DialogBoxData>(ES3UserType_GamePlayEvent_TimeLine_DialogBoxData.Instance);
                        break;
                    case "Opts":
                        // Reads without an explicit ES3Type, so the reader finds the converter for
                        // List<BaseOption> itself, like the run-time lookup used on write.
                        instance.Opts = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "CloseupSprite":
                        instance.CloseupSprite = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
                        break;
                    // From here on, each case handles a name that WriteObject does not write. The
                    // field changes only if the loaded data contains that name.
                    case "Target_Role":
                        instance.Target_Role = reader.Read<GamePlayEvent.TargetData>(ES3UserType_GamePlayEvent_TargetData.Instance);
                        break;
                    case "IsNarrator":
                        instance.IsNarrator = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "OverrideSpeaker":
                        instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "CloseupReference":
                        instance.CloseupReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "Localization_DesKey":
                        instance.Localization_DesKey = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "IsCloseHead":
                        instance.IsCloseHead = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ShowType":
                        instance.ShowType = reader.Read<UIDialogBoxElement.EType>(ES3Type_enum.Instance);
                        break;
                    case "Dir":
                        instance.Dir = reader.Read<GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir>(ES3Type_enum.Instance);
                        break;
                    // Unknown names are skipped so that the rest of the properties can still be
                    // read.
                    default:
                        reader.Skip();
                        break;
                }
            }
        }

        // Builds a new EachData with the parameterless constructor and then runs the filling
        // overload on it.
        protected override object ReadObject<T>(ES3Reader reader)
        {
            var instance = new GamePlayEvent.TimeLine.NpcEachDialogOption.EachData();
            ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_TimeLine_EachDataArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Relies on ES3UserType_GamePlayEvent_TimeLine_EachData.Instance already being set.
        /// Otherwise the element type passed here is null.
        /// </summary>
        public ES3UserType_GamePlayEvent_TimeLine_EachDataArray() : base(typeof(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData[]), ES3UserType_GamePlayEvent_TimeLine_EachData.Instance)
        {
            Instance = this;
        }
    }
}
