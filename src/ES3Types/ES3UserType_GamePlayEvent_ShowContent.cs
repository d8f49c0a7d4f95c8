/*
 * Maps a GamePlayEvent.ShowContent to Easy Save properties and back. It writes text ids, flags, an
 * option array, lists of option objects, texture references, a sprite and override values under
 * fixed names, and assigns them by those names on load. Lists use serializers resolved from their
 * generic types, the Options array uses the OptionData array type's static Instance, and texture
 * and localization fields use their own user types. Loading either fills an existing object or
 * creates one with the parameterless constructor. The array type below reuses this class's static
 * Instance for each element.
 */
#pragma warning disable CS0104 // For Easy Save user types with the same name as Unity types (e.g. Color)

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TMPro;


#pragma warning restore CS0104

namespace ES3Types
{
    [UnityEngine.Scripting.Preserve]
    [ES3Properties(
    "Id",
    "Localization_ShowDesList",
    "IsJumpDec",
    "Options",
    "IsConfirmClose",
    "ConfigTriggerContents",
    "ConfirmFuncs",
    "TrackImage",
    "IsScreenTextShow",
    "TrackReference",
    "IsCloseScreenWaitClick",
    "IsOpenTrait",
    "OverrideTitle",
    "OverrideCharaSprite",
    "OverrideCharaSpriteReference",
    "OverrideSpeaker",
    "TriggerContents"
)]
    public class ES3UserType_GamePlayEvent_ShowContent : ES3ObjectType
    {
        public static ES3Type Instance = null;

        public ES3UserType_GamePlayEvent_ShowContent() : base(typeof(GamePlayEvent.ShowContent))
        {
            Instance = this;
            priority = 1;
        }


        protected override void WriteObject(object obj, ES3Writer writer)
        {
            var instance = (GamePlayEvent.ShowContent)obj;
            
            // Every key written here has to equal a case label in ReadObject exactly. Otherwise
            // the value is skipped on load and the field keeps its previous value.
            writer.WriteProperty("Id", instance.Id, ES3Type_string.Instance);
            // List<LocalizationKeyData> has no cached serializer in this class, so
            // ES3TypeMgr.GetES3Type finds one from the list type on each write.
            writer.WriteProperty("Localization_ShowDesList", instance.Localization_ShowDesList, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<global::LocalizationKeyData>)));
            writer.WriteProperty("IsJumpDec", instance.IsJumpDec, ES3Type_bool.Instance);
            // Options is an array, so it goes through the OptionData array type, which applies the
            // OptionData element serializer to each entry.
            writer.WriteProperty("Options", instance.Options, ES3UserType_GamePlayEvent_OptionDataArray.Instance);
            writer.WriteProperty("IsConfirmClose", instance.IsConfirmClose, ES3Type_bool.Instance);
            // ConfigTriggerContents and ConfirmFuncs share the same List<GamePlayEvent.BaseOption>
            // serializer lookup but are stored under separate keys.
            writer.WriteProperty("ConfigTriggerContents", instance.ConfigTriggerContents, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            writer.WriteProperty("ConfirmFuncs", instance.ConfirmFuncs, ES3Internal.ES3TypeMgr.GetES3Type(typeof(System.Collections.Generic.List<GamePlayEvent.BaseOption>)));
            // TrackImage is written with WritePropertyByRef, so the writer stores a reference to
            // the Sprite object and no serializer is passed here.
            writer.WritePropertyByRef("TrackImage", instance.TrackImage);
            writer.WriteProperty("IsScreenTextShow", instance.IsScreenTextShow, ES3Type_bool.Instance);
            // TrackReference and OverrideCharaSpriteReference both use the
            // TextureResourceReference user type but are stored independently under their own
            // keys.
            writer.WriteProperty("TrackReference", instance.TrackReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("IsCloseScreenWaitClick", instance.IsCloseScreenWaitClick, ES3Type_bool.Instance);
            writer.WriteProperty("IsOpenTrait", instance.IsOpenTrait, ES3Type_bool.Instance);
            // OverrideTitle is a single LocalizationKeyData, unlike the list in
            // Localization_ShowDesList, so it uses that user type's Instance directly.
            writer.WriteProperty("OverrideTitle", instance.OverrideTitle, ES3UserType_LocalizationKeyData.Instance);
            writer.WriteProperty("OverrideCharaSprite", instance.OverrideCharaSprite, ES3Type_string.Instance);
            writer.WriteProperty("OverrideCharaSpriteReference", instance.OverrideCharaSpriteReference, ES3UserType_TextureResourceReference.Instance);
            writer.WriteProperty("OverrideSpeaker", instance.OverrideSpeaker, ES3Type_string.Instance);
        }

        protected override void ReadObject<T>(ES3Reader reader, object obj)
        {
            var instance = (GamePlayEvent.ShowContent)obj;
            // Properties are assigned as they are met, so their order in the data does not matter.
            // Any field without a saved key keeps its current value.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "Id":
                        instance.Id = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "Localization_ShowDesList":
                        // Read without an explicit serializer: the reader resolves one from
                        // List<LocalizationKeyData>, matching the lookup used when writing.
                        instance.Localization_ShowDesList = reader.Read<System.Collections.Generic.List<global::LocalizationKeyData>>();
                        break;
                    case "IsJumpDec":
                        instance.IsJumpDec = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "Options":
                        // The loaded array replaces Options whole; its length comes from the saved
                        // data.
                        instance.Options = reader.Read<GamePlayEvent.OptionData[]>(ES3UserType_GamePlayEvent_OptionDataArray.Instance);
                        break;
                    case "IsConfirmClose":
                        instance.IsConfirmClose = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "ConfigTriggerContents":
                        instance.ConfigTriggerContents = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "ConfirmFuncs":
                        instance.ConfirmFuncs = reader.Read<System.Collections.Generic.List<GamePlayEvent.BaseOption>>();
                        break;
                    case "TrackImage":
                        instance.TrackImage = reader.Read<UnityEngine.Sprite>(ES3Type_Sprite.Instance);
                        break;
                    case "IsScreenTextShow":
                        instance.IsScreenTextShow = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "TrackReference":
                        instance.TrackReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "IsCloseScreenWaitClick":
                        instance.IsCloseScreenWaitClick = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "IsOpenTrait":
                        instance.IsOpenTrait = reader.Read<System.Boolean>(ES3Type_bool.Instance);
                        break;
                    case "OverrideTitle":
                        instance.OverrideTitle = reader.Read<global::LocalizationKeyData>(ES3UserType_LocalizationKeyData.Instance);
                        break;
                    case "OverrideCharaSprite":
                        instance.OverrideCharaSprite = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "OverrideCharaSpriteReference":
                        instance.OverrideCharaSpriteReference = reader.Read<global::TextureResourceReference>(ES3UserType_TextureResourceReference.Instance);
                        break;
                    case "OverrideSpeaker":
                        instance.OverrideSpeaker = reader.Read<System.String>(ES3Type_string.Instance);
                        break;
                    case "TriggerContents":
                        instance.TriggerContents = reader.Read<System.Collections.Generic.List<GamePlayEvent.IOptionFunction>>();
                        break;
                    default:
                        // An unknown key is skipped so later properties in the same object still
                        // load.
                        reader.Skip();
                        break;
                }
            }
        }

        protected override object ReadObject<T>(ES3Reader reader)
        {
            // Requires a parameterless constructor. Any value that constructor sets stays in place
            // for properties absent from the data.
            var instance = new GamePlayEvent.ShowContent();
            this.ReadObject<T>(reader, instance);
            return instance;
        }
    }

    public class ES3UserType_GamePlayEvent_ShowContentArray : ES3ArrayType
    {
        public static ES3Type Instance;

        /// <summary>
        /// Takes ES3UserType_GamePlayEvent_ShowContent.Instance at construction time, which is null
        /// if the element class has not been built yet.
        /// </summary>
        public ES3UserType_GamePlayEvent_ShowContentArray() : base(typeof(GamePlayEvent.ShowContent[]), ES3UserType_GamePlayEvent_ShowContent.Instance)
        {
            Instance = this;
        }
    }
}
